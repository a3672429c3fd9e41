using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.MathF.Extrusion;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductConfigurator;
using Welnevan.ProductConfigurator.Utils;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.Attributes;
using Welnevan.RubyScripting.Utils;
using IronRuby.Builtins;
using Welnevan.RubyScripting.Typing;
using ArrayType = Welnevan.RubyScripting.Typing.ArrayType;
using ProfileType = Welnevan.ProductConfigurator.CommonTypes.ProfileType;
using PathType = Welnevan.ProductConfigurator.CommonTypes.PathType;
using Vect3F = Welnevan.MathF.LinearAlgebra.Vect3F;
using Matrix4F = Welnevan.MathF.LinearAlgebra.Matrix4F;

namespace Welnevan.Wireframe.Scripting
{
    [ScriptInterfaceAttribute]
    public class WireframeScriptInterface : SceneBuilderInterfaceBase
    {
        private readonly IWireframeFunctionality _wfFunctionality;
        private readonly SceneBuilderBase _builder;
        private readonly ScriptInterpreter _scriptInterpreter;
        private WireframeModel WfModel { get { return _wfFunctionality.WireframeModel; } }
        private WireframeGroup WfGroup { get { return _wfFunctionality.WireframeGroup; } }

        public WireframeScriptInterface(IWireframeFunctionality functionality, FunctionalityUpdateContext updateContext)
        {
            _wfFunctionality = functionality;
            _builder = _wfFunctionality.WireframeBuilder;
            // The interpreter is captured at construction from the current execution context, so
            // it is the one used later for path conversion.
            _scriptInterpreter = ExecutionContext.Current.ScriptInterpreter;
        }

        protected override SceneBuilderBase Builder
        {
            get { return _builder; }
        }

        /// <summary>
        /// begins a geometry operation
        /// </summary>
        [ScriptMethod]
        public void beginop()
        {
            // Edges added between beginop and endop are collected into this functionality's group.
            WfModel.BeginOperation(WfGroup);
        }

        /// <summary>
        /// ends the operation and the wireframe will be updated
        /// </summary>
        [ScriptMethod]
        public void endop()
        {
            WfModel.EndOperation();
        }

        #region Drawing Functions

        /// <summary>
        /// Adds an straight edge to the Wireframe Model
        /// </summary>
        /// <param name="startPoint">startpoint of the edge</param>
        /// <param name="endPoint">endpoint of the edge</param>
        /// <param name="idDef">optional id/name of the edge</param>
        [ScriptMethod]
        public void line(object startPoint, object endPoint, object idDef = null)
        {
            var start = RubyHelpers.ParseVect3(startPoint);
            var end = RubyHelpers.ParseVect3(endPoint);

            //transform local coords to world coords
            var t = _builder.CurrentTransform;
            // Both end points go through the builder's current transform at call time, so changing
            // the transform later does not move edges already added.
            start = Matrix4x4.HomogeneTransform(ref start, ref t);
            end = Matrix4x4.HomogeneTransform(ref end, ref t);

            WfModel.AddEdge(start, end, ScriptUtils.TryGetString(idDef));
        }

        /// <summary>
        /// Adds an polygonzug to the wireframe model from a given path description
        /// </summary>
        /// <param name="path">a local path description</param>
        /// <param name="iddefinition">optional single name or array of unique names with the same count as edges, individual naming of edges (id, id-1, id-2, ...)</param>
        [ScriptMethod]
        public void pline(object path, object iddefinition = null)
        {
            var p = (IPath)PathType.Instance.ConvertToFrameworkObject(path, _scriptInterpreter);
            // Anything not convertible to a path is rejected before evaluation.
            if (p == null) { throw new Exception("Invalid cast error: cannot convert to path from the first parameter."); }
            var ep = p.EvaluatePath(_scriptInterpreter.Library);

            // A string names edges as id-1, id-2, and so on; an array gives one name per edge;
            // anything else leaves edges unnamed.
            string singleIdDef = null;
            var arrayIdDef = new List<string>();
            if (ScriptUtils.IsString(iddefinition))
            {
                singleIdDef = iddefinition.ToString();
            }
            else if (ArrayType.TryConvertToRubyArray(iddefinition, out var idarr))
            {
                for (var i = 0; i < idarr.Count; i++) { arrayIdDef.Add(idarr[i].ToString()); }
            }
            // Duplicate names in the array are rejected; a single string or no ids skip this
            // check.
            if (arrayIdDef.Count() != arrayIdDef.Distinct().Count()) { throw new Exception("The given ids must be unique."); }

            // Fewer than two vertices cannot form an edge.
            if (ep.PathVertices.Length < 2) { throw new Exception("2 points are needed for defining line."); }

            var trans = _builder.CurrentTransform;
            for (int n = 0; n < ep.PathVertices.Length; ++n)
            {
                int io = n + 1;
                // The last vertex joins back to vertex 0 only when the path is closed: 4 vertices
                // give 3 edges open or 4 edges closed.
                if (io == ep.PathVertices.Length)
                {
                    if (ep.Closed == false) { break; }
                    io = 0;
                }

                // Transform from local to world space
                Vect3F p1 = (Vect3F)Matrix4x4.HomogeneTransform(ep.PathVertices[n], ref trans);
                Vect3F p2 = (Vect3F)Matrix4x4.HomogeneTransform(ep.PathVertices[io], ref trans);
                // Edge numbers start at 0 here; AddEdgewithId makes the names 1-based.
                AddEdgewithId(p1, p2, n, singleIdDef, arrayIdDef);
            }
        }

