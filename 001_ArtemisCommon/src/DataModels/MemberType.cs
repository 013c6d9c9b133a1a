namespace Artemis.Common.DataModels;

/// <summary>
/// Kind of a member entry of an organization, written by name in JSON (see MemberDataModel.Type).
/// </summary>
public enum MemberType
{
}
