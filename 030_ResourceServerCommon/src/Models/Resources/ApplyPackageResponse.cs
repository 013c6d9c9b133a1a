namespace ResourceServer.Common.Models.Resources
{
    /// <summary>
    /// Outcome of applying an uploaded package.
    /// </summary>
    public class ApplyPackageResponse
    {
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }

        public string GetErrorMessage()
        {
            return ErrorMessage;
        }
    }
}
