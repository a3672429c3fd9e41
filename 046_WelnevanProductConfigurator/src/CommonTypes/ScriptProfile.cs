/*
 * Wraps a 2D profile for Ruby scripts and keeps it in one of two forms: point arrays (a contour
 * polyline plus a list of hole polylines) or a parametric ModifiedShape that records modifiers
 * such as offsets and planar transformations. Array reads and edits (contour, holes, size, clear)
 * call SwitchToArrayMode, which evaluates the shape against the current library and drops it.
 * Offsets, flips, scales, shifts and rotations call SwitchToParametricMode, which builds a profile
 * from the arrays and drops them. _arrayMode tells which form is live. Each non-bang method clones
 * the profile and applies the matching in-place method to the copy, and the Ruby code in
 * ExtensionCode maps the bang methods to those in-place methods.
 */
using System;
using System.Linq;
using IronRuby.Builtins;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.Utils;
using Welnevan.RubyScripting.Typing;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Attributes;
using Welnevan.MathF;
using Welnevan.MathF.Extrusion;
using Welnevan.ProductConfigurator.Utils;
using Welnevan.ProductModeling;

namespace Welnevan.ProductConfigurator.CommonTypes
{
	/// <summary>
	/// ArrayModeban a shape null, és available arrayModeben a le nem fordított héj paraméter, ha pedig nincs lefordítva,
	/// és kivül volt szerkesztve (nincs störing) az arrayMode true, de ippon lefordítható. 
	/// </summary>
	[ExtendedScriptObject(ExtensionCode)]
	public class ScriptProfile : IScriptObject
	{
	#region Construction
		private object _monitor = new object();

		/// <summary>
		/// True when _contourArray and _holesArray hold the profile, false when _shape does;
		/// SwitchToArrayMode sets _shape to null and SwitchToParametricMode sets both arrays to
		/// null.
		/// </summary>
		public bool _arrayMode;
		private RubyArray _contourArray, _holesArray;
		private ModifiedShape _shape;
		/// <summary>
		/// Resolution used by circle when none is passed; as a public static field, a change
		/// affects every later call.
		/// </summary>
		public static int __CircleResolution = 32;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ScriptProfile"/> class.
		/// </summary>
		public ScriptProfile(IProfileShape profileParams)
		{
			_shape = new ModifiedShape(profileParams);
			_arrayMode = false;
		}

		/// <summary>
		/// Loads a named profile from the current library, with its parameters given as a Ruby
		/// hash; a non-string id or a null hash throws before any lookup.
		/// </summary>
		public ScriptProfile(object idArg, Hash parameters)
		{
			string id = ScriptUtils.TryGetString(idArg);
			if (id == null)
				throw new ScriptProfileInstatiationException("Expecting string id!");
			if (parameters == null)
				throw new ScriptProfileInstatiationException("Parameters missing!");

			XmlProfile xprofile = new XmlProfile(
				RubyHelpers.TryGetCurrentLibrary(),
				id, parameters);

			_shape = new ModifiedShape(xprofile);
			_arrayMode = false;
		}

		/// <summary>
		/// Accepts either a string id, optionally followed by profile parameters, or point arrays
		/// describing a contour and its holes.
		/// </summary>
		public ScriptProfile(object firstArg, params object[] additionalArgs)
		{
			lock (_monitor)
			{
				#region Id => XML profile

				string id = ScriptUtils.TryGetString(firstArg);
				if (id != null)
				{
					try
					{
						// Arguments after the id are profile parameters and are normalized by
						// PrepareParamArray before XmlProfile reads them.
						if (additionalArgs.Length > 0) {
							RubyHelpers.PrepareParamArray(ref additionalArgs);
							XmlProfile xprofile = new XmlProfile(
								RubyHelpers.TryGetCurrentLibrary(),
								id, additionalArgs);
							_shape = new ModifiedShape(xprofile);
						}
						else {
							XmlProfile xprofile = new XmlProfile(
								RubyHelpers.TryGetCurrentLibrary(),
								id);
							_shape = new ModifiedShape(xprofile);
						}
						
						_arrayMode = false;
						return;
					}
					catch (Exception ex) {
						throw new ScriptProfileInstatiationException(ex);
					}
				}
				#endregion

				#region Shape arrays

				RubyArray firstArray;
				if (!ArrayType.TryConvertToRubyArray(firstArg, out firstArray))
					throw new ScriptProfileInstatiationException("First argument is not an array, and not an id!");

				RubyArray[] otherArrays = ArrayType.ConvertAllToRubyArray(additionalArgs);
				if (otherArrays == null)
					throw new ScriptProfileInstatiationException();

				// Depth 2 means an array of polylines: for [[c], [h1], [h2]] the contour is [c]
				// and the holes are [[h1], [h2]]; any additional arguments are ignored in this
				// case.
				if (firstArray.GetArrayDepth() == 2)
				{
					_contourArray = (RubyArray)firstArray[0];

					_holesArray = new RubyArray(firstArray.Count - 1);
					for (int i = 0; i < firstArray.Count - 1; i++)
						_holesArray.Add(firstArray[i + 1]);
				}
				else
				{
					_contourArray = firstArray;

					// With a contour given alone, a first extra argument of depth 2 is taken as
					// the whole hole list; otherwise each extra argument is one hole.
					if (otherArrays.Length > 0 && otherArrays[0].GetArrayDepth() == 2)
						_holesArray = otherArrays[0];
					else
						_holesArray = new RubyArray(otherArrays);
				}

				_arrayMode = true;

				#endregion
			}
		}

