/*
 * A base score box payload that adds optional parameter results.
 */
using Artemis.Common.DataModels.ViewModels.ScoreBox.Models;

namespace Artemis.GuiComponents.Common.DataModels.Payload.ScoreBox
{
    public class BaseScoreBoxWithParametersPayload : BaseScoreBoxPayload
    {
        public ParameterResultsData? Parameters { get; set; }
    }
}
