using System;
using System.Drawing;

namespace storm.controls.planningGrid
{
    /// <summary>
    /// Description of a font in which every part may be left open (null) to be taken from another
    /// description by Join. Compared by value, so it serves as the key of FontCache.
    /// </summary>
    [Serializable]
    public struct VirtualFont : IEquatable<VirtualFont>
    {
        public readonly string FamilyName;
        public readonly float? Size;
        public readonly bool? Bold;
        public readonly bool? Italic;
        public readonly bool? Underline;

        public VirtualFont(string familyName, float? size, bool? bold, bool? italic, bool? underline)
        {
            FamilyName = familyName;
            Size = size;
            Bold = bold;
            Italic = italic;
            Underline = underline;
        }

        /// <summary>Leaves every part open.</summary>
        public static readonly VirtualFont Default = new VirtualFont(null, null, null, null, null);

        /// <summary>The system's default font, regular, with every part set.</summary>
        public static VirtualFont GetDefaultFont()
        {
            Font font = SystemFonts.DefaultFont;
            return new VirtualFont(font.FontFamily.Name, font.Size, false, false, false);
        }

        /// <summary>This description with the parts that other sets put over it.</summary>
        public VirtualFont Join(VirtualFont other)
        {
            return new VirtualFont(
                other.FamilyName ?? FamilyName,
                other.Size ?? Size,
                other.Bold ?? Bold,
                other.Italic ?? Italic,
                other.Underline ?? Underline);
        }

        /// <summary>A GDI font; open parts come from the system's default font.</summary>
        public Font MakeRealFont()
        {
            VirtualFont full = GetDefaultFont().Join(this);
            FontStyle style = FontStyle.Regular;
            if (full.Bold == true) style |= FontStyle.Bold;
            if (full.Italic == true) style |= FontStyle.Italic;
            if (full.Underline == true) style |= FontStyle.Underline;
            return new Font(full.FamilyName, full.Size.Value, style);
        }

        public bool Equals(VirtualFont other)
        {
            return FamilyName == other.FamilyName && Size == other.Size && Bold == other.Bold
                && Italic == other.Italic && Underline == other.Underline;
        }

        public override bool Equals(object obj)
        {
            return obj is VirtualFont && Equals((VirtualFont)obj);
        }

        public override int GetHashCode()
        {
            return (FamilyName ?? string.Empty).GetHashCode() ^ Size.GetHashCode()
                ^ (Bold.GetHashCode() << 2) ^ (Italic.GetHashCode() << 4) ^ (Underline.GetHashCode() << 6);
        }
    }
}
