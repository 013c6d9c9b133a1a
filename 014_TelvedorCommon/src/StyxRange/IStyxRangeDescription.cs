namespace Telvedor.Common.StyxRange;

/// <summary>
/// Represents the properties needed for the identification for a single range
/// </summary>
public interface IStyxRangeDescription
{
    /// <summary>
    /// The unique identifier of the range.
    /// </summary>
    string Id { get; }

    /// <summary>
    /// The vendor.
    /// </summary>
    string Vendor { get; }

    /// <summary>
    /// The country code (ISO3166 - 3-letter code) where the range is located.
    /// </summary>
    string CountryCode { get; }

    /// <summary>
    /// The location.
    /// </summary>
    string Location { get; } 

    /// <summary>
    /// Name of the venue where the range is located.
    /// </summary>
    string VenueName { get; }

    /// <summary>
    /// The range name or a number to enumerate all ranges at this location.
    /// </summary>
    string RangeName { get; } 

    /// <summary>
    /// The time zone id e.g. Europe/Berlin or the run settings.
    /// </summary>
    string TimeZone { get; }

    /// <summary>
    /// The full name of the range consists of the most important range desctiption properties.
    /// </summary>
    string FullRangeName { get; }
}
