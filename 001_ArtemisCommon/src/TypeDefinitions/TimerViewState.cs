namespace Artemis.Common.TypeDefinitions;

/// <summary>
/// State of the shooting timer shown to the view (see TimerViewData.State).
/// </summary>
public enum TimerViewState
{
    Stopped
}
