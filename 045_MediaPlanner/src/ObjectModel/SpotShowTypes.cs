/*
 * Builds, once at type initialization, the shared list of three built-in spot show types with ids
 * 1 to 3. All three are flagged true and use SpotType.ShowSpot.
 */
using System.Collections.Generic;
using MediaPlanner.DataAccess;
using System.Windows.Forms;
using CommonUtils;
using D3API.Common;
using MediaPlanner.ObjectModel;
using Solrovan.Sys;



namespace MediaPlanner.ObjectModel
{
    public class SpotShowTypes
    {
        private static readonly List<SpotShowType> _defaultSpotShowTypes;

        static SpotShowTypes()
        {
            _defaultSpotShowTypes = new List<SpotShowType>();
            _defaultSpotShowTypes.Add(new SpotShowType(1, 0, Properties.Resources.Str_PhonogramType_BlockShow, true, ObjectModel.SpotType.ShowSpot));
            _defaultSpotShowTypes.Add(new SpotShowType(2, 1, Properties.Resources.Str_PhonogramType_Sponsoring, true, ObjectModel.SpotType.ShowSpot));
            _defaultSpotShowTypes.Add(new SpotShowType(3, 2, Properties.Resources.Str_PhonogramType_DirectInclusion, true, ObjectModel.SpotType.ShowSpot));       
        }

        /// <summary>
        /// Returns the same list instance on every call, so changes made by one caller are seen by
        /// all.
        /// </summary>
        public static List<SpotShowType> DefaultSpotShowTypes { get { return _defaultSpotShowTypes; } }
    }
}
