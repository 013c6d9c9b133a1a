/*
 * Holds one shot's position, flags, penalties and score objects, and turns them into a display
 * score string. RecalcScoreValue takes ScoreValue from ManualScore, or from the first score object
 * minus all penalty deductions. It then rewrites the first entry of Scores through
 * FormatPrimaryScoreWithAppendices, which reads ScoreObjects, ScoreValue, Miss and the flags. A
 * dummy shot is recognised only by its Position text. ColoredShot2DCartesian adds a fixed color
 * name to a base 2D shot.
 */
using Artemis.Common.Interfaces;
using Artemis.Common.Interfaces.Shot;
using Artemis.Common.TypeDefinitions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Artemis.Common.DataModels;

public class ArtemisShot : ITargetPictureShot
{
    public Guid Id { get; set; } = Guid.NewGuid();

    public DateTimeOffset TimeStamp { get; set; } = DateTimeOffset.Now;

    public bool Demo { get; set; }

    public List<string> Scores { get; set; } = [];

    public int ShotNumber { get; set; } = -1;

    /// <summary>
    /// Metres, with NaN meaning not set; FormatCoordinates multiplies by 1000, so 0.0125 prints as
    /// "12.50".
    /// </summary>
    public double XCoordinateInM { get; set; } = double.NaN;
    public double YCoordinateInM { get; set; } = double.NaN;

    public double RadiusInM { get; set; } = double.NaN;

    public double PhiInRad { get; set; } = double.NaN;

    public Boolean Visible { get; set; } = true;

    public double CaliberInM { get; set; } = double.NaN;

    public double FiringDistanceInM { get; set; } = double.NaN;
    /// <summary>
    /// Derived from PhiInRad on every read rather than stored, so it follows later changes to the
    /// angle.
    /// </summary>
    public string DirectionArrow { get { return CoordinateTransformations.GetDirectionArrow(PhiInRad); } }

    public Boolean Drawable { get; set; } = true;

    public int VisualGroup { get; set; } = -1;

    public String OverwriteScoreValueString { get; set; } = String.Empty;

    public List<PenaltyModel> AppliedPenalties { get; set; } = [];

    public decimal ScoreValue { get; set; }

    public decimal? ManualScore { get; set; }

    public void RecalcScoreValue()
    {
        // The manual path returns before Scores is touched, so the displayed string keeps its
        // previous value.
        if (ManualScore != null)
        {
            // If a manual score is set, it overrides the calculated score.
            ScoreValue = ManualScore.Value;
            return;
        }

        // With no score objects the value becomes zero, and Scores is also left unchanged.
        if (ScoreObjects.Count == 0)
        {
            ScoreValue = 0;
            return;
        }

        // Only the first score object counts; any further entries are ignored for the value.
        var relevantScore = ScoreObjects.FirstOrDefault().Value;

        var totalPenaltyDeduction = AppliedPenalties.Sum(p => p.DeductionValue);

        ScoreValue = relevantScore - totalPenaltyDeduction;
        // Clamped at zero: a score of 8 with penalties totalling 10 gives 0, not -2.
        ScoreValue = Math.Max(ScoreValue, 0);
        // Precondition: Scores needs at least one entry here, otherwise the list indexer throws.
        Scores[0] = FormatPrimaryScoreWithAppendices();
    }

    public Boolean FrameHit { get; set; }
    public Boolean InnerTen { get; set; }
    public Boolean Miss { get; set; }
    public Double Velocity { get; set; }
    public Boolean Ricochet { get; set; }

    public Boolean SystemCreated { get; set; }

    public int TargetIdent { get; set; } = -1;

    public Guid TargetPictureId { get; set; } = Guid.Empty;

    /// <summary>
    /// Marker string that IsDummyShot compares against; the dummy factory stores it in Position.
    /// </summary>
    public const string DummyShotPosition = "DummyShot";
    public static ArtemisShot CreateDummyShot()
    {
        // Placeholder shot: not drawable, "-" as score text and override, zero elapsed time, and a
        // score object so that formatting finds a first entry.
        return new ArtemisShot()
        {
            Drawable = false,
            Miss = false,
            Scores = ["-"],
            Visible = true,
            OverwriteScoreValueString = "-",
            Position = DummyShotPosition,
            ElapsedTime = TimeSpan.Zero,
            ScoreObjects = [new DummyScore("-")],
        };
    }

    public Boolean IsDummyShot()
    {
        return this.Position == DummyShotPosition;
    }

    public string Position { get; set; } = String.Empty;

