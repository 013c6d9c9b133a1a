namespace Telvedor.GuiComponents.Common.Interfaces;

/// <summary>
/// Holds the flags for debugging QML output. When a gui component is started it will register for a QmlSetting guicomponent
/// and get notified if the setting is changed so that it can adjust the output.
/// </summary>
public interface IDebugQmlSettings
{
    /// <summary>
    /// Components read these flags to decide whether to emit verbose and debug QML output.
    /// </summary>
    bool Verbose
    {
        get; set;
    }

    bool Debug
    {
        get; set;
    }
}
