/*
 * Declares the GUI operations for this program: supplying recorder and player device names, and
 * opening the generator and detector dialogs for an owner window handle.
 */
using System.Collections.Generic;
using D23API.Crud;
using SinusGenerator.Models;

namespace SinusGenerator.Managers
{
	public interface ISinusGeneratorGuiManager
	{
		void SetAudioDevices(IEnumerable<string> recorders, IEnumerable<string> players);

		void ShowGeneratorBrowserDialog(nint owner_window, IController<SinusGeneratorConfig> controller);

		/// <summary>
		/// The detector dialog gets a state provider as well as a controller, so it can show live
		/// detector state.
		/// </summary>
		void ShowDetectorBrowserDialog(nint owner_window, IController<SinusDetectorConfig> controller, IStateProvider<SinusDetectorState> state_provider);
	}
}
