using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum representing the bannner ad's position. If a popup ad is created with
    /// a specified position, the ad will be positioned accordingly within its parent.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Top is the first member and therefore the enum's default value.
        /// </summary>
        Top,
        Bottom,
    }
}
