/*
 * Exposes drawing commands to Ruby scripts. Each script method turns loosely typed Ruby arguments
 * (numbers, nested arrays, profiles, paths, colours) into Vect2F points and plain values, then
 * forwards them to the current DrawingBuilder. A script must call Setdrawing first, which fetches
 * a builder by name from the functionality; every other drawing call goes through CurrentDrawing
 * and fails until then. Shared helpers accept several argument shapes: ConvertToVertices builds
 * rings from point lists, profiles with holes and paths, and ParseParameters builds the two points
 * for the two-point commands. Import2 only accepts existing files inside the library's data
 * directory.
 */
using System;
using System.Linq;
using System.IO;
using Path = System.IO.Path;

using Welnevan.RubyScripting;
using Welnevan.RubyScripting.Typing;
using Welnevan.RubyScripting.Attributes;
using Welnevan.RubyScripting.Utils;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductConfigurator.CommonTypes;
using Welnevan.ProductConfigurator.Reporting;
using Welnevan.ProductModeling;

using IronRuby.Builtins;

namespace Welnevan.ProductConfigurator.Drawing
{
    [ScriptInterface]
    public class DrawingScriptInterface: ProductReportScriptInterface
    {
        /// <summary>
        /// Supplies drawing builders, the library (its interpreter, settings and evaluation
        /// context) and report links; the constructor also passes it to the base class cast as
        /// IReportFunctionality.
        /// </summary>
        private IDrawingFunctionality _functionality;
        private DrawingBuilder _currentDrawing;
        /// <summary>
        /// Builder that every drawing method writes to; reading it before Setdrawing has assigned
        /// one throws, so scripts must select a drawing first.
        /// </summary>
        private DrawingBuilder CurrentDrawing {
            get {
                if (_currentDrawing == null) {
                    throw new Exception("Define a drawing first!");
                }
                return _currentDrawing;
            }
            set {
                _currentDrawing = value;
            }
        }

        private ScriptInterpreter ScriptInterpreter {
            get {
				return _functionality.Library.ScriptInterpreter;
            }
        }

        public DrawingScriptInterface(IDrawingFunctionality functionality, FunctionalityUpdateContext updateContext)
            : base(functionality as IReportFunctionality, updateContext)
        {
            _functionality = functionality;
        }

        [ScriptMethod]
        public void Setdrawing(string name)
        {
            // Only changes which builder later calls write to; settings made through Setlayer and
            // the Set...2 methods are applied to the builder that is current at that moment.
            CurrentDrawing = _functionality.GetDrawingBuilder(name);
        }


        [ScriptMethod]
        public void Setlayer(string name)
        {
            CurrentDrawing.SetLayer(name);
        }


        /// <summary>
        /// Accepts a segment as [[x1,y1],[x2,y2]], as two points [x1,y1], [x2,y2], as one flat
        /// [x1,y1,x2,y2] array, or as four scalars x1, y1, x2, y2.
        /// </summary>
        [ScriptMethod]
        public void line2(object obj, params object[] args)
        {
            RubyArray arr;
            if (ArrayType.TryConvertToRubyArray(obj, out arr)) {
                Vect2F[] vertices = new Vect2F[2];
                if (arr.Count == 2) {
                    bool success;
                    // A pair of point arrays parses fully here; a flat [x, y] point fails the
                    // parse, and the second point must then come from args[0].
                    vertices = ParseVertexRubyArray(arr, out success);
                    if (!success) {
                        if (args.Length == 1) {
                            RubyArray arr2;
                            if (ArrayType.TryConvertToRubyArray(args[0], out arr2)) {
                                vertices[0] = ToVect2F(arr[0], arr[1]);
                                vertices[1] = ToVect2F(arr2[0], arr2[1]);
                            }
                        }
                        else {
                            throw new Exception("line: invalid number of arguments!");
                        }
                    }
                }
                else if (arr.Count == 4) {
                    vertices[0] = ToVect2F(arr[0], arr[1]);
                    vertices[1] = ToVect2F(arr[2], arr[3]);
                }
                else {
                    throw new Exception("line: invalid number of arguments!");
                }

                CurrentDrawing.Line(vertices[0], vertices[1]);
            }
            else {
                // Scalar form: obj is x1 and args carries y1, x2 and y2.
                if (args.Length != 3)
                    throw new Exception("line: invalid number of arguments!");
                CurrentDrawing.Line(ToVect2F(obj, args[0]), ToVect2F(args[1], args[2]));
            }
        }


