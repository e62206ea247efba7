/*
 * Provides a text-only phonogram with a default text and a non-negative duration. It is built with
 * base id -1 and hands its text and duration to the base type as named parameters.
 */
using System;
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    public class TextPhonogram : ExternalPhonogram
	{
	    private string text;
	    private int duration;

	   public TextPhonogram() : base(-1)
		{
	       text = "Phonogram text";
		}

		public override string Text
		{
			get { return text; }
			set { text = value; }
		}

		public override int Duration
		{
			get { return duration; }
			set
			{
				// Negative durations throw; zero is allowed.
				if (value < 0) throw new Exception("Значение длительности не д.б. <0");
				duration = value;
			}
		}

        /// <summary>
        /// Returns a new dictionary on each call with exactly two keys, "text" and "duration".
        /// </summary>
        public override Dictionary<string, object> GetParameters()
        {
            Dictionary<string, object> externalParameters = new Dictionary<string, object>();
            externalParameters.Add("text", Text);
            externalParameters.Add("duration", Duration);
            return externalParameters;
        }

        public override string ToString()
		{
            // Shows the localized label in brackets before the text.
            return string.Format("[{0}] {1}", Properties.Resources.Str_TextItemName, text);
		}
    }
}
