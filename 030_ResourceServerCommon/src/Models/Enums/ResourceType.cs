namespace ResourceServer.Common.Models.Enums;

/// <summary>
/// Members have implicit values in declaration order. Inserting or reordering members changes the
/// numbers of every later member, including any values already stored.
/// </summary>
public enum ResourceType
{
    /// <summary>
    /// All the resource(s) are categorized by definition type present from Hephaistos.Common.
    /// Add/Update HephaistosElement
    /// </summary>
    UnDetermined, //Default enum value

    Flags,

    /// <summary>
    /// Add/Update Target
    /// </summary>
    Targets,

    /// <summary>
    /// Add/Update HephaistosElement(Entry/Entity/Component)
    /// Category mapped into Definition Type
    /// Category applicable (Hve/Rfpm/Sim) type 
    /// </summary>
    HephaistosDefinition,

    Weapons,

    /// <summary>
    /// Replaces the existing User. Multiple Resource provider container is sent to ResourceServer.WebAPI based on the no. of HTTP post call
    /// </summary>
    User,

    /// <summary>
    /// Contains the Nation and SubNation Metadata
    /// </summary>
    Nations,

    /// <summary>
    /// Contains the UserGroup
    /// </summary>
    UserGroups,

    UserClass,

    /// <summary>
    /// Contains the Organization Metadata
    /// </summary>
    Organizations,

    /// <summary>
    /// Add/Update
    /// </summary>
    StringRepresentationResourceMapping,

    /// <summary>
    /// Mapping between Exercise to Resource
    /// </summary>
    ResourceToResourceMapping,

    /// <summary>
    /// Mapping between Users to Resources
    /// @deprecated Since version 1.9.0
    /// </summary>
    FavoriteExerciseSet,

    /// <summary>
    /// Contains the Resolution as a meta data holder of the picture
    /// </summary>
    HardwareTargetPictures,

    /// <summary>
    /// Different Filters can be applied to the Front End process
    /// </summary>
    UserFilter,

    /// <summary>
    /// ExercisePackage container email and Email Address
    /// </summary>
    ExercisePackage,

    /// <summary>
    /// Profile pictures for the useres
    /// </summary>
    UserPicture,

    /// <summary>
    /// Mapping between customized translations to Resources
    /// </summary>
    CustomTranslations,
    /// <summary>
    /// Append new members here to keep existing numeric values unchanged.
    /// </summary>
    Penalties
}
