/*
 * Holds a member's identity, organization, cloud user link and preferred language; Type is
 * serialized by System.Text.Json as its enum name rather than a number.
 */
using System.Text.Json.Serialization;

namespace Artemis.Common.DataModels;
public class MemberDataModel
{
    public string MemberId { get; set; }
    public Guid OrganizationId { get; set; }
    public string OrganizationName { get; set; }
    public Guid ShootingSportsCloudUserId { get; set; }
    public string Name { get; set; }
    public string FirstName { get; set; }
    public string PreferredLanguage { get; set; }
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public MemberType Type { get; set; }
}
