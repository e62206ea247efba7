/*
 * Picks one language from strings holding two texts joined by the "-=-" marker, and applies it
 * recursively to the text of Windows Forms controls.
 */
using System;
using System.Windows.Forms;
using Solrovan.Helpers;
using Solrovan.Sys;
using D3API.Properties;

namespace Solrovan.Sys
{ 
    public static class TextTranslator
    {
        public static void TranslateGui(Control control)
        {
            foreach (Control child in control.Controls)
            {
                try
                {
                    string text = child.Text;
                    // Only text with the marker after its first character is translated; an
                    // exception in one child is swallowed and the loop moves on to the next
                    // sibling.
                    if(text.IndexOf("-=-") > 0)
                        child.Text = TranslateKey(text);

                    TranslateGui(child);
                }
                catch (Exception)
                {
                }

            }
        }


        /// <summary>
        /// Cuts everything from "{{" on, returns text after a leading "Z_" without splitting, and
        /// otherwise splits at the marker: "A-=-B{{x}}" gives "A" when the culture is 1049 and "B"
        /// for any other culture. Text without the marker comes back as is.
        /// </summary>
        public static string TranslateKey(string key)
        {
            if (string.IsNullOrEmpty(key))
                return key;

            var tail_pos = key.IndexOf("{{");
            var base_text = key;
            if (tail_pos >= 0)
                base_text = key.Substring(0, tail_pos);

            if(base_text.StartsWith("Z_"))
                return base_text.Substring(2);

            int pos = base_text.IndexOf("-=-");
            if (pos < 0) 
                return base_text;

            if (Configuration.GetCurrentCulture() == 1049)
                return base_text.Substring(0, pos);

            return base_text.Substring(pos + 3); 
        }
        
        /// <summary>
        /// Puts its first argument before the marker, so that argument is chosen under culture
        /// 1049.
        /// </summary>
        public static string RET(string russian, string english)
        {
            return TranslateKey(russian + "-=-" + english);
        }
    }
}
