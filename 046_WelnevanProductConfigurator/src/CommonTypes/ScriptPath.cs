/*
 * Wraps a path for Ruby scripts and holds it either as a parametric IPath or as a Ruby array of
 * points, with _arrayMode telling which field is live while the other is set to null on each
 * switch. Points access, size, clear and the reverse fallback move to array mode by evaluating the
 * path in the current product-tree context. ToString and framework extraction move back to
 * parametric mode, rebuilding the path with the current library's default smoothing. The embedded
 * Ruby code adds inspect and reverse!, which call the double-underscore helpers. Because switching
 * rebuilds one form from the other, reading points after a parametric switch gives evaluated
 * points.
 */
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.Geometry;
using Welnevan.ProductConfigurator.Utils;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.Attributes;
using Welnevan.RubyScripting.Utils;
using IronRuby.Builtins;
using System;
using System.Linq;

namespace Welnevan.ProductConfigurator.CommonTypes
{
    [ExtendedScriptObjectAttribute(ExtensionCode)]
    public class ScriptPath : IScriptObject
    {
        /// <summary>
        /// True means _pathArray holds the data; false means _path holds it.
        /// </summary>
        private bool _arrayMode;
        RubyArray _pathArray;
        IPath _path;

        #region script-ext

        /// <summary>
        /// Ruby source that extends the script class; inspect first forces a round trip through the
        /// parametric form, so the points shown are the evaluated ones.
        /// </summary>
        internal const string ExtensionCode =
@"

def inspect
    __InitInspectation
    return 'points: '+points.inspect
end

def reverse!
    __InplaceReverseContour()
end
            ";

        #endregion

        public ScriptPath(IPath pathParams)
        {
            _path = pathParams;
            _arrayMode = false;
        }

        internal IPath PathParameters
        {
            get{
                return _path;
            }
        }

        public ScriptPath(RubyArray path)
        {
            // When the depth is 2, only the first element is kept as the path array.
            if (ScriptUtils.GetArrayDepth(path) == 2)//try to unwrap it, gracefully
            {
                path = (RubyArray)path[0];
            }
            _pathArray = path;
            _arrayMode = true;
        }

        void SwitchToArrayMode(bool singlePrec = true)
        {
            if (!_arrayMode)
            {
                // The result depends on whichever object context is current at the first array
                // access.
                var evald = _path.EvaluatePath(ProductTreeUpdateContext.CurrentObjectContext);
                _pathArray = evald.PathToRubyArray();
                _path = null;
                _arrayMode = true;
            }
        }

        bool SwitchToParametricMode()
        {
            // Returns true only when a conversion actually took place; in parametric mode it does
            // nothing.
            if (_arrayMode)
            {
                var smoothing = RubyHelpers.GetDefaultSmoothing(RubyHelpers.TryGetCurrentLibrary());
                _path = _pathArray.RubyArrayToPath(smoothing);
                _pathArray = null;
                _arrayMode = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Alias of points, so it shares the same mode switch.
        /// </summary>
        public RubyArray contour
        {
            get
            {
                return points;
            }
            set
            {
                points = value;
            }
        }

        public RubyArray points
        {
            get
            {
                SwitchToArrayMode();
                return _pathArray;
            }
            set
            {
                // Switching first discards _path; without it the mode would stay parametric and
                // the next read would overwrite the assigned array from the old path.
                SwitchToArrayMode();
                _pathArray = value;
            }
        }

        private ScriptPath()
        {

        }

        public ScriptPath clone()
        {
            // The private constructor leaves every field at its default, so each branch sets all
            // three fields itself.
            ScriptPath res = new ScriptPath();
            if (_arrayMode)
            {
                res._pathArray = ScriptProfile.ClonePolylineArray(_pathArray);
                res._arrayMode = true;
                res._path = null;
            }
            else
            {
                // A fresh DuplicationContext is used for each clone, so the duplicated path shares
                // nothing with the source through the context.
                IPath clonedPath = (IPath)_path.Duplicate(new DuplicationContext());
                res._path = clonedPath;
                res._pathArray = null;
                res._arrayMode = false;
            }
            return res;
        }

        public void clear()
        {
            // In parametric mode the path is first evaluated into points, and only that array is
            // emptied.
            SwitchToArrayMode();
            _pathArray.Clear();
        }

        public int size
        {
            get
            {
                SwitchToArrayMode();
                return _pathArray.Count;
            }
        }

        public override string ToString()
        {
            // Conversion is a side effect, so a later points read evaluates the rebuilt path
            // again.
            SwitchToParametricMode();
            return _path.ToString();
        }

        #region Helper methods called by the extensions

        public void __InitInspectation()
        {
            // From array mode this goes array to path to array; from parametric mode only the
            // second switch acts.
            SwitchToParametricMode();
            SwitchToArrayMode(false);
        }

        /// <summary>
        /// Inplacely reverses the contour.
        /// </summary>
        public void __InplaceReverseContour()
        {
            // Short-circuiting keeps _path untouched in array mode; a parametric path that cannot
            // reverse itself is evaluated and its points reversed.
            if (_arrayMode || !_path.TryReverse())
            {
                SwitchToArrayMode();
                _pathArray.Reverse();
            }
        }

        #endregion helper methods

        public ScriptPath reverse()
        {
            // Reverses a clone, so this instance keeps its order.
            var res = clone();
            res.__InplaceReverseContour();
            return res;
        }

        #region IScriptObject

        public object __ExtractFrameworkObject(ScriptInterpreter scriptInterpreter)
        {
            // Framework callers therefore always receive an IPath, even when the script edited
            // points.
            SwitchToParametricMode();
            return _path;
        }

        #endregion
    }
}
