namespace Telvedor.GuiComponents.Common.Types
{
    /// <summary>
    /// Popup symbols and the support link base; strings default to empty.
    /// </summary>
    public class PopupSettings
    {
        /// <summary>
        /// Gets or sets the qr code base URL.
        /// </summary>
        /// <value>
        /// The qr code base URL.
        /// </value>
        public string QrCodeBaseUrl { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the fatal error symbol.
        /// </summary>
        /// <value>
        /// The fatal error symbol.
        /// </value>
        public string FatalErrorSymbol { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the error symbol.
        /// </summary>
        /// <value>
        /// The error symbol.
        /// </value>
        public string ErrorSymbol { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the warning symbol.
        /// </summary>
        /// <value>
        /// The warning symbol.
        /// </value>
        public string WarningSymbol { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the information symbol.
        /// </summary>
        /// <value>
        /// The information symbol.
        /// </value>
        public string InformationSymbol { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the wink symbol.
        /// </summary>
        /// <value>
        /// The wink symbol.
        /// </value>
        public string WinkSymbol { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the wink time in ms.
        /// </summary>
        /// <value>
        /// The wink time in ms.
        /// </value>
        public int WinkTimeInMs { get; set; } = 5000;
    }
}