		/// <summary>
		/// Empty array-mode profile; CloneImpl fills its fields, and __InitInspectation leaves an
		/// empty contour as it is rather than building a shape.
		/// </summary>
		public ScriptProfile()
		{
			_arrayMode = true;
			_contourArray = new RubyArray();
			_holesArray = new RubyArray();
		}
		#endregion

		#region Scripting interface
		internal const string ExtensionCode = @"

###############################
## Offseting:
###############################

def offset!(value)
    __InplaceOffsetContour(value)
end

def c_offset!(value)
    __InplaceOffsetContour(value)
end


def h_offset!(holeIdx, value)
    __InplaceOffsetHole(holeIdx, value)
end

#k_offset: szerintem elírás, de a kompatibilitás miatt jöjjön:

def k_offset!(value)
    c_offset!(value)
end

def k_offset(value)
    return c_offset(value)
end

def inspect
    __InitInspectation
    return 'contour: '+contour.inspect+' holes: '+holes.inspect
end

def reverse!
    __InplaceReverseContour()
end

###############################
## Transformations:
###############################

def flip!(axis = nil)
    __InplaceFlip(axis)
end

def shift!(dx,dy=0)
    __InplaceShift(dx,dy)
end

def scale!(sx, sy=nil)
    __InplaceScale(sx,sy)
end

def rotate!(ang)
    __InplaceRotate(ang)
end

";

		/// <summary>
		/// Externalized evaluation into a non-ruby type:
		/// </summary>
		public object __ExtractFrameworkObject(ScriptInterpreter scriptInterpreter)
		{
			// Points edited in array mode are turned into a shape first, so an array that cannot
			// form a profile throws here.
			SwitchToParametricMode();

			// Without modifiers the bare base profile is returned instead of the wrapper.
			if (_shape.Modifiers.IsEmpty)
				return _shape.BaseProfile;
			else
				return _shape;
		}

		/// <summary>
		/// Átvált arrayMode-ba, és létrehozza a contourArrayt és a holesArrayt.
		/// </summary>
		private void SwitchToArrayMode(bool singlePrec = true)
		{
			// Does nothing when already in array mode, so points edited since the last switch are
			// kept.
			if (!_arrayMode)
			{
				IObjectContext context = RubyHelpers.TryGetCurrentLibrary();
				// Evaluation applies all recorded modifiers, so the arrays hold the offset and
				// transformed points.
				var evaluationResult = _shape.EvaluateProfile(context);
				
				_contourArray = RubyHelpers.PolygonToRubyArray(evaluationResult.Contour);
				_holesArray = new RubyArray(evaluationResult.Holes.Select(h => RubyHelpers.PolygonToRubyArray(h)));

				_arrayMode = true;
				// Dropping the shape bakes its modifiers into the points; a later switch back
				// starts a new ModifiedShape with no modifiers.
				_shape = null;
			}
		}
		
		private bool SwitchToParametricMode()
		{
			if (_arrayMode)
			{
				Path hull;
				// Smoothing for the rebuilt profile comes from the current library's default.
				SmoothingTechnique smoothingTechnique = RubyHelpers.GetDefaultSmoothing(RubyHelpers.TryGetCurrentLibrary());
				var shape = RubyHelpers.TryCreateProfileFromRubyArrays(_contourArray, _holesArray, out hull, smoothingTechnique);

				// A null profile from the arrays is reported as a ProfileException.
				if (shape == null)
					throw new ProfileException("Spatial profiles are not implemented!", null);

				_shape = new ModifiedShape(shape);

				if (_shape == null)
					throw new Exception("Vertices are not in a plane!");

				_contourArray = null;
				_holesArray = null;
				// Returns true only when a conversion happened; the callers in this class ignore
				// the result.
				_arrayMode = false;
				return true;
			}
			else
				return false;
		}

