/*
 * Face data for the final views; AddData writes the face type and background image into the
 * caller's dictionary.
 */
using Artemis.Common.DataModels.ViewModels.Target;
using Artemis.Common.TypeDefinitions;

namespace Artemis.Common.DataModels.ViewModels.FaceData
{
    public class FinalFaceData : IDynamicViewData
    {
        public FinalFaceType FinalFaceType { get; set; } = FinalFaceType.Final;
        public string BackgroundImage { get; set; } = String.Empty;

        public void AddData(Dictionary<string, object> data)
        {
            // Dictionary.Add throws if these keys are already present, so call once per
            // dictionary.
            data.Add("FinalFace.FinalFaceType", FinalFaceType);
            data.Add("FinalFace.BackgroundImage", BackgroundImage);
            return;
        }
    }
}
