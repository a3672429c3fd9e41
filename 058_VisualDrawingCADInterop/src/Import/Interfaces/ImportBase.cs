/*
 * Abstract base for drawing importers that keeps a map from layer names to Guids, a unit factor, a
 * decimal count and an error message. Concrete importers supply reading, layer visibility and
 * element selection. Changing Unit or Decimals to a new value calls Read straight away, so Read
 * must be callable whenever either property is set.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using VisualDrawing.Elements;

namespace VisualDrawing.CADInterop.Import.Interfaces
{
    public abstract class ImportBase
    {
        protected string mErrorMessage = string.Empty;
        /// <summary>
        /// The keys are layer names, so each name has exactly one Guid; the three properties below
        /// are views of this one dictionary.
        /// </summary>
        protected Dictionary<string, Guid> mLayersWithIds = new Dictionary<string, Guid>();
        /// <summary>
        /// Defaults: a unit factor of 1 and 2 decimals.
        /// </summary>
        protected double mUnit = 1;
        protected int mDecimals = 2;

        public IEnumerable<string> LayersNames { get { return mLayersWithIds.Keys; } }
        
        public IEnumerable<Guid> LayerIds { get { return mLayersWithIds.Values; } }
        
        public IEnumerable<KeyValuePair<string, Guid>> LayersWithIds { get { return mLayersWithIds; } }
        
        public string ErrorMessage { get { return mErrorMessage; } }
        
        public double Unit
        { 
            get { return mUnit; } 
            set 
            { 
                // Read runs only when the value actually changes: going from 1 to 1000 reads once,
                // and setting 1000 again does nothing.
                if (mUnit != value)
                {
                    mUnit = value;
                    Read();
                }
            }
        }

        public int Decimals
        { 
            get { return mDecimals; } 
            set 
            {
                if (mDecimals != value)
                { 
                    // Setting Unit and then Decimals to new values runs Read twice, once per
                    // setter.
                    mDecimals = value; 
                    Read(); 
                }
            } 
        }

        public bool AddToDatabase { get; set; }
        
        public VisualDrawingElement RootElement { get; internal set; }
        
        public abstract IEnumerable<VisualDrawingElement> Elements { get; }
        
        public enum ElementType
        {
            OutlinePolygon,
            Division,
            BackgroundDrawing
        };

        #region Abstract Methods

        public abstract void HideAllLayers();

        public abstract void ShowAllLayers();

        public abstract void ShowHideLayer(string layer);

        public abstract bool IsLayerVisible(string layer);

        public abstract void Read();

        #region Element Selection Methods

        public abstract void SelectAllElements();
        
        internal abstract void SelectSimilar(Type pType);
        
        internal abstract void HideSelection();
        
        internal abstract void ShowSelection();
        
        internal abstract void StoreSelection(string pFileName, ElementType pType, ref Dictionary<string, Dictionary<ElementType, object>> pStoredElements);
        
        internal abstract void UpdateStoreControls(ComboBox cbType);
        #endregion Element Selection Methods

        /// <summary>
        /// By default every layer name gives Guid.Empty; importers that track layer ids override
        /// this.
        /// </summary>
        internal virtual Guid GetLayerId(string pLayer)
        {
            return Guid.Empty;
        } 
        #endregion Abstract Methods
    }
}
