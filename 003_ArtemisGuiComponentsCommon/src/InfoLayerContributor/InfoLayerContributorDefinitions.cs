/*
 * Shared string keys for info-layer contributors: contributor type names, property names and shape
 * style names. Each constant is built with nameof, so its value is exactly its own identifier; for
 * example, Ruler equals "Ruler". Renaming a constant therefore also changes its string, and every
 * stored or exchanged key must then match the new name.
 */
namespace Artemis.GuiComponents.Common.InfoLayerContributor
{
    public static class InfoLayerContributorDefinitions
    {
        /// <summary>
        /// Names that identify each kind of info-layer contributor.
        /// </summary>
        public static class ContributorTypes
        {
            public const string ColoredCircleIndicator = nameof(ColoredCircleIndicator);

            public const string CrossHair = nameof(CrossHair);

            public const string Ruler = nameof(Ruler);

            public const string CoordinatesRuler = nameof(CoordinatesRuler);

            public const string TargetBackgroundColor = nameof(TargetBackgroundColor);

            public const string TargetCircle = nameof(TargetCircle);

            public const string TargetLabel = nameof(TargetLabel);

            public const string TargetLifter = nameof(TargetLifter);

            public const string TargetSymbol = nameof(TargetSymbol);

            public const string TargetRectangle = nameof(TargetRectangle);

            public const string HitMiss = nameof(HitMiss);

            public const string CrossShotIndicator = nameof(CrossShotIndicator);

            public const string ShotTimingSequence = nameof(ShotTimingSequence);

            public const string ColoredTriangleIndicator = nameof(ColoredTriangleIndicator);
        }

        /// <summary>
        /// Keys for contributor properties. The ShotTimingSequence key here has the same string as
        /// the contributor type of the same name, so the two can only be told apart by context.
        /// </summary>
        public static class PropertyNames
        {
            public const string X1InM = nameof(X1InM);

            public const string Y1InM = nameof(Y1InM);

            public const string X2InM = nameof(X2InM);

            public const string Y2InM = nameof(Y2InM);

            public const string CenterXInM = nameof(CenterXInM);

            public const string CenterYInM = nameof(CenterYInM);

            public const string RadiusInM = nameof(RadiusInM);

            public const string DistanceXInM = nameof(DistanceXInM);

            public const string DistanceYInM = nameof(DistanceYInM);

            public const string Color = nameof(Color);

            public const string Opacity = nameof(Opacity);

            public const string Name = nameof(Name);

            public const string Shape = nameof(Shape);

            public const string RelativeHeightInPercent = nameof(RelativeHeightInPercent);

            public const string HitMissInfo = nameof(HitMissInfo);

            public const string ShotTimingSequence = nameof(ShotTimingSequence);
        }

        /// <summary>
        /// Names of the available shape styles, usable as values for the Shape property key.
        /// </summary>
        public static class ShapeStyles
        {
            public const string Square = nameof(Square);

            public const string TriangleUp = nameof(TriangleUp);

            public const string TriangleDown = nameof(TriangleDown);

            public const string Circle = nameof(Circle);

            public const string Box = nameof(Box);
        }
    }
}
