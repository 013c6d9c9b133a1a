using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Server;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.FieldTest
{
    /// <summary>
    /// Implements FieldTest interaction by providing the different ServiceTypes including the initialization method
    /// </summary>
    public class FieldTestServerLibrary
    {
        /// <summary>
        /// Supplies the server object used for redirecting the parameters of a certain test
        /// to a different device (e.g. trap left to target).
        /// A service client requests certain parameters in contract to supported tests from the client (the target). By on both sides using the same test name the device starting the test could set parameters in the other party of the test.
        /// </summary>
        public ServerServiceFieldTest FieldTest = new ServerServiceFieldTest(FieldTestNaming.LibraryName, FieldTestNaming.Objects.FieldTest);
        
        /// <summary>
        /// Server module initialization for field test
        /// </summary>
        /// <param name="communicator">reference to the communicator for communication with other devices</param>
        /// <param name="information">field test information</param>
        public void InitializeWithCommunicator(IServiceServerCommunicator communicator, ServiceFieldTestInformation information)
        {
            // information describes the field tests this device offers; names come from
            // FieldTestNaming so both sides use the same test names.
            FieldTest.Initialize(communicator, information);
        }

    }
}
