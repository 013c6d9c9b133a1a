/*
 * Shot contract adding a list of score strings and a shot number.
 */
using System.Collections.Generic;

namespace Artemis.Common.Interfaces.Shot;

public interface IPresentationShot
    : IShot
{
    List<string> Scores { get; }
    int ShotNumber { get; }
}
