using System;

namespace Solrovan.ManCamSystem.Objects.Driver.Panasonic
{
    public class PanasonicHelper
    {
        /// <summary>
        /// Convert Protocol speed value to UI speed value
        /// - speed becomes faster as the protocol speed approaches 00 or 99
        /// - 00 = left/down, 50 = stop, 99 = right/up
        /// </summary>
        public static int ConvertSpeedValueToUser(int speed)
        {
            if (speed < 50)
            {
                speed = 50 - speed;
            }
            else if (speed > 50)
            {
                speed = speed - 50;
            }
            else
            {
                speed = 24;
            }

            return speed;
        }

        /// <summary>
        /// Convert UI speed value to Protocol value
        /// - speed becomes faster as the protocol speed approaches 01 or 99
        /// - 01 = left/down, 50 = stop, 99 = right/up; speed 50 moves as 49
        /// </summary>
        public static int ConvertSpeedValueToProtocol(int speed, SpeedType speed_type)
        {
            switch (speed_type)
            {
                case SpeedType.Left:
                    return 50 - Math.Min(speed, 49);
                case SpeedType.Stop:
                    return 50;
                case SpeedType.Right:
                    return 50 + Math.Min(speed, 49);
                default:
                    return speed;
            }
        }
    }
}
