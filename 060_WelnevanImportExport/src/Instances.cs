/*
 * Holds the instance references that visual scene nodes carry. An InstanceGeometry has a URL, a
 * transformation and a BindMaterial. The BindMaterial wraps a TechniqueCommon, which wraps an
 * InstanceMaterial; that links a material symbol to a target and to a BindVertexInput. In
 * ModelerExport the chain is built inside out: BindVertexInput, then InstanceMaterial,
 * TechniqueCommon, BindMaterial and InstanceGeometry, and the result is added to a
 * VisualSceneNode. The set-style methods assign only while their field is still null, so the first
 * value wins. Targets and geometry URLs get a "#" prefix; the camera URL does not.
 */
using System;

namespace Welnevan.ImportExport
{
    #region Class: InstanceMaterial
    /// <summary>
    /// Connects a material symbol used by the triangles to a target material, plus an optional
    /// BindVertexInput that names the texture coordinate set.
    /// </summary>
    class InstanceMaterial
    {
        public BindVertexInput mBindVertexInput;
        public string mSymbol = string.Empty;
        public string mTarget = string.Empty;

        #region Ctor
        #endregion

        #region Method: Instance Material

        public InstanceMaterial(string pSymbol, string pTarget)
        {
            mSymbol = pSymbol;
            // Callers pass a bare ID and the "#" is added here, so "ID7" is stored as "#ID7";
            // passing an ID that already starts with "#" gives "##ID7".
            mTarget = "#" + pTarget;
        }

        /// <summary>
        /// The chained constructor runs first, so the "#" prefix is applied here as well before the
        /// vertex input is stored.
        /// </summary>
        public InstanceMaterial(string pSymbol, string pTarget, BindVertexInput pBindVertexInput)
            : this(pSymbol, pTarget)
        {
            mBindVertexInput = pBindVertexInput;
        }
        #endregion

        /// <summary>
        /// Assigns only while no input is stored, so later calls are ignored. Passing null keeps
        /// the field null, and a later call can still set it.
        /// </summary>
        public void SetBindVertexInput(BindVertexInput pBindVertexInput)
        {
            if (mBindVertexInput == null)
            {
                mBindVertexInput = pBindVertexInput;
            }
        }
    }
    #endregion

    #region Class: TechniqueCommon
    /// <summary>
    /// Read-only wrapper: its InstanceMaterial is fixed at construction and has no setter.
    /// </summary>
    class TechniqueCommon
    {
        #region Members
        private InstanceMaterial mInstanceMaterial;
        #endregion

        #region Properties
        public InstanceMaterial InstanceMaterial
        {
            get
            {
                return mInstanceMaterial;
            }
        }
        #endregion

        #region Ctor
        #endregion

        #region Method: TechniqueCommon
        public TechniqueCommon(InstanceMaterial pInstanceMaterial)
        {
            mInstanceMaterial = pInstanceMaterial;
        }
        #endregion
    }
    #endregion

    #region BindMaterial
    /// <summary>
    /// Read-only wrapper around one TechniqueCommon, fixed at construction.
    /// </summary>
    class BindMaterial
    {
        #region Members
        private TechniqueCommon mTechniqueCommon;
        #endregion

        #region Properties
        public TechniqueCommon TechniqueCommon
        {
            get
            {
                return mTechniqueCommon;
            }
        }
        #endregion

        #region Ctor
        #endregion

        #region Method: BindMaterial
        public BindMaterial(TechniqueCommon pTechniqueCommon)
        {
            mTechniqueCommon = pTechniqueCommon;
        }
        #endregion
    }
    #endregion

    #region InstanceGeometry
    class InstanceGeometry
    {
        #region Members
        private string mURL = string.Empty;
        private BindMaterial mBindMaterial = null;
        /// <summary>
        /// Starts as the identity, so a geometry instance whose Transformation is never set places
        /// its mesh unchanged.
        /// </summary>
        private Welnevan.Math.LinearAlgebra.Matrix4x4 mTransformation = Welnevan.Math.LinearAlgebra.Matrix4x4.Identity;
        #endregion

        #region Properties
        /// <summary>
        /// Unlike BindMaterial, the transformation can be replaced any number of times through this
        /// setter.
        /// </summary>
        public Welnevan.Math.LinearAlgebra.Matrix4x4 Transformation
        {
            get
            {
                return mTransformation;
            }

            set
            {
                mTransformation = value;
            }
        }

        public BindMaterial BindMaterial
        {
            get
            {
                return mBindMaterial;
            }
        }
        #endregion

        #region Ctor
        #endregion

        #region Method: InstanceGeometry

        public InstanceGeometry(string pUrl)
        {
            // Same rule as InstanceMaterial: a bare geometry ID becomes "#ID…".
            mURL = "#" + pUrl;
        }

        public InstanceGeometry(string pUrl, BindMaterial pBindMaterial)
            : this(pUrl)
        {
            mBindMaterial = pBindMaterial;
        }

        public string URL
        {
            get
            {
                return mURL;
            }
        }
        #endregion

        /// <summary>
        /// Set-once: the first BindMaterial stays, including one given to the two-argument
        /// constructor, which makes this call a no-op.
        /// </summary>
        public void SetBindMaterial(BindMaterial pBindMaterial)
        {
            if (mBindMaterial == null)
            {
                mBindMaterial = pBindMaterial;
            }
        }
    }
    #endregion

    #region Class: InstanceCamera
    class InstanceCamera
    {
        #region Members
        private string mUrl = string.Empty;
        #endregion

        #region Properties
        public string Url
        {
            get
            {
                return mUrl;
            }
        }
        #endregion

        #region Methods
        #endregion

        #region Ctor
        #endregion

        #region Method: InstanceCamera

        /// <summary>
        /// Stored exactly as passed, with no "#" prefix, unlike the other instance classes here.
        /// </summary>
        public InstanceCamera(string pUrl)
        {
            mUrl = pUrl;
        }
        #endregion


    }
    #endregion
}
