/*
 * A result pairing the Actived flag with a text Message.
 */
namespace RangeConfigurator.Common.Models.Configuration
{
    public class ConfigurationUpdateWarning
    {
        public bool Actived { get; set; }

        public string Message { get; set; }
    }
}
