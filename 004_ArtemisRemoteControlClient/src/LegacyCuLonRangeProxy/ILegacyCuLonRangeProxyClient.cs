/*
 * Extends the shared exercise-controller client contract with a single operation for sending a
 * barcode string.
 */
namespace Artemis.RemoteControl.Client.LegacyCuLonRangeProxy
{
    public interface ILegacyCuLonRangeProxyClient : IExerciseControllerClient
    {
        void SendBarcode(string barcode, bool includesCrC);
    }
}
