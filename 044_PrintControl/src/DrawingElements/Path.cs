/*
 * Turns an SVG path data string into drawable straight lines and circular arcs inside one symbol.
 * The constructor stores the layer, priority, resource and factory, and then ParseString splits
 * the string into command segments. GetCoords turns each segment's parameters into numbers, and
 * the command switch passes them to AddLine and AddArc. actPoint carries the pen position and
 * firstPoint the subpath start from one segment to the next, so segments must be handled in string
 * order. Coordinates stay unscaled while parsing, and mul is applied only when an element is
 * created.
 */
using System;
using System.Text.RegularExpressions;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;


namespace PrintControl.DrawingElements
{
    /// <summary>
    /// Klasse zur Erzeugung eines mit SVG Path-Daten beschriebenen Polygons
    /// 
    /// pathString -- enhält die SVG Path-Daten 
    /// mul -- Skalierungsfaktor für alle Koordinaten
    /// 
    /// </summary>
    internal class Path : VisualSymbol
    {
        /// <summary>
        /// Matches the empty position before each letter, so a split keeps every command letter at
        /// the head of its own segment; "M0 0L5 5" gives "M0 0" and "L5 5", plus an empty leading
        /// piece that ParseString skips.
        /// </summary>
        private static readonly Regex rePathCmd = new Regex("(?=[A-Za-z])");
        /// <summary>
        /// The separators are a comma with optional spaces around it, a run of whitespace, or the
        /// empty spot between a digit and a minus sign, so "10,20 30-5" gives 10, 20, 30 and -5.
        /// ExplicitCapture stops the unnamed groups from capturing, which keeps the separators
        /// themselves out of the Split result.
        /// </summary>
        private static readonly Regex coordSplit = new Regex(@"(\s*,\s*)|(\s+)|((?<=[0-9])(?=-))",
            RegexOptions.ExplicitCapture);

        /// <summary>
        /// The current pen position in unscaled path units; drawing commands start at it and then
        /// move it to their end point.
        /// </summary>
        private Vect2 actPoint;
        private Vect2 firstPoint;
        private readonly Guid mLayerIdOwn;
        private readonly int mDrawingPriorityOwn;
        private readonly VisualGraphicsResource mRsc;
        private readonly VisualDrawingFactory mFactory;

        /// <summary>
        /// Factor applied to every coordinate and radius as elements are created; toMeter is
        /// multiplied in as well and, being 1, changes nothing.
        /// </summary>
        private readonly double mul;
        private const double toMeter = 1;

        public Path(
            System.Guid pLayerId,
            int pDrawingPriority,
            VisualDrawingElement pParent,
            VisualGraphicsResource pRsc,
            VisualDrawingDevice pDevice,
            VisualDrawingFactory pFactory,
            string pPathString,
            double pMul,
            Matrix3x3 pTranMat
            )
            : base(System.Guid.NewGuid(), pLayerId, pDrawingPriority, pParent, pTranMat, pRsc)
        {
            Welnevan.AppFwExt.Validator.Check(pDevice, "pDevice");
            Welnevan.AppFwExt.Validator.Check(pFactory, "pFactory");
            VisualDrawing.VisualValidator.CheckPen(pRsc, "pRsc");
            VisualDrawing.VisualValidator.CheckBrush(pRsc, "pRsc");
            VisualDrawing.VisualValidator.CheckFont(pRsc, "pRsc");

            // These arguments are kept in fields because AddLine and AddArc create elements during
            // parsing, so ParseString has to run after they are set.
            mul = pMul;
            mLayerIdOwn = pLayerId;
            mDrawingPriorityOwn = pDrawingPriority;
            mRsc = pRsc;
            mFactory = pFactory;

            ParseString(pPathString);
        }

        private void AddLine(Vect2 pBegin, Vect2 pEnd)
        {
            // Both endpoints are scaled here by mul and toMeter, so actPoint and firstPoint stay
            // in the path's own units.
            VisualLine line = mFactory.GetVisualLine(mLayerIdOwn,mDrawingPriorityOwn, this, Matrix3x3.Identity, mRsc, new Vect2(pBegin.x * mul * toMeter, pBegin.y * mul * toMeter), new Vect2(pEnd.x * mul * toMeter, pEnd.y * mul * toMeter));
            mCollection.AddElement(line);
        }

