/*
 * A missed shot with a fresh Guid and a timestamp that defaults to MinValue.
 */
using System;

namespace Artemis.Common.Interfaces;

public class MissedShot
{
  public Guid Id { get; set; } = Guid.NewGuid();

  public DateTimeOffset TimeStamp { get; set; } = DateTimeOffset.MinValue;
}
