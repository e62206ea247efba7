/*
 * Holds the list of titration action sequences and persists it flat into one value container,
 * addressing every value by a backslash-joined path. The count sits at sequenceList\ActionsCount,
 * each sequence's fields under sequenceList\sequence_i\, and each action's fields under
 * sequenceList\sequence_i\actionSequence_j\. Load and Save must use the same names in the same
 * shape. Enum values are stored as integers.
 */
using System;
using System.Collections.Generic;

namespace Solrovan.ManCamSystem.Objects
{
    public class TitrationActionSequenceManager
    {
        public TitrationActionSequenceManager()
        {
        }

        public List<TitrationActionSequence> ActionSequence
        {
            get { return sequenceList; }
            set { sequenceList = value; }
        }

        List<TitrationActionSequence> sequenceList = new List<TitrationActionSequence>();

        string rootNodeName = "sequenceList";
        string actionNodeName = "sequence";
        string paramNodeName = "actionSequence";
        
        public void AddAction(TitrationActionSequence sequence)
        {
            sequenceList.Add(sequence);
        }

        /// <summary>
        /// List.Remove uses the overridden Equals of TitrationActionSequence. It therefore removes
        /// the first sequence with the same attributes and action count, which need not be the
        /// instance passed in.
        /// </summary>
        public void RemoveAction(TitrationActionSequence sequence)
        {
            sequenceList.Remove(sequence);
        }

        /// <summary>
        /// Appends to the current list without clearing it. A count that reads as null converts to
        /// 0, so no sequences or actions are loaded for it.
        /// </summary>
        public void Load(IValueContainer container)
        {
            if (container == null)
            {
                return;
            }
            int actionCount = System.Convert.ToInt32(container.GetValue(string.Format("{0}\\ActionsCount", rootNodeName)));
            for (int i = 0; i < actionCount; i++)
            {
                string actionName = string.Format("{0}_{1}", actionNodeName, i);
                TitrationActionSequence newSequence = new TitrationActionSequence();
                // Stored integers are cast straight to the enums, so a number outside an enum's
                // values still loads. EnumNameUtils later shows its fallback label for such a
                // value.
                newSequence.ElementMediaType = (MediaType)System.Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}\\ElementMediaType", rootNodeName, actionName)));
                newSequence.BlockMediaType = (BlockMediaType)System.Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}\\BlockMediaType", rootNodeName, actionName)));
                newSequence.ElementUserAttribute = System.Convert.ToString(container.GetValue(string.Format("{0}\\{1}\\ElementUserAttribute", rootNodeName, actionName)));
                newSequence.BlockUserAttribute = System.Convert.ToString(container.GetValue(string.Format("{0}\\{1}\\BlockUserAttribute", rootNodeName, actionName)));
                newSequence.Group = System.Convert.ToString(container.GetValue(string.Format("{0}\\{1}\\Group", rootNodeName, actionName)));
                newSequence.Priority = System.Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}\\Priority", rootNodeName, actionName)));
                int actionSequenceCount = System.Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}\\ActionSequenceCount", rootNodeName, actionName)));
                for (int j = 0; j < actionSequenceCount; j++)
                {
                    string paramName = string.Format("{0}_{1}", paramNodeName, j);
                    SequenceAction sequenceAction = new SequenceAction();
                    // The action id is stored under the key Name, and ActionName is not restored.
                    sequenceAction.TitrationActionId = System.Convert.ToString(container.GetValue(string.Format("{0}\\{1}\\{2}\\Name", rootNodeName, actionName, paramName)));
                    // ExecuteElementType is read from the key EndDuration. Save writes it under
                    // the same key, so the two must be changed together.
                    sequenceAction.ExecuteElementType = (ExecuteElementType)System.Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}\\{2}\\EndDuration", rootNodeName, actionName, paramName)));
                    sequenceAction.OffsetValue = System.Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}\\{2}\\OffsetValue", rootNodeName, actionName, paramName)));
                    // Save writes this flag as the integer 0 or 1. Convert.ToBoolean maps a
                    // numeric 0 to false and any other number to true.
                    sequenceAction.IsSecondsOffset = System.Convert.ToBoolean(container.GetValue(string.Format("{0}\\{1}\\{2}\\IsSecondsOffset", rootNodeName, actionName, paramName)));
                    sequenceAction.CmdStatus = (CommandStatus)System.Convert.ToInt32(container.GetValue(string.Format("{0}\\{1}\\{2}\\CmdStatus", rootNodeName, actionName, paramName)));
                    newSequence.ActionSequence.Add(sequenceAction);
                }
                sequenceList.Add(newSequence);
            }
        }
        public void Save(IValueContainer container)
        {
            if (container == null)
            {
                return;
            }
            // Overwrites existing paths but never removes paths for sequences or actions beyond
            // the new counts. Load reads only up to the counts, so such leftovers are not loaded.
            container.SetValue(string.Format("{0}\\ActionsCount", rootNodeName), sequenceList.Count);
            for (int i = 0; i < sequenceList.Count; i++)
            {
                TitrationActionSequence sequence = sequenceList[i];
                string actionName = string.Format("{0}_{1}", actionNodeName, i);
                container.SetValue(string.Format("{0}\\{1}\\ElementMediaType", rootNodeName, actionName), Convert.ToInt32(sequence.ElementMediaType));
                container.SetValue(string.Format("{0}\\{1}\\BlockMediaType", rootNodeName, actionName), Convert.ToInt32(sequence.BlockMediaType));
                container.SetValue(string.Format("{0}\\{1}\\ElementUserAttribute", rootNodeName, actionName), sequence.ElementUserAttribute);
                container.SetValue(string.Format("{0}\\{1}\\BlockUserAttribute", rootNodeName, actionName), sequence.BlockUserAttribute);
                container.SetValue(string.Format("{0}\\{1}\\Group", rootNodeName, actionName), sequence.Group);
                container.SetValue(string.Format("{0}\\{1}\\Priority", rootNodeName, actionName), sequence.Priority);
                // Load reads this count first to know how many actionSequence_j paths to read, so
                // it must match the loop below.
                container.SetValue(string.Format("{0}\\{1}\\ActionSequenceCount", rootNodeName, actionName), sequence.ActionSequence.Count);
                for (int j = 0; j < sequence.ActionSequence.Count; j++)
                {
                    string paramName = string.Format("{0}_{1}", paramNodeName, j);
                    SequenceAction sAction = sequence.ActionSequence[j];
                    container.SetValue(string.Format("{0}\\{1}\\{2}\\Name", rootNodeName, actionName, paramName), sAction.TitrationActionId);
                    container.SetValue(string.Format("{0}\\{1}\\{2}\\EndDuration", rootNodeName, actionName, paramName), Convert.ToInt32(sAction.ExecuteElementType));
                    container.SetValue(string.Format("{0}\\{1}\\{2}\\OffsetValue", rootNodeName, actionName, paramName), sAction.OffsetValue);
                    container.SetValue(string.Format("{0}\\{1}\\{2}\\IsSecondsOffset", rootNodeName, actionName, paramName), Convert.ToInt32(sAction.IsSecondsOffset));
                    container.SetValue(string.Format("{0}\\{1}\\{2}\\CmdStatus", rootNodeName, actionName, paramName), Convert.ToInt32(sAction.CmdStatus));
                }
            }
        }
    }
}
