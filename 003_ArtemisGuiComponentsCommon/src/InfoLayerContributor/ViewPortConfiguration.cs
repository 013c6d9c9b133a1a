namespace Artemis.GuiComponents.Common.InfoLayerContributor
{
    /// <summary>
    /// The object holds the configuration of the ViewPort, meaning the target area that is shown.
    /// </summary>
    public class ViewPortConfiguration
    {
        /// <summary>
        /// The ViewPort Width in meter.
        /// </summary>
        public double TargetViewPortWidthInM { get; set; }

        /// <summary>
        /// The ViewPort height in meter.
        /// </summary>
        public double TargetViewPortHeightInM { get; set; }

        /// <summary>
        /// The actual Width of the InfoLayer in "pixel".
        /// </summary>
        public double InfoLayerWidth { get; set; }
        /// <summary>
        /// The actual Height of the InfoLayer in "pixel".
        /// </summary>
        public double InfoLayerHeight { get; set; }

        /// <summary>
        /// If the TargetViewPort should be moved horizontally.
        /// </summary>
        public double CenterOffsetX { get; set; }

        /// <summary>
        /// If the TargetViewPort should be moved vertically.
        /// </summary>
        public double CenterOffsetY { get; set; }


        /// <summary>
        /// Transforms a measure in height in meters to its representation in the InfoLayer.
        /// </summary>
        /// <param name="heightInM"></param>
        /// <returns></returns>
        public double TransformHeight(double heightInM)
        {
            // Scale only, with no offset. With InfoLayerHeight 400 and TargetViewPortHeightInM
            // 0.2, a height of 0.05 m maps to 100. A zero viewport size yields infinity or NaN,
            // not an exception.
            return heightInM * this.InfoLayerHeight / this.TargetViewPortHeightInM;
        }

        /// <summary>
        /// Transforms a measure in widht in meters to its representation in the InfoLayer.
        /// </summary>
        /// <param name="widhtInM"></param>
        /// <returns></returns>
        public double TransformWidth(double widhtInM)
        {
            // Same scaling as TransformHeight, on the horizontal axis.
            return widhtInM * this.InfoLayerWidth / this.TargetViewPortWidthInM;
        }

        /// <summary>
        /// Transforms a point in meters to its representation in the InfoLayer.
        /// </summary>
        /// <param name="xInM"></param>
        /// <param name="yInM"></param>
        public (double x, double y) TransformXY(double xInM, double yInM)
        {
            // The origin is the layer centre shifted by CenterOffsetX in layer units, unscaled.
            // Width 400 over 0.2 m puts x = 0.05 m at 200 + 100 = 300.
            var xT = this.InfoLayerWidth * 0.5 + this.CenterOffsetX + xInM * this.InfoLayerWidth / this.TargetViewPortWidthInM;
            // Y is negated because layer y grows downward. Height 400 over 0.2 m puts y = 0.05 m
            // at 200 - 100 = 100.
            var yT = this.InfoLayerHeight * 0.5 + this.CenterOffsetY + -1 * yInM * this.InfoLayerHeight / this.TargetViewPortHeightInM;
            return (xT, yT);
        }

    }
}
