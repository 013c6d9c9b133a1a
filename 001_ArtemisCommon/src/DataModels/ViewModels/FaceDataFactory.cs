/*
 * Turns a face selector name and optional JSON settings into an IDynamicViewData object, then
 * flattens it into a key/value dictionary for the display. Unknown selectors raise
 * FaceDataFactoryException.
 */
using Artemis.Common.Exceptions;
using System.Text.Json;

namespace Artemis.Common.DataModels.ViewModels
{
    public static class FaceDataFactory
    {
        public static IDynamicViewData CreateFaceData(string faceSelector, string faceSpecificData)
        {
            switch (faceSelector)
            {
                case "LiveCompetitionResultsView":
                    if (!String.IsNullOrEmpty(faceSpecificData))
                        return JsonSerializer.Deserialize<LiveCompetitionResultsViewFaceData>(faceSpecificData, Framework.Json.SystemText.SystemTextOptions.Options);

                    return new LiveCompetitionResultsViewFaceData();

                case "Final":
                case "FinalHitMiss":
                    // Final and FinalHitMiss share one data type; empty input is replaced by "{}"
                    // so the property defaults apply.
                    return JsonSerializer.Deserialize<ViewModels.FaceData.FinalFaceData>(String.IsNullOrEmpty(faceSpecificData) ? "{}" : faceSpecificData, Framework.Json.SystemText.SystemTextOptions.Options);

                default:
                    throw new FaceDataFactoryException($"Unknown FaceSelector: {faceSelector}");
            }
        }

        /// <summary>
        /// Starts from a new empty dictionary, so keys added by AddData cannot collide with earlier
        /// entries.
        /// </summary>
        public static Dictionary<string, object> GetDynamicViewData(string faceSelector, string faceSpecificData)
        {
            var parameter = new Dictionary<string, object>();
            var data = CreateFaceData(faceSelector, faceSpecificData);
            data.AddData(parameter);
            return parameter;
        }
    }
}
