/*
 * Contract for scoring a shot against a settable scored target.
 */
using Artemis.Common.DataModels;
using Artemis.Common.Interfaces.Target;

namespace Artemis.Common.Interfaces;

public interface ITargetScorer
{
    void ScoreShot(ArtemisShot shot);

    IScoredTarget Target { get; set; }
}
