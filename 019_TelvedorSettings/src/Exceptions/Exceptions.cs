/*
 * Defines the exception types of the settings library. None adds fields: each passes a message, an
 * inner exception or serialization data to Exception, and two of them build their message
 * themselves.
 */
using System;
using System.Runtime.Serialization;

namespace Telvedor.Settings.Exceptions
{
    [Serializable]
    internal class SettingsInvalidException : Exception
    {
        public SettingsInvalidException()
        {
        }

        public SettingsInvalidException(string message) : base(message)
        {
        }

        public SettingsInvalidException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// This constructor lets a serializer rebuild the exception from stored data, which the
        /// Serializable attribute above permits; Exception's own constructor restores the message
        /// and the inner exception.
        /// </summary>
        protected SettingsInvalidException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    public class InvalidSettingsPathCollectionException : Exception
    {
        private const string DefaultMessage = "The appsettings.json file did not contain the mandatory paths for settings";

        /// <summary>
        /// Even without arguments this exception carries the fixed text about appsettings.json. The
        /// other parameterless constructors here leave Exception's generic default message.
        /// </summary>
        public InvalidSettingsPathCollectionException() : base(DefaultMessage)
        {
        }

        public InvalidSettingsPathCollectionException(string message) : base(message)
        {
        }
    }

    public class TelvedorSettingsGenerationException : Exception
    {
        public TelvedorSettingsGenerationException()
        {
        }

        public TelvedorSettingsGenerationException(string message) : base(message)
        {
        }

        public TelvedorSettingsGenerationException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected TelvedorSettingsGenerationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Thrown when a requested setting key is not present in the settings.
    /// </summary>
    public class SettingNotFoundException : Exception
    {
        /// <summary>
        /// A key of "LogPath" gives the message "Setting LogPath was not found". Because string
        /// concatenation treats null as empty, a null key gives "Setting  was not found".
        /// </summary>
        public SettingNotFoundException(string settingKey) : base("Setting " + settingKey + " was not found")
        {
        }
    }

}
