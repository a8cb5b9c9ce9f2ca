/*
 * Implements IWidgetViewModel with no properties or commands. Its LoadData body is empty, so the
 * task it returns is already complete.
 */
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.CrossCore;
using VelmeRex.Core.Messages;
using VelmeRex.Core.ViewModels.Base;

namespace VelmeRex.Core
{
	using System.Threading.Tasks;

	using VelmeRex.Core.Models;
	using VelmeRex.Core.Services.TeamService;
	using VelmeRex.Core.Services.TextService;

	public class PreviousMatchesWidgetViewModel : MvxViewModel, IWidgetViewModel
	{
		public PreviousMatchesWidgetViewModel()
		{
		}

		public async Task LoadData()
		{
		}

	}
}
