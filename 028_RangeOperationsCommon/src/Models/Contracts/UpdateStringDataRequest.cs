/*
 * Request wrapping a single string of data.
 */
namespace RangeOperations.Common.Models.Contracts
{
    public class UpdateStringDataRequest
    {
        public string Data { get; set; }
    }
}
