/*
 * Target contract extending ITarget with its list of score methods.
 */
using Artemis.Common.DataModels;
using System.Collections.Generic;

namespace Artemis.Common.Interfaces.Target;

public interface IScoredTarget
    : ITarget
{
    List<ScoreMethod> Scores { get; }
}
