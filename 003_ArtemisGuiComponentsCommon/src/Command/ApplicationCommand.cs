/*
 * Carries a command type and its payload, both held as strings.
 */
namespace Artemis.GuiComponents.Common.Command
{
    public class ApplicationCommand
    {
        public string CommandType { get; set; }

        public string Payload { get; set; }
    }
}
