namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the ad positions supported by <see cref="BannerView"/>. The ad may not be
    /// placed exactly at the values in this enum as some devices may have notches or other screen
    /// cutouts on them. The ad will be placed within the bounds of the safe screen area.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Positions an ad at the top of the screen. If the device has a screen
        /// cutout, this position will be below the cutout
        /// </summary>
        Top = 0,

        /// <summary>
        /// Positions an ad at the bottom of the screen. If the device has a screen
        /// cutout, this position will be above the cutout
        /// </summary>
        Bottom = 1,

        /// <summary>
        /// Positions an ad at the top left of the screen, to the right of any screen
        /// cutout that may be present
        /// </summary>
        TopLeft = 2,

        /// <summary>
        /// Positions an ad at the top right of the screen, to the left of any screen
        /// cutout that may be present
        /// </summary>
        TopRight = 3,

        /// <summary>
        /// Positions an ad at the bottom left of the screen, to the right of any
        /// screen cutout that may be present
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        /// Positions an ad at the bottom right of the screen, to the left of any
        /// screen cutout that may be present
        /// </summary>
        BottomRight = 5,

        /// <summary>
        /// Positions an ad at the middle of the screen. If the device has a screen
        /// cutout, the ad will be centered between the top and bottom cutouts
        /// </summary>
        Center = 6,
    }
}
