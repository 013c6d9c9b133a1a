/*
 * Pairs a configuration Id with two flags, Active and ActiveAnyway.
 */
namespace RangeConfigurator.Common.Models.Configuration
{
    public class ConfigurationStatus
    {
        public int Id { get; set; }

        public bool Active { get; set; }

        public bool ActiveAnyway { get; set; }
    }
}
