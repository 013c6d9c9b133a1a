using System;

namespace Telvedor.Configuration
{
    /// <summary>
    /// No usable configuration could be selected or read for a device.
    /// </summary>
    public class InvalidConfigurationException : Exception
    {
        public InvalidConfigurationException(string message) : base(message)
        {
        }

        public InvalidConfigurationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// The criteria matrix defines no configuration for the given criteria.
    /// </summary>
    public class InvalidConfigurationUndefinedException : InvalidConfigurationException
    {
        public InvalidConfigurationUndefinedException(string message) : base(message)
        {
        }
    }
}
