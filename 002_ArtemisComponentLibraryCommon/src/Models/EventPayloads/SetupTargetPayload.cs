/*
 * Carries a target position and a target definition, both as strings.
 */
namespace Artemis.ComponentLibrary.Common.Models.EventPayloads
{
    public class SetupTargetPayload
    {
        public string TargetPosition { get; set; }
        public string TargetDefinition { get; set; }
    }
}
