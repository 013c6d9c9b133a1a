namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.HsLsDetectionSystem
{

    /// <summary>
    /// Kind of adjustment requested; DoSawtoothAdjustment is the default value.
    /// </summary>
    public enum AdjustmentActionTypeEnum
    {
        DoSawtoothAdjustment,
        DoBwAdjustment
    }

    /// <summary>
    /// Supplies information about the requested adjustment action
    /// </summary>
    public class AdjustmentActionProperties
    {
        /// <summary>
        /// Selects which adjustment the server should run.
        /// </summary>
        public AdjustmentActionTypeEnum AdjustmentType { get; set; }
    }
}
