/*
 * One group of shots within a practice, with its totals, display strings, fire kind, target
 * identity, parameter results and info-layer contributor metadata.
 */
namespace StyxModels
{
    public class StyxGroup
    {
        public StyxShot[] Shots { get; set; }
        /// <summary>
        /// Nullable floats, so one total can be missing while others hold values, unlike the plain
        /// float arrays in StyxPractice and StyxResult.
        /// </summary>
        public float?[] Totals { get; set; }
        public string[] DisplayTotalStrings { get; set; }
        /// <summary>
        /// An int here, while StyxShot and StyxLastshot keep FireKind as a string.
        /// </summary>
        public int FireKind { get; set; }
        public int ShowIndex { get; set; }
        public int TargetIdent { get; set; }
        public string TargetPictureId { get; set; }
        public StyxParameterresult[] ParameterResults { get; set; }
        public StyxInfolayercontributormetadatalist[] InfoLayerContributorMetaDataList { get; set; }
    }
}
