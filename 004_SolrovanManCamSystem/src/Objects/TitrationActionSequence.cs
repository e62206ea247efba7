/*
 * Models ordered lists of references to titration actions. A SequenceAction names a titration
 * action by id and gives its offset in seconds or percent, its element type and whether it is
 * executed. A TitrationActionSequence holds an ordered list of these plus element and block
 * attributes, media types, a group and a priority. Display text for the enum fields comes from
 * EnumNameUtils. Equality between sequences depends only on those attributes and the number of
 * actions, not on what the actions are.
 */
using System;
using System.Collections.Generic;
using Solrovan.AirSchedule;

namespace Solrovan.ManCamSystem.Objects
{
    public class SequenceAction
    {
        public SequenceAction()
        {
        }

        public SequenceAction(string titrationActionId)
        {
            TitrationActionId = titrationActionId;
        }

        /// <summary>
        /// Holds a TitrationAction id. ActionName is a separate field and is not filled from this
        /// one here.
        /// </summary>
        public string TitrationActionId = string.Empty;

        private string actionName = string.Empty;
        public string ActionName
        {
            get { return actionName; }
            set { actionName = value; }
        }

        private int offsetValue = 0;
        public int OffsetValue
        {
            get { return offsetValue; }
            set { offsetValue = value; }
        }

        /// <summary>
        /// Appends % when the offset is not in seconds: 30 with IsSecondsOffset false shows 30%,
        /// and with it true shows just 30.
        /// </summary>
        public string OffsetValueText
        {
            get
            {
                return string.Format("{0}{1}", this.offsetValue.ToString(), !this.IsSecondsOffset ? "%" : "");
            }
        }

        /// <summary>
        /// New actions default to a seconds offset, EndElement and Execute.
        /// </summary>
        bool isSecondsOffset = true;
        public bool IsSecondsOffset
        {
            get { return isSecondsOffset; }
            set { isSecondsOffset = value; }
        }

        ExecuteElementType executeElementType = ExecuteElementType.EndElement;
        public ExecuteElementType ExecuteElementType
        {
            get { return executeElementType; }
            set { executeElementType = value; }
        }

        CommandStatus cmdStatus = CommandStatus.Execute;
        public CommandStatus CmdStatus
        {
            get { return cmdStatus; }
            set { cmdStatus = value; }
        }

        public string ExecuteElementTypeText
        {
            get
            {
                return EnumNameUtils.GetExecuteElementTypeText(executeElementType);
            }
        }

        public string CommandStatusText
        {
            get
            {
                return EnumNameUtils.GetCommandStatusText(cmdStatus);
            }
        }
    }

    public class TitrationActionSequence
    {
        public TitrationActionSequence()
        { }

        public List<SequenceAction> ActionSequence = new List<SequenceAction>();

        private string elementUserAttribute = string.Empty;
        public string ElementUserAttribute
        {
            get { return elementUserAttribute; }
            set { elementUserAttribute = value; }
        }

        private string blockUserAttribute = string.Empty;
        public string BlockUserAttribute
        {
            get { return blockUserAttribute; }
            set { blockUserAttribute = value; }
        }

        private MediaType elementMediaType = MediaType.TYPE_NONE;
        public MediaType ElementMediaType
        {
            get { return elementMediaType; }
            set { elementMediaType = value; }
        }

        private BlockMediaType blockMediaType = BlockMediaType.UNDEFINED;
        public BlockMediaType BlockMediaType
        {
            get { return blockMediaType; }
            set { blockMediaType = value; }
        }

        private string group = string.Empty;
        public string Group
        {
            get { return group; }
            set { group = value; }
        }
        
        private int priority = 0;
        public int Priority
        {
            get { return priority; }
            set { priority = value; }
        }
        
        public string ElementMediaTypeName
        {
            get
            {
                return EnumNameUtils.GetElementMediaTypeText(ElementMediaType);
            }
        }

        public string BlockMediaTypeName
        {
            get
            {
                return EnumNameUtils.GetBlockMediaTypeText(BlockMediaType);
            }
        }

        /// <summary>
        /// Two distinct non-null sequences are equal when their GetHashCode values match, which
        /// happens when their composite key strings hash to the same value. Null equals only null.
        /// </summary>
        public static bool operator ==(TitrationActionSequence item1, TitrationActionSequence item2)
        {
            if (object.ReferenceEquals(item1, item2))
            {
                return true;
            }
            if (((object)item1 == null) || ((object)item2 == null))
            {
                return false;
            }
            return item1.GetHashCode().Equals(item2.GetHashCode());
        }

        public static bool operator !=(TitrationActionSequence item1, TitrationActionSequence item2)
        {
            return !(item1 == item2);
        }
        
        /// <summary>
        /// Requires exactly the same runtime type and then defers to the == operator, so an
        /// instance of a subclass never equals a base instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(this, obj)) 
            { 
                return true; 
            }
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }
            return this == (TitrationActionSequence)obj;
        }
        /// <summary>
        /// Joins the six attribute fields and the action count into one string and hashes it. For
        /// example, element attribute A, an empty block attribute, TYPE_MUSIC, UNDEFINED, an empty
        /// group, priority 0 and two actions give A__TYPE_MUSIC_UNDEFINED__0_2. Changing any of
        /// these values changes the hash, so a sequence must not be modified while it is a key in a
        /// hashed collection.
        /// </summary>
        public override int GetHashCode()
        {
            return string.Format("{0}_{1}_{2}_{3}_{4}_{5}_{6}",
                    this.ElementUserAttribute,
                    this.BlockUserAttribute,
                    this.ElementMediaType,
                    this.BlockMediaType,
                    this.Group,
                    this.Priority,
                    this.ActionSequence.Count).GetHashCode();
        }

        /// <summary>
        /// Checks only the six attribute fields against their defaults. A sequence that has actions
        /// but default attributes still counts as empty.
        /// </summary>
        public bool IsEmpty()
        {
            return string.IsNullOrEmpty(this.ElementUserAttribute) &&
                   string.IsNullOrEmpty(this.BlockUserAttribute) &&
                   this.ElementMediaType == MediaType.TYPE_NONE &&
                   this.BlockMediaType == BlockMediaType.UNDEFINED &&
                   string.IsNullOrEmpty(this.Group) &&
                   this.Priority == 0;
        }
    }
}
