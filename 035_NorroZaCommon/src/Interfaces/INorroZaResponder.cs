namespace NorroZa.Common.Interfaces;

/// <summary>
/// Answers requests on its topic until it is disposed.
/// </summary>
public interface INorroZaResponder : IDisposable, IAsyncDisposable
{
}
