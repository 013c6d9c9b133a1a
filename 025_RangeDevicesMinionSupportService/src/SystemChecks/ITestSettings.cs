namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.SystemChecks
{
    /// <summary>
    /// Settings of one system check test, as listed in SystemCheckSettingsContract.
    /// </summary>
    public interface ITestSettings
    {
    }
}
