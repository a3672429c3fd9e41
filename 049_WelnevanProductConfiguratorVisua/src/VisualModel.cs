/*
 * Manages a product's visual model during a functionality update. The constructor starts a
 * SceneBuilder over a fresh building group. Each child product announced while building gets a
 * CallobjectMarker, stored under the child's instance name, that captures the current builder's
 * scene and transform. On completion the building group goes under the root group, which is
 * created when none was carried over from the old instance. Each child's visual model is then
 * placed at its marker.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductModeling;
using System;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.ProductConfigurator.Utils;

namespace Welnevan.ProductConfigurator.VisualModel
{
    /// <summary>
    /// Kezeli a VisualModeler3.SceneGraph objektum reprezentacio felepiteset. 
    /// Funkcionalitas alangyerek, melyen keresztul megszerezheto a FunctionalityInstance.
    /// </summary>
    public class VisualModel : FunctionalityInstance
    {
        Stack<SceneBuilder> _builderStack = new Stack<SceneBuilder>();

        /// <summary>
        /// A vilagkoordinatarendszerben szereplo geometriai objektumok gyoker-eleme.
        /// </summary>
        public ProductRootGroup RootObject { get; private set; }

        private VisualGroup _buildingRoot;

        /// <summary>
        /// Returns the top of the builder stack; the constructor pushes the first builder.
        /// </summary>
        public SceneBuilder CurrentBuilder { get { return _builderStack.Peek(); } }

        public override string DisplayName { get { return "Model script"; } }

        Dictionary<string, CallobjectMarker> _callobjectMarkers = new Dictionary<string, CallobjectMarker>();
        internal Action BuilderChanged;

        public VisualModel(VisualModelDefinition definition, FunctionalityGroupInstance group)
            : base(definition, group)
        {
            // The dimension factory is null when the group's manager does not implement
            // IDefinesDimensionFactory.
            IDimensionFactory dimFactory = definition.Group.Manager is IDefinesDimensionFactory ? ((IDefinesDimensionFactory)definition.Group.Manager).DimensionFactory : null;

            _buildingRoot = new VisualGroup();
            var sceneBuilder = new SceneBuilder(_buildingRoot, dimFactory);
            _builderStack.Push(sceneBuilder);
        }
        protected override FunctionalityInstance Duplicate(DuplicationContext context)
        {
            var clone = new VisualModel((VisualModelDefinition)Definition, context.Duplicate(Group));
            context.StoreClone(this, clone);
            clone._buildingRoot = context.Duplicate(_buildingRoot);
            clone.RootObject = context.Duplicate(RootObject);
            clone._callobjectMarkers = context.Duplicate(_callobjectMarkers);
            return clone;
        }

        protected override void OnAddingChildProduct(string instanceName)
        {
            var callobjectMarker = new CallobjectMarker(CurrentBuilder);
            // A repeated instance name replaces the earlier marker, so only the last captured
            // position is used.
            _callobjectMarkers[instanceName] = callobjectMarker;
        }

        protected override void Destroy(FunctionalityUpdateContext context)
        {
            if (_buildingRoot != null)
            {
                _buildingRoot.Clear();
            }
            RootObject.Clear();
        }

        protected override void MergeWithOld(FunctionalityUpdateContext updateContext, FunctionalityInstance oldFunctionality)
        {
            VisualModel correspondent = (VisualModel)oldFunctionality;
            // The old root group is reused only when the update started at this model's product.
            // Otherwise RootObject keeps its current value, and OnCompleted creates one if it is
            // null.
            if (updateContext.TreeContext.UpdateRoot == Product)
            {
                RootObject = correspondent.RootObject;
            }
        }

        protected override void OnCompleted(FunctionalityUpdateContext funcContext)
        {
            //Ha nem volt ^RubyScripting teljesuls (egyszeruen csak letrehutannak), akkor kell, hogy legyen geometria
            if (RootObject == null)
            {
                RootObject = new ProductRootGroup();
            }
            // The building group is added each time this runs, whether the root is new or reused.
            RootObject.Add(_buildingRoot);
            RootObject.Product = Product;
            BuilderChanged = null;

            foreach (ProductInstance childInstance in Group.ChildProducts)
            {
                // Takes the child's first functionality flagged as a visual model, and children
                // without one are skipped. A child whose instance name has no marker makes the
                // dictionary indexer throw KeyNotFoundException.
                VisualModel childVisual = childInstance.Functionalities.FirstOrDefault(f => f.Type == FunctionalityFlags.VisualModel) as VisualModel;
                if (childVisual != null)
                {
                    _callobjectMarkers[childInstance.InstanceName].PlaceChild(childVisual);
                }
            }
        }

        public static ProductRootGroup TryGetRootVisual(ProductInstance product)
        {
            // Returns null when the product has no visual model functionality, and also when that
            // model's root has not been created yet.
            VisualModel visualModel = product.TryGetFunctionality(FunctionalityFlags.VisualModel) as VisualModel;
            if (visualModel == null) return null;
            return visualModel.RootObject;
        }

        protected override void PrintDebugInformation()
        {
            Console.WriteLine("***********************");
            int index = 0;
            // Reads the non-public LocalDirtyFlags property of VisualNode by reflection, so
            // renaming that property makes prop null.
            var prop = typeof(VisualNode).GetProperty("LocalDirtyFlags", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            foreach (VisualNode node in RootObject.Children)
            {
                var flags = (SceneFlags)prop.GetValue(node, new object[0]);
                Console.WriteLine("RootObject child {0}, FLAGS: {1} CHILDREN: {2}", index, flags, node.Children.Count());
                if (!flags.HasFlag(SceneFlags.Deleted))
                {
                    Console.WriteLine("Nondeleted child count: " + NodeUtils.AllNodesInSubtree(RootObject, false).Count().ToString());
                }
                index++;
            }
            Console.WriteLine("*************************");
        }
    }
}
