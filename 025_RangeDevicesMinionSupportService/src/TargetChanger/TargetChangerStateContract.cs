/*
 * Mutable data contract holding a target changer's state, target index and flags.
 */
namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.TargetChanger
{
    public class TargetChangerStateContract
    {
        public TargetChangerStateEnum State { get; set; }

        public int TargetIndex { get; set; }

        /// <summary>
        /// Defaults to true, so a new contract counts as enabled until set otherwise.
        /// </summary>
        public bool Enabled { get; set; } = true;

        public bool Calibrated { get; set; }
    }
}
