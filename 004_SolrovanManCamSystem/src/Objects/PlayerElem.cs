/*
 * Describes one playable element and its enclosing block: ids, types, file name, title, artist,
 * position, runtime and two string dictionaries of user attributes. Equality is based on a hash of
 * a subset of the fields. Clone gives a copy with its own dictionaries, and ContainsAttribute
 * tests attribute filters against either dictionary.
 */
using System;
using System.Collections.Generic;

namespace Solrovan.ManCamSystem.Objects
{
    public class PlayerElem : ICloneable
    {
        public long blkId;
        public long elemId;
        public int elemType;
        public int blockType;

        public string blkFileName = string.Empty;

        public int posS10;
        public string title = string.Empty;
        public string artist = string.Empty;

        public Dictionary<string, string> elemUserAttribs = new Dictionary<string, string>();
        public Dictionary<string, string> blockUserAttribs = new Dictionary<string, string>();

        public double runtime;

        public PlayingElem playingElem;

        public PlayerElem()
        {
        }

        /// <summary>
        /// Two elements compare equal when GetHashCode returns the same value for both. That hash
        /// is built only from blkId, elemId, elemType, title and artist, so elements that differ
        /// only in other fields are treated as equal.
        /// </summary>
        public static bool operator ==(PlayerElem item1, PlayerElem item2)
        {
            // ReferenceEquals and the object casts below avoid calling this operator recursively.
            // Two nulls are equal; one null and one non-null are not.
            if (ReferenceEquals(item1, item2))
                return true;

            if (((object)item1 == null) || ((object)item2 == null))
                return false;

            return item1.GetHashCode() == item2.GetHashCode();
        }

        public static bool operator !=(PlayerElem item1, PlayerElem item2)
        {
            return !(item1 == item2);
        }

        public override bool Equals(Object obj)
        {
            if ((object)this == obj)
                return true;

            // A subclass instance never equals a plain PlayerElem, because the runtime types must
            // match before the operator comparison runs.
            if (obj == null || this.GetType() != obj.GetType())
                return false;

            return this == (PlayerElem)obj;
        }

        public override int GetHashCode()
        {
            // For example, blkId 5, elemId 7, elemType 1, title "A" and artist "B" hash the string
            // "5_7_1_A_B".
            return String.Format("{0}_{1}_{2}_{3}_{4}", blkId, elemId, elemType, title, artist).GetHashCode();
        }
        
        public bool IsEmpty()
        {
            // Returns true only when title and artist are both null or empty and posS10 is zero;
            // ids and attributes are not checked.
            return (String.IsNullOrEmpty(this.title) && String.IsNullOrEmpty(this.artist) && this.posS10 == 0);
        }

        public void Clear()
        {
            this.elemId = 0;
            this.elemType = 0;
            this.blockType = 0;
            this.posS10 = 0;
            this.blkFileName = string.Empty;
            this.artist = string.Empty;
            this.title = string.Empty;
            this.runtime = 0;
            this.playingElem = PlayingElem.None;
            this.blkId = 0;
            // The dictionaries are emptied in place, so any code holding them sees the change; a
            // clone has its own dictionaries and is not affected.
            this.elemUserAttribs.Clear();
            this.blockUserAttribs.Clear();
        }

        #region Clone
        /// <summary>
        /// Return deep copy of object
        /// </summary>
        /// <returns></returns>
        public Object Clone()
        {
            // Both dictionaries are rebuilt from the originals, so later attribute edits on either
            // object do not reach the other.
            return new PlayerElem()
            {
                elemId = this.elemId,
                elemType = this.elemType,
                blockType = this.blockType,
                posS10 = this.posS10,
                blkFileName = this.blkFileName,
                artist = this.artist,
                title = this.title,
                runtime = this.runtime,
                playingElem = this.playingElem,
                blkId = this.blkId,
                elemUserAttribs = new Dictionary<string, string>(this.elemUserAttribs),
                blockUserAttribs = new Dictionary<string, string>(this.blockUserAttribs),
            };
        }
        #endregion

        /// <summary>
        /// isUserAttrib selects elemUserAttribs when true and blockUserAttribs when false. A null
        /// or empty value only checks that the key exists; otherwise the stored value must match
        /// exactly. With elemUserAttribs holding genre=jazz, ("genre", null, true) and ("genre",
        /// "jazz", true) return true. ("genre", "rock", true) returns false, and ("genre", "jazz",
        /// false) returns false unless the block dictionary holds that pair.
        /// </summary>
        public bool ContainsAttribute(string userAttrib, string value, bool isUserAttrib)
        {
            if (isUserAttrib)
            {
                if (elemUserAttribs.ContainsKey(userAttrib) && String.IsNullOrEmpty(value))
                    return true;
                else if (elemUserAttribs.ContainsKey(userAttrib) && !String.IsNullOrEmpty(value) && elemUserAttribs[userAttrib] == value)
                    return true;

                return false;
            }

            if (blockUserAttribs.ContainsKey(userAttrib) && String.IsNullOrEmpty(value))
                return true;
            else if (blockUserAttribs.ContainsKey(userAttrib) && !String.IsNullOrEmpty(value) && blockUserAttribs[userAttrib] == value)
                return true;

            return false;
        }

        public override string ToString()
        {
            // Each pair is written inside the braces, so a single attribute gives "{Name:genre,
            // value:jazz}".
            string userElems = "{";
            foreach (KeyValuePair<string, string> pair in elemUserAttribs)
            {
                userElems += String.Format("Name:{0}, value:{1}", pair.Key, pair.Value);
            }
            userElems += "}";

            string userBlocks = "{";
            foreach (KeyValuePair<string, string> pair in blockUserAttribs)
            {
                userBlocks += String.Format("Name:{0}, value:{1}", pair.Key, pair.Value);
            }
            userBlocks += "}";

            return String.Format("BlkId:{0}, ElemId:{1}, elemType:{2}, blockType:{3}, artist:{4}, title:{5}, posS10:{6}, elementAttrs:{7}, blockAttrs:{8}, blkFileName:{9}", blkId, elemId, elemType, blockType, artist, title, posS10, userElems, userBlocks, blkFileName);
        }
    }
}
