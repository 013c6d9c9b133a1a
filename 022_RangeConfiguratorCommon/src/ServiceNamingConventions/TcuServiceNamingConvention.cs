/*
 * Naming rules for the TCU service: groups are TcuGroup_ plus position, with distance on, distance
 * index off, lane grouping on and a default segment size of 5.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions
{
    public class TcuServiceNamingConvention : ServiceNamingConventionAbstract
    {
        public const string GroupNamePrefixTcu = "TcuGroup_";

        public TcuServiceNamingConvention() :
            base(ServiceNames.TcuService, Enums.Enums.ServiceType.Tcu, GroupNamePrefixTcu, true, false, true, 5)
        {
        }
    }
}
