/*
 * Clamps value into [min, max]; when min exceeds max, max wins.
 */
using System;

namespace CommonUtils.Extensions {
    public static class IntExtensions {
        public static int Bound(this int value, int min, int max) {
            return Math.Min(max, Math.Max(min, value));
        }
    }
}