        /// <summary>
        /// Draws every ring that ConvertToVertices produces as a polyline, open or closed as that
        /// conversion decided.
        /// </summary>
        [ScriptMethod]
        public void pline2(object profile)
        {
			bool isClosed;

			Vect2F[][] vertices = ConvertToVertices(profile, _functionality.Library, out isClosed);
            CurrentDrawing.Pline(vertices, isClosed);
        }


        [ScriptMethod]
        public void polygon2(object profile)
        {
			bool isClosed;

			Vect2F[][] vertices = ConvertToVertices(profile, _functionality.Library, out isClosed);
			// Open input is refused here, such as a point list whose last point differs from its
			// first, or an open path.
			if (!isClosed) {
				throw new Exception("Invalid argument for polygon2: profile is not closed !");
			}
			CurrentDrawing.Polygon(vertices, isClosed);
        }


        /// <summary>
        /// Takes two endpoints plus a radius. With more than three extra arguments it reads the
        /// five scalars x1, y1, x2, y2, r directly. Otherwise ParseParameters supplies the points
        /// and the radius is the last argument, e.g. arc2([0,0], [10,0], 5) reads r = 5 from
        /// args[1].
        /// </summary>
        [ScriptMethod]
        public void arc2(object obj, params object[] args)
        {
            float radius = 0f;
            Vect2F[] vertices = new Vect2F[2];
            if (args.Length > 3) {
                vertices[0] = new Vect2F(NumericType.ToSingle(obj), NumericType.ToSingle(args[0]));
                vertices[1] = new Vect2F(NumericType.ToSingle(args[1]), NumericType.ToSingle(args[2]));
                radius = NumericType.ToSingle(args[3]);
            }
            else {
                vertices = ParseParameters(obj, args);
                radius = NumericType.ToSingle(args[args.Length - 1]);
            }

            CurrentDrawing.Arc(vertices[0], vertices[1], radius);
        }


        [ScriptMethod]
        public void circle2(object obj, params object[] args)
        {
            float radius = 0f;
            Vect2F center = Vect2F.Zero;
            // circle2(x, y, r) uses the scalars directly, while circle2(point, r) takes a single
            // [x, y] point directly, or else the first point that ParseParameters returns.
            if (args.Length > 1)
	        {
                center = new Vect2F(NumericType.ToSingle(obj), NumericType.ToSingle(args[0]));
                radius = NumericType.ToSingle(args[1]);
	        }
            else if (args.Length == 0) {
                throw new Exception("Invalid number of arguments!");
            }
            else {
                RubyArray arr;
                RubyArray first;
                // Checking that arr[0] is not itself an array tells a single point [x, y] apart
                // from a pair of points [[x1,y1],[x2,y2]].
                if (ArrayType.TryConvertToRubyArray(obj, out arr) && arr.Count == 2 && !ArrayType.TryConvertToRubyArray(arr[0], out first)) {
                    center = ToVect2F(arr[0], arr[1]);
                }
                else {
                    center = ParseParameters(obj, args)[0];
                }
                // args has exactly one element in this branch, so the radius is args[0].
                radius = NumericType.ToSingle(args[args.Length - 1]);
            }

            CurrentDrawing.Circle(center, radius);
        }


        /// <summary>
        /// ParseParameters reads the two measured points from the same arguments, and this block
        /// picks the offset. With four or more extra arguments it is args[3]. With a single
        /// non-array extra argument it is that value. Otherwise it stays 0.
        /// </summary>
        [ScriptMethod]
        public void dimension2(object obj, params object[] args)
        {
            float dimpos = 0f;
            if (args.Length > 3) {
                dimpos = ToSingle(args[3]);
            }
            else if (args.Length == 1) {
                RubyArray arr;
                if (!ArrayType.TryConvertToRubyArray(args[0], out arr)) {
                    dimpos = NumericType.ToSingle(args[0]);
                }
            }
            else if (args.Length > 1) {
                dimpos = NumericType.ToSingle(args[1]);
            }

            Vect2F[] vertices = ParseParameters(obj, args);
            CurrentDrawing.Dimension(vertices[0], vertices[1], dimpos);
        }


