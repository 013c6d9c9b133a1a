namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.ShotDetection
{
    /// <summary>
    /// Request demo shot, will use the values of the settings... Request demo shots
    /// </summary>
    public class RequestDemoShotProperties
    {

    }
}