        /// <summary>
        /// Arc from actPoint to (x, y) with radius r1. The center lies on the perpendicular
        /// bisector of the chord, and largeArcFlag and sweepFlag together choose which side.
        /// </summary>
        private void AddArc(double x, double y, double r1, double r2, double angle, bool largeArcFlag, bool sweepFlag)
        {
            double radius1 = r1; //r1 ist in beiden relevanten Beispielen gleich r2
            double x_ziel = x;
            double x_offset = actPoint.x;
            double y_ziel = y;
            double y_offset = actPoint.y;
            // d is the chord length and (m_x, m_y) its midpoint; the center lies sqrt(r1² −
            // (d/2)²) from the midpoint along the chord's unit normal. From (0,0) to (2,0) with r1
            // = 2, d = 2, the midpoint is (1,0) and the offset is √3 ≈ 1.73, so the center is (1,
            // ±1.73). If r1 is below d/2 the square root gives NaN, and d = 0 also gives a NaN
            // center.
            double d = Math.Sqrt((x_offset - x_ziel) * (x_offset - x_ziel) + (y_offset - y_ziel) * (y_offset - y_ziel));
            double m_x = (x_offset + x_ziel) / 2.0f;
            double m_y = (y_offset + y_ziel) / 2.0f;                
            // sign picks one of the two possible centers: +1 when exactly one of the two flags is
            // set, −1 when both or neither are.
            int sign = largeArcFlag != sweepFlag ? 1 : -1;//ist ein wichtiger Unterschied!!!   
            //x, y bzw. cx, cy:
            double centerX = m_x + sign * Math.Sqrt(radius1 * radius1 - d / 2.0 * (d / 2.0)) * (y_offset - y_ziel) / d;
            double centerY = m_y + sign * Math.Sqrt(radius1 * radius1 - d / 2.0 * (d / 2.0)) * (x_ziel - x_offset) / d;

            //Start- und Sweepangle

            double startAngle;
            // 2·asin(d / 2r) is the central angle the chord subtends, converted to degrees; for d
            // = 2 and r1 = 2 it is 60, and a large arc takes the rest of the circle, 300.
            double asin = Math.Asin(Vect2.Distance(new Vect2(x_offset, y_offset), new Vect2(x_ziel, y_ziel)) / (2.0 * radius1));

            if (largeArcFlag)
            {
                startAngle = 360.0 - (2.0 * asin * 180.0 / Math.PI);
            }
            else
            {
                startAngle = (2.0 * asin * 180.0 / Math.PI);
            }

            double sweepAngle;
            // sweepAngle is handed on as the start angle of an arc drawn towards rising angles.
            // sweepFlag asks for rising angles from actPoint, so the arc starts there; without it,
            // the arc starts at (x, y) and rises back to actPoint.
            if (sweepFlag)
            {
                sweepAngle = Math.Atan2(y_offset - centerY, x_offset - centerX) * 180.0 / Math.PI;
            }
            else
            {
                sweepAngle = Math.Atan2(y_ziel - centerY, x_ziel - centerX) * 180.0 / Math.PI;
            }

            // The center and both radii are scaled by mul and toMeter, and r1 fills both radius
            // slots, so the arc drawn here is circular.
            VisualEllipticalArc arc = mFactory.GetVisualEllipticalArc(mLayerIdOwn,mDrawingPriorityOwn, this, Matrix3x3.Identity, mRsc, new Vect2(centerX * mul * toMeter, centerY * mul * toMeter), radius1 * mul * toMeter, radius1 * mul * toMeter, sweepAngle, startAngle);


            mCollection.AddElement(arc);
        }

