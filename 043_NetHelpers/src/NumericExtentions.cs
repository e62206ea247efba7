/*
 * Parses a string to int and gives null instead of an exception for null or invalid input.
 */
namespace NetHelpers
{
    public static class NumericExtentions
    {
        public static int? TryGetInt(this string item)
        {
            if (int.TryParse(item, out var outInt))
            {
                return outInt;
            }

            return null;
        }
    }
}
