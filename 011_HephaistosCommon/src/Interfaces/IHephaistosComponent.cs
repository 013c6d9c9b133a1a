using Hephaistos.Common.Definitions;
using Hephaistos.Common.Models;

namespace Hephaistos.Common.Interfaces;

/// <summary>
/// Contract for a pluggable component, driven by a controller through setup, start, stop and
/// finalize calls and through events.
/// </summary>
public interface IHephaistosComponent
{
    Guid DefinitionId { get; }
    string Name { get; }
    HephaistosComponentType ComponentType { get; }

    event EventHandler<HephaistosEvent>? ComponentEventFired;
    event EventHandler<HephaistosError>? ComponentErrorFired;
    event EventHandler<string>? ComponentDataChanged;
    event EventHandler<string>? ComponentViewDataChanged;

    Task InitializeWithDefinitionString(string definitionString);

    /// <summary>
    /// Set Additional Data
    /// </summary>
    /// <param name="Properties">A Property may be null</param>
    /// <remarks>
    ///  This should not modify existing Data that was already set in the constructor or by initializeWithDefinitionString
    /// </remarks>
    /// <returns></returns>
    Task ConfigureWithAdditionalData(Dictionary<string, string> Properties);
    /// <summary>
    /// Restores state from data made by an earlier run, not from the definition.
    /// </summary>
    Task InitializeDataFromBackup(string backupDataString);
    void Start();
    void Stop();
    void FinalizeComponent();
    /// <summary>
    /// Attempt to Abort the current Component depending on the Component state
    /// </summary>
    Task<ComponentAbortSuccessModel> AbortComponentIfPossible();
    /// <summary>
    /// Handles an event sent to this component; the event type names are in
    /// HephaistosEventDefinitions.Types.
    /// </summary>
    Task ProcessEvent(HephaistosEvent controllerEvent);
}
