/*
 * Base shot contract: Guid identifier, offset-aware timestamp and a demo flag.
 */
using System;

namespace Artemis.Common.Interfaces.Shot;

public interface IShot
{
    Guid Id { get; }

    DateTimeOffset TimeStamp { get; }

    bool Demo { get; }
}
