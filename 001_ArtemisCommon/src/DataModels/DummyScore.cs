/*
 * Placeholder score object with undefined format, carrying only display text.
 */
using Artemis.Common.TypeDefinitions;

namespace Artemis.Common.DataModels;

public class DummyScore : Score
{
    public DummyScore(string score)
    {
        Name = "DummyScore";
        ScoreFormat = ScoreFormatEnum.Undefined;
        StringValue = score;
    }
}
