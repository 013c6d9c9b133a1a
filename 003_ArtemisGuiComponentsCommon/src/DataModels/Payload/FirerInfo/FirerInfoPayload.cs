/*
 * Firer details for display. Every string defaults to empty and the flag image to a new instance,
 * so none start null. DisplayUserGroupClass is recomputed from UserGroup and Class on each read.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload.FirerInfo
{
    public class FirerInfoPayload
    {
        public string BibNumber { get; set; } = string.Empty;

        public FlagImageData FlagImageData { get; set; } = new FlagImageData();

        public string NationCode { get; set; } = string.Empty;

        public string FirerName { get; set; } = string.Empty;

        public string Organization { get; set; } = string.Empty;

        public string Class { get; set; } = string.Empty;

        public string UserGroup { get; set; } = string.Empty;

        /// <summary>
        /// Empty when both UserGroup and Class are empty; otherwise "UserGroup / Class".
        /// </summary>
        public string DisplayUserGroupClass => FirerInfoFormatExtensions.FormatUserGroupClassName(UserGroup, Class);
    }
}
