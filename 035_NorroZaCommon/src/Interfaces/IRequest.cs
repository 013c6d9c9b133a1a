namespace NorroZa.Common.Interfaces;

/// <summary>
/// Marks a request, whatever the transport.
/// </summary>
public interface IRequest
{
}
