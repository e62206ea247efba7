/*
 * Holds the current and next player elements as one pair, filled either by the constructor or by
 * the property setters.
 */
using VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer.Models;

namespace VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer
{
	public class ActionStateParams
	{
		public PlayerElem CurrentElem { get; set; }
		public PlayerElem NextElem    { get; set; }

		public ActionStateParams(PlayerElem current_elem,
								 PlayerElem next_elem)
		{
			CurrentElem = current_elem;
			NextElem    = next_elem;
		}

		/// <summary>
		/// Leaves both elements null until their setters are called.
		/// </summary>
		public ActionStateParams()
		{

		}
	}
}
