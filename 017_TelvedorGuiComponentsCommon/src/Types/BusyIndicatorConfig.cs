/*
 * Plain settings holder: a modal flag, a display time and a start delay.
 */
namespace Telvedor.GuiComponents.Common.Types
{
    public class BusyIndicatorConfig
    {
        public bool Modal { get; set; }
        public int DisplayTimeInMs { get; set; }
        public int StartDelayInMs { get; set; }
    }
}
