/*
 * Models a rectangular balcony and builds its 3D geometry. The footprint is Width wide, centred on
 * the local origin along x, and reaches Depth back along negative y. Its four corner points go
 * through Transform and feed two builders: a railing wireframe on three sides, open along y = 0,
 * and a closed slab box below the footprint. Depth is usually driven by the width of a connected
 * face, and every Depth change is passed on to all of this block's connection faces.
 */
using System.Collections.Generic;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks.Balustrading
{
	public class BlockBalcony : BalustradingBlock
	{
		/// <summary>
		/// Default footprint width; Width has a private setter, so it changes through
		/// SetParameterImpl or ShallowSet.
		/// </summary>
		private double mWidth = 4000.0;

        public double Width
        {
            get { return mWidth; }
            private set
            {
                mWidth = value;
            }
        }

        private double mDepth = 1500.0;

        public double Depth
        {
            get { return mDepth; }
            private set
            {
                mDepth = value;
            }
        }

		public BlockBalcony(IViewContext pViewContext = null) : base(pViewContext)
		{
		}

		/// <summary>
		/// Runs after the base handling, so any offset calculators it set up are discarded and the
		/// balcony keeps none.
		/// </summary>
		protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext)
		{
			base.AfterFullDeserializationImpl(deserializationContext);
			mOffsetCalculators.Clear();
		}

		public override void ShallowSet(ParametricObject pObject)
		{
			base.ShallowSet(pObject);
			BlockBalcony sBlock = (BlockBalcony)pObject;
			mWidth = sBlock.mWidth;
			mDepth = sBlock.mDepth;
		}

		public override ParametricObject ShallowCopy()
		{
			BlockBalcony block = new BlockBalcony(ViewContext);
			block.ShallowSet(this);
			return block;
		}

		/// <summary>
		/// The face width becomes Depth without any range check. Each of this block's faces then
		/// copies the incoming face's width; SynchronizeParameters throws if one of them is not a
		/// BalustradingConnectionFace. Faces of other types passed in are ignored.
		/// </summary>
		protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
		{
			BalustradingConnectionFace bpconf = (pConnectionFace as BalustradingConnectionFace);
			if (bpconf != null)
			{
				Depth = bpconf.Width;

				foreach (ConnectionFace cconf in ConnectionFaces)
				{
					cconf.SynchronizeParameters(bpconf);
				}
			}
		}

		/// <summary>
		/// Clamps the face width into the configured depth range and returns this block when
		/// clamping happened, null otherwise. Example: with a maximum of 3000 and a face width of
		/// 3500, Depth becomes 3000 and this is returned. Because of the hard cast, the null check
		/// only catches a null argument; a face of another type throws. The resulting Depth is then
		/// pushed to all faces.
		/// </summary>
		protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
		{
			BuildingBlock ret = null;
			BalustradingConnectionFace bpconf = (BalustradingConnectionFace)pConnectionFace;
			if (bpconf != null)
			{
				if (bpconf.Width > (double)GetMaxValue(ObjectParameter.Depth))
				{
					Depth = (double)GetMaxValue(ObjectParameter.Depth);
					ret = this;
				}
				else if (bpconf.Width < (double)GetMinValue(ObjectParameter.Depth))
				{
					Depth = (double)GetMinValue(ObjectParameter.Depth);
					ret = this;
				}
				else Depth = bpconf.Width;

				foreach (ConnectionFace cconf in ConnectionFaces) cconf.UpdateParameters(ObjectParameter.Depth, Depth);
			}
			return ret;
		}

		/// <summary>
		/// Limits come from the shared configuration singleton, so changing it changes the range
		/// for every balcony.
		/// </summary>
		public override object GetMinValue(ObjectParameter paramType)
		{
			switch (paramType)
			{
                case ObjectParameter.Depth:
                    return BuildingBlockConfiguration.Instance.MinimumDepth;
                case ObjectParameter.Width:
                    return BuildingBlockConfiguration.Instance.MinimumWidth;

                default:
                    throw new System.Exception("BlockU has no such parameter.");
            }
        }

		public override object GetMaxValue(ObjectParameter paramType)
		{
			switch (paramType)
			{
                case ObjectParameter.Depth:
                    return BuildingBlockConfiguration.Instance.MaximumDepth;
				case ObjectParameter.Width:
					return BuildingBlockConfiguration.Instance.MaximumWidth;

                default:
					throw new System.Exception("BlockU has no such parameter.");
			}
		}

		public override object GetParameter(ObjectParameter paramType)
		{
			switch (paramType)
			{
				case ObjectParameter.Width:
					return mWidth;
                case ObjectParameter.Depth:
                    return mDepth;

                default:
					throw new System.Exception("BlockU has no such parameter.");
			}
		}

		public override System.Collections.Generic.Dictionary<ObjectParameter, object> GetParameters()
		{
			System.Collections.Generic.Dictionary<ObjectParameter, object> ret;

			ret = new System.Collections.Generic.Dictionary<ObjectParameter, object>();
            ret.Add(ObjectParameter.Width, Width);
            ret.Add(ObjectParameter.Depth, Depth);
            return ret;
		}

		/// <summary>
		/// Width changes stay local, while Depth is also pushed to every connection face.
		/// Parameters other than these two are silently ignored, unlike the getters, which throw.
		/// </summary>
		protected override void SetParameterImpl(ObjectParameter param, object value)
		{
			switch (param)
			{
			case ObjectParameter.Width:
				Width = (double)value;
				return;
			case ObjectParameter.Depth:
				Depth = (double)value;
                foreach (ConnectionFace cconf in ConnectionFaces) cconf.UpdateParameters(param, (double)value);
                break;
			}
		}

		/// <summary>
		/// Point order is (-W/2, 0), (-W/2, -D), (W/2, -D), (W/2, 0), for example (-2000, 0),
		/// (-2000, -1500), (2000, -1500), (2000, 0) with the defaults. The index lists in both
		/// geometry builders depend on this order.
		/// </summary>
		protected override void GenerateVerticesImpl()
		{
			mCalculatedVertices = new System.Collections.Generic.List<Welnevan.Math.LinearAlgebra.Vect3>();

			mCalculatedVertices.Add(Transform(new Vect3(-Width / 2, 0, 0)));
			mCalculatedVertices.Add(Transform(new Vect3(-Width / 2, -Depth, 0)));
			mCalculatedVertices.Add(Transform(new Vect3(Width / 2, -Depth, 0)));
			mCalculatedVertices.Add(Transform(new Vect3(Width / 2, 0, 0)));
		}

        /// <summary>
        /// Vertices 0 to 3 are the footprint raised to GlobalD1, and 4 to 7 are the same points at
        /// GlobalBalustradingHeight. No edge joins 3 to 0 or 7 to 4, so the side along y = 0 stays
        /// open. Three faces cover the left, far and right sides.
        /// </summary>
        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            base.CreateWireframe(wireframe, group);
            wireframe.BeginOperation(group);

            // Must run before mCalculatedVertices is read, since the list may not have been built
            // yet.
            EnsureVerticesGenerated();

            List<WireframeVertex> vx = new List<WireframeVertex>();
            foreach (Vect3 vect in mCalculatedVertices)
            {
                vx.Add(wireframe.AddVertex(vect + new Vect3(0, 0, BalustradingBlock.GlobalD1)));
            }
            foreach (Vect3 vect in mCalculatedVertices)
            {
                vx.Add(wireframe.AddVertex(vect + new Vect3(0, 0, BalustradingBlock.GlobalBalustradingHeight)));
            }

            AddEdge(vx[0], vx[1], wireframe);
            AddEdge(vx[1], vx[2], wireframe);
            AddEdge(vx[2], vx[3], wireframe);

            AddEdge(vx[4], vx[5], wireframe);
            AddEdge(vx[5], vx[6], wireframe);
            AddEdge(vx[6], vx[7], wireframe);

            AddEdge(vx[0], vx[4], wireframe);
            AddEdge(vx[1], vx[5], wireframe);
            AddEdge(vx[2], vx[6], wireframe);
            AddEdge(vx[3], vx[7], wireframe);

            CreateFace(wireframe, vx, new int[] { 0, 1, 5, 4 });
            CreateFace(wireframe, vx, new int[] { 1, 2, 6, 5 });
            CreateFace(wireframe, vx, new int[] { 2, 3, 7, 6 });

            wireframe.EndOperation(EndOperationTasks.CalculateFaceNormals);
        }

		/// <summary>
		/// Vertices 0 to 3 lie one slab thickness below the footprint and 4 to 7 on it. Both loops
		/// are closed, so the box has six faces.
		/// </summary>
		protected internal override void CreateSlabBody(WireframeGroup group)
		{
			BuildingBlockWireframeModel form = (BuildingBlockWireframeModel)group.Wireframe;

			form.BeginOperation(group);

			EnsureVerticesGenerated();

			List<WireframeVertex> vx = new List<WireframeVertex>();
            foreach (Vect3 vect in mCalculatedVertices)
            {
                vx.Add(form.AddVertex(vect + new Vect3(0, 0, -BalustradingBlock.GlobalSlabThickness)));
            }
            foreach (Vect3 vect in mCalculatedVertices)
            {
                vx.Add(form.AddVertex(vect));
            }

            AddEdge(vx[0], vx[1], form);
            AddEdge(vx[1], vx[2], form);
            AddEdge(vx[2], vx[3], form);
            AddEdge(vx[3], vx[0], form);

            AddEdge(vx[4], vx[5], form);
            AddEdge(vx[5], vx[6], form);
            AddEdge(vx[6], vx[7], form);
            AddEdge(vx[7], vx[4], form);

            AddEdge(vx[0], vx[4], form);
            AddEdge(vx[1], vx[5], form);
            AddEdge(vx[2], vx[6], form);
            AddEdge(vx[3], vx[7], form);

            // Generier Faces
            CreateSlabFace(form, vx, BalustradingBlock.SlabFaceTypes.Bottom, new int[] { 3, 2, 1, 0 });
            CreateSlabFace(form, vx, BalustradingBlock.SlabFaceTypes.Top, new int[] { 4, 5, 6, 7 });
            CreateSlabFace(form, vx, BalustradingBlock.SlabFaceTypes.Side, new int[] { 0, 1, 5, 4 });
            CreateSlabFace(form, vx, BalustradingBlock.SlabFaceTypes.Side, new int[] { 1, 2, 6, 5 });
            CreateSlabFace(form, vx, BalustradingBlock.SlabFaceTypes.Side, new int[] { 2, 3, 7, 6 });
            CreateSlabFace(form, vx, BalustradingBlock.SlabFaceTypes.Side, new int[] { 3, 0, 4, 7 });

            form.EndOperation(EndOperationTasks.CalculateFaceNormals | EndOperationTasks.CalculateSlabFaceNormals |
				EndOperationTasks.CalculateSlabFaceLocations | EndOperationTasks.CalculateSlabFaceAreas |
				EndOperationTasks.CalculateSlabFaceIndices | EndOperationTasks.CalculateSlabFaceGroupMemberships);
		}

		/// <summary>
		/// The width dimension runs along the far edge (y = -Depth) and is pushed out by Spacing in
		/// -y. The depth dimension runs along the right edge and is pushed out in +x. Both go
		/// through the block transform.
		/// </summary>
		public override void CreateDimensions()
		{
			mDimensions.Clear();

			mDimensions.Add(new ParametricObjectDimension(Transform(new Vect3(-Width / 2, -Depth, 0)), Transform(new Vect3(Width / 2, -Depth, 0)), TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)), ObjectParameter.Width, this));

			mDimensions.Add(new ParametricObjectDimension(Transform(new Vect3(Width / 2, 0, 0)), Transform(new Vect3(Width / 2, -Depth, 0)), TransformOrientation(new Vect3(ParametricObjectDimension.Spacing, 0, 0)), ObjectParameter.Depth, this));
		}

		public override ParametricObjectType GetObjectType()
		{
			return ParametricObjectType.TestBlock;
		}
	}
}
