/*
 * A reply text paired with the correlation id of the request it answers; the requester returns the
 * Response text.
 */
namespace NorroZa.Mqtt.Common.MessageControllers.Models;

public class NorroZaResponse
{
    public string CorrelationId { get; set; }
    public string Response { get; set; }

    public NorroZaResponse()
    {
        
    }

    public NorroZaResponse(string correlationId, string response)
    {
        CorrelationId = correlationId;
        Response = response;
    }
}
