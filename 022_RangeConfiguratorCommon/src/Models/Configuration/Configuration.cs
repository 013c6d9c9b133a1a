/*
 * Holds a configuration's id, name, active flag and creation time; WorkingOn is nullable, so it
 * has three states.
 */
using System;

namespace RangeConfigurator.Common.Models.Configuration
{
    public class Configuration
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool Active { get; set; }

        public DateTime CreatedAt { get; set; }

        public bool? WorkingOn { get; set; }
    }
}
