using ResourceServer.Common.Models;

namespace ResourceServer.Client.Client.Abstractions;

/// <summary>
/// Provides functionalities for retrieval of penalty related data.
/// </summary>
public interface IPenaltyDefinitionsResourceArea : ResourceServer.Client.Abstractions.IGenericDefinitionResourceArea<Artemis.Common.DataModels.PenaltyModel>
{
    /// <summary>
    /// Creates a penalty definition from scratch.
    /// </summary>
    /// <param name="rule"></param>
    /// <param name="description"></param>
    /// <param name="deductionValue"></param>
    /// <returns></returns>
    Task CreatePenaltyDefinition(string rule, string description, decimal deductionValue);
}
