/*
 * Exposes a definition target's score method components as a list.
 */
namespace Hephaistos.Common.Interfaces;

public interface IHephaistosDefinitionTarget
{
    List<IHephaistosComponent> ScoreMethods { get;  }
}
