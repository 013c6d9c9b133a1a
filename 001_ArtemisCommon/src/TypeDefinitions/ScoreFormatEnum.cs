/*
 * Score precision from integer to hundredths, with Undefined at minus one.
 */
namespace Artemis.Common.TypeDefinitions;

public enum ScoreFormatEnum
{
    Undefined = -1,
    IntegerScore = 0,
    TenthScore = 1,
    HundrethScore = 2
}
