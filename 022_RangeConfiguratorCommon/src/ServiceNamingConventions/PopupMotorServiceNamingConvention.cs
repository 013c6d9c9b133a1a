/*
 * Naming rules for the popup motor service: a TargetHider with Lane_ groups that uses distance and
 * distance index.
 */
using RangeConfigurator.Common.Enums;

namespace RangeConfigurator.Common.ServiceNamingConventions
{
    public class PopupMotorServiceNamingConvention : LaneDistanceAndDistanceIndexDeviceServiceNamingConvention
    {
        public PopupMotorServiceNamingConvention() : base(ServiceNames.PopupMotorService, Enums.Enums.ServiceType.TargetHider)
        {
        }
    }
}
