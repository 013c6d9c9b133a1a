/*
 * Contract for mapping a message of type T to and from a Response.
 */
namespace NorroZa.Common;

public interface IResponseConverter<T>
{
    public Response ConvertToResponse(T message);

    public T ConvertFromResponse(Response response);
}
