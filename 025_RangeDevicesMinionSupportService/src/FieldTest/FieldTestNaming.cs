/*
 * Supplies the library and object names the FieldTest server object is constructed with.
 */
namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.FieldTest
{
    public static class FieldTestNaming
    {
        // Names
        public const string LibraryName = "FieldTest";

        public static class Objects
        {
            public const string FieldTest = "FieldTest";
        }
    }
}
