/*
 * Finds where a pattern occurs inside an array. The IndexOf iterators step through each position
 * from offset and ask IsMatch whether the whole pattern fits there and equals the elements,
 * element by element. The second overload also stops at the first place a break pattern begins.
 * SearchBytes is a separate scan over bytes that returns only the first hit. The IndexOf results
 * are lazy, so no comparison runs until the caller enumerates them.
 */
using System;
using System.Collections.Generic;

namespace NetHelpers
{
    public static class ArraysIndexer
    {
        /// <summary>
        ///     single pattern search
        /// </summary>
        public static IEnumerable<int> IndexOf<T>(int offset, T[] sourceArray, T[] seachPattern)
        {
            //Cycles through sourceArray elements:
            if (sourceArray.Length < offset)
            {
                yield return -1;
            }
            // Records whether any match was yielded, so the -1 sentinel appears only when the scan
            // finds nothing; for example, pattern {9} in {1,2} yields just -1.
            var hasItems = false;
            for (var i = offset; i < sourceArray.Length; i++)
            {
                //Calls IsMatch.
                if (IsMatch(sourceArray, i, seachPattern))
                {
                    hasItems = true;
                    yield return i;
                }
            }
            if (!hasItems)
            {
                yield return -1;
            }
        }

        public static IEnumerable<int> IndexOf<T>(int offset, T[] sourceArray, T[] searchPattern, T[] breakPattern)
        {
            //Cycles through sourceArray elements:
            if (sourceArray.Length < offset)
            {
                yield return -1;
            }
            for (var i = offset; i < sourceArray.Length; i++)
            {
                //Calls IsMatch.
                if (breakPattern.Length > 0 && IsMatch(sourceArray, i, breakPattern))
                {
                    // The whole sequence ends at the first position where breakPattern starts, so
                    // matches after it are never reported, and an empty breakPattern turns this
                    // check off. When nothing matches in range, this overload yields an empty
                    // sequence rather than -1.
                    yield break;
                }
                if (IsMatch(sourceArray, i, searchPattern))
                {
                    yield return i;
                }
            }
        }

        /// <summary>
        /// Elements are compared with object.Equals, so nulls and boxed values compare by value
        /// rather than by reference.
        /// </summary>
        public static bool IsMatch<T>(T[] source, int position, T[] pattern)
        {
            //If pattern will not fit at that position - return:
            var match = pattern.Length <= (source.Length - position);
            // The pattern has to fit before it is compared: with source length 5, position 3 and
            // pattern length 3, 3 <= 2 is false, so the result is false.
            if (!match)
            {
                return false;
            }
            //Cycles through the pattern to find the first miss:
            for (var i = 0; i < pattern.Length; i++)
            {
                //If find - return:
                if (object.Equals(source[position + i], pattern[i])) continue;
                match = false;
                break;
            }
            //Returns result of comparison where:
            return match;
        }

        public static int SearchBytes(this byte[] haystack, byte[] needle, int start_from = 0)
        {
            int len = needle.Length;
            // limit is the last start index at which the needle still fits; a haystack of 10 and a
            // needle of 3 give 7, and i runs up to 7 inclusive.
            var limit = haystack.Length - len;
            for (var i = start_from; i <= limit; i++)
            {
                var k = 0;
                for (; k < len; k++)
                {
                    if (needle[k] != haystack[i + k])
                    {
                        break;
                    }
                }
                // k reaches len only when no byte differed, which means every needle byte matched
                // at i.
                if (k == len)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