        /// <summary>
        /// Forwards both offsets to the builder; addx2 and addy2 pass 0 for the axis they leave
        /// out.
        /// </summary>
        [ScriptMethod]
        public void add2(object xValue, object yValue)
        {
            CurrentDrawing.Add(ToSingle(xValue), ToSingle(yValue));
        }


        [ScriptMethod]
        public void addx2(object value)
        {
            CurrentDrawing.Add(ToSingle(value), 0);
        }


        [ScriptMethod]
        public void addy2(object value)
        {
            CurrentDrawing.Add(0, ToSingle(value));
        }
        
        
        [ScriptMethod]
        public void rot2(object value)
        {
            CurrentDrawing.Rot(ToSingle(value));
        }


        [ScriptMethod]
        public void mul2(object xValue, object yValue)
        {
            CurrentDrawing.Mul(ToSingle(xValue), ToSingle(yValue));
        }


		[ScriptMethod]
		public void mulx2(object value)
		{
			// Passes 1, the neutral factor, for the axis that is not scaled; muly2 mirrors this
			// for x.
			CurrentDrawing.Mul(ToSingle(value), 1);
		}


		[ScriptMethod]
		public void muly2(object value)
		{
			CurrentDrawing.Mul(1, ToSingle(value));
		}


        [ScriptMethod]
        public void del2(object value = null)
        {
            // Without an argument the count is 1; otherwise Convert.ToInt32 rounds, so a float 2.6
            // becomes 3.
            CurrentDrawing.Del(value != null ? Convert.ToInt32(value) : 1);
        }


        [ScriptMethod]
        public void Settextsize2(object obj)
        {
            CurrentDrawing.SetTextSize(ToSingle(obj));
        }


        [ScriptMethod]
        public void Setlinewidth2(object obj)
        {
            // The cast truncates toward zero, e.g. 2.9 becomes a width of 2, unlike the rounding
            // in del2.
            CurrentDrawing.SetLineWidth((int)ToSingle(obj));
        }


        [ScriptMethod]
        public void Setdimsize2(object obj)
        {
            CurrentDrawing.SetDimArrowSize(ToSingle(obj));
        }


        [ScriptMethod]
        public void Setcolor2(object obj)
        {
            CurrentDrawing.SetColor(GetColor(obj));
        }


		[ScriptMethod]
		public void Setshowfill2(object obj)
		{
			CurrentDrawing.SetShowFill(BooleanType.ToBoolean(obj));
		}


		[ScriptMethod]
		public void Setshowcontour2(object obj)
		{
			CurrentDrawing.SetShowContour(BooleanType.ToBoolean(obj));
		}


		[ScriptMethod]
		public void Setfillcolor2(object obj)
		{
			// GetColor yields a Vect3F while the fill and contour colour setters take a Vect3,
			// hence the explicit conversion.
			CurrentDrawing.SetFillColor((Vect3)GetColor(obj));
		}


		[ScriptMethod]
		public void Setfillopacity2(object obj)
		{
			CurrentDrawing.SetFillOpacity(ToSingle(obj));
		}


		[ScriptMethod]
		public void Setcontourcolor2(object obj)
		{
			CurrentDrawing.SetContourColor((Vect3)GetColor(obj));
		}


        [ScriptMethod]
        public void Reportlink(object id, object link)
        {
			// Both arguments go through TryGetString before the pair is registered as a report
			// URL.
			_functionality.AddReportUrl(ScriptUtils.TryGetString(id), ScriptUtils.TryGetString(link));
        }


