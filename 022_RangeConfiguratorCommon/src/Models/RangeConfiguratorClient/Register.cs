using RangeConfigurator.Common.Models.Device;
using RangeConfigurator.Common.Models.Service;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace RangeConfigurator.Common.Models.RangeConfiguratorClient
{
    /// <summary>
    /// The MaxLength limits on Name and IPAddress match those on Service.
    /// </summary>
    public class Register
    {
        public string WebSocketConnectionId { get; set; }

        public Enums.Enums.ConnectionType ConnectionType { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [MaxLength(150)]
        public string Name { get; set; }
        /// <summary>
        /// Broker as a string
        /// </summary>
        [MaxLength(200)]
        public string IPAddress { get; set; }
        /// <summary>
        /// Wink
        /// </summary>
        public bool Wink { get; private set; }
        /// <summary>
        /// Device information
        /// </summary>
        public Device.Device DeviceInformation { get; set; }

        /// <summary>
        /// Warnings has no default value, so it stays null until it is set.
        /// </summary>
        public ICollection<ServiceWarning> Warnings { get; set; }
        /// <summary>
        /// Service information as a json string object
        /// </summary>
        public string ServiceInformation { get; set; }

        public int Id { get; set; }

        /// <summary>
        /// Wink has a private setter, so outside this class SetWink is the only way to change it.
        /// </summary>
        public void SetWink(bool wink) => Wink = wink;


        /// <summary>
        /// Returns the stored Wink flag unchanged.
        /// </summary>
        public bool CanWink() => Wink;
    }
}
