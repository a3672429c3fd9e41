using System;
using Welnevan.SerializationBase;
using Welnevan.Serialization.Attributes;

namespace Kernel.dotnet.Framework
{
    /// <summary>
    /// Wraps a native framework type reference and caches whether its model object is current, so
    /// the native rebuild runs only when something has invalidated it.
    /// </summary>
    public class NodeTypeReferencePtr : TypeReferencePtr
    {
        /// <summary>
        /// A new native type reference, for an object pasted from the clipboard.
        /// </summary>
        public unsafe NodeTypeReferencePtr() : this(Module1.FrameworkTypeReference_New())
        {
        }

        [Skip] private NodeNumberingMode mNodeNumMode;
        [Skip] private bool isModelObjectValid;

        public unsafe NodeTypeReferencePtr(H_FrameworkTypeReference* ptr) : base(ptr)
        {
            isModelObjectValid = false;
            UpdateData();
        }

        public void InvalidateModelObject()
        {
            //Das cache-kennzeichen, ob das Model-Object aktuell ist wird auf false gesetzt
            isModelObjectValid = false;
        }

        public bool IsModelObjectValid
        {
            get { return isModelObjectValid; }
        }

        public unsafe bool UpdateModelObject(FrameworkPtr framework, H_ErrorPtr error)
        {
            bool success = true;
            // The native call runs only when the cache is stale; a valid cache returns true
            // without touching native state.
            if (!isModelObjectValid)
            {
                success = (Module1.gkb(pointer, (H_GenFramework*) framework.ToPointer(), error.ToPointer()) == 1);
                // Data is reread; the cache is marked valid only when the native call succeeds.
                UpdateData();
                isModelObjectValid = success;
            }
            return success;
        }

        public NodeNumberingMode NodeNumMode 
        {
            get { return mNodeNumMode; }
            set { mNodeNumMode = value; }
        }

        public EndNodeType EndType { get; set; }

        /// <summary>
        /// The model object the kernel builds from this type for one node and its edge ends; null
        /// when it builds none.
        /// </summary>
        public unsafe EndNodeType GenerateModelObject(FrameworkPtr framework, EdgeEndInNodeData[] edgeEnds, ObjectId editId, H_ErrorPtr error)
        {
            var modelObject = (HM_EndNodeType*)Module1.TypeReference_GenerateModelObject(pointer, (H_GenFramework*)framework.ToPointer(), error.ToPointer());
            return modelObject == null ? null : new EndNodeType(modelObject);
        }

        public override string GetTypeName()
        {
            return "NodeTypeReferencePtr";
        }
    }
}
