using System;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.SceneGraph
{
    /// <summary>
    /// A visible dimension shown for the user.
    /// </summary>
    public class Dimension : LeafNode
    {
        /// <summary>
        /// The size of the arrow ending.
        /// </summary>
        public const float ArrowSize = 8f;

        /// <summary>
        /// The size of the segment ending.
        /// </summary>
        public const float SegmentSize = 8f;

        /// <summary>
        /// Safe place for units.
        /// </summary>
        public enum Units
        {
            /// <summary>
            /// Millimeters.
            /// </summary>
            mm,

            /// <summary>
            /// Centimeters.
            /// </summary>
            cm,

            /// <summary>
            /// decimeters.
            /// </summary>
            dm,

            /// <summary>
            /// Meters.
            /// </summary>
            m,
        }

        /// <summary>
        /// One of the endings styles for dimensions.
        /// </summary>
        public enum DimensionEndingStyle
        {
            /// <summary>
            /// The a regular triangle.
            /// </summary>
            RegularTriangle,

            /// <summary>
            /// The a line segment.
            /// </summary>
            LineSegment
        }

        /// <summary>
        /// Gets the start.
        /// </summary>
        public Vect3F Start { get; private set; }

        /// <summary>
        /// Gets the end.
        /// </summary>
        public Vect3F End { get; private set; }

        /// <summary>
        /// Gets the display unit.
        /// </summary>
        /// <value>
        /// The display unit.
        /// </value>
        public Units DisplayUnit { get; protected set; }

        /// <summary>
        /// Gets the world coordinate unit.
        /// </summary>
        /// <value>
        /// The world coordinate unit.
        /// </value>
        public Units WorldCoordUnit { get; protected set; }

        /// <summary>
        /// Gets the font identifier.
        /// </summary>
        public string FontId { get; private set; }

        /// <summary>
        /// Gets the color.
        /// </summary>
        public Vect4F Color { get; private set; }

        /// <summary>
        /// Gets the ending style.
        /// </summary>
        public DimensionEndingStyle EndingStyle { get; private set; }

        /// <summary>
        /// Indicates if text should be horizontal.
        /// </summary>
        public bool ForceTextHorizontality { get; private set; }

        /// <summary>
        /// Determine if the font is scalable or not.
        /// </summary>
        public bool IsTextScalable { get; private set; }


        /// <summary>
        /// Gets the text.
        /// </summary>
        public string Text
        {
            get
            {
                // Raw length between the endpoints, in world coordinate units; the two steps below
                // rescale it for display.
                var text = Vect3F.Distance(End, Start);

                // Units enum values run mm=0, cm=1, dm=2, m=3, so the ordinal is the power of ten
                // relative to millimeters. This multiply converts world units to mm, e.g. a 2.5
                // distance in m becomes 2.5 * 1000 = 2500.
                text *= Exp10((int) WorldCoordUnit);
                // Then divide down into the display unit: 2500 mm shown in cm becomes 2500 * 0.1 =
                // 250. Reordering the enum members would break both conversions.
                text *= Exp10Neg((int)DisplayUnit);

                // With ShowDisplayUnit off the suffix stays empty, so the result still carries a
                // trailing space after the number.
                string unit = "";

                if (ShowDisplayUnit)
                {
                    switch (DisplayUnit)
                    {
                        case Units.mm:
                            unit = "mm";
                            break;
                        case Units.cm:
                            unit = "cm";
                            break;
                        case Units.dm:
                            unit = "dm";
                            break;
                        case Units.m:
                            unit = "m";
                            break;
                    }
                }

                // Format prints at most two decimals and drops trailing zeros, e.g. 250 gives "250
                // cm" and 1.234 gives "1.23 cm".
                return string.Format("{0:0.##} {1}", text, unit);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Dimension" /> class using standard black text.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        /// <param name="displayUnit">The display unit.</param>
        /// <param name="worldCoordUnit">The world coordinate unit.</param>
        /// <param name="fontId">The font identifier.</param>
        /// <param name="endingStyle">The ending style.</param>
        /// <param name="forceTextHorizontality">if set to <c>true</c> [force text horizontality].</param>
        /// <param name="isTextScalable">if set to <c>true</c> [is text scalable].</param>
        public Dimension(Vect3F start, Vect3F end, Units displayUnit = Units.mm, Units worldCoordUnit = Units.mm, string fontId = "Arial12", DimensionEndingStyle endingStyle = DimensionEndingStyle.RegularTriangle, bool forceTextHorizontality = true, bool isTextScalable = false)
            : this(start, end, displayUnit, worldCoordUnit, fontId, Vect4F.Black, endingStyle, forceTextHorizontality, isTextScalable)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Dimension" /> class.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        /// <param name="displayUnit">The display unit.</param>
        /// <param name="worldCoordUnit">The world coordinate unit.</param>
        /// <param name="fontId">The font identifier.</param>
        /// <param name="color">The color.</param>
        /// <param name="endingStyle">The ending style.</param>
        /// <param name="forceTextHorizontality">if set to <c>true</c> [force text horizontality].</param>
        /// <param name="isTextScalable">if set to <c>true</c> [is text scalable].</param>
        public Dimension(Vect3F start, Vect3F end, Units displayUnit, Units worldCoordUnit, string fontId, Vect4F color, DimensionEndingStyle endingStyle = DimensionEndingStyle.RegularTriangle, bool forceTextHorizontality = true, bool isTextScalable = false)
        {
            // Start and End are stored as given; equal points yield a "0 mm"-style text rather
            // than an error.
            Start = start;
            End = end;

            DisplayUnit = displayUnit;
            WorldCoordUnit = worldCoordUnit;

            FontId = fontId;
            Color = color;

            EndingStyle = endingStyle;
            ForceTextHorizontality = forceTextHorizontality;
            IsTextScalable = isTextScalable;
        }

        /// <summary>
        /// Gets a value indicating whether [show display unit].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show display unit]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowDisplayUnit { get; set; } = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="Dimension" /> class.
        /// (duplication only, will not work!!)
        /// </summary>
        /// <param name="areYouSureThatYouAreCloning">if set to <c>true</c> [are you sure that you are cloning].</param>
        /// <exception cref="System.Exception">Everybody is sad now :(</exception>
        protected Dimension(bool areYouSureThatYouAreCloning)
        {
            // Only the clone path may create an uninitialized instance; the fields stay at their
            // defaults until CopyDataIntoClone fills them.
            if (!areYouSureThatYouAreCloning)
                throw new Exception("Everybody is sad now :(");
        }

        /// <summary>
        /// Creates the clone.
        /// </summary>
        /// <returns></returns>
        protected override VisualNode CreateClone()
        {
            // Returns an empty shell; the base cloning machinery is expected to call
            // CopyDataIntoClone on it afterwards.
            return new Dimension(true);
        }

        /// <summary>
        /// Copies the data into clone.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="clone">The clone.</param>
        protected override void CopyDataIntoClone(DuplicationContext context, VisualNode clone)
        {
            // Base data is copied first so the fields below are layered on top of it.
            base.CopyDataIntoClone(context, clone);
            var cloneDimension = (Dimension) clone;

            // Vectors and strings are assigned directly, so clone and source share these values.
            cloneDimension.Start = Start;
            cloneDimension.End = End;

            // ShowDisplayUnit is not copied here, so a clone starts with the default of true.
            cloneDimension.DisplayUnit = DisplayUnit;
            cloneDimension.WorldCoordUnit = WorldCoordUnit;
            cloneDimension.FontId = FontId;
            cloneDimension.Color = Color;
            cloneDimension.EndingStyle = EndingStyle;
            cloneDimension.ForceTextHorizontality = ForceTextHorizontality;
            cloneDimension.IsTextScalable = IsTextScalable;
        }

        /// <summary>
        ///     A set of flags that represents information modified during construction.
        /// </summary>
        protected override SceneFlags ModifiedFlagsOnConstruction
        {
            get { return SceneFlags.Appearance; }
        }

        /// <summary>
        ///     Accepts the specified visitor.
        /// </summary>
        /// <param name="visitor">A visitor.</param>
        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitDimension(this);
        }

        /// <summary>
        /// Integer power of ten for non-negative powers; zero or negative powers return 1. Used
        /// only with enum ordinals 0..3, so the result is at most 1000.
        /// </summary>
        private static int Exp10(int power)
        {
            int result = 1;
            for (; power > 0; power--)
            {
                result *= 10;
            }
            return result;
        }

        /// <summary>
        /// Returns 0.1 raised to the power by repeated float multiplication, so the result carries
        /// small rounding error, e.g. three steps give roughly 0.001.
        /// </summary>
        private static float Exp10Neg(int power)
        {
            float result = 1;
            for (; power > 0; power--)
            {
                result *= 0.1f;
            }
            return result;
        }
    }
}