		public object contour
		{
			get { SwitchToArrayMode(); return _contourArray; }
			// Only the contour is replaced; the holes from the evaluated shape stay in place.
			set { SwitchToArrayMode(); _contourArray = ArrayType.ConvertToRubyArray(value); }
		}

		public object points
		{
			get { return contour; }
			set { contour = value; }
		}

		public object holes
		{
			get { SwitchToArrayMode(); return _holesArray; }
			set { SwitchToArrayMode(); _holesArray = ArrayType.ConvertToRubyArray(value); }
		}
		
		public int size
		{
			// Number of contour points after evaluation; holes are not counted.
			get { SwitchToArrayMode(); return _contourArray.Count; }
		}

		public ScriptProfile clone()
		{
			return CloneImpl(true);
		}

		public void clear()
		{
			// Converting first means clearing removes evaluated points, leaving an empty
			// array-mode profile.
			SwitchToArrayMode();

			_contourArray.Clear();
			_holesArray.Clear();
		}

		/// <summary>
		/// Copies the outer array and each inner array, so elements must be RubyArrays or the cast
		/// throws; for a contour these are the points, for a hole list the hole polylines.
		/// </summary>
		internal static RubyArray ClonePolylineArray(RubyArray array)
		{
			RubyArray newArray = new RubyArray(array.Count);
			for (int i = 0; i < array.Count; i++)
				newArray.Add(new RubyArray((RubyArray)array[i]));
			return newArray;
		}

		/// <summary>
		/// Shallow copies share the source's arrays; in parametric mode the shape is always
		/// duplicated, whatever deepCopyArrays says.
		/// </summary>
		private ScriptProfile CloneImpl(bool deepCopyArrays)
		{
			var result = new ScriptProfile();

			if (_arrayMode)
			{
				if (deepCopyArrays)
				{
					result._contourArray = ClonePolylineArray(_contourArray);
					result._holesArray = new RubyArray(_holesArray.Select(harr => ClonePolylineArray((RubyArray)harr)));
				}
				else
				{
					result._contourArray = _contourArray;
					result._holesArray = _holesArray;
				}
				result._arrayMode = true;
			}
			else
			{
				result._arrayMode = false;
				result._contourArray = null;
				result._holesArray = null;
				// The parametric copy is made through DuplicationContext, independent of the
				// deepCopyArrays flag.
				result._shape = DuplicationContext.DuplicateSingle(_shape);
			}

			return result;
		}
		#endregion

		#region Offsetting
		public void __InplaceOffsetContour(object value)
		{
			SwitchToParametricMode();
			
			float offset;
			// A single number offsets the whole contour; anything else is converted to a Ruby
			// array and passed as a list of doubles.
			if (NumericType.TryConvertToSingle(value, out offset))
			{
				_shape.Modifiers.OffsetContour(offset);
				return;
			}

			var offsetArray = ArrayType.ConvertToRubyArray(value);
			_shape.Modifiers.OffsetContour(offsetArray.AllToDouble());
		}
		
		public void __InplaceOffsetHole(object holeIdx, object value)
		{
			SwitchToParametricMode();
			
			// The hole index is converted to Int32 before the offset is recorded for that hole.
			int index = IntegerType.ToInt32(holeIdx);

			float offset;
			if (NumericType.TryConvertToSingle(value, out offset))
			{
				_shape.Modifiers.OffsetHole(index, offset);
				return;
			}

			var offsetArray = ArrayType.ConvertToRubyArray(value);
			_shape.Modifiers.OffsetHole(index, offsetArray.AllToDouble());
		}

		public ScriptProfile offset(object value) { return c_offset(value); }
		public ScriptProfile c_offset(object value)
		{
			// A shallow copy is enough: the offset first switches the clone to parametric mode,
			// which sets the clone's own array references to null.
			ScriptProfile result = CloneImpl(false);
			result.__InplaceOffsetContour(value);
			return result;
		}
		public ScriptProfile h_offset(object holeIdx, object value)
		{
			ScriptProfile result = CloneImpl(false);
			result.__InplaceOffsetHole(holeIdx, value);
			return result;
		}
		#endregion

		#region ToString function

		public override string ToString()
		{
			try {
				// Has the side effect of switching an array-mode profile to parametric mode; any
				// failure yields "(UnevaluatableProfile)".
				SwitchToParametricMode();
				return _shape.ToString();
			}
			catch (Exception) {
				return "(UnevaluatableProfile)";
			}
		}

