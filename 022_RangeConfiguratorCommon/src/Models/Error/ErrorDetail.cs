using System.Text.Json;

namespace RangeConfigurator.Common.Models.Error
{
    /// <summary>
    /// Has no properties, so it serializes as an empty object.
    /// </summary>
    public class ErrorDetail
    {
        /// <summary>
        /// An ugly hack to be able to generate proper swagger doc for
        /// ProducesResponseType attribute.
        /// https://github.com/domaindrivendev/Swashbuckle.WebApi/issues/143#issuecomment-66801994
        /// https://github.com/domaindrivendev/Swashbuckle.WebApi/issues/1246
        /// </summary>
        public ErrorDetail() { }
    }
}
