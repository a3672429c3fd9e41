/*
 * Wraps a configurator product instance as a template product whose wireframe and dimensions come
 * from that instance. Update takes the instance's wireframe functionality, swaps in its dimensions
 * (set to this product's Transform) as an undoable action, and merges its wireframe model into the
 * template's wireframe group, all through the given command processor. ApplyTransform extends the
 * base move by also transforming every dimension. After loading, the instance is updated with the
 * same options used when it was created.
 */
using System.Collections.Generic;
using Welnevan.Commands;
using Welnevan.ProductConfigurator;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;
using Welnevan.Wireframe;
using Welnevan.Wireframe.Scripting;
using System.Linq;
using Welnevan.AppFwExt.ProjectFramework;



namespace RenviRen.Structure.Templates
{
    public class ScriptTemplateProduct : TemplateProduct
    {
        /// <summary>
        /// Kept in step with the child list: AddDimension adds to both, and RemoveDimension and
        /// SetDimensions remove from both.
        /// </summary>
        readonly List<WireframeDimension> _dimensions=new List<WireframeDimension>();

        public ProductInstance Product{get;private set;}
        
        [Skip]
        public ParameterInstanceCollection ParameterInstanceCollection
        {
            get { return Product.Parameters; 
            }
        }

        protected ScriptTemplateProduct()
        {
        }

        public ScriptTemplateProduct(ProductInstance product)
        {
            Product=product;
        }
        /// <summary>
        /// Used as both the do and the undo step of Update. It detaches every current dimension as
        /// a child, empties the list, then adds each given dimension through AddDimension.
        /// </summary>
        private void SetDimensions(IEnumerable<WireframeDimension> dimensions) {
            foreach (var wfd in _dimensions) {
                RemoveChild(wfd);
            }

            _dimensions.Clear();

            foreach (var wfd in dimensions)
            {
               AddDimension(wfd);
            }
        }

        public IEnumerable<WireframeDimension> Dimensions {
            get { return _dimensions; }
        }
       
        public void AddDimension(WireframeDimension dim)
        {
            _dimensions.Add(dim);
            AddChild(dim);
        }

        public void AddDimensions(IEnumerable<WireframeDimension> dimensions) {
        	foreach (var dim in dimensions) {
				AddDimension(dim);
			}
        }

        public void RemoveDimension(WireframeDimension dim)
        {
            RemoveChild(dim);
            _dimensions.Remove(dim);
        }
	
        private IEnumerable<WireframeDimension> GetWireframeDimensions(WireframeFunctionality wff) {
            // The explicit cast throws on enumeration if the builder holds a dimension of another
            // type.
            return wff.WireframeBuilder.Dimensions.Select(dim => (WireframeDimension)dim);
        }

        private IEnumerable<WireframeDimension> GetTransformedWireframeDimensions(WireframeFunctionality wff) {
            var dims = GetWireframeDimensions(wff).ToList();

            // The query is materialised here, so later enumerations see these dimensions with
            // the transform set once.
            foreach (var dim in dims) {
              // Assignment replaces any earlier dimension transform instead of composing with it;
              // the double matrix is converted to the float type dimensions use.
              dim.Transform = (Matrix4F)Transform;
			}
            return dims;
        }
        
        public override void Update(ICommandProcessor commandProcessor) {
			
			var wff=(WireframeFunctionality)Product.GetFunctionality(FunctionalityFlags.Wireframe);
        	
        	// Copied to an array so the undo step still has the old set after SetDimensions has
        	// cleared _dimensions.
        	var prevDimensions = _dimensions.ToArray();
			var newDimensions = GetTransformedWireframeDimensions(wff);
			
			commandProcessor.ProcessAction(() => SetDimensions(newDimensions), () => SetDimensions(prevDimensions));
			
			WireframeObject.IdProvider.Reset();
			
			// Every wireframe change up to the matching pop goes through the given command
			// processor.
			Wireframe.PushCommandProcessor(commandProcessor);
			
			var tmpWireframe= (RenviRenWireframeModel)wff.WireframeModel;
			// In a single operation the group's local elements are removed, the product's model is
			// merged in, and the group is moved by this product's Transform.
			Wireframe.BeginOperation(WireframeObject);
			Wireframe.RemoveGroupLocalElements(WireframeObject);
			
			WireframeModel.MergeIntoGroup(tmpWireframe,WireframeObject);
			Wireframe.TransformObject(WireframeObject, Transform);
			
			Wireframe.EndOperation();
			Wireframe.HideGroundFaces();
			
			Wireframe.PopCommandProcessor();

        }

        /// <summary>
        /// Once the base class has moved the wireframe and composed Transform, each dimension's own
        /// transform is multiplied by m, and by its inverse on undo. Views are invalidated before
        /// the change when undoing (the do step is null) and after it when doing.
        /// </summary>
        protected internal override void ApplyTransform(Matrix4x4 m, ICommandProcessor commandProcessor)
        {
            base.ApplyTransform(m, commandProcessor);

            Matrix4x4 im = m.Inverse;
            
            foreach (var wfDim in _dimensions) {
                commandProcessor.ProcessAction(null, () => wfDim.InvalidateViews());
                commandProcessor.ProcessAction(() => wfDim.Transform *= (Matrix4F)m, () => wfDim.Transform *= (Matrix4F)im);
                commandProcessor.ProcessAction(() => wfDim.InvalidateViews());
            }
            
        }

        /// <summary>
        /// Brings the product instance up to date after loading, using the definition's update
        /// options.
        /// </summary>
        protected override void AfterFullDeserializationImpl(DeserializationContext context)
        {
            base.AfterFullDeserializationImpl(context);
            
            Product.Update(ScriptTemplateDefinition.UpdateOptions);
        }
                
        private class MySubcommand:Command
        {
            public WireframeDimension wfDim;
            public Matrix4F m;
            public Matrix4F im;
            
            
            
            public MySubcommand(WireframeDimension DIM, Matrix4F M)
            {
                wfDim = DIM;
                m = M;
                im = m.Inverse;
            }

            public override Result Execute()
            {
               	wfDim.Transform *= m;
               	return base.Execute();
            }

            public override void Unexecute()
            {
              wfDim.Transform *= im;
              base.Unexecute();
            }
        }
    }
}
