/*
 * Maps a DeviceType to the matching IClock implementation and builds a new instance from the
 * shared ClockPararmeter on every call.
 */
using System;

namespace DeviceManagement.Controls.Clocks
{
    public class ClockFactory
    {
        public static IClock Create(DeviceType clockType, ClockPararmeter clockPararmeter)
        {
            switch (clockType)
            {
                case DeviceType.FingFaceZk:
                    return new FingFaceZkClock(clockPararmeter);
                case DeviceType.FaceZk:
                    return new FaceZkClock(clockPararmeter);
                case DeviceType.StVision:
                    return new StVisionClock(clockPararmeter);
                default:
                    // Any DeviceType not listed above throws instead of returning null.
                    throw new ArgumentOutOfRangeException("clockType", clockType, null);
            }
        }
    }
}
