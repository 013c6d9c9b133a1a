/*
 * Carries an old and a new group name within a configuration; both names are [Required], and
 * validation rejects names over 100 characters, the same limit as Group.Name.
 */
using System.ComponentModel.DataAnnotations;

namespace RangeConfigurator.Common.Models.Group
{
    public class UpdateGroup
    {
        [Required]
        [MaxLength(100)]
        public string OldName { get; set; }
        [Required]
        [MaxLength(100)]
        public string NewName { get; set; }
        [Required]
        public string Configuration { get; set; }
    }
}
