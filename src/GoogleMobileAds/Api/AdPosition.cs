namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Determines where a BannerView will be located on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// Positions the view at the top center of the screen.
        Top,
        /// Positions the view at the bottom center of the screen.
        Bottom,
        /// Positions the view in the top left corner of the screen.
        TopLeft,
        /// Positions the view in the top right corner of the screen.
        TopRight,
        /// Positions the view in the bottom left corner of the screen.
        BottomLeft,
        /// Positions the view in the bottom right corner of the screen.
        BottomRight,
        /// Positions the view in the center of the screen.
        Center
    };
}