        private void ParseString(string d)
        {
            string[] segments = rePathCmd.Split(d);

            foreach (string s in segments)
            {
                string currentSegment = s.Trim();
                // A string that starts with a letter also yields an empty first piece, and
                // whitespace-only pieces trim to empty; the length check skips both.
                if (currentSegment.Length > 0)
                {
                    char pathCmd = currentSegment.ToCharArray(0, 1)[0];
                    // n is the parameter count, and the commands read it in fixed-size groups: two
                    // values per point, one per H or V value, and seven per arc.
                    double[] coords = GetCoords(currentSegment);
                    int n = coords.Length;

                    switch (pathCmd)
                    {
                        // curveto:
                        case 'C':
                        case 'Q':
                        case 'S':
                        case 'T':
                        case 'c':
                        case 'q':
                        case 's':
                        case 't':
                            break;

                        //moveto and lineto:
                        //absolute
                        case 'M':
                            // A moveto draws nothing; each pair sets both the pen position and the
                            // subpath start that a later Z returns to.
                            for (int i = 0; i < n; i = i + 2)
                            {
                                actPoint = new Vect2(coords[i], coords[i + 1]);
                                firstPoint = actPoint;
                            }
                            break;

                        //relative
                        case 'm':
                            // The relative form adds each pair onto the current pen position.
                            for (int i = 0; i < n; i = i + 2)
                            {
                                actPoint.x = actPoint.x + coords[i];
                                actPoint.y = actPoint.y + coords[i + 1];
                                firstPoint = actPoint;
                            }
                            break;

                        //lineto
                        //absolute
                        case 'L':
                            // Each pair draws from actPoint to the new point and then moves
                            // actPoint there, so "L 10 0 10 10" from (0,0) yields two connected
                            // segments.
                            for (int i = 0; i < n; i = i + 2)
                            {
                                Vect2 endPoint = new Vect2(coords[i], coords[i + 1]);
                                AddLine(actPoint, endPoint);
                                actPoint = endPoint;
                            }
                            break;

                        //relative
                        case 'l':
                            for (int i = 0; i < n; i = i + 2)
                            {
                                Vect2 endPoint = new Vect2(actPoint.x + coords[i], actPoint.y + coords[i + 1]);
                                AddLine(actPoint, endPoint);
                                actPoint = endPoint;
                            }
                            break;

                        //horizontal lineto
                        //absolute
                        case 'H':
                            // H keeps actPoint's y and takes each value as the new x; V keeps x
                            // and takes each value as the new y.
                            for (int i = 0; i < n; i++)
                            {
                                Vect2 endPoint = new Vect2(coords[i], actPoint.y);
                                AddLine(actPoint, endPoint);
                                actPoint = endPoint;
                            }
                            break;

                        //relative
                        case 'h':
                            for (int i = 0; i < n; i++)
                            {
                                Vect2 endPoint = new Vect2(actPoint.x + coords[i], actPoint.y);
                                AddLine(actPoint, endPoint);
                                actPoint = endPoint;
                            }
                            break;

                        //vertical lineto
                        //absolute
                        case 'V':
                            for (int i = 0; i < n; i++)
                            {

                                Vect2 endPoint = new Vect2(actPoint.x, coords[i]);
                                AddLine(actPoint, endPoint);
                                actPoint = endPoint;
                            }
                            break;

                        //relative
                        case 'v':
                            for (int i = 0; i < n; i++)
                            {
                                Vect2 endPoint = new Vect2(actPoint.x, actPoint.y + coords[i]);
                                AddLine(actPoint, endPoint);
                                actPoint = endPoint;
                            }
                            break;

                        //elliptical arc
                        case 'A':
                        case 'a':
                            // Arc parameters come in groups of seven: rx, ry, rotation, large-arc
                            // flag, sweep flag, end x and end y.
                            for (int i = 0; i < n; i = i + 7)
                            {
                                if (pathCmd == 'A')
                                {
                                    // Any nonzero flag value counts as true; after drawing,
                                    // actPoint moves to the arc's end so the next command
                                    // continues from there.
                                    AddArc(coords[i + 5], coords[i + 6], coords[i], coords[i + 1], coords[i + 2], coords[i + 3] != 0, coords[i + 4] != 0);
                                    actPoint = new Vect2(coords[i + 5], coords[i + 6]);
                                }
                            }
                            break;

                        case 'Z':
                        case 'z':
                            // Closing draws back to the subpath start and moves actPoint
                            // there.
                            AddLine(actPoint, firstPoint);
                            actPoint = firstPoint;
                            break;

                        default:
                            // Any other letter stops the parse with an exception, while the
                            // elements already added for earlier segments stay in the collection.
                            throw new ApplicationException("Unknown path command");
                    }
                }
            }
        }

        // Komponiert und prüft den Parameterteil der SVG PathData
        private double[] GetCoords(string segment)
        {
            double[] nums = new double[0];
            // Drops the command letter, then trims whitespace and any leading or trailing commas,
            // so " 10,20, " becomes "10,20".
            segment = segment.Substring(1);
            segment = segment.Trim();
            segment = segment.Trim(new char[] { ',' });
            // A command with no parameters, such as Z, returns the empty array instead of
            // splitting an empty string into one blank token for ParseDouble.
            if (segment.Length > 0)
            {
                string[] tokens = coordSplit.Split(segment);
                nums = new double[tokens.Length];
                for (int j = 0; j < tokens.Length; j++)
                {
                    nums[j] = Numbers.ParseDouble(tokens[j]);
                }
            }

            return nums;
        }
    }
}
