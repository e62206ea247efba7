namespace SinusGenerator.UI
{
	using System.Collections.Generic;
	using System.Linq;
	using D23API.Crud;
	using SinusGenerator.Managers;
	using SinusGenerator.Models;
	using SinusGenerator.UI.Utils;
	using SinusGenerator.UI.ViewModels.Dialogs;

	/// <summary>
	/// The generator and detector browsers that SinusGenerator (023) asks for: generators play on
	/// the players, detectors listen on the recorders.
	/// </summary>
	public class SinusGeneratorGuiManager : ISinusGeneratorGuiManager
	{
		private IReadOnlyCollection<string> _recorders = new string[0];
		private IReadOnlyCollection<string> _players = new string[0];

		public void SetAudioDevices(IEnumerable<string> recorders, IEnumerable<string> players)
		{
			_recorders = recorders.ToList();
			_players = players.ToList();
		}

		public void ShowGeneratorBrowserDialog(nint owner_window, IController<SinusGeneratorConfig> controller)
		{
			SinusGeneratorDialogManager.ShowDialog(new SinusGeneratorBrowserViewModel(controller, _players), owner_window);
		}

		public void ShowDetectorBrowserDialog(nint owner_window, IController<SinusDetectorConfig> controller, IStateProvider<SinusDetectorState> state_provider)
		{
			SinusGeneratorDialogManager.ShowDialog(new SinusDetectorBrowserViewModel(controller, state_provider, _recorders), owner_window);
		}
	}
}
