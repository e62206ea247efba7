/*
 * Collects, across all layout pages, the buttons whose next-button list targets a given id, and
 * returns them as new links back to those buttons.
 */
using System.Collections.Generic;
using System.Linq;

namespace NJM.Model
{
    public static class LayoutHelper
    {
        public static List<ButtonLink> GetPrevButtonArray(this ILayout layout, string btn_id)
        {
            var res = new List<ButtonLink>();

            foreach (var page in layout.Pages)
            {
                foreach (var button in page.Buttons)
                {
                    // A button is skipped when it has no next list or is the target itself. Only
                    // its first matching link counts, and that link's AutoStart is copied.
                    if (button.NextButtons != null && button.Id != btn_id)
                    {
                        var link = button.NextButtons.FirstOrDefault(x => x.BtnId == btn_id);
                        if (link != null)
                        {
                            res.Add(new ButtonLink(button.Id, link.AutoStart));
                        }
                    }
                }
            }

            return res;
        }
    }
}
