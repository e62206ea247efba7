using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;

namespace MediaPlanner
{
    /// <summary>
    /// Makes and edits spots through the host's media database: a new spot is made of the items
    /// the user picks there, and a spot is edited as its first item in the host's editor.
    /// </summary>
    public static class PhonogramInput
    {
        /// <summary>
        /// A new spot of the given type made of the media items the user picks, or null when
        /// none is picked.
        /// </summary>
        public static Phonogram Get(MediaPlannerControl component, SpotType template, int showType)
        {
            List<ExternalPhonogram> items = component.DataAccessor.GetExternalPhonograms(component);
            if (items.Count == 0)
                return null;

            Phonogram phonogram = new Phonogram(component);
            foreach (ExternalPhonogram item in items)
            {
                phonogram.InnerPhonograms.Add(new ReferenceSet<IPhonogramItem>.ReferenceItem(item, null, null,
                    phonogram.InnerPhonograms.GetNewNumber()));
            }
            phonogram.Type = component.SpotShowTypes.FirstOrDefault(x => x.Template == template && x.ShowType == showType);
            return phonogram;
        }

        /// <summary>
        /// Opens the spot's media item in the host's editor; true when it was changed.
        /// </summary>
        public static bool Edit(MediaPlannerControl component, Phonogram phonogram, Control owner)
        {
            return component.CallbackTable.EditTrailer(owner.Handle.ToInt32(), phonogram.GetExternalPhonogram().Id);
        }
    }
}
