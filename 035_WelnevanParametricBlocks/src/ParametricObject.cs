/*
 * Abstract base for parametric blocks, adding an origin, a rotation about Z, a lazily built
 * wireframe model, a lazily generated vertex cache and a parameter get/set protocol for
 * subclasses. Changing Origo, Rotation or parameters calls InvalidateGeometry, which drops the
 * model and marks vertices stale. The next Model read rebuilds through CreateWireframe, and code
 * calling EnsureVerticesGenerated regenerates vertices. ParametricObjectDimension describes a
 * dimension line tied to a block's parameter, and ParametricWireframeObject links a wireframe
 * object back to its block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Welnevan.Serialization.Attributes;
using Welnevan.Serialization.Deserialization;
using System.Xml;
using Welnevan.Utils;
using Welnevan.Math.Geometry;


namespace Welnevan.ParametricBlocks
{


	public abstract class ParametricObject : AmadeusObject
	{
		
        /// <summary>
        /// Given in degrees, unlike the rotation angle, which Rotate keeps in radians.
        /// </summary>
        public const double TooFlatRoofAngle = 10; // degrees
        public const double UnitMultiplier = 1e+3;
		
		protected const int ShapeDrawingPriority = 1;
		protected const int RafterDrawingPriority = 5;
		
		protected const double DimensionDistFromSide = 0.8;
		protected const double DimensionTextSize = 0.0167;
		protected const double DimensionArrowSize = 0.1;
		
		/// <summary>
		/// Each alias shares the value of the name it is set to, so Ok == Consistent compares true,
		/// and turning a value into a name may give either spelling.
		/// </summary>
		public enum ParameterChangeResult
		{
			Consistent,
			Inconsistent,
			TooHigh,
			TooLow,

			// The names the RenviRen block tool bar uses.
			Ok = Consistent,
			NonConsistent = Inconsistent,
			TooMuch = TooHigh,
			TooLittle = TooLow
		}
		/// <summary>
		/// Nothing in this class adds to the list; callers see it read-only through Dimensions.
		/// </summary>
		protected List<ParametricObjectDimension> mDimensions = new List<ParametricObjectDimension>();
		
		protected ParametricObject(IViewContext pViewContext = null)
			: this(Guid.NewGuid(), pViewContext)
		{}
		
		protected ParametricObject(Guid pId, IViewContext pViewContext = null)
			: base(pId, pViewContext)
		{

		}
		
		protected Vect3 mOrigo;
		public Vect3 Origo
		{
			get
			{ 
				return mOrigo;
			}
			set
			{
			    mOrigo = value;
				// Setting the origin throws away the cached model and vertices, because every
				// generated point depends on it.
				InvalidateGeometry();
			}
		}

        protected double mRotationAngle;
        public double Rotation {
            get {
                return mRotationAngle;
            } set {
                // Turns an absolute angle into a relative turn, so Rotate's wrapping, invalidation
                // and any override still run; going from 1.0 to 0.5 calls Rotate(-0.5).
                Rotate(value - Rotation);
            } }

		/// <summary>
		/// Only clears caches; the model is rebuilt on the next Model read, and vertices are
		/// regenerated the next time EnsureVerticesGenerated is called.
		/// </summary>
		public void InvalidateGeometry()
		{
			InvalidateWireframeModel();
			InvalidateVertices();
		}
		
		
		[Skip]
		protected BuildingBlockWireframeModel mWireframeModel;

		/// <summary>
		/// Built on first read with the current ViewContext, and the subclass's CreateWireframe
		/// fills its root group. The same instance is returned until InvalidateWireframeModel
		/// clears it.
		/// </summary>
		public BuildingBlockWireframeModel Model
		{
			get
			{
				if (mWireframeModel == null) {
					mWireframeModel = new BuildingBlockWireframeModel(ViewContext);
		            CreateWireframe(mWireframeModel, mWireframeModel.RootGroup);
				}
				return mWireframeModel;
			}
		}
		
		protected void InvalidateWireframeModel()
		{
			mWireframeModel = null;
		}

        public IEnumerable<ParametricObjectDimension> Dimensions
        {
            get
            {
                return mDimensions;
            }
        }

        /// <summary>
        /// Assigns the fields directly, so unlike the Origo and Rotation setters this neither
        /// invalidates geometry nor wraps the angle.
        /// </summary>
        public virtual void ShallowSet(ParametricObject pBlock) {
            mOrigo = pBlock.mOrigo;
            mRotationAngle = pBlock.mRotationAngle;
        }

		public override XmlNode Serialize(XmlDocument pDocument) {
			XmlNode resultNode = base.Serialize(pDocument);
			// Only x and y of the origin are written; z is not stored.
			resultNode.AddAttribute("origoX", mOrigo.x);
			resultNode.AddAttribute("origoY", mOrigo.y);
			resultNode.AddAttribute("rotationAngle", mRotationAngle);
			return resultNode;
		}

		/// <summary>
		/// Reads straight into the fields. The origin's z keeps whatever it held before, and no
		/// cache is invalidated here.
		/// </summary>
		public override void Deserialize(XmlNode pNode) {
			base.Deserialize(pNode);
			mOrigo.x = pNode.GetDoubleAttribute("origoX");
			mOrigo.y = pNode.GetDoubleAttribute("origoY");
			mRotationAngle = pNode.GetDoubleAttribute("rotationAngle");
		}

		public override string ToString()
		{
			var sb = new StringBuilder(base.ToString());
			sb.AppendFormat(", origin {0}", mOrigo);
			sb.AppendFormat(", angle {0}", mRotationAngle);
			return sb.ToString();
		}

		public abstract ParametricObject ShallowCopy();
		public abstract ParametricObjectType GetObjectType();

		public abstract object GetParameter(ObjectParameter paramType);
		public abstract Dictionary<ObjectParameter, object> GetParameters();
		protected abstract void SetParameterImpl(ObjectParameter pParameter, object value);

        /// <summary>
        /// Returns the parameter value for drawing dimension lines.
        /// </summary>
        public virtual object GetDimensionValue(ObjectParameter paramType) {
            return GetParameter(paramType);
        }

        public virtual void SetDimensionValue(ObjectParameter pParameter, object value)
        {
            SetParameter(pParameter, value);
        }

        /// <summary>
        /// Runs the hooks around one change; the default AfterParameterSet invalidates geometry.
        /// </summary>
        public void SetParameter(ObjectParameter pParameter, object value) {
			BeforeParameterSet();
			SetParameterImpl(pParameter, value);
			AfterParameterSet();
		}

		/// <summary>
		/// One Before/After pair surrounds the whole batch, so geometry is invalidated once. Values
		/// are applied in dictionary enumeration order, and an empty dictionary still runs both
		/// hooks.
		/// </summary>
		public void SetParameters(Dictionary<ObjectParameter, object> paramList) {
			BeforeParameterSet();
			foreach (var par in paramList)
				SetParameterImpl(par.Key, par.Value);
			AfterParameterSet();
		}

		protected virtual void BeforeParameterSet(){}
		
		/// <summary>
		/// An override that skips calling this base method leaves the old model and vertices
		/// cached.
		/// </summary>
		protected virtual void AfterParameterSet() {
			InvalidateGeometry();
		}

        public abstract object GetMinValue(ObjectParameter paramType);

        /// <summary>
        /// Returns the minimum value of the given parameter that is independent from other parameters of the object.
        /// </summary>
        public virtual object GetAbsoluteMinValue(ObjectParameter paramType) {
            return GetMinValue(paramType);
        }
		
        public abstract object GetMaxValue(ObjectParameter paramType);

        /// <summary>
        /// Returns the maximum value of the given parameter that is independent from other parameters of the object.
        /// </summary>
        public virtual object GetAbsoluteMaxValue(ObjectParameter paramType) {
            return GetMaxValue(paramType);
        }

        public virtual double GetInvalidParameterRangeAroundZero(ObjectParameter paramType) {
            return 0;
        }

		[Skip]
		protected List<Vect2> mActVertices;
		[Skip]
		protected bool mAreVerticesValid;
		
		protected void InvalidateVertices()
		{
			mAreVerticesValid = false;
		}
		
		protected abstract void GenerateVerticesImpl();
		
		/// <summary>
		/// The flag is set only after GenerateVerticesImpl returns. If generation throws, the flag
		/// stays false, and the next call tries again.
		/// </summary>
		protected void EnsureVerticesGenerated()
		{
			if (!mAreVerticesValid)
				GenerateVerticesImpl();
			mAreVerticesValid = true;
		}

        public virtual void CreateDimensions() { }
        public abstract void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group);

        public virtual ParameterChangeResult CheckConsistency(ObjectParameter param, object value) {
            return ParameterChangeResult.Consistent;
        }

        /// <summary>
        /// Adds the turn, then wraps the total into 0 to 2π, with exactly 2π left as is. For
        /// example, 6.0 + 1.0 = 7.0 becomes about 0.717, and 0.5 - 1.0 = -0.5 becomes about 5.783.
        /// </summary>
        public virtual void Rotate(double pAngle) {
            mRotationAngle += pAngle;
            while (mRotationAngle > 2 * System.Math.PI) mRotationAngle -= 2 * System.Math.PI;
            while (mRotationAngle < 0) mRotationAngle += 2 * System.Math.PI;
            InvalidateGeometry();
        }

        /// <summary>
        /// Swings the origin about the given point around Z by the same angle, then turns the block
        /// itself, so position and heading move together.
        /// </summary>
        public void Rotate(double pAngle, Vect3 pRotationPoint)
        {
            mOrigo = Vect3.Rotate(mOrigo - pRotationPoint, pAngle, Vect3.UnitZ) + pRotationPoint;
            Rotate(pAngle);
        }

        /// <summary>
        /// Maps local coordinates to world: rotate by Rotation about Z, then shift by Origo.
        /// </summary>
        public Vect3 Transform(Vect3 v) {
            return Vect3.Rotate(v, Rotation, Vect3.UnitZ) + Origo;
        }

        /// <summary>
        /// Same rotation without the shift, for directions rather than points.
        /// </summary>
        public Vect3 TransformOrientation(Vect3 v) {
            return Vect3.Rotate(v, Rotation, Vect3.UnitZ);
        }

        /// <summary>
        /// 2D versions lift the point to z = 0, transform it and drop z again.
        /// </summary>
        public Vect2 Transform(Vect2 v) {
            return Transform(new Vect3(v, 0)).XY;
        }

        public Vect2 TransformOrientation(Vect2 v) {
            return TransformOrientation(new Vect3(v, 0)).XY;
        }
		
		/// <summary>
		/// Shorthand for a plain edge: not a connection-face edge and with no connection.
		/// </summary>
		protected BuildingBlockWireframeEdge AddEdge(WireframeVertex sv, WireframeVertex ev, BuildingBlockWireframeModel model)
		{
			return AddEdge(sv, ev, ConnectionFaceEdgeType.NotConnectionFaceEdge, null, model);
		}
		
		protected BuildingBlockWireframeEdge AddEdge(WireframeVertex sv, WireframeVertex ev, ConnectionFaceEdgeType type, Connection conn, BuildingBlockWireframeModel model)
		{
			// The as cast gives null if the model returns another edge type, and the next line
			// then throws NullReferenceException.
			var edge = model.AddEdge(sv, ev, null) as BuildingBlockWireframeEdge;
			edge.ConnectionFaceEdgeType = type;
			edge.Connection = conn;
			return edge;
		}
		
		/// <summary>
		/// Vertices are taken from allVerts in the order the indices are given; an index out of
		/// range throws when the sequence is enumerated.
		/// </summary>
		protected WireframeFace CreateFace(WireframeModel model, List<WireframeVertex> allVerts, params int[] indicies)
		{
			return model.AddFace(indicies.Select(idx => allVerts[idx]), null);
		}
		
		/// <summary>
		/// Same index picking for Guid lists, returned as a new list, for example indices 0, 2, 3
		/// of five Guids give a list of three.
		/// </summary>
		protected List<Guid> CreateGeometryFace(List<Guid> pVertices, params int[] pCorners) {
            return pCorners.Select(idx => pVertices[idx]).ToList();
		}
        
        /// <summary>
        /// Set IsTooFlat flags.
        /// </summary>
        protected virtual void IndicateTooFlatRoofs() {}

        /// <summary>
        /// Mirrors NameToObjectParameter for the listed members, so names round-trip. Any parameter
        /// not listed maps to "None".
        /// </summary>
        public static string ObjectParameterToName(ObjectParameter pParameter) {
            switch (pParameter) {
                case ObjectParameter.Depth:
                    return "Depth";
                case ObjectParameter.Width:
                    return "Width";
                case ObjectParameter.Height:
                    return "Height";
                case ObjectParameter.Length:
                    return "Length";
                case ObjectParameter.Radius:
                    return "Radius";
                case ObjectParameter.CutDepth:
                    return "CutDepth";
                case ObjectParameter.CutDepth1:
                    return "CutDepth1";
                case ObjectParameter.CutDepth2:
                    return "CutDepth2";
                case ObjectParameter.CutPosition:
                    return "CutPosition";
                case ObjectParameter.CutWidth:
                    return "CutWidth";
                case ObjectParameter.T_Depth:
                    return "T_Depth";
                case ObjectParameter.T_Width:
                    return "T_Width";
                case ObjectParameter.T_Position:
                    return "T_Position";
                case ObjectParameter.Right_Width:
                    return "Right_Width";
                case ObjectParameter.Left_Width:
                    return "Left_Width";
                case ObjectParameter.Delta_Left:
                    return "Delta_Left";
                case ObjectParameter.Delta_Right:
                    return "Delta_Right";
                case ObjectParameter.EveHeight:
                    return "EveHeight";
                case ObjectParameter.EveHeight_Left:
                    return "EveHeight_Left";
                case ObjectParameter.EveHeight_Right:
                    return "EveHeight_Right";
                case ObjectParameter.RidgeHeight:
                    return "RidgeHeight";
                case ObjectParameter.Alpha:
                    return "Alpha";
                case ObjectParameter.Depth1:
                    return "Depth1";
                case ObjectParameter.D1:
                    return "D1";
                case ObjectParameter.D2:
                    return "D2";
                case ObjectParameter.D3:
                    return "D3";
                case ObjectParameter.D4:
                    return "D4";
                case ObjectParameter.D5:
                    return "D5";
                case ObjectParameter.D6:
                    return "D6";
                case ObjectParameter.D7:
                    return "D7";
                case ObjectParameter.Depth2:
                    return "Depth2";
                case ObjectParameter.SegmentsNo:
                    return "SegmentsNo";
                case ObjectParameter.Partition:
                    return "Partition";
                case ObjectParameter.TotalHeight:
                    return "TotalHeight";
                default:
                    return "None";
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive; any other string, including "depth", gives
        /// ObjectParameter.None.
        /// </summary>
        public static ObjectParameter NameToObjectParameter(string pName) {
            switch (pName) {
                case "Depth":
                    return ObjectParameter.Depth;
                case "Width":
                    return ObjectParameter.Width;
                case "Height":
                    return ObjectParameter.Height;
                case "Length":
                    return ObjectParameter.Length;
                case "Radius":
                    return ObjectParameter.Radius;
                case "CutDepth":
                    return ObjectParameter.CutDepth;
                case "CutDepth1":
                    return ObjectParameter.CutDepth1;
                case "CutDepth2":
                    return ObjectParameter.CutDepth2;
                case "CutPosition":
                    return ObjectParameter.CutPosition;
                case "CutWidth":
                    return ObjectParameter.CutWidth;
                case "T_Depth":
                    return ObjectParameter.T_Depth;
                case "T_Width":
                    return ObjectParameter.T_Width;
                case "T_Position":
                    return ObjectParameter.T_Position;
                case "Right_Width":
                    return ObjectParameter.Right_Width;
                case "Left_Width":
                    return ObjectParameter.Left_Width;
                case "Delta_Left":
                    return ObjectParameter.Delta_Left;
                case "Delta_Right":
                    return ObjectParameter.Delta_Right;
                case "EveHeight":
                    return ObjectParameter.EveHeight;
                case "EveHeight_Left":
                    return ObjectParameter.EveHeight_Left;
                case "EveHeight_Right":
                    return ObjectParameter.EveHeight_Right;
                case "RidgeHeight":
                    return ObjectParameter.RidgeHeight;
                case "Alpha":
                    return ObjectParameter.Alpha;
               
                case "Depth1":
                    return ObjectParameter.Depth1;
                case "D1":
                    return ObjectParameter.D1;
                case "D2":
                    return ObjectParameter.D2;
                case "D3":
                    return ObjectParameter.D3;
                case "D4":
                    return ObjectParameter.D4;
                case "D5":
                    return ObjectParameter.D5;
                case "D6":
                    return ObjectParameter.D6;
                case "D7":
                    return ObjectParameter.D7;
                case "Depth2":
                    return ObjectParameter.Depth2;
                case "SegmentsNo":
                    return ObjectParameter.SegmentsNo;
                case "Partition":
                    return ObjectParameter.Partition;
                case "TotalHeight":
                    return ObjectParameter.TotalHeight;
                default:
                    return ObjectParameter.None;
            }
        }
	}

    /// <summary>
    /// A dimension line for one parameter of a block: StartRef and EndRef are the measured points,
    /// and Start and End are the same points moved by an offset to where the line is drawn.
    /// </summary>
    public class ParametricObjectDimension {
        public Vect3 Start { get; set; }
        public Vect3 End { get; set; }

        public Vect3 StartRef { get; set; }
        public Vect3 EndRef { get; set; }

        public ObjectParameter Parameter { get; private set; }

        [Ref]
        public ParametricObject Object { get; private set; }

        public bool IsLockable { get; private set; }
        public bool IsLocked { get; set; }
        public bool CanRotate { get; private set; }

        /// <summary>
        /// Measured between Start and End. Both get the same offset in the constructor, so this
        /// equals the distance between the reference points until Start or End is reassigned.
        /// </summary>
        public virtual double Value { get { return Vect3.GetLength(End - Start); } }

        protected internal ParametricObjectDimension() { }

        /// <summary>
        /// For example, refs (0,0,0) and (4000,0,0) with offset (0,-899,0) give Start (0,-899,0)
        /// and End (4000,-899,0), so Value is 4000.
        /// </summary>
        public ParametricObjectDimension(Vect3 startRef, Vect3 endRef, Vect3 offset, ObjectParameter param, ParametricObject obj, bool isLockable = false, bool isLocked = false, bool canRotate = true) {
            Start = startRef + offset;
            End = endRef + offset;
            StartRef = startRef;
            EndRef = endRef;
            Parameter = param;
            Object = obj;
            IsLockable = isLockable;
            IsLocked = isLocked;
            CanRotate = canRotate;
        }

        public static double Spacing = 8.99e+2;
        public static double EndingSize = 1.0e+2;
    }

    /// <summary>
    /// Wireframe object that carries a reference to the parametric block it belongs to.
    /// </summary>
    public class ParametricWireframeObject : WireframeObject
    {
        [Ref]
        public ParametricObject ParametricObject { get; set; }
    }
}
