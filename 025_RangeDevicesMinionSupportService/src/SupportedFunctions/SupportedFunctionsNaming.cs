/*
 * Names the SupportedFunctions library and its single object, Functions, as const strings, each
 * tagged with CreateDefinitionFile.
 */
using ServiceInteractionLibraryInformation;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.SupportedFunctions
{
    public static class SupportedFunctionsNaming
    {
        [CreateDefinitionFile]
        public const string LibraryName = "SupportedFunctions";

        public static class Objects
        {
            [CreateDefinitionFile]
            public const string Functions = "Functions";
        }
    }
}
