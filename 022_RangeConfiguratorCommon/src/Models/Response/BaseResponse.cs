/*
 * Gives any response a status, a translation key and a message; BaseResponse<T> adds a typed
 * Response payload.
 */
namespace RangeConfigurator.Common.Models.Response
{
    public class BaseResponse
    {
        public ResponseStatus Status { get; set; }

        public string TranslationMessageKey { get; set; }

        public string Message { get; set; }
    }
    
    public class BaseResponse<T> : BaseResponse 
    {
        public T Response { get; set; }
    }
}
