using System.Threading.Tasks;

namespace VelmeRex.Core.Services.TestDataService
{
    /// <summary>
    /// Asynchronous contract to fill the app with test data or wipe the database.
    /// </summary>
    public interface ITestDataService
    {
        Task FillAppWithTestData();

        Task WipeDatabase();
    }
}
