/*
 * Naming rules for the Styx LON converter: groups are LonSegment_ plus position, with lane
 * grouping on, no distance use and a default segment size of 10.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions;

public class StyxLonConverterServiceNamingConvention : ServiceNamingConventionAbstract
{
    public const string GroupNamePrefixLonSegment = "LonSegment_";

    public StyxLonConverterServiceNamingConvention() :
        base(ServiceNames.StyxLonConverterService, Enums.Enums.ServiceType.StyxLonConverter, GroupNamePrefixLonSegment, false, false, true, 10)
    {
    }
}
