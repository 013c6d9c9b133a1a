/*
 * One test error with a code, a description and a custom description; it has the same shape as
 * ServiceWarning but no timestamp.
 */
namespace RangeConfigurator.Common.Models.SystemChecks
{
    public class SystemCheckFieldTestErrorModel
    {
        public int ErrorCode { get; set; }
        public string Description { get; set; }
        public string CustomDescription { get; set; }
    }
}
