/*
 * Face data for the live results view: stores the score box layout, then lets score box data built
 * from layout and JSON add its own entries.
 */
using Artemis.Common.Exceptions;
using Artemis.Common.DataModels.ViewModels.ScoreBox;
using Serilog;

namespace Artemis.Common.DataModels.ViewModels
{
    public class LiveCompetitionResultsViewFaceData : IDynamicViewData
    {
        public string ScoreBoxLayout { get; set; } = "ShotListWithTotal";
        public string ScoreBoxData { get; set; } = string.Empty;

        public void AddData(Dictionary<string, Object> data)
        {
            data.Add("ScoreBox.LayoutType", ScoreBoxLayout);

            // A FaceDataFactoryException is only logged, so the layout entry remains; other
            // exceptions still propagate.
            try
            {
                var scoreBoxSettings =
                    ScoreBoxDataFactory.CreateScoreBoxData(ScoreBoxLayout, ScoreBoxData);
                scoreBoxSettings.AddData(data);
            }
            catch (FaceDataFactoryException e)
            {
                Log.Error($"Error: could not parse ScoreBoxData. Exception: {e}");
            }
        }
    }
}
