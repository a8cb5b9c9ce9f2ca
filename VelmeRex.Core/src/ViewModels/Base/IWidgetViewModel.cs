using System.Threading.Tasks;

namespace VelmeRex.Core.ViewModels.Base
{
    /// <summary>
    /// Contract for view models that load their data asynchronously.
    /// </summary>
    public interface IWidgetViewModel
    {
        Task LoadData();
    }
}
