/*
 * Exposes scene-building commands to Ruby model scripts. The primitive methods turn loosely typed
 * Ruby arguments (profiles, paths, materials, smoothing flags, angles) into framework objects and
 * pass them to the SceneBuilder on top of a stack. That stack starts with the model's current
 * builder and grows each time the model reports a builder change, so later calls draw into the
 * newest builder. Material choice, double-sided surface mode and circle resolution are state set
 * by earlier calls (setmaterial, surface, setresol) and read by later primitive calls. When a
 * profile or path fails to convert, the profile-based primitives log a warning and return an empty
 * handle instead of raising into the script.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IronRuby.Builtins;
using Welnevan.Math;
using Welnevan.MathF;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.ProductConfigurator.CommonTypes;
using Welnevan.ProductConfigurator.Utils;
using Welnevan.ProductConfigurator.VisualModel.Types;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.Utils;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.Attributes;
using Welnevan.RubyScripting.Typing;
using Welnevan.RubyScripting.Utils;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.ProductConfigurator.VisualModel
{
    [ScriptInterface]
    public class SceneBuilderInterface : SceneBuilderInterfaceBase
    {
        #region Fields

        private static readonly Welnevan.Utils.ILog LOG = Welnevan.Utils.Log.ForClass<SceneBuilderInterface>(true);

        private readonly VisualModel _model;
        private readonly IObjectContext _objectProvider;
        private readonly ScriptInterpreter _scriptInterpreter;
        /// <summary>
        /// Built from the product definition and passed to every material conversion here, in both
        /// setmaterial and GetMaterials.
        /// </summary>
        private readonly ValueRandomizer _textureRandomizer;

        /// <summary>
        /// Fallback materials for any primitive call that passes no material or a null first
        /// material. They start as the library's "Default" material, or blue if it is missing, and
        /// are replaced by setmaterial.
        /// </summary>
        private IVisualMaterial[] _currentMaterials;
        /// <summary>
        /// Starts as Single, the enum's zero value; only face reads it to choose a double-sided
        /// face.
        /// </summary>
        private SurfaceStatus _surfaceStatus;

        /// <summary>
        /// The top of the stack is the active builder. The constructor pushes the first builder and
        /// OnBuilderChanged pushes each new one; nothing here pops, so the stack grows with every
        /// change.
        /// </summary>
        private readonly Stack<SceneBuilder> _builders = new Stack<SceneBuilder>();
        /// <summary>
        /// Resolution for round geometry: the cylinder's circle profile, sphere and revolve. It
        /// stays 32 until setresol changes it.
        /// </summary>
        private int _currentResolution = 32;

        #endregion

        #region Construction and Handling

        /// <summary>
        /// Order matters here: the model's builder must be pushed before CurrentBuilder is used to
        /// set its provider and its immediate geometry evaluation.
        /// </summary>
        public SceneBuilderInterface(VisualModel model, FunctionalityUpdateContext updateContext)
        {
            _textureRandomizer = new ValueRandomizer(model.Definition.ProductDefinition);

            this._model = model;
            _builders.Push(model.CurrentBuilder);
            
            CurrentBuilder.Provider = updateContext.TreeContext.Provider;
            CurrentBuilder.EnableImmediateGeometryEvaluation = true;

            _objectProvider = model.Library;
            _scriptInterpreter = model.Library.ScriptInterpreter;
            
            // Plain assignment replaces any handler set earlier, so only this instance is told of
            // later builder switches.
            model.BuilderChanged = OnBuilderChanged;


            // GetObject can yield null when the library has no "Default" material. Falling back to
            // blue keeps _currentMaterials non-empty, so GetMaterials always has a fallback at
            // first.
            VisualMaterial defMat = _objectProvider.GetObject<VisualMaterial>("Default");
            _currentMaterials = new IVisualMaterial[] { defMat ?? Materials.Blue };

        }

        #endregion

        #region Properties

        /// <summary>
        /// Lets the base class's members work on the same active builder as this class.
        /// </summary>
        protected override SceneBuilderBase Builder
        {
            get { return _builders.Peek(); }
        }

        private SceneBuilder CurrentBuilder
        {
            get { return _builders.Peek(); }
        }

        #endregion

        /// <summary>
        /// Pushes rather than replaces, so the previous builder stays beneath the new one.
        /// </summary>
        private void OnBuilderChanged()
        {
            _builders.Push(_model.CurrentBuilder);
        }


        [ScriptMethod]
        public void surface(object value)
        {
            // Compares the value's lower-cased text, so "double" or "Double" selects two-sided
            // faces. Any other text, "single" included, selects single-sided.
            _surfaceStatus = value.ToString().ToLower() == "double"
                                 ? SurfaceStatus.Double
                                 : SurfaceStatus.Single;
        }

        /// <summary>
        /// Replaces the fallback materials used by every later primitive call that omits materials.
        /// </summary>
        [ScriptMethod]
        public void setmaterial(params object[] materials)
        {

            if (materials.Length == 0)
            {
                throw new Exception("No materials were given!");
            }

            // A leading Ruby array is unpacked, so setmaterial(["a", "b"]) and setmaterial("a",
            // "b") give the same list; arguments after that array are dropped.
            var materialsArray = materials[0] as RubyArray;
            if (materialsArray != null)
            {
                materials = materialsArray.ToArray();
            }

            _currentMaterials = MaterialType.ConvertAllToMaterial(materials, _scriptInterpreter, _textureRandomizer);
        }

        [ScriptMethod]
        public void setresol(int resolution)
        {
            _currentResolution = resolution;
        }


        /// <summary>
        /// Uses only the first resolved material, with the face side chosen by the last surface
        /// call.
        /// </summary>
        [ScriptMethod]
        public PrimitiveHandle face(object profile, params object[] materials)
        {
            IProfileShape profParams;
            try
            {
                profParams = GetProfileParams(profile);
            }
            catch (Exception ex)
            {
                TraceProfileOrPathEvaluationWarning("face", ex);
                return PrimitiveHandle.Empty;
            }

            bool doubleSide = _surfaceStatus == SurfaceStatus.Double;
            // The cast assumes the first resolved material is a VisualMaterial.
            VisualMaterial mat = (VisualMaterial)GetMaterials(materials)[0];
            return new PrimitiveHandle(CurrentBuilder.Face(profParams, doubleSide, mat));
        }

        [ScriptMethod]
        public PrimitiveHandle block(double a, double b, double c, params object[] materials)
        {
            // With no materials given, GetMaterials falls back to the current materials, and the
            // whole array goes to the block.
            return new PrimitiveHandle(CurrentBuilder.Block(a, b, c, GetMaterials(materials)));
        }

        [ScriptMethod]
        public PrimitiveHandle prism(object profile, double height, params object[] args)
        {
            IProfileShape profParams;
            try
            {
                profParams = GetProfileParams(profile);
            }
            catch (Exception ex)
            {
                TraceProfileOrPathEvaluationWarning("prism", ex);
                return PrimitiveHandle.Empty;
            }
            return PlacePrism(height, args, profParams);
        }

        [ScriptMethod]
        public PrimitiveHandle cylinder(double radius, double height, params object[] args)
        {
            // The circle uses the current resolution, so a setresol call before cylinder changes
            // the cylinder's roundness.
            IProfileShape profParams = new CircleShape(radius, _currentResolution, true);
            return PlacePrism(height, args, profParams);
        }

        /// <summary>
        /// Shared by prism and cylinder. A trailing boolean or number in args becomes the
        /// smoothing, and the other args are read as materials.
        /// </summary>
        private PrimitiveHandle PlacePrism(double height, object[] args, IProfileShape profParams)
        {
            IVisualMaterial[] materials;
            SmoothingTechnique smoothing;

            if (GetMaterialsAndSmoothing(args, out materials, out smoothing))
            {
                // The profile is duplicated before its smoothing changes, so the profile object
                // passed in is not altered by this call.
                profParams = (IProfileShape)profParams.Duplicate(new DuplicationContext());
                profParams.ChangeSmoothing(-2, smoothing);
            }

            return new PrimitiveHandle(CurrentBuilder.Prism(profParams, height, GetMaterials(materials)));
        }


        /// <summary>
        /// With material omitted or null, the first current material is used.
        /// </summary>
        [ScriptMethod]
        public PrimitiveHandle sphere(double radius, object material=null, bool smooth=true)
        {
            return new PrimitiveHandle(
                CurrentBuilder.Sphere(radius, _currentResolution, smooth, GetMaterials(material)[0]));
        }

        [ScriptMethod]
        public PrimitiveHandle revolve(object profile, double angle, params object[] args)
        {
            bool beginCaps, endCaps, cW;
            // Two leading booleans become the begin and end cap flags and are removed from args;
            // otherwise both caps default to true. For example, revolve(p, 180, false, true,
            // "wood") gives beginCaps false, endCaps true and leaves ["wood"].
            if (args.Length >= 2 && args[0] is bool && args[1] is bool)
            {
                beginCaps = (bool)args[0];
                endCaps = (bool)args[1];
                var newArgs = new object[args.Length - 2];
                Array.Copy(args, 2, newArgs, 0, newArgs.Length);
                args = newArgs;
            }
            else
            {
                beginCaps = true;
                endCaps = true;
            }

            // Determine winding.
            cW = true;
            // A trailing boolean sets the winding only when more than two args remain and the one
            // before it is a boolean or a number. For ["a", 15, true], cW becomes true and ["a",
            // 15] remains, where 15 later becomes a smoothing angle. For ["wood", true], the
            // boolean stays and is later read as a homogeneous smoothing flag.
            if (args.Length > 2 && args.Last() is bool)
            {
                var numOrBool = args[args.Length - 2];
                if(numOrBool is bool || numOrBool.IsNumeric())
                {
                    cW = (bool)args.Last();
                    var newArgs = new object[args.Length - 1];
                    Array.Copy(args, newArgs, newArgs.Length);
                    args = newArgs;
                }
            }
            
            IProfileShape profParams;
            try
            {
                profParams = GetProfileParams(profile);
            }
            catch (Exception ex)
            {
                TraceProfileOrPathEvaluationWarning("revolve", ex);
                return PrimitiveHandle.Empty;
            }

            IVisualMaterial[] materials;
            SmoothingTechnique smoothing;

            if (GetMaterialsAndSmoothing(args, out materials, out smoothing))
            {
                profParams = (IProfileShape)profParams.Duplicate(new DuplicationContext());
                profParams.ChangeSmoothing(-2, smoothing);
            }

            // The script gives the angle in degrees and it is converted to radians here. The
            // resolution comes from setresol.
            return new PrimitiveHandle(CurrentBuilder.Revolve(
                profParams, BaseMath.Deg2Rad(angle), _currentResolution, beginCaps, endCaps, cW, materials));
        }



        /// <summary>
        /// Draws a line in a fixed colour between each pair of consecutive [x, y] points at z = 0,
        /// so a polyline with fewer than two points draws nothing. Each point must be a Ruby array
        /// with at least two numeric entries.
        /// </summary>
        [ScriptMethod]
        public void ShowPolyline(RubyArray polyline)
        {
            for (int i = 0; i < polyline.Count - 1; i++)
            {
                RubyArray startPoint = (RubyArray)polyline[i];
                RubyArray endPoint = (RubyArray)polyline[i + 1];

                var start = new Vect3F(startPoint[0].ToSingle(), startPoint[1].ToSingle(), 0);
                var end = new Vect3F(endPoint[0].ToSingle(), endPoint[1].ToSingle(), 0);

                CurrentBuilder.Line(start, end, new Vect4F(1, 1, 0, 1));
            }
        }

        /// <summary>
        /// Adds one line per mesh vertex, running from the vertex along its normalized normal
        /// scaled by scale (10 by default). The lines sit in a group under a transform copied from
        /// the primitive, so they match its placement. Geometry is evaluated first if the primitive
        /// has none yet.
        /// </summary>
        [ScriptMethod]
        public void ShowNormals(PrimitiveHandle h, float scale = 10)
        {
            if (h._primitive.Geometry == null)
            {
                (h._primitive as IParametricPrimitive).EvaluateGeometry(CurrentBuilder.PrimitiveEvaluationContext);
            }
            var mesh = h._primitive.Geometry.Mesh;
            VisualGroup group = new VisualGroup();
            var trans = new TransformNode3D<MatrixTransform3D>(group);
            trans.Transform.Value = h._primitive.Transform.GetValue();
            foreach (var v in mesh.Vertices)
            {
                Vect3F start = v.Position;
                Vect3F end = v.Position;
                end += v.Normal.Normalized*scale;
                Line3D line = new Line3D(start, end, new Vect4F(1, 1, 0, 1));
                group.Add(line);
            }
            CurrentBuilder.Scene.Add(trans);
        }

        [ScriptMethod]
        public void anyad()
        {
            if (System.Diagnostics.Debugger.IsAttached) System.Diagnostics.Debugger.Break();
            var profiles = LibraryExtensions.WtfList.Select(p => (IProfileShape)p).ToArray();
            for (int i = 0; i < profiles.Length; i++)
            {
                for (int j = 0; j < profiles.Length; j++)
                {
                    if (i != j)
                    {
                        profiles[i].Equals(profiles[j]);
                    }
                }
            }
            if (System.Diagnostics.Debugger.IsAttached) System.Diagnostics.Debugger.Break();
            LibraryExtensions.WtfList.Clear();
        }


        /// <summary>
        /// Converts the profile and the path directly and returns an empty handle if either
        /// conversion throws. The remaining args are handed to ParseTubeParams.
        /// </summary>
        [ScriptMethod]
        public PrimitiveHandle tube(object profile, object path, params object[] args)
        {
            IProfileShape profParams;
            IPath pathParams;
            SmoothingTechnique optionalSmoothing;
            double[] angles;
            IVisualMaterial[] materials;
            bool complexDefinition;
            
            try
            {
                profParams = (IProfileShape)ProfileType.Instance.ConvertToFrameworkObject(profile, _scriptInterpreter);
                pathParams = (IPath)PathType.Instance.ConvertToFrameworkObject(path, _scriptInterpreter);
            }
            catch (Exception ex)
            {
                TraceProfileOrPathEvaluationWarning("tube", ex);
                return PrimitiveHandle.Empty;
            }

            ParseTubeParams(args, out complexDefinition, out optionalSmoothing, out angles, out materials); 

            // Only the path's smoothing is changed, and only on a duplicate, so the path object
            // passed in is left as it was.
            if (optionalSmoothing != null)
            {
                pathParams = (IPath)pathParams.Duplicate(new DuplicationContext());
                pathParams.ChangeSmoothing(optionalSmoothing);
            }

            VisualPrimitive tube;

            // One angle goes to the scalar Tube overload and several angles to the array overload.
            if (angles.Length == 1)
            {
                tube = CurrentBuilder.Tube(profParams, pathParams, angles[0], complexDefinition, false, materials);
            }
            else
            {
                tube = CurrentBuilder.Tube(profParams, pathParams, angles, complexDefinition, false, materials);
            }

            return new PrimitiveHandle(tube);
        }

        /// <summary>
        /// Reads the optional args in a fixed order: either a complex flag (optionally followed by
        /// a homogeneous smoothing flag) or a smoothing spec, then the rotation angle or angles in
        /// degrees, then materials. For example, (true, false, 30, "steel") gives complexDef true,
        /// homogeneous smoothing from false, angles [30° in radians] and materials from "steel".
        /// </summary>
        private void ParseTubeParams(object[] args, out bool complexDef, out SmoothingTechnique lateralSmooth,
            out double[] angles, out IVisualMaterial[] materials)
        {
            lateralSmooth = null;

            int argIndex = 0;
            complexDef = false;
            if (args.Length != 0)
            {
                bool boolVal;
                // Only when the first arg is taken as a boolean can a second boolean set
                // homogeneous smoothing.
                if (args[0].TryConvertToBoolean(out boolVal))
                {
                    complexDef = boolVal;
                    argIndex++;

                    // Optional homo smoothing.
                    bool smoothVal;
                    if (args.Length - argIndex > 0 && args[argIndex].TryConvertToBoolean(out smoothVal))
                    {
                        lateralSmooth = SmoothingTechniques.GetHomogene(smoothVal);
                        argIndex++;
                    }
                }
                else
                {
                    float angle;
                    // When the first arg is not taken as a boolean but converts to a number, it is
                    // a smoothing angle limit, not a rotation angle. In that case a rotation angle
                    // must come second.
                    if (args[0].TryConvertToSingle(out angle))
                    {
                        lateralSmooth = new SmoothByAngleLimit(angle.Deg2Rad());
                        argIndex++;
                    }
                    else
                    {
                        RubyArray array;
                        if (args[0].TryConvertToRubyArray(out array))
                        {
                            // Empty arrays, and arrays whose first item is not a boolean, are left
                            // in place and read later as angles or materials.
                            if (array.Count > 0 && array[0] is bool)
                            {
                                bool[] mask = array.Select(x => (bool)x).ToArray();
                                lateralSmooth = new SmoothByMask(mask);
                                argIndex++;
                            }
                        }
                    }
                }
            }

            // The default is a single zero angle, so with no angle given the scalar Tube overload
            // is used.
            angles = new[] { 0.0 };
            if (args.Length - argIndex > 0)
            {
                float floatVal;
                if (args[argIndex].TryConvertToSingle(out floatVal))
                {
                    angles = new[] { BaseMath.Deg2Rad((double)floatVal) };
                    argIndex++;
                }
                else
                {
                    RubyArray array;
                    if (args[argIndex].TryConvertToRubyArray(out array))
                    {
                        // Only arrays whose first item is numeric count as angle lists; any other
                        // array, such as material names, falls through to materials.
                        if (array.Count > 0 && array[0].IsNumeric())
                        {
                            angles = array.Select(x => BaseMath.Deg2Rad(x.ToDouble())).ToArray();
                            argIndex++;
                        }
                    }
                }
            }

            // Whatever was not consumed above is treated as materials, and an empty remainder
            // resolves to the current materials.
            var materialParams = new object[args.Length - argIndex];
            Array.Copy(args, argIndex, materialParams, 0, materialParams.Length);
            materials = GetMaterials(materialParams);
        }


        [ScriptMethod]
        public void Cutplane(Proc proc, object material= null)
        {
            // Without a material this uses Materials.Default, not the materials set by
            // setmaterial.
            var mat = material == null ?
                Materials.Default : GetMaterials(material).First();

            CurrentBuilder.Cutplane(mat);
        }

        [ScriptMethod]
        public void CutplaneEnd()
        {
            CurrentBuilder.CutplaneEnd();
        }

        #region Helpers

        private enum SurfaceStatus
        {
            Single = 0,
            Double = 1
        }

        /// <summary>
        /// Throws when conversion yields null; face, prism and revolve catch this and return an
        /// empty handle after logging a warning.
        /// </summary>
        private IProfileShape GetProfileParams(object profile)
        {
            IProfileShape profParams;
            profParams = (IProfileShape)ProfileType.Instance.ConvertToFrameworkObject(profile, _scriptInterpreter);
            if (profParams == null)
            {
                profParams = (IProfileShape)ProfileType.Instance.ConvertToFrameworkObject(profile, _scriptInterpreter);
                throw new Exception("SceneBuilder.GetProfileParams(): profileConversionFailed!");
            }
            return profParams;
        }

        /// <summary>
        /// Returns true only when the last arg is a boolean (homogeneous smoothing) or a number (an
        /// angle limit given in degrees and converted to radians). That last arg is then kept out
        /// of the materials. Otherwise every arg is a material and smoothing is null. The boolean
        /// test runs first, so a value that converts to both is read as a boolean.
        /// </summary>
        private bool GetMaterialsAndSmoothing(object[] stuff, out IVisualMaterial[] materials,
                                              out SmoothingTechnique smoothing)
        {
            if (stuff.Length != 0)
            {
                var tmp = stuff.Last();

                bool bVal;
                if (tmp.TryConvertToBoolean(out bVal))
                {
                    smoothing = SmoothingTechniques.GetHomogene(bVal);
                    materials = GetMaterialsSkipLast(stuff);
                    return true;
                }

                float fVal;
                if (tmp.TryConvertToSingle(out fVal))
                {
                    float limit = fVal.Deg2Rad();
                    smoothing = new SmoothByAngleLimit(limit);
                    materials = GetMaterialsSkipLast(stuff);
                    return true;
                }
            }
            materials = GetMaterials(stuff);
            smoothing = null;
            return false;
        }

        private IVisualMaterial[] GetMaterialsSkipLast(object[] stuff)
        {
            // Empty input goes straight to GetMaterials, which falls back to the current
            // materials; that also avoids a negative array length below.
            if (stuff.Length == 0) return GetMaterials(stuff);
            var newStuff = new object[stuff.Length - 1];
            Array.Copy(stuff, newStuff, newStuff.Length);
            return GetMaterials(newStuff);
        }


        /// <summary>
        /// Empty args or a null first arg return the _currentMaterials array itself, not a copy. A
        /// leading Ruby array is unpacked and any args after it are dropped. Throws when the
        /// fallback is needed but holds no materials.
        /// </summary>
        private IVisualMaterial[] GetMaterials(params object[] stuff)
        {
            if (stuff.Length == 0 || stuff[0] == null)
            {
                if (_currentMaterials.Length != 0)
                {
                    return _currentMaterials;
                }
                throw new Exception("No materials were defined!");
            }

            RubyArray ary;
            if (Welnevan.RubyScripting.Typing.ArrayType.TryConvertToRubyArray(stuff[0], out ary))
            {
                stuff = ary.ToArray();
            }
            return MaterialType.ConvertAllToMaterial(stuff, _scriptInterpreter, _textureRandomizer);

        }

        /// <summary>
        /// Writes the message both to the console and to the class log, and logs the exception
        /// separately for its details.
        /// </summary>
        private static void TraceProfileOrPathEvaluationWarning(string primitiveName, Exception ex)
        {
            string message = string.Format("A {0} primitive skipped! Cause: an error occuerd during profile or path evaluation: " + ex.Message, primitiveName);
            Console.WriteLine("    ****** WARNING: " + message);
            LOG.Warning(message);
            LOG.Warning(ex);
        }

        [ScriptMethod]
        public void pline(object path, object iddefinition = null)
        {
            var pathParams = (IPath)PathType.Instance.ConvertToFrameworkObject(path, _scriptInterpreter);
        }


        #endregion


        #region Graphics primitives

        [ScriptMethod]
        public void importh3d(object name)
        {
            var s = name.TryGetString();
            // An empty or null name adds nothing.
            if (string.IsNullOrEmpty(s)) return;

            // For example, "chair" becomes "chair.h3d", while "chair.obj" keeps its own extension.
            if (!System.IO.Path.HasExtension(s))
            {
                s += ".h3d";
            }

            // Full path - check only and exit.
            string fullPath = s;
            // A rooted path is used only if that file exists. A relative name is tried under the
            // products root, then in the data root's 3DModels folder, then in the app-data models
            // folder if one is configured.
            if (!System.IO.Path.IsPathRooted(fullPath))
            {
                // Manufacturing dir.
                fullPath = System.IO.Path.Combine(_model.Library.Settings.LibraryRoots.ProductsFull, s);
            }
            else
            {
                if (!System.IO.File.Exists(fullPath))
                {
                    return;
                }
            }

            if (!System.IO.File.Exists(fullPath))
            {
                // Models dir.
                fullPath = System.IO.Path.Combine(System.IO.Path.Combine(_model.Library.Settings.LibraryRoots.DataFull, "3DModels"), s);
                if (!System.IO.File.Exists(fullPath))
                {
                    // App data models dir.

                    // Don't check appDataModels, only consider it if it's configured.
                    if(string.IsNullOrEmpty(_model.Library.Settings.LibraryRoots.AppData3DModelFull))
                        return;

                    fullPath = System.IO.Path.Combine(_model.Library.Settings.LibraryRoots.AppData3DModelFull, s);
                    if (!System.IO.File.Exists(fullPath))
                    {
                        return;
                    }
                }
            }
            CurrentBuilder.Add(new H3DImportObject(fullPath));
        }
        #endregion
    }
}
