using RangeConfigurator.Common.Enums;
using RangeConfigurator.Common.Models.Device;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace RangeConfigurator.Common.Models.Service
{
    /// <summary>
    /// The MaxLength values on Name and IPAddress are DataAnnotations validation limits. Keep them
    /// in step with Register.
    /// </summary>
    public class Service
    {
        /// <summary>
        /// Id
        /// </summary>
        /// <example>1</example>
        public int? Id { get; set; }
        /// <summary>
        /// Name
        /// </summary>
        /// <example>Service A</example>
        [MaxLength(150)]
        public string Name { get; set; }
        /// <summary>
        /// Broker as a string
        /// </summary>
        /// <example>A.Brokkeri</example>
        [MaxLength(200)]
        public string IPAddress { get; set; }
        /// <summary>
        /// Wink
        /// </summary>
        /// <example>false</example>
        public bool Wink { get; set; }

        /// <summary>
        /// Device information
        /// </summary>
        public Device.Device DeviceInformation { get; set; }

        /// <summary>
        /// Warnings has no default value, so it stays null until it is set.
        /// </summary>
        public ICollection<ServiceWarning> Warnings { get; set; }
        /// <summary>
        /// Service information as a json object
        /// </summary>
        public string ServiceInformation { get; set; }

        public string WebSocketConnectionId { get; set; }

        public Enums.Enums.ConnectionType ConnectionType { get; set; }

        public List<string> Groups { get; set; }

        /// <summary>
        /// Status is a plain int here, while ServiceWithGroups carries Status as a bool.
        /// </summary>
        public int Status { get; set; }

        public bool IsGroupChild { get; set; }

        public string DeviceMacAddress { get; set; }

        public string ServiceGroup { get; set; }    
    }
}