        /// <summary>
        /// The name is resolved against the library's data directory and must stay inside it and
        /// exist; param is converted to the applyStyle flag passed to the builder's Import.
        /// </summary>
        [ScriptMethod]
        public void Import2(object obj, object param = null)
        {
            string dataDir = _functionality.Library.Settings.LibraryRoots.DataFull;
            string fileName = ScriptUtils.TryGetString(obj);
            string fullFileName = Path.Combine(dataDir, fileName);
            // Rejects names that climb out through '..' segments, or rooted names, which
            // Path.Combine returns unchanged.
            if (!IsInsideFolder(dataDir, fullFileName)) {
                throw new DrawingException("Import2: specified file is outside the data directory !");
            }
            if (!File.Exists(fullFileName)) {
                throw new DrawingException("Import2: specified file doesn't exist !");
            }

            bool applyStyle = BooleanType.ToBoolean(param);

            CurrentDrawing.Import(fullFileName, applyStyle);
        }


        #region helper functions
        /// <summary>
        /// Normalises both paths with GetFullPath and tests prefix containment, ignoring case; an
        /// empty base means the current directory.
        /// </summary>
        private static bool IsInsideFolder(string baseDir, string path)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            // Appending a separator stops a sibling folder from matching by prefix, e.g.
            // 'C:\lib\data2\a.dxf' does not start with 'C:\lib\data\'.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) &&
                !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString())) {
                basePath += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// Turns a Ruby point list, a list of rings, a ScriptProfile or a ScriptPath into rings of
        /// vertices, with slot 0 as the outer ring, and reports whether the outline is closed. An
        /// empty array or any other object yields null with isClosed false.
        /// </summary>
        private static Vect2F[][] ConvertToVertices(object obj, IObjectContext context, out bool isClosed)
        {
			isClosed = false;
			RubyArray arr;
            if (ArrayType.TryConvertToRubyArray(obj, out arr))
            {
                Vect2F[][] vertices = null;

                if (arr.Count > 0) {
                    vertices = new Vect2F[arr.Count][];
                    // A depth of 1 is read as one ring of [x, y] points and 2 as a list of such
                    // rings; any other depth throws.
                    int dimensions = ScriptUtils.GetArrayDepth(arr);
                    if (dimensions == 1) {
                        bool success;
                        vertices[0] = ParseVertexRubyArray(arr, out success);
                        if (!success) {
                            throw new Exception("Invalid array!");
                        }
						// The ring counts as closed when its last point repeats the first, and the
						// duplicate is then dropped, e.g. [[0,0],[4,0],[4,3],[0,0]] becomes three
						// points. vertices.Length equals the ring length because both come from
						// arr.Count. Slots after 0 stay null.
						isClosed = vertices[0][0] == vertices[0][vertices.Length - 1];
						if (isClosed) {
							Array.Resize(ref vertices[0], vertices.Length - 1);
						}
                    } 
                    else if (dimensions == 2) {
						// Explicit rings are always treated as closed; entries that are not arrays
						// leave their slot null.
						isClosed = true;
                        RubyArray ring;
                        for(int i = 0; i < arr.Count; i++) {
                            if (ArrayType.TryConvertToRubyArray(arr[i], out ring)) {
                                bool success;
                                vertices[i] = ParseVertexRubyArray(ring, out success);
                                if (!success) {
                                    throw new Exception("Invalid array!");
                                }
                            }
                        }
                    }
                    else {
                        throw new Exception("Invalid array!");
                    }
                }

                return vertices;
            }
			else if (obj is ScriptProfile) {
				// A profile is evaluated in the library context and always gives a closed contour
				// followed by one ring per hole.
				ProfileShape profile = ((IProfileShape)ProfileType.Instance.ConvertToFrameworkObject(obj, null)).EvaluateProfile(context);

				isClosed = true;
				Vect2F[][] verticesArray = new Vect2F[profile.Holes.Length + 1][];
				verticesArray[0] = new Vect2F[profile.Contour.Vertices.Length];

				for (int i = 0; i < profile.Contour.Vertices.Length; i++) {
					verticesArray[0][i] = (Vect2F)profile.Contour.Vertices[i];
				}

				for (int i = 0; i < profile.Holes.Length; i++) {
					verticesArray[i + 1] = new Vect2F[profile.Holes[i].Vertices.Length];

					for (int j = 0; j < profile.Holes[i].Vertices.Length; j++) {
						verticesArray[i + 1][j] = (Vect2F)profile.Holes[i].Vertices[j];
					}
				}

				return verticesArray;
			}
			else if (obj is ScriptPath) {
				// A path yields a single ring, closed exactly when the evaluated path is closed.
				return new Vect2F[][] { ParsePathParameter(obj, context, out isClosed) };
			}

			return null;
        }


        /// <summary>
        /// Reads each element as a point from the first two values of an inner array, converted
        /// with the invariant culture. A non-array element clears success, but parsing continues
        /// and leaves that point at its default. This lets callers detect a flat [x, y] point and
        /// reparse it.
        /// </summary>
        private static Vect2F[] ParseVertexRubyArray(RubyArray rubyArray, out bool success)
        {
            Vect2F[] vertices = new Vect2F[rubyArray.Count];
            success = true;
            for (int j = 0; j < rubyArray.Count; j++) {
                RubyArray subRubyArray;
                if (ArrayType.TryConvertToRubyArray(rubyArray[j], out subRubyArray)) {
                    float[] values = subRubyArray.Select(x => Convert.ToSingle(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                    vertices[j] = new Vect2F(values[0], values[1]);
                }
                else {
                    success = false;
                }
            }
            return vertices;
        }


        /// <summary>
        /// Resolves the points for arc2, circle2 and dimension2 from the same shapes line2 accepts,
        /// plus a ScriptPath, whose evaluated vertices are all returned; callers read only the
        /// first one or two.
        /// </summary>
        private Vect2F[] ParseParameters(object obj, params object[] args)
        {
            Vect2F[] vertices = new Vect2F[2];
            RubyArray arr;
            if (ArrayType.TryConvertToRubyArray(obj, out arr)) {
                if (arr.Count == 2) {
                    bool success;
                    vertices = ParseVertexRubyArray(arr, out success);
                    if (!success) {
                        if (args.Length != 0) {
                            RubyArray arr2;
                            if (ArrayType.TryConvertToRubyArray(args[0], out arr2)) {
                                vertices[0] = ToVect2F(arr[0], arr[1]);
                                vertices[1] = ToVect2F(arr2[0], arr2[1]);
                            }
                        }
                        else {
                            throw new Exception("Invalid number of arguments!");
                        }
                    }
                }
                else if (arr.Count == 4) {
                    vertices[0] = ToVect2F(arr[0], arr[1]);
                    vertices[1] = ToVect2F(arr[2], arr[3]);
                }
                else {
                    throw new Exception("Invalid number of arguments!");
                }
            }
			else if (obj is ScriptPath) {
				bool isClosed;
				vertices = ParsePathParameter(obj, _functionality.Library, out isClosed);
			}
            else {
                // The scalar form needs at least x1, y1, x2, y2; any further argument, such as a
                // radius or offset, is left for the caller to read.
                if (args.Length < 3) {
                    throw new Exception("Invalid number of arguments!");
                }
                
                vertices[0] = ToVect2F(obj, args[0]);
                vertices[1] = ToVect2F(args[1], args[2]);
            }

            return vertices;
        }


		/// <summary>
		/// Evaluates the path in the given context and keeps only the XY part of each path vertex.
		/// </summary>
		private static Vect2F[] ParsePathParameter(object obj, IObjectContext context, out bool closed)
		{
			IEvaluatedPath path = ((IPath)PathType.Instance.ConvertToFrameworkObject(obj, null)).EvaluatePath(context);
			closed = path.Closed;
			Vect2F[] vertices = new Vect2F[path.PathVertices.Length];
			for (int i = 0; i < path.PathVertices.Length; i++) {
				vertices[i] = (Vect2F)path.PathVertices[i].XY;
			}

			return vertices;
		}


        private static float ToSingle(object value)
        {
            return NumericType.ToSingle(value);
        }


		private static Vect2F ToVect2F(object x, object y)
		{
			return new Vect2F(NumericType.ToSingle(x), NumericType.ToSingle(y));
		}


		/// <summary>
		/// Converts a script colour value through ColorType, with the library's interpreter as the
		/// conversion context.
		/// </summary>
		private Vect3F GetColor(object color)
		{
			return (Vect3F)ColorType.Instance.ConvertToFrameworkObject(color, _functionality.Library.ScriptInterpreter);
		}
        #endregion
    }
}