        /// <summary>
        /// Adds an edge to the wireframe model
        /// </summary>
        private void AddEdgewithId(Vect3F p, Vect3F q, int i, string singleId, IList<string> arrayIds)
        {
            if (singleId != null)
            {
                WfModel.AddEdge(p, q, $"{singleId}-{i + 1}");
            }
            else if (arrayIds.Count > 0)
            {
                // Edges beyond the end of the name array are added unnamed rather than failing.
                if (i < arrayIds.Count)
                {
                    WfModel.AddEdge(p, q, arrayIds[i]);
                }
                else
                {
                    WfModel.AddEdge(p, q, null);
                }
            }
            else
            {
                WfModel.AddEdge(p, q, null);
            }
        }

        /// <summary>
        /// adds a vertex to the wireframe model
        /// </summary>
        /// <param name="coord"></param>
        /// <returns></returns>
        private WireframeVertex AddVertex(Vect3 coord)
        {
            var vert = WfModel.FindVertex(coord);
            // A vertex at the same coordinate is reused only if it already belongs to this
            // functionality's group; otherwise a new vertex is added to that group.
            if (vert == null || !vert.IsGrouped || vert.Group != WfGroup)
            {
                vert = WfModel.AddVertex(coord);
                WfGroup.AddElement(vert);
            }
            return vert;
        }

        /// <summary>
        /// Adds a regular polygon to the wireframe model
        /// </summary>
        /// <param name="n">number of the edges</param>
        /// <param name="r">radius of the polygon</param>
        /// <param name="idDefinition">optional single name or array of unique names with the same count as edges, individual naming of edges (id, id-1, id-2, ...)</param>
        [ScriptMethod]
        public void regpoly(int n, float r, object idDefinition = null)
        {
            string singleIdDef = null;
            var arrayIdDef = new List<string>();

            if (ScriptUtils.IsString(idDefinition))
            {
                singleIdDef = idDefinition.ToString();
            }
            else if (ArrayType.TryConvertToRubyArray(idDefinition, out var arr))
            {
                var idarr = idDefinition as RubyArray;
                for (var i = 0; i < idarr.Count; i++) { arrayIdDef.Add(idarr[i].ToString()); }
            }

            var pts = new List<Vect3F>();
            // The step angle is 2π/n; with n = 4 that is 90°, placing points at 0°, 270°, 180°,
            // 90° and 0°.
            float a = 2.0f * (float)System.Math.PI / n;
            // n + 1 points are built, the last repeating the first, so the loop below closes the
            // polygon with n edges. The points run in the z = 0 plane, centred on the local
            // origin.
            for (int n2 = 0; n2 <= n; ++n2) { pts.Add(new Vect3F(r * (float)System.Math.Cos(a * ((n - n2) % n)), r * (float)System.Math.Sin(a * ((n - n2) % n)), 0.0f)); } // Go backwards so normals point inwards

            // Transform from local to world space
            var vertices = Vect3F.ToVect3Array(Matrix4F.HomogeneTransform(pts.ToArray(), (Matrix4F)_builder.CurrentTransform));
            // Stops one short because each edge joins vertex i to vertex i + 1.
            for (var i = 0; i < vertices.Length - 1; i++)
            {
                // Naming follows the same rules as pline, but duplicate ids in the array are not
                // rejected here.
                if (singleIdDef != null)
                {
                    WfModel.AddEdge(vertices[i], vertices[i + 1], $"{singleIdDef}-{i + 1}");
                }
                else if (arrayIdDef.Count > 0)
                {
                    if (i < arrayIdDef.Count)
                    {
                        WfModel.AddEdge(vertices[i], vertices[i + 1], arrayIdDef[i]);
                    }
                    else
                    {
                        WfModel.AddEdge(vertices[i], vertices[i + 1], null);
                    }
                }
                else
                {
                    WfModel.AddEdge(vertices[i], vertices[i + 1], null);
                }
            }
        }

        #endregion Drawing Functions

    }
}
