namespace storm.controls.planningGrid
{
    /// <summary>
    /// One spot as an ad block cell shows it. Compared by value, so equal spot lists share cached
    /// widths.
    /// </summary>
    public sealed class TrailerInfo
    {
        /// <summary>Zero-based plan number of the spot; shown from 1.</summary>
        public readonly int Id;
        /// <summary>Version of the spot's placement, or null when the release state is shown.</summary>
        public readonly int? Version;
        /// <summary>True released, false not released, null unknown.</summary>
        public readonly bool? Released;
        public readonly bool Bonus;
        public readonly int Placement;
        public readonly int ReferenceItemNumber;
        /// <summary>Shows the identifier in letters (A, B, ..) rather than as a number.</summary>
        public readonly bool IsAlphaIdentifier;

        public TrailerInfo(int id, int? version, bool? released, bool bonus, int placement, int referenceItemNumber, bool isAlphaIdentifier)
        {
            Id = id;
            Version = version;
            Released = released;
            Bonus = bonus;
            Placement = placement;
            ReferenceItemNumber = referenceItemNumber;
            IsAlphaIdentifier = isAlphaIdentifier;
        }

        public string GetIdentifier()
        {
            return PhonogramIdentifierHelper.GetIdentifier(IsAlphaIdentifier, Id + 1);
        }

        public override bool Equals(object obj)
        {
            var other = obj as TrailerInfo;
            return other != null && Id == other.Id && Version == other.Version && Released == other.Released
                && Bonus == other.Bonus && Placement == other.Placement
                && ReferenceItemNumber == other.ReferenceItemNumber && IsAlphaIdentifier == other.IsAlphaIdentifier;
        }

        public override int GetHashCode()
        {
            return Id ^ (Version.GetHashCode() << 8) ^ (Released.GetHashCode() << 16) ^ (Bonus ? 1 << 24 : 0) ^ (Placement << 26);
        }
    }
}
