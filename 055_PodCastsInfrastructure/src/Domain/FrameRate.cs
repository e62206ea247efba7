/*
 * Standard frame rates with labels. It snaps a measured rate to the nearest standard rate and
 * turns a rate into seconds per frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PodCasts.Infrastructure.Domain
{
    public struct FrameRate
    {
        public const double FPS24_1 = 23.976023976023978;
        public const double FPS24 = 24.0;
        public const double FPS25 = 25.0;
        public const double FPS30_1 = 29.970029970029973;
        public const double FPS30 = 30.0;
        public const double FPS50 = 50.0;
        public const double FPS60_1 = 59.940059940059946;
        public const double FPS60 = 60.0;

        /// <summary>
        /// A new dictionary is built on every read, so a caller that changes its copy affects no
        /// one else.
        /// </summary>
        public static Dictionary<string, double> FrameRateDictionary
        {
            get
            {
                return new Dictionary<string, double>()
                {
                    {"23.976fps", FPS24_1},
                    {"24fps", FPS24},
                    {"25fps", FPS25},
                    {"29.97fps", FPS30_1},
                    {"30fps", FPS30},
                    {"50fps", FPS50},
                    {"59.94fps", FPS60_1},
                    {"60fps", FPS60}
                };
            }
        }

        /// <summary>
        /// Picks the standard value with the smallest absolute distance. For example, 29.9 is 0.07
        /// from 29.97 and 0.1 from 30, so 29.97 is returned.
        /// </summary>
        public static double Closest(double frame_rate)
        {
            return FrameRateDictionary.Values.OrderBy(x => Math.Abs(frame_rate - x)).First();
        }

        public static double FrameTime(double frame_rate)
        {
            var frame_time = 1.0 / frame_rate;
            // A rate of 0 gives an infinite frame time, which is returned as 0. For example, 25
            // gives 0.04.
            if (double.IsInfinity(frame_time))
            {
                return 0.0;
            }

            return frame_time;
        }

        public static string Description(double frame_rate)
        {
            // Uses the same nearest-match rule as Closest but returns the label, so 24.1 gives
            // "24fps".
            var description = FrameRateDictionary.OrderBy(x => Math.Abs(frame_rate - x.Value)).First();
            return description.Key;
        }
    }
}
