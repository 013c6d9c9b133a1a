/*
 * Wraps a list of online competitions, which starts empty rather than null.
 */
using System.Collections.Generic;

namespace Artemis.GuiComponents.Common.DataModels.Payload.OnlineCompetitions
{
    public class OnlineCompetitionPayload
    {
        public List<OnlineCompetition> OnlineCompetitions { get; set; } = new List<OnlineCompetition>();
    }
}
