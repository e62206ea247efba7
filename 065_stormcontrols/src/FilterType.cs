namespace storm.controls
{
    /// <summary>
    /// Kind of filter drop-down a column header shows. The second name of each value is the
    /// spelling the media planner's designers use.
    /// </summary>
    public enum FilterType
    {
        None = 0,
        Default = None,
        /// <summary>One value out of a list (ComboPopupControl).</summary>
        Single = 1,
        ComboBox = Single,
        /// <summary>Any values out of a checked list (CheckedPopupControl).</summary>
        Multiple = 2,
        Simple = Multiple,
        /// <summary>Typed text with * wildcards (FilterSelectionControl).</summary>
        RegularString = 3,
        TextBox = RegularString,
        /// <summary>A date range (DateSelectionControl).</summary>
        DateTime = 4,
        DateDoubleSelect = DateTime,
        /// <summary>A number range (FilterRangeControl).</summary>
        Range = 5,
        AlwaysDigit = Range
    }
}
