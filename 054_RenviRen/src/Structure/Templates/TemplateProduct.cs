/*
 * Base for products made from a template, holding the definition, the wireframe object and an
 * accumulated Transform that starts as identity. ApplyTransform moves the wireframe object through
 * the command processor, then multiplies Transform by m on the right; undo multiplies by the
 * inverse, which restores the previous value.
 */
using Welnevan.Commands;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization.Attributes;
using Welnevan.Wireframe;

namespace RenviRen.Structure.Templates {
    public abstract class TemplateProduct : RenviRenProduct {
        [Orphan]
        public ITemplateDefinition TemplateDefinition { get; internal set; }

        [Ref]
        public TemplateWireframeObject WireframeObject { get; internal set;}

        #region Transformation Stuff
        public Matrix4x4 Transform { get; internal set; }
        #endregion
        
        public WireframeModel Wireframe {
            get { return WireframeObject.Wireframe; }
        }

        protected TemplateProduct() {
            Transform = Matrix4x4.Identity;
        }
        
        /// <summary>
        /// Does nothing here; ScriptTemplateProduct overrides it to rebuild its wireframe and
        /// dimensions.
        /// </summary>
        public virtual void Update(ICommandProcessor commandProcessor) {
        	
        }
        
        #region Transformation Stuff
        protected internal virtual void ApplyTransform(Matrix4x4 m, ICommandProcessor commandProcessor) {
			Matrix4x4 im = m.Inverse;
			
			Wireframe.PushCommandProcessor(commandProcessor);
			
			Wireframe.TransformObject(WireframeObject, m);
			
			Wireframe.PopCommandProcessor();
			
			commandProcessor.ProcessAction(() => { Transform *= m; }, () => { Transform *= im; });
		}
	
		#endregion
		
    }
}
