/*
 * Trajectory drawing commands clear, draw and move, numbered zero to two.
 */
namespace Artemis.Common.TypeDefinitions;

public enum TrajectoryCommands
{
    Clear = 0,
    Draw = 1,
    Move = 2
}
