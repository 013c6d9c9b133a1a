using System;
using Telvedor.Common.Hostname;

namespace Telvedor.Common.Interfaces;

/// <summary>
/// The Generate methods only build appendix strings; pass one to UpdateWithHostnameAppendix to
/// apply it to the hostname.
/// </summary>
public interface IHostnameResolver
{
    /// <summary>
    /// Gets the hostname.
    /// </summary>
    /// <value>The hostname.</value>
    string Hostname { get; }

    /// <summary>
    /// Updates the hostname via the explicit hostname parameter.
    /// </summary>
    /// <param name="hostname">The hostname.</param>
    void Update(string hostname);

    /// <summary>
    /// Updates the hostname by adding the appendix to the specified name.
    /// </summary>
    /// <param name="deviceName">The name.</param>
    /// <param name="hostnameAppendix">The hostname appendix.</param>
    void UpdateWithHostnameAppendix(string deviceName, string hostnameAppendix);

    /// <summary>
    /// Generates the hostname appendix for a lane device.
    /// </summary>
    /// <param name="laneNumber">The lane number.</param>
    /// <returns>System.String.</returns>
    string GenerateHostnameAppendixForLaneDevice(int laneNumber);

    /// <summary>
    /// Generates the hostname appendix for the segment device.
    /// </summary>
    /// <param name="segmentNumber">The segment number.</param>
    /// <returns>System.String.</returns>
    string GenerateHostnameAppendixForSegmentDevice(int segmentNumber);

    /// <summary>
    /// Generates the hostname appendix for devices that belong to a lane and distance.
    /// </summary>
    /// <param name="laneNumber">The lane number.</param>
    /// <param name="distance">The distance.</param>
    /// <returns>System.String.</returns>
    string GenerateHostnameAppendixForLaneAndDistanceDevice(int laneNumber, string distance);

    /// <summary>
    /// Builds the hostname appendix for a range device from its index; the format is up to the
    /// implementation.
    /// </summary>
    string GenerateHostNameAppendixForRangeDevice(int deviceIndex);

    /// <summary>
    /// Raised when the hostname changes, for example through Update or UpdateWithHostnameAppendix.
    /// </summary>
    event EventHandler<HostnameChangedEventArgs> HostnameChanged;
}
