/*
 * Carries the current and new name for a configuration rename; both are [Required], so validation
 * rejects null or empty values.
 */
using System.ComponentModel.DataAnnotations;

namespace RangeConfigurator.Common.Models.Configuration
{
    public class ConfigurationRename
    {
        [Required]
        public string OldConfigurationName { get; set; }

        [Required]
        public string NewConfigurationName { get; set; }
    }
}
