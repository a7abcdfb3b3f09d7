namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the banner positions.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// The top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// The bottom of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// The upper left of the screen.
        /// </summary>
        TopLeft,
    }
}
