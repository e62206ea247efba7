/*
 * Converts plan numbers to and from spreadsheet-column style letter identifiers, where 1 is A, 26
 * is Z and 27 is Aa, with only the first letter upper case. Parsing tries a positive short number
 * first and falls back to letters in either case.
 */
using System;
using System.Windows.Forms;

namespace storm.controls.planningGrid
{
    public static class PhonogramIdentifierHelper
    {
        private const char A = 'A';
        private const int LETTER_LENGTH = 26;
        private const string ALL_LETTERS_PATTERN = "^[a-zA-Z]+$";

        public static string GetIdentifier(bool is_alpha_identifier, int plan_number)
        {
            if (!is_alpha_identifier || plan_number < 1)
                return plan_number.ToString();

            string id = string.Empty;

            // Bijective base 26: subtracting one before each digit makes 27 produce A, then plan
            // number 1 and another A, giving AA before casing.
            for (; plan_number > 0; plan_number = (plan_number - 1) / LETTER_LENGTH)
                id = ((char)((plan_number - 1) % LETTER_LENGTH + A)).ToString() + id;

            if (id.Length == 1)
                return id;

            string second_part = id.Substring(1).ToLowerInvariant();
            return id[0].ToString() + second_part;
        }

        public static bool TryParsePhonogramPlanNumber(string identifier, out int plan_number)
        {
            short number;
            // Numbers outside short range, or below 1, go to the letter parser, which rejects
            // anything not purely alphabetic.
            if (!short.TryParse(identifier, out number) || number < 1)
                return TryParsePlanNumberFromAlphaIdentifier(identifier, out plan_number);

            plan_number = number;
            return true;
        }

        private static bool TryParsePlanNumberFromAlphaIdentifier(string alpha_identifier, out int plan_number)
        {
            plan_number = 0;
            if (!System.Text.RegularExpressions.Regex.IsMatch(alpha_identifier, ALL_LETTERS_PATTERN))
                return false;

            alpha_identifier = alpha_identifier.ToUpperInvariant();
            long id = 0;
            foreach (var ch in alpha_identifier)
            {
                id *= LETTER_LENGTH;
                // Each letter adds 1 to 26, so AB gives 1*26+2 = 28.
                id += ch - A + 1;
            }

            plan_number = (int)id;
            return true;
        }
    }
}
