/*
 * Describes spot show types: numeric codes 0, 1 and 2 map to the three built-in spot types, and
 * any other code is a custom type. A custom type carries a separate Template spot type chosen at
 * construction or through ChangeTemplate. For built-in types the template always equals the
 * built-in type. Instances compare equal and sort by Id, and an extension method finds a type by
 * its code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace MediaPlanner.ObjectModel
{
    public static class SpotShowTypeExt
    {
        /// <summary>
        /// Returns the first entry with the given code, or null when no entry has it.
        /// </summary>
        public static SpotShowType GetCustomSpotShowType(this List<SpotShowType> spot_show_types, int show_type)
        {
            return spot_show_types.FirstOrDefault(x => x.ShowType == show_type);
        }
    }

    public class SpotShowType : BusinessEntity, IComparable<SpotShowType>, IComparable, ICloneable
    {
        /// <summary>
        /// ShowType is assigned before ChangeTemplate because the template rule reads SpotType,
        /// which is derived from ShowType.
        /// </summary>
        public SpotShowType(int id, int type, string name, bool system = true, SpotType template = SpotType.ShowSpot)
        {
            Id = id;
            ShowType = type;
            Name = name;
            SystemType = system;
            ChangeTemplate(template);
        }

        public void ChangeTemplate(SpotType spot_type)
        {
            // For codes 0 to 2 the argument is ignored. For example, code 1 always gets the
            // SponsoringSpot template, while code 5 with DirectInclusionSpot keeps
            // DirectInclusionSpot.
            Template = SpotType == SpotType.CustomSpot ? spot_type : SpotType;
        }

        /// <summary>
        /// The code of the built-in sponsorship show type, which maps to the sponsoring spot type.
        /// </summary>
        public const SpotType SponsorShip = SpotType.SponsoringSpot;

        public string Name { get; set; }

        [Browsable(false)]
        public SpotType Template { get; private set; }

        [Browsable(false)]
        public int ShowType { get; private set; }

        [Browsable(false)]
        public bool SystemType { get; private set; }

        /// <summary>
        /// True for code 0, and for custom codes above 2 whose Template is the enum's zero value;
        /// all other cases return false.
        /// </summary>
        public bool IsShowSpot()
        {
            if (ShowType == 0)
                return true;

            if (ShowType > 2 && Template == 0)
                return true;

            return false;
        }

        public string TemplateName
        {
            get
            {
                switch (Template)
                {
                    case SpotType.ShowSpot:
                        return Properties.Resources.Str_PhonogramType_BlockShow;
                    case SpotType.SponsoringSpot:
                        return Properties.Resources.Str_PhonogramType_Sponsoring;
                    case SpotType.DirectInclusionSpot:
                        return Properties.Resources.Str_PhonogramType_DirectInclusion;
                }
                // Templates other than the three built-in ones have no display name.
                return string.Empty;
            }
        }

        [Browsable(false)]
        public SpotType SpotType
        {
            get 
            {
                // Negative codes also fall to CustomSpot.
                switch (ShowType)
                {
                    case 0:
                        return SpotType.ShowSpot;
                    case 1:
                        return SpotType.SponsoringSpot;
                    case 2:
                        return SpotType.DirectInclusionSpot;
                    default:
                        return SpotType.CustomSpot;
                }
            }
        }

        public override string ToString()
        {
            return Name;
        }

        public object Clone()
        {
            // Passing Template keeps a custom type's template in the copy, while a built-in type
            // derives the same template again.
            return new SpotShowType(Id, ShowType, Name, SystemType, Template);
        }

        /// <summary>
        /// Both null, or the same instance, counts as equal; a single null does not; otherwise only
        /// the Ids are compared, so the name and code play no part.
        /// </summary>
        public static bool operator ==(SpotShowType type1, SpotShowType type2)
        {
            if (Object.ReferenceEquals(type1, type2))
                return true;

            if (Object.Equals(type1, null) || Object.Equals(type2, null))
                return false;

            return type1.Id == type2.Id;
        }

        public static bool operator !=(SpotShowType type1, SpotShowType type2)
        {
            return !(type1 == type2);
        }

        public override bool Equals(object obj)
        {
            // Any non-SpotShowType argument, including null, gives false.
            return obj is SpotShowType && this == (SpotShowType)obj;
        }

        public override int GetHashCode()
        {
            return 0;
        }

        #region IComparable<SpotShowType> Members

        int IComparable<SpotShowType>.CompareTo(SpotShowType other)
        {
            return this.Id.CompareTo(other.Id);
        }

        #endregion

        #region IComparable Members

        int IComparable.CompareTo(object obj)
        {
            // The argument is cast without a check, so it must be a SpotShowType.
            return this.Id.CompareTo(((SpotShowType)obj).Id);
        }

        #endregion
    }
}
