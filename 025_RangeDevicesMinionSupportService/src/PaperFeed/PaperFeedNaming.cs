/*
 * Names the PaperFeed library and its single object, RequestPaperFeedMove, as const strings, each
 * tagged with CreateDefinitionFile.
 */
using ServiceInteractionLibraryInformation;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.PaperFeed
{
    public static class PaperFeedNaming
    {
        [CreateDefinitionFile]
        public const string LibraryName = "PaperFeed";

        public static class Objects
        {
            [CreateDefinitionFile]
            public const string RequestPaperFeedMove = "RequestPaperFeedMove";
        }
    }
}
