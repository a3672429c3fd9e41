/*
 * Product functionality that keeps named drawings, with one builder per name created on first
 * request. DrawingNames and Drawings read the same dictionary, so both arrays list drawings in the
 * same order. When the product completes, the root group of each drawing in every child product is
 * added into the builder of the same name here, so a parent's drawings include its children's.
 */
using Welnevan.ProductConfigurator.Reporting;
using System.Collections.Generic;
using System.Linq;


namespace Welnevan.ProductConfigurator.Drawing
{
    public class DrawingFunctionality : ReportFunctionality, IDrawingFunctionality
    {
        #region Member

        /// <summary>
        /// Keyed by drawing name with the default case-sensitive string comparer, so each name has
        /// exactly one builder.
        /// </summary>
        Dictionary<string, DrawingBuilder> _builders = new Dictionary<string,DrawingBuilder>();

        #endregion

        #region Properties

        public string[] DrawingNames { get { return _builders.Keys.ToArray(); } }
        public DrawingCanvas[] Drawings { get { return _builders.Values.Select(e => e.RootGroup).ToArray(); } }

        #endregion

        public DrawingFunctionality(ReportFunctionalityDefinition definition, FunctionalityGroupInstance group)
            :base(definition, group)
        {

        }

        /// <summary>
        /// Returns the existing builder or adds a new one, so repeated calls with the same name
        /// share one builder.
        /// </summary>
        public DrawingBuilder GetDrawingBuilder(string name)
        {
            DrawingBuilder builder;
            if (!_builders.TryGetValue(name, out builder))
            {
                builder = new DrawingBuilder(name);
                _builders.Add(name, builder);
            }
            return builder;
        }

        public DrawingElementGroup GetDrawing(string name)
        {
            return GetDrawingBuilder(name).RootGroup;
        }

        /// <summary>
        /// Explicit interface member that exposes the base class's library.
        /// </summary>
        ProductLibrary IDrawingFunctionality.Library
        {
            get { return base.Library; }
        }

        protected override void OnCompleted(FunctionalityUpdateContext updateContext)
        {
            // The base completion runs before any child drawings are pulled up.
            base.OnCompleted(updateContext);

            // pull up drawings from children
            var childDrawingFunctionality = Group.ChildProducts.Select(e => e.TryGetFunctionality(FunctionalityFlags.DrawingFunctionality)).Where(e => e != null);
            // The foreach casts each non-null result to DrawingFunctionality, so any other type
            // found under the drawing flag throws InvalidCastException.
            foreach (DrawingFunctionality drawingFunc in childDrawingFunctionality)
            {
                foreach (var drawingName in drawingFunc.DrawingNames)
                {
                    if (_builders.ContainsKey(drawingName))
                    {
                        var elements = drawingFunc.GetDrawingBuilder(drawingName).RootGroup;
                        _builders[drawingName].AddDrawingElementGroup(elements, false);
                    }
                    else
                    {
                        // Name only in the child: the parent creates its own builder and adds
                        // the child's root group into it.
                        GetDrawingBuilder(drawingName).AddDrawingElementGroup(drawingFunc.GetDrawingBuilder(drawingName).RootGroup, false);
                    }
                }
            }
        }
    }
}
