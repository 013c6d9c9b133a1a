namespace ResourceServer.Common.Models.Enums;

public enum ImportUserCommandType
{
    /// <summary>
    /// not defined on UI
    /// </summary>
    None,

    /// <summary>
    /// Import all excel users, overwritting existing DB users with same userId
    /// </summary>
    ImportAll,

    /// <summary>
    /// Import all excel users, skipping any existing userId
    /// </summary>
    ImportOnlyNew
}
