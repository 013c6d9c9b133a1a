/*
 * Minimal target identity made of a Guid identifier and a name.
 */
using System;

namespace Artemis.Common.Interfaces.Target;

public interface ITarget
{
    Guid Id { get; }
    string Name { get; }
}
