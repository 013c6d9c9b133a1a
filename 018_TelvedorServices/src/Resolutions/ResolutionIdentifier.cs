namespace Telvedor.Services.Resolutions
{
    /// <summary>
    /// None is 0, so a default value means no resolution. Custom marks a size that is not in this
    /// list.
    /// </summary>
    public enum ResolutionIdentifier
    {
        /// <summary>
        /// No resolution
        /// </summary>
        None = 0,

        /// <summary>
        /// Svga Resolution with 800x600 px
        /// </summary>
        Svga,

        /// <summary>
        /// Hd720 Resolution with 1280x720 px
        /// </summary>
        Hd720,

        /// <summary>
        /// Wxga Resolution with 1366x768 px
        /// </summary>
        Wxga,

        /// <summary>
        /// Full HD Resolution with 1920x1080 px
        /// </summary>
        FullHd,

        /// <summary>
        /// Wuxga Resolution with 1920x1200 px
        /// </summary>
        Wuxga,

        /// <summary>
        /// Custom Resolution with unknown values
        /// </summary>
        Custom
    }
}
