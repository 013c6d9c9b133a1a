/*
 * Plain data holder reporting success, whether the target lane was busy, and optional session and
 * exercise ids.
 */
using System;

namespace RangeOperations.Common.Models.Contracts;

public class ChangeLaneOfActiveSessionAndExerciseResponse
{
  /// <summary>
  /// Starts true, so failure shows only once a caller sets it false.
  /// </summary>
  public bool Success { get; set; } = true;

  public bool TargetLaneBusy { get; set; }

  public Guid? NewSessionId { get; set; }

  public Guid? ExerciseId { get; set; }


  public ChangeLaneOfActiveSessionAndExerciseResponse()
  {
  }
}
