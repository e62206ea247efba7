/*
 * One auto-deletion entry: the media type and category it applies to, the delays in seconds before
 * expiry and deletion, and the action. The edit dialog works on a Clone copy and only reassigns
 * its properties, so the original stays unchanged until OK.
 */
using System;
using Solrovan.Helpers;

namespace MdbTasks
{
    public class ContractCategoryDeleteSettings : ICloneable
    {
        public Solrovan.MediaType Type { get; set; }
        public string Category { get; set; }

        public ulong SecondsToExpire { get; set; }
        public ulong SecondsToDelete { get; set; }
        private ActionTypes _actionType;

        public ActionTypes ActionType
        {
            get { return _actionType; }
            set { _actionType = value; }
        }

        /// <summary>
        /// Member order sets the combo's order, and each member's description key is looked up by
        /// the form's ToValueDescriptionList.
        /// </summary>
        public enum ActionTypes
        {
            //These attributes are evaluated in the form thru reflection.
            [LocalizedDescription("only_from_category", typeof(Properties.Resources))] DeleteFromCategory,
            [LocalizedDescription("from_mdb", typeof(Properties.Resources))] DeleteFromMdb,
            [LocalizedDescription("move_to_archive", typeof(Properties.Resources))] MoveToArchive
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
