using System;
using Welnevan.Math.LinearAlgebra;
using Kernel.dotnet.ConstructionPicker;
using Welnevan.Math.Analysis;
using Welnevan.VisualModeler;
using Welnevan.VisualModeler.Base;
using Welnevan.VisualModeler.Kernel;
namespace Kernel.dotnet {
    /// <summary>
    /// Holds a raw pointer to a native layer. Nothing here frees it, so the native object must
    /// outlive the wrapper.
    /// </summary>
    unsafe public class LayerPointerWrapper
    {
        //! The pointer
        /*! declares a pointer to the object */
        protected H_Layer* pointer;

        
         //! Returns the pointer of the Layer object
        /*!
          \return H_Layer*
        */ 
		public virtual H_Layer* ToPointer()
        {
            return pointer;
        }
        
        /*! compares the pointers of 2 objects
             \param Layer
             \return Boolean
        */ 
        public virtual bool PointersAreEquals(LayerPointerWrapper another)
        {
            bool retVal = false;

            // Compares addresses only, not contents. another must not be null.
            if ((H_Layer*)pointer == another.ToPointer())
                retVal = true;

            return retVal;
        }

        /*! Layer constructor
            \param H_Layer*
        */ 
        public LayerPointerWrapper(H_Layer* t)
		{
      pointer = t;
		}

    }
    /// <summary>
    /// Holds a raw pointer to a native drawing-import information object. Nothing here frees it.
    /// </summary>
    unsafe public class DxfInformationPointerWrapper
    {
     
        //! The pointer
        /*! declares a pointer to the object */
        protected H_DxfInformation* pointer;

        /*! Constructor
            \param H_DxfInformation *t
        */ 
        public DxfInformationPointerWrapper(H_DxfInformation * t)
		{
      pointer = t;
		}

        /*! Returns the pointer of the DXFInformation object
            \return H_DxfInformation* 
        */
		public virtual H_DxfInformation* ToPointer()
        {
            return pointer;
        }
        
         /*! Compares the pointers of 2 objects
             \param DxfInformation* another
             \return bool
        */         
        public virtual bool PointersAreEquals(DxfInformationPointerWrapper another)
        {
            bool retVal = false;

            // Address comparison only. Two wrappers around different objects with equal data are
            // not equal.
            if ((H_DxfInformation*)pointer == another.ToPointer())
                retVal = true;

            return retVal;
        }


    }
    
}
