/*
 * One service warning: an error code, its time, a description validated to at most 1000
 * characters, and a CustomDescription that has no length attribute.
 */
using RangeConfigurator.Common.Models.Error;
using System;
using System.ComponentModel.DataAnnotations;

namespace RangeConfigurator.Common.Models.Service
{
    public class ServiceWarning
    {
        public int ErrorCode { get; set; }

        public DateTime Timestamp { get; set; }

        [MaxLength(1000)]
        public string Description { get; set; }

        public string CustomDescription { get; set; }

    }
}
