/*
 * Fills a lower-third text template by replacing four alias tokens with the title and artist of
 * the current and next player elements. Each alias is replaced only if the text contains it.
 */
using System;
using System.Collections.Generic;
using VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer.Models;

namespace VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer
{
	public static class LowerThirdTextProcessor
	{
		public const string CURRENT_TITLE_ALIAS  = "%C.Title%";
		public const string CURRENT_ARTIST_ALIAS = "%C.Artist%";
		public const string NEXT_TITLE_ALIAS     = "%N.Title%";
		public const string NEXT_ARTIST_ALIAS    = "%N.Artist%";

		public static string ProcessText(string     text,
										 PlayerElem current_elem,
										 PlayerElem next_elem)
		{
			// Null elements yield null values, which the replacement step turns into empty
			// strings.
			var aliases = BuildAliasDictionary(current_elem, next_elem);

			foreach (var pair in aliases)
			{
				// The text must not be null, since Contains is called on it. Replace is ordinal
				// and case-sensitive, so "Now: %C.Title%" with current Name "Song" becomes "Now:
				// Song".
				if(text.Contains(pair.Key))
					text = text.Replace(pair.Key,(pair.Value??String.Empty));
			}

			return text;
		}

		private static Dictionary<string, string> BuildAliasDictionary(PlayerElem current_elem,
																	   PlayerElem next_elem)
		{
			return new Dictionary<string, string>
				   {
					   {CURRENT_TITLE_ALIAS, current_elem?.Name},
					   {CURRENT_ARTIST_ALIAS, current_elem?.Artist},
					   {NEXT_TITLE_ALIAS, next_elem?.Name},
					   {NEXT_ARTIST_ALIAS, next_elem?.Artist}
				   };
		}
	}
}
