namespace Telvedor.GuiComponents.Common.Types
{
    /// <summary>
    /// Text of one popup; both parts default to an empty string, never null.
    /// </summary>
    public class PopupMessage
    {
        /// <summary>
        /// Gets or sets the headline.
        /// </summary>
        /// <value>
        /// The headline.
        /// </value>
        public string Headline { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the message text.
        /// </summary>
        /// <value>
        /// The message text.
        /// </value>
        public string MessageText { get; set; } = string.Empty;
    }
}
