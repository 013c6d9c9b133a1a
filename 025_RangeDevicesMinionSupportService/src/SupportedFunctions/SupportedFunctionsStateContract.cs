namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.SupportedFunctions
{
    /// <summary>
    /// Supplies information about the supported functions 
    /// </summary>
    public class SupportedFunctionsStateContract
    {
        /// <summary>
        /// Only capability currently advertised; defaults to false when the server does not set it.
        /// </summary>
        public bool TargetChanger { get; set; }

    }
}
