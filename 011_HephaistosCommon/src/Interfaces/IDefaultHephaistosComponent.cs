namespace Hephaistos.Common.Interfaces;

/// <summary>
/// A component that also builds its subcomponents from one definition string.
/// </summary>
public interface IDefaultHephaistosComponent : IHephaistosComponent
{
    /// <summary>
    /// Setup for all SubComponents
    /// </summary>
    /// <param name="subComponentDefinition"></param>
    public void SetupSubComponents(string subComponentDefinition);
}
