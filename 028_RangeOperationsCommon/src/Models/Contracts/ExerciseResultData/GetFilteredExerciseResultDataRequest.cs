/*
 * Filter for exercise results in which every criterion is optional.
 */
using System;

namespace RangeOperations.Common.Models.Contracts.ExerciseResultData;

public class GetFilteredExerciseResultDataRequest
{
    public Guid? OrganizationId { get; set; }
    public int? Lane { get; set; }
    public string MemberId { get; set; }
    public string ExerciseName { get; set; }
    public Guid? AssignmentId { get; set; }
    /// <summary>
    /// From and To default to the widest UTC range, so an omitted bound covers every representable
    /// time.
    /// </summary>
    public DateTime From { get; set; } = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);
    public DateTime To { get; set; } = DateTime.SpecifyKind(DateTime.MaxValue, DateTimeKind.Utc);

    public GetFilteredExerciseResultDataRequest()
    {
    }
}
