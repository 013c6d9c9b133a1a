/*
 * Error kinds numbered from 1, so the default value 0 matches no named member.
 */
namespace ResourceServer.Common.Models.Enums;

public enum AssignmentListPrepareDataErrorType
{
    InternalError = 1,

    LanesConsistencyError = 2,

    OrganizationsMissing = 3,

    NationsMissing = 4,

    ExerciseMissing = 5,
    MissingUserInformation = 6,
}
