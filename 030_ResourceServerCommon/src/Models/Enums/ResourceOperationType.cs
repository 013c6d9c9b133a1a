namespace ResourceServer.Common.Models.Enums;

public enum ResourceOperationType
{

    /// <summary>
    /// Implicit values start at 0, so an unset value reads as Create.
    /// </summary>
    Create,
    Update,
    Delete,

    /// <summary>
    /// This enum value is useful where the resource operation is to update the metadata holder, and not coupled with update resource payload
    /// </summary>
    MetaDataChanged
}
