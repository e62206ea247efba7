/*
 * Shifts tick counts between DateTime ticks and ticks measured from startDate by subtracting or
 * adding startDate.Ticks; a value equal to startDate.Ticks maps to 0 and back again.
 */
using System;

namespace RouterManualControl {
	public class Converter {
		private Converter() {
		}
		private static DateTime startDate = new DateTime(1601, 1, 1);

		public static long FromTicksToFileTimeTicks(long ticks) {
			return ticks - startDate.Ticks;
		} // Converter.FromTicksToFileTimeTicks

		public static long FromFileTimeTicksToTicks(long ticks) {
			return ticks + startDate.Ticks;
		} // Converter.FromFileTimeTicksToTicks

	} // class Converter
} // namespace RouterManualControl
