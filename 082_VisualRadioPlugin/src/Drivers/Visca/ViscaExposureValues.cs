/*
 * Extension methods that turn integer exposure values into display text. The generic shutter, iris
 * and gain versions print the value as hex with at least two digits, so 5 gives "0x05" and 0x1A3
 * gives "0x1A3". The TeleView versions look codes up in fixed tables.
 */
namespace VisualRadioPlugin.Drivers.Visca
{
	public static class ViscaExposureValues
	{
		public static string ToShutterString(this int value)
		{
			return $"0x{value:X2}";
		}

		public static string TeleViewShutterToString(this int value)
		{
			switch (value)
			{
				case 0x00: return "1/25";
				case 0x01: return "1/30";
				case 0x02: return "1/50";
				case 0x03: return "1/60";
				case 0x04: return "1/90";
				case 0x05: return "1/100";
				case 0x06: return "1/120";
				case 0x07: return "1/180";
				case 0x08: return "1/250";
				case 0x09: return "1/350";
				case 0x0a: return "1/500";
				case 0x0b: return "1/1000";
				case 0x0c: return "1/2000";
				case 0x0d: return "1/3000";
				case 0x0e: return "1/4000";
				case 0x0f: return "1/6000";
				case 0x10: return "1/10000";
				// Negative codes and codes above 0x10 fall outside the table.
				default:
					return "Undefined";
			}
		}

		public static string ToIrisString(this int value)
		{
			// Zero is the only iris value shown as a word rather than hex.
			if (value == 0)
				return "Close";
			else
				return $"0x{value:X2}";
		}

		public static string TeleViewIrisToString(this int value)
		{
			switch (value)
			{
				case 0x00: return "Close";
				case 0x01: return "F11.0";
				case 0x02: return "F9.6";
				case 0x03: return "F8.0";
				case 0x04: return "F6.8";
				case 0x05: return "F5.6";
				case 0x06: return "F4.8";
				case 0x07: return "F4.0";
				case 0x08: return "F3.4";
				case 0x09: return "F2.8";
				case 0x0a: return "F2.4";
				case 0x0b: return "F2.0";
				case 0x0c: return "F1.8";
				default:
					return "Undefined";
			}
		}

		public static string ToGainString(this int value)
		{
			return $"0x{value:X2}";
		}

		public static string PtzOpticsColorTempValueToString(this int value)
		{
			// Each step adds 100 K to a 2500 K base, so 30 gives 2500 + 3000 = "5500K".
			return $"{2500 + (value * 100)}K";
		}
	}
}