		public void __InitInspectation()
		{
			// An empty array-mode profile is left as it is instead of being converted.
			if (_arrayMode && _contourArray.Count == 0)
				return;

			// The round trip rebuilds the arrays from the evaluated shape, so inspect shows points
			// with all modifiers applied.
			SwitchToParametricMode();
			SwitchToArrayMode(false);
		}
		#endregion

		#region Reverse operations

		public bool clockwise()
		{
			SwitchToParametricMode();

			// Evaluates the shape and reports the orientation of the contour only; holes are not
			// checked.
			return _shape.EvaluateProfile(RubyHelpers.TryGetCurrentLibrary()).Contour.GetSimplePolygon().IsClockwise;
		}

		public ScriptProfile reverse()
		{
			// A deep copy keeps the source untouched when the contour array is reversed in array
			// mode.
			ScriptProfile result = CloneImpl(true);
			result.__InplaceReverseContour();
			return result;
		}

		public void __InplaceReverseContour()
		{
			// In parametric mode the shape is asked to reverse itself; only if that fails is it
			// evaluated to points and the contour array reversed, holes unchanged.
			if (!_arrayMode && _shape.TryReverse())
				return;

			SwitchToArrayMode();

			_contourArray.Reverse();
		}
		#endregion

		#region 2D modifier operations

		public void __InplaceFlip(object axis = null)
		{
			SwitchToParametricMode();

			string axisString = ScriptUtils.TryGetString(axis);
			// A null or "y" axis (any case) appends scale (-1, 1), mirroring x coordinates; any
			// other string appends (1, -1).
			if (axisString == null || axisString.ToLower() == "y")
				_shape.Modifiers.PlanarTransformations.AppendScale(-1.0, 1.0);
			else
				_shape.Modifiers.PlanarTransformations.AppendScale(1.0, -1.0);
		}

		public ScriptProfile flip(object axis = null)
		{
			ScriptProfile result = clone();
			result.__InplaceFlip(axis);
			return result;
		}

		public void __InplaceScale(object sx, object sy = null)
		{
			SwitchToParametricMode();
			float xsf = NumericType.ToSingle(sx);

			// Without sy the single-factor AppendScale overload is used; Ruby scale! passes nil
			// for a missing sy.
			if (sy != null)
			{
				float ysf = NumericType.ToSingle(sy);
				_shape.Modifiers.PlanarTransformations.AppendScale(xsf, ysf);
			}
			else
			{
				_shape.Modifiers.PlanarTransformations.AppendScale(xsf);
			}
		}

		public ScriptProfile scale(object sx, object sy = null)
		{
			ScriptProfile result = clone();
			result.__InplaceScale(sx, sy);
			return result;
		}

		public void __InplaceShift(object dx, object dy = null)
		{
			SwitchToParametricMode();
			float dxf = NumericType.ToSingle(dx);
			// A missing dy shifts along x only.
			float dyf = (dy != null) ? NumericType.ToSingle(dy) : 0;

			_shape.Modifiers.PlanarTransformations.AppendTranslation(dxf, dyf);
		}

		public ScriptProfile shift(object dx, object dy = null)
		{
			ScriptProfile result = clone();
			result.__InplaceShift(dx, dy);
			return result;
		}

		public void __InplaceRotate(object angleInDeg)
		{
			SwitchToParametricMode();
			float angof = NumericType.ToSingle(angleInDeg);
			// The angle is given in degrees and recorded in radians, e.g. 90 becomes about 1.5708.
			_shape.Modifiers.PlanarTransformations.AppendRotation(
				MathX.Deg2Rad(angof));
		}

		public ScriptProfile rotate(object anlgeInDeg)
		{
			ScriptProfile result = clone();
			result.__InplaceRotate(anlgeInDeg);
			return result;
		}
		#endregion

		public static ScriptProfile circle(object radius, object resolution = null)
		{
			// circle(5) uses __CircleResolution, 32 by default; circle(5, 64) uses 64.
			int _resolution = resolution != null ? IntegerType.ToInt32(resolution) : __CircleResolution;
			return new ScriptProfile(new CircleShape(NumericType.ToSingle(radius), _resolution));
		}

		public static ScriptProfile rect(object width, object height, object anchor = null)
		{
			// The anchor is an integer cast to AnchorType with Enum.ToObject, which does not check
			// it against the defined members; the default is TopLeft.
			AnchorType _anchor = anchor != null ?
				(AnchorType)Enum.ToObject(typeof(AnchorType), IntegerType.ToInt32(anchor)) :
				AnchorType.TopLeft;

			return new ScriptProfile(new RectangleShape(
				NumericType.ToSingle(width),
				NumericType.ToSingle(height),
				_anchor));
		}
	}

}