    public string FormatPrimaryScoreWithAppendices(Boolean alignForLanePrint = false)
    {
        var scoreObject = ScoreObjects.ElementAtOrDefault(0);
        if (scoreObject == null)
        {
            return String.Empty;
        }

        // A miss returns "Miss" ahead of both the score and the appendices.
        if (Miss)
        {
            return "Miss";
        }

        // For integer formats the inner-ten flag adds no "x" appendix, because GetAppendices
        // receives false.
        var isIntegerScore = scoreObject.ScoreFormat == ScoreFormatEnum.IntegerScore;

        var appendices = GetAppendices(isIntegerScore);
        // A non-empty override replaces the formatted ScoreValue text.
        var scoreValueString = String.IsNullOrEmpty(OverwriteScoreValueString) ? ScoreFormater.FormatScore(ScoreValue, scoreObject.ScoreFormat) : OverwriteScoreValueString;

        if (!alignForLanePrint)
        {
            return $"{scoreValueString}{appendices}";
        }

        // Width is the longer of the maximum possible score text and this score, so shots
        // right-align to one column.
        var maxScoreLength = Math.Max(scoreObject.MaximumScoreAsFormattedString().Length, scoreValueString.Length);

        var alignedScoreValueString = scoreValueString.PadLeft(maxScoreLength);

        if (isIntegerScore && !InnerTen)
        {
            // Integer scores only have up to 2 digits.
            // We need to add a space to the right to ensure alignment with scores that have an inner ten "a X"
            alignedScoreValueString = alignedScoreValueString.PadRight(maxScoreLength + 1);
        }

        return $"{alignedScoreValueString}{appendices}";
    }

    public string GetAppendices(Boolean allowInnerTen = true)
    {
        // Appendices follow a fixed order of x, !, ☐, R; for example an inner-ten demo frame hit
        // gives "x!☐".
        var appendices = String.Empty;

        if (InnerTen && allowInnerTen)
        {
            appendices += "x";
        }

        if (Demo)
        {
            appendices += "!";
        }

        if (FrameHit)
        {
            appendices += "☐";
        }

        if (Ricochet)
        {
            appendices += "R";
        }

        return appendices;
    }

    public string FormatCoordinates()
    {
        return $"{XCoordinateInM * 1000:F2}/{YCoordinateInM * 1000:F2}";
    }

    public string FormatPrimaryScoreWithAppendicesAndRunningTargetProperties(Boolean alignForLanePrint = false)
    {
        var result = String.Empty;

        // Moving targets get direction, speed letter and a tab, e.g. a fast left sweep gives
        // "<F\t"; any other movement prints ">".
        if (RunningTargetMovement != RunningTargetMovementType.StandingStill)
        {
            result += RunningTargetMovement == RunningTargetMovementType.LeftSweep ? "<" : ">";

            result += RunningTargetSpeed == RunningTargetSpeed.Fast ? "F" : "S";

            result += "\t";
        }
        else
        {
            // Two spaces and a tab take the place of the two-character prefix, so standing and
            // moving targets line up.
            if (alignForLanePrint)
            {
                result += "  \t";
            }
        }

        result += FormatPrimaryScoreWithAppendices(alignForLanePrint);

        return result;
    }
    public bool IsInTimeShotWithValidCoordinates()
    {
        // True only for hits that are in time and drawable, which are the shots with usable
        // coordinates.
        return !Miss && !FrameHit && InTime && Drawable;
    }

    /// <summary>
    /// Changes this instance in place and returns it for chaining, rather than making a copy.
    /// </summary>
    public ArtemisShot Shift(double xShift, double yShift)
    {
        XCoordinateInM += xShift;
        YCoordinateInM += yShift;

        return this;
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public FireKindEnum FireKind { get; set; } = FireKindEnum.ShotByShot;

    public List<Score> ScoreObjects { get; set; } = [];

    [JsonConverter(typeof(StringEnumConverter))]
    public RunningTargetMovementType RunningTargetMovement { get; set; } = RunningTargetMovementType.StandingStill;

    [JsonConverter(typeof(StringEnumConverter))]
    public RunningTargetSpeed RunningTargetSpeed { get; set; } = RunningTargetSpeed.Fast;
    public bool InTime { get; set; } = true;

    /// <summary>
    /// The default is MinValue; dummy shots set Zero.
    /// </summary>
    public TimeSpan ElapsedTime { get; set; } = TimeSpan.MinValue;
}

public class ColoredShot2DCartesian : Shot2DCartesian, IColoredShot
{
    /// <summary>
    /// Set only in the constructor.
    /// </summary>
    public string ColorName { get; }

    public ColoredShot2DCartesian(Guid id, DateTimeOffset timeStamp, bool demo, double xCoordinateInM, double yCoordinateInM, double caliberInM, string colorName)
            : base(id, timeStamp, demo, xCoordinateInM, yCoordinateInM, caliberInM)
    {
        ColorName = colorName;
    }
}
