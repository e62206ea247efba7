/*
 * Helpers for media plan owners and root schedules: a dialog to pick owners from the user list, a
 * check helper that pre-marks current owners, a text join of owner names, and creation of a
 * placeholder root schedule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace MediaPlanner.ObjectModel
{
    public static class MediaPlannerEntityHelper
    {
        public static IEnumerable<User> EditMediaplanOwners(List<User> users, List<User> owners, IWin32Window wnd_owner)
        {
            var dlg = new MediaPlanner.Forms.ManagersEditor();
            dlg.LBox.DataSource = users;
            dlg.LBox.DisplayMember = "FullName";
            dlg.StartPosition = FormStartPosition.CenterParent;

            // выделить владельцев
            foreach (var owner in owners) SetItemChecked(dlg.LBox, owner, true);

            var res = dlg.ShowDialog(wnd_owner);
            // Cancelling returns the current owners unchanged.
            if (res != DialogResult.OK) return owners;

            // должен быть хотя бы 1 владелец
            if (dlg.LBox.CheckedItems.Count == 0)
            {
                MessageBox.Show("Managers list can't be empty.", "Managers", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return owners;
            }

            // The new owners are the checked users; Cast is deferred, so the sequence reads the
            // dialog's CheckedItems when enumerated.
            return dlg.LBox.CheckedItems.Cast<User>();
        }

        public static void SetItemChecked(CheckedListBox lb, object item, bool check_value)
        {
            var ind = lb.Items.IndexOf(item);
            // Items not in the list are ignored.
            if (ind >= 0) lb.SetItemChecked(ind, check_value);
        }

        public static string MediaplanOwnersToString(List<User> owners)
        {
            var res = new StringBuilder();
            // Each name is followed by "; ", so two owners give "X; Y; " with a trailing
            // separator.
            foreach (var ow in owners) res.AppendFormat("{0}; ", ow.FullName);
            return res.ToString();
        }

        public static Schedule CreateRootSchedule(int tariff_scale_id)
        {
            return new Schedule { Name = " ---- ", TariffScaleId = tariff_scale_id };
        }
    }
}
