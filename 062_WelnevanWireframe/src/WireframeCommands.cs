/*
 * Undoable edit commands for a wireframe model. Each single-step command does its change in
 * ExecuteImpl through a model or group Impl method and reverses it in UnexecuteImpl with the
 * matching Impl call. Batch commands fix their child commands in the constructor. Dynamic batch
 * commands build their steps in FirstExecuteCore: they push themselves with PushCommandProcessor,
 * run the model's own edit calls between PreOperation/BeginOperation and
 * PostOperation/EndOperation, and pop before returning. That push and pop must stay paired,
 * because every later model edit goes to whichever processor is on top.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Commands;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;

namespace Welnevan.Wireframe
{
	//*************************************************************************
	public class AddEdgeCommand : WireframeCommand
	{
		#region Fields
		/// <summary>
		/// The edge instance itself is kept, so undo and redo add and remove the same object rather
		/// than a rebuilt one.
		/// </summary>
		protected WireframeEdge mEdge;
		#endregion Fields

		#region Properties
		public WireframeEdge Edge
		{
			get { return mEdge; }
		}
		#endregion Properties

		#region Constructors

		/// <summary>
		/// mModel is set both by the base constructor and here; both get the same pModel.
		/// </summary>
		public AddEdgeCommand( WireframeEdge pEdge, WireframeModel pModel )
			: base( pModel )
		{
			mEdge = pEdge;
			mModel = pModel;
		}

		#endregion Constructors

		#region Methods

		protected override Result ExecuteImpl()
		{
			base.ExecuteImpl();

			// The false flag is passed the same way by RemoveEdgeCommand in both directions, so
			// add and remove stay symmetric.
			mModel.AddEdgeImpl(mEdge, false);

			return Success();
		}

		protected override void UnexecuteImpl()
		{
			base.UnexecuteImpl();

			// Undo is the exact inverse of ExecuteImpl on the same edge object, so repeated
			// undo/redo cycles move one instance in and out of the model.
			mModel.RemoveEdgeImpl(mEdge, false);
		}

		#endregion Methods
	}

	//*************************************************************************
	public class AddEdgesCommand : WireframeDynamicBatchCommand
	{
		#region Properties
		public IEnumerable<LineSegment3> Segments { get; private set; }
		public WireframeGroup TargetGroup { get; private set; }
		#endregion Properties

		#region Constructors
		/// <summary>
		/// The segments sequence is stored, not copied, and is enumerated only on first execution.
		/// Changes the caller makes to it before then are picked up.
		/// </summary>
		public AddEdgesCommand(IEnumerable<LineSegment3> segments, WireframeGroup targetGroup, WireframeModel model)
			: base(model)
		{
			Segments = segments;
			TargetGroup = targetGroup;
		}
		#endregion Constructors

		#region Methods
		protected override bool FirstExecuteCore()
		{
			// While this command is the top processor, each Wireframe.AddEdge call below goes
			// through it, so one undo step covers all the segments. The pop at the end must always
			// match this push.
			Wireframe.PushCommandProcessor(this);

			// PreOperation and PostOperation bracket the edge additions with TargetGroup as the
			// operation group, so every new edge is added in that group's context.
			Wireframe.PreOperation(TargetGroup);

			// An empty Segments sequence still runs the Pre/Post bracket and returns true, giving
			// a command with no edge steps.
			foreach (LineSegment3 seg in Segments)
			{
				Wireframe.AddEdge(seg);
			}

			Wireframe.PostOperation();

			Wireframe.PopCommandProcessor();

			return true;
		}
		#endregion Methods
	}
	//*************************************************************************
	public class AddFaceCommand : WireframeCommand
	{
		#region Fields
		protected WireframeFace mFace;
		#endregion Fields

		#region Properties
		public WireframeFace Face
		{
			get { return mFace; }
		}
		#endregion Properties

		#region Constructors

		/// <summary>
		/// Only the face reference is stored; whatever extra state AddFaceImpl needs must already
		/// be on the face object.
		/// </summary>
		public AddFaceCommand( WireframeFace pFace, WireframeModel pModel )
			: base( pModel )
		{
			mFace = pFace;
			mModel = pModel;
		}

		#endregion Constructors

		#region Methods

		protected override Result ExecuteImpl()
		{
			base.ExecuteImpl();

			mModel.AddFaceImpl(mFace);

			return Success();
		}

		protected override void UnexecuteImpl()
		{
			base.UnexecuteImpl();

			mModel.RemoveFaceImpl(mFace);
		}

		#endregion Methods
	}

	//*************************************************************************
	public class AddGroupCommand : WireframeBatchCommand
	{
		#region Constructors
		/// <summary>
		/// The model is taken from the parent group, so pParentGroup must not be null. Child order
		/// matters: the group is attached first, then SetDirtyFlagCommand marks the new group, so
		/// the flag is set on a group already in the tree.
		/// </summary>
		public AddGroupCommand(WireframeGroup pGroup, WireframeGroup pParentGroup)
			: base(pParentGroup.Wireframe)
		{
			ImplCommand = new AddGroupImplCommand(pGroup, pParentGroup);
			Commands.Add(ImplCommand);
			Commands.Add(new SetDirtyFlagCommand(pGroup, mModel));
		}

		#endregion Constructors
		#region Properties
		/// <summary>
		/// Exposed so callers can reach the concrete add step, and through it the Group being
		/// added, after building the batch.
		/// </summary>
		public AddGroupImplCommand ImplCommand { get; }
		#endregion Properties
	}

	//*************************************************************************
	public class AddGroupImplCommand : WireframeCommand
	{
		#region Properties
		public WireframeGroup Group { get; }
		#endregion Properties

		#region Fields
		/// <summary>
		/// The parent is fixed at construction. Undo detaches the group from this parent even if
		/// the group was moved elsewhere in between.
		/// </summary>
		private readonly WireframeGroup mParentGroup;
		#endregion Fields

		#region Constructors
		public AddGroupImplCommand(WireframeGroup pGroup, WireframeGroup pParentGroup)
			: base(pParentGroup.Wireframe)
		{
			Group = pGroup;
			mParentGroup = pParentGroup;
		}

		#endregion Constructors

		#region Methods

		protected override Result ExecuteImpl()
		{
			base.ExecuteImpl();

			mParentGroup.AddGroupImpl(Group);

			return Success();
		}

		protected override void UnexecuteImpl()
		{
			base.UnexecuteImpl();

			mParentGroup.RemoveGroupImpl(Group);
		}

		#endregion Methods
	}

	//*************************************************************************
	public class AddHoleCommand : WireframeCommand
	{
		#region Fields
		/// <summary>
		/// mContainerFace is given up front here. RemoveHoleCommand instead reads it at execution
		/// time.
		/// </summary>
		protected WireframeFace mHole;
		protected WireframeFace mContainerFace;
		#endregion Fields

		#region Properties
		public WireframeFace Hole
		{
			get { return mHole; }
		}
		#endregion Properties

		#region Constructors
		public AddHoleCommand(
			WireframeFace pHole,
			WireframeFace pContainerFace,
			WireframeModel pModel)
			: base(pModel)
		{
			mHole = pHole;
			mContainerFace = pContainerFace;
			mModel = pModel;
		}

		#endregion Constructors

		#region Methods

		protected override Result ExecuteImpl()
		{
			base.ExecuteImpl();

			mModel.AddHoleImpl(mHole, mContainerFace);

			return Success();
		}

		protected override void UnexecuteImpl()
		{
			base.UnexecuteImpl();

			// Only the hole is passed on undo; RemoveHoleImpl takes no container argument.
			mModel.RemoveHoleImpl(mHole);
		}

		#endregion Methods
	}

	//*************************************************************************
	public class AddSegmentedArcCommand : WireframeCommand
	{
		#region Fields
		protected WireframeSegmentedArc mArc;
		#endregion Fields

		#region Properties
		public WireframeSegmentedArc Arc
		{
			get { return mArc; }
		}
		#endregion Properties

		#region Constructors
		public AddSegmentedArcCommand(WireframeSegmentedArc pArc, WireframeModel pModel)
			: base(pModel)
		{
			mArc = pArc;
			mModel = pModel;
		}

		#endregion Constructors

		#region Methods

		protected override Result ExecuteImpl()
		{
			base.ExecuteImpl();

			mModel.AddSegmentedArcImpl(mArc);

			return Success();
		}

		protected override void UnexecuteImpl()
		{
			base.UnexecuteImpl();

			mModel.RemoveSegmentedArcImpl(mArc);
		}

		#endregion Methods
	}

	//*************************************************************************
	public class AddVertexCommand : WireframeCommand
	{
		#region Fields
		protected WireframeVertex mVertex;
		#endregion Fields

		#region Properties
		public WireframeVertex Vertex
		{
			get { return mVertex; }
		}
		#endregion Properties

		#region Constructors

		public AddVertexCommand( WireframeVertex pVertex, WireframeModel pModel )
			: base( pModel )
		{
			mVertex = pVertex;
			mModel = pModel;
		}

		#endregion Constructors

		#region Methods

		protected override Result ExecuteImpl()
		{
			base.ExecuteImpl();

			mModel.AddVertexImpl(mVertex);

			return Success();
		}

		protected override void UnexecuteImpl()
		{
			base.UnexecuteImpl();

			mModel.RemoveVertexImpl(mVertex);
		}

		#endregion Methods
	}

	//*************************************************************************
	public class BeginOperationCommand : WireframeCommand
	{
		#region Fields
		/// <summary>
		/// The group that becomes the model's OperationGroup while the operation is open; it may be
		/// null when the caller gives none.
		/// </summary>
		private WireframeGroup mOperationGroup;
		#endregion Fields

		#region Constructors
		public BeginOperationCommand(WireframeModel pModel, WireframeGroup pOperationGroup)
			: base(pModel)
		{
			mOperationGroup = pOperationGroup;
		}

		#endregion Constructors

		#region Methods
		/// <summary>
		/// Order matters: the state and group are set before BeginOperationImpl runs, so that
		/// method already sees ReceivingOperations and the new OperationGroup.
		/// </summary>
		protected override Result ExecuteImpl()
		{
			base.ExecuteImpl();

			mModel.OperationState = WireframeModel.OperationStates.ReceivingOperations;

			mModel.OperationGroup = mOperationGroup;

			mModel.BeginOperationImpl();

			return Success();
		}

		/// <summary>
		/// Undo reverses the steps in the opposite order: EndOperationImpl runs while the group is
		/// still set, then the group is cleared and the state goes back to StandBy.
		/// </summary>
		protected override void UnexecuteImpl()
		{
			base.UnexecuteImpl();

			mModel.EndOperationImpl();

			mModel.OperationGroup = null;

			mModel.OperationState = WireframeModel.OperationStates.StandBy;
		}
		#endregion Methods
	}
	/// <summary>
	/// Clears a group's dirty flag and restores the exact earlier value on undo, rather than
	/// forcing it back to true.
	/// </summary>
	public class ClearDirtyFlagCommand : WireframeCommand
	{
		#region Properties
		public WireframeGroup Group { get; private set; }
		#endregion Properties

		#region Fields
		/// <summary>
		/// Captured on every execution, not once, so a redo after changes made elsewhere records
		/// the flag as it was right before that run.
		/// </summary>
		private bool _prevValue;
		#endregion Fields

		#region Constructors
		public ClearDirtyFlagCommand(WireframeGroup group)
			: base(group.Wireframe)
		{
			Group = group;
		}

		#endregion Constructors

		#region Methods
		protected override Result ExecuteImpl()
		{
			base.ExecuteImpl();

			// Reading IsDirty before SetIsDirtyImpl is required. If the two lines were swapped,
			// _prevValue would always be false and undo would never restore a dirty flag.
			_prevValue = Group.IsDirty;
			Group.SetIsDirtyImpl(false);

			return Success();
		}

		protected override void UnexecuteImpl()
		{
			base.UnexecuteImpl();

			Group.SetIsDirtyImpl(_prevValue);
		}

		#endregion Methods
	}

	//*************************************************************************
	public class AddAndTransformCommand : WireframeDynamicBatchCommand
	{
		#region Properties
		public IEnumerable<LineSegment3> Segments { get; private set; }
		/// <summary>
		/// Applied to every vertex of the new object after all edges exist, not to the segments
		/// before they are added.
		/// </summary>
		public Matrix4x4 Transf { get; private set; }
		public WireframeObject WireframeObject { get; private set; }
		#endregion Properties

		#region Fields
		/// <summary>
		/// Defaults to true. The new object is then dissolved after the transform; when false it
		/// stays as a separate group under the root.
		/// </summary>
		private bool mExplodeGroup;
		#endregion Fields

		#region Constructors
		/// <summary>
		/// The WireframeObject is created here at construction time. Only its attachment to the
		/// root group and its content happen during execution.
		/// </summary>
		public AddAndTransformCommand(IEnumerable<LineSegment3> segments, Matrix4x4 transf, WireframeModel model, bool explodeGroup = true)
			: base(model)
		{
			Segments = segments;
			Transf = transf;
			WireframeObject = Wireframe.CreateWireframeObject();
			mExplodeGroup = explodeGroup;
		}

		#endregion Constructors

		#region Methods
		protected override bool FirstExecuteCore()
		{
			Wireframe.PushCommandProcessor(this);

			// The object is attached before its edges are added, so the nested AddEdgesCommand
			// targets a group that is already in the tree.
			Wireframe.RootGroup.AddGroup(WireframeObject);

			// A nested dynamic command: it pushes and pops itself above this one, so its recorded
			// steps become a child of this batch.
			ProcessCommand(new AddEdgesCommand(Segments, WireframeObject, Wireframe));

			// The vertex collection is copied into a new list before transforming, so
			// TransformVertices does not enumerate WireframeObject.Verts while it may be changing.
			Wireframe.TransformVertices(new List<WireframeVertex>(WireframeObject.Verts), Transf);

			if (mExplodeGroup)
			{
				WireframeObject.Explode();
			}

			Wireframe.PopCommandProcessor();

			return true;
		}

		#endregion Methods
	}
	//*************************************************************************

	public class AddCoveringPlaneCommand : WireframeCommand
	{
		#region Fields
		private readonly CoveringPlane _cp;
		private readonly WireframeGroup _group;
		#endregion Fields

		#region Constructors
		public AddCoveringPlaneCommand(CoveringPlane cp, WireframeGroup group)
			: base(group.Wireframe)
		{
			_cp = cp;
			_group = group;
		}

		#endregion Constructors

		#region Methods
		/// <summary>
		/// Unlike most commands here, the Impl call comes before base.ExecuteImpl, and the base
		/// result is returned instead of Success().
		/// </summary>
		protected override Result ExecuteImpl()
		{
			_group.AddCoveringPlaneImpl(_cp);

			return base.ExecuteImpl();
		}

		protected override void UnexecuteImpl()
		{
			base.UnexecuteImpl();

			_group.RemoveCoveringPlaneImpl(_cp);
		}
		#endregion Methods
	}

	/// <summary>
	/// Inverse of AddCoveringPlaneCommand: removal on execute, re-adding the same CoveringPlane
	/// instance on undo, with the same call order around base.
	/// </summary>
	public class RemoveCoveringPlaneCommand : WireframeCommand
	{
		#region Fields
		private readonly CoveringPlane _cp;
		private readonly WireframeGroup _group;
		#endregion Fields

		#region Constructors
		public RemoveCoveringPlaneCommand(CoveringPlane cp, WireframeGroup group)
			: base(group.Wireframe)
		{
			_cp = cp;
			_group = group;
		}

		#endregion Constructors

		#region Methods
		protected override Result ExecuteImpl()
		{
			_group.RemoveCoveringPlaneImpl(_cp);

			return base.ExecuteImpl();
		}

		protected override void UnexecuteImpl()
		{
			base.UnexecuteImpl();

			_group.AddCoveringPlaneImpl(_cp);
		}
		#endregion Methods
	}

	//*************************************************************************
	public class UpdateCoveringPlaneCommand : WireframeCommand
	{
		#region Fields
		private readonly CoveringPlane _cp;
		private readonly WireframeFace _initFace;
		/// <summary>
		/// State snapshots taken on first execution, before and after Update. Redo and undo then
		/// restore them instead of recomputing from the face.
		/// </summary>
		private CoveringPlaneMemento _oldMemento;
		private CoveringPlaneMemento _newMemento;
		#endregion Fields

		#region Constructors
		public UpdateCoveringPlaneCommand(CoveringPlane cp, WireframeFace initFace)
			: base(initFace.Model)
		{
			_cp = cp;
			_initFace = initFace;
		}

		#endregion Constructors

		#region Methods
		/// <summary>
		/// Update runs only here. A redo applies _newMemento, so later changes to _initFace do not
		/// change what redo restores.
		/// </summary>
		protected override bool FirstExecuteCore()
		{
			_oldMemento = _cp.CreateMemento();

			// Must sit between the two CreateMemento calls; otherwise both snapshots would hold
			// the same state and undo would do nothing.
			_cp.Update(_initFace);

			_newMemento = _cp.CreateMemento();

			return true;
		}

		protected override Result ExecuteImpl()
		{
			_cp.SetMemento(_newMemento);

			return base.ExecuteImpl();
		}

		protected override void UnexecuteImpl()
		{
			base.UnexecuteImpl();

			_cp.SetMemento(_oldMemento);
		}
		#endregion Methods
	}

	//*************************************************************************
	public class ExplodeWireframeObjectCommand : WireframeDynamicBatchCommand
	{
		#region Properties
		/// <summary>
		/// The object to dissolve. Its elements are reassigned to TargetGroup and then the object
		/// group itself is removed.
		/// </summary>
		public WireframeObject Object { get; private set; }
		public WireframeGroup TargetGroup { get; private set; }
		#endregion Properties

		#region Constructors
		public ExplodeWireframeObjectCommand(WireframeObject obj, WireframeGroup targetGroup)
			: base(obj.Wireframe)
		{
			Object = obj;
			TargetGroup = targetGroup;
		}

		#endregion Constructors

		#region Methods
		protected override bool FirstExecuteCore()
		{
			Wireframe.PushCommandProcessor(this);

			Wireframe.PreOperation(TargetGroup);

			// ToArray takes a snapshot of the elements first, because setting elem.Group can
			// change Object.Elements while the loop runs.
			foreach (WireframeElement elem in Object.Elements.ToArray())
			{
				elem.Group = TargetGroup;
			}

			// Removal comes after all elements have been moved out, so the object group is empty
			// when it is removed and none of its elements go with it.
			Wireframe.RemoveGroup(Object);

			Wireframe.PostOperation();

			Wireframe.PopCommandProcessor();

			return true;
		}
		#endregion Methods
	}

	//*************************************************************************
	public class HideEdgeCommand : WireframeCommand
	{
		#region Fields
		protected WireframeEdge mEdge;
		/// <summary>
		/// The requested visibility. Undo applies the opposite value, not the earlier one, so
		/// hiding an already hidden edge and then undoing shows it.
		/// </summary>
		protected Boolean mHide;
		#endregion Fields

		#region Properties
		public WireframeEdge Edge
		{
			get { return mEdge; }
		}
		#endregion Properties

		#region Constructors

		public HideEdgeCommand( WireframeEdge pEdge, Boolean pHide )
			: base( pEdge.Model )
		{
			mEdge = pEdge;
			mHide = pHide;
		}

		#endregion Constructors

		#region Methods

		protected override Result ExecuteImpl()
		{
			base.ExecuteImpl();

			mModel.HideEdgeImpl(mEdge, mHide);

			return Success();
		}

		protected override void UnexecuteImpl()
		{
			base.UnexecuteImpl();

			// Example: mHide true hides on execute and calls HideEdgeImpl(edge, false) on undo,
			// whatever the edge's state was before.
			mModel.HideEdgeImpl(mEdge, !mHide);
		}

		#endregion Methods
	}

	//*************************************************************************
	public class HideFaceCommand : WireframeCommand
	{
		#region Fields
		protected WireframeFace mFace;
		/// <summary>
		/// Same rule as HideEdgeCommand: undo applies !mHide rather than a saved earlier
		/// visibility.
		/// </summary>
		protected Boolean mHide;
		#endregion Fields

		#region Properties
		public WireframeFace Face
		{
			get { return mFace; }
		}
		#endregion Properties

		#region Constructors

		public HideFaceCommand( WireframeFace pFace, Boolean pHide )
			: base( pFace.Model )
		{
			mFace = pFace;
			mHide = pHide;
		}

		#endregion Constructors

		#region Methods

		protected override Result ExecuteImpl()
		{
			base.ExecuteImpl();

			mModel.HideFaceImpl(mFace, mHide);

			return Success();
		}

		protected override void UnexecuteImpl()
		{
			base.UnexecuteImpl();

			mModel.HideFaceImpl(mFace, !mHide);
		}

		#endregion Methods
	}
	//*************************************************************************
	public class ImportModelFacesCommand : DynamicBatchCommand
	{
		/// <summary>
		/// Every face is added into this group. The model is reached through it, so the group must
		/// belong to a model.
		/// </summary>
		private readonly WireframeGroup _group;
		/// <summary>
		/// Each inner sequence is the vertex list of one face; one Wireframe.AddFace call is made
		/// per inner sequence.
		/// </summary>
		private readonly IEnumerable<IEnumerable<Vect3>> _faceVertices;

		private WireframeModel Wireframe
		{
			get { return _group.Wireframe; }
		}

		/// <summary>
		/// This overload creates a fresh group and attaches it to the root group while the command
		/// is being constructed, before any execution.
		/// </summary>
		public ImportModelFacesCommand(WireframeModel wireframeModel, IEnumerable<IEnumerable<Vect3>> faceVertices)
			: this(wireframeModel.CreateWireframeGroup(), faceVertices)
		{
			wireframeModel.RootGroup.AddGroup(_group);
		}

		public ImportModelFacesCommand(WireframeGroup wireframeGroup, IEnumerable<IEnumerable<Vect3>> faceVertices)
		{
			_group = wireframeGroup;
			_faceVertices = faceVertices;
		}

		protected override bool FirstExecuteCore()
		{
			Wireframe.PushCommandProcessor(this);

			// BeginOperation/EndOperation bracket the face additions with _group as the operation
			// group, inside the push/pop of this processor.
			Wireframe.BeginOperation(_group);
			foreach(var vertices in _faceVertices)
			{
				Wireframe.AddFace(vertices);
			}
			Wireframe.EndOperation();

			Wireframe.PopCommandProcessor();

			return true;
		}
	}
	//*************************************************************************
	public class MoveObjectCommand : WireframeDynamicBatchCommand
	{
		#region Fields
		private readonly WireframeObject mObject;
		/// <summary>
		/// Undo applies (-1) * mOffset. For example, offset (2, 0, -1) moves the object back by
		/// (-2, 0, 1).
		/// </summary>
		private readonly Vect3 mOffset;
		#endregion Fields

		#region Constructors
		public MoveObjectCommand(WireframeObject pObject, Vect3 pOffset)
			: base(pObject.Wireframe)
		{
			mObject = pObject;
			mOffset = pOffset;
		}

		#endregion Constructors
		#region Methods
		protected override Boolean FirstExecuteCore()
		{
			Wireframe.PushCommandProcessor(this);

			// PreOperation gets the object itself as the operation group, so the move runs in its
			// context.
			Wireframe.PreOperation(mObject);

			// The first argument of each ProcessAction pair is the forward action and the second
			// the reverse one, as the move pair below shows. This step only has a reverse part, so
			// the query executor is invalidated around the move back on undo.
			ProcessAction(null, () => mObject.QueryExecutor.Invalidate());

			ProcessAction(
				() => Wireframe.MoveObjectImpl(mObject, mOffset),
				() => Wireframe.MoveObjectImpl(mObject, (-1) * mOffset));

			// Only a forward part: after the forward move the object's query executor is
			// invalidated, so results cached before the move are not reused.
			ProcessAction(
				() => mObject.QueryExecutor.Invalidate(),
				null);

			Wireframe.PostOperation();

			Wireframe.PopCommandProcessor();

			return true;
		}
		#endregion Methods
	}
	//*************************************************************************
	public class MoveVertexCommand : WireframeBatchCommand
	{
		#region Properties
		/// <summary>
		/// Exposed so callers can reach the move step, and through it the moved Vertex.
		/// </summary>
		public MoveVertexImplCommand ImplCommand { get; private set; }
		#endregion Properties

		#region Constructors
		/// <summary>
		/// Three fixed steps in order: move the vertex, mark the vertex's group dirty, then
		/// invalidate that group's query executor, so the cache is cleared after the geometry has
		/// changed.
		/// </summary>
		public MoveVertexCommand(WireframeVertex pVertex, Vect3 pOffset)
			: base(pVertex.Model)
		{
			ImplCommand = new MoveVertexImplCommand(pVertex, pOffset);
			Commands.Add(ImplCommand);
			Commands.Add(new SetDirtyFlagCommand(pVertex.Group, mModel));
			Commands.Add(new Welnevan.Wireframe.Commands.InvalidateQueryExecutorCommand(pVertex.Group.QueryExecutor));
		}

		#endregion Constructors
	}
	//*************************************************************************
	public class MoveVertexImplCommand : WireframeCommand
	{
		#region Fields
		protected WireframeVertex mVertex;
		protected Vect3 mOffset;
		#endregion Fields

		#region Properties
		public WireframeVertex Vertex
		{
			get { return mVertex; }
		}
		#endregion Properties

		#region Constructors

		public MoveVertexImplCommand( WireframeVertex pVertex, Vect3 pOffset )
			: base( pVertex.Model )
		{
			mVertex = pVertex;
			mOffset = pOffset;
		}

		#endregion Constructors

		#region Methods

		protected override Result ExecuteImpl()
		{
			base.ExecuteImpl();

			// The model is reached through the vertex rather than mModel; both come from
			// pVertex.Model at construction.
			mVertex.Model.MoveVertexImpl(mVertex, mOffset);

			return Success();
		}

		protected override void UnexecuteImpl()
		{
			base.UnexecuteImpl();

			mVertex.Model.MoveVertexImpl(mVertex, (-1) * mOffset);
		}

		#endregion Methods
	}

	//*************************************************************************
	public class MoveVerticesCommand : WireframeDynamicBatchCommand
	{
		#region Fields
		/// <summary>
		/// Copies of the caller's lists. Later changes the caller makes to its lists do not affect
		/// this command.
		/// </summary>
		protected List<WireframeVertex> mVertices;
		/// <summary>
		/// Handed over together with mVertices to the move step, so the two lists are expected to
		/// line up entry by entry.
		/// </summary>
		protected List<Vect3> mOffsets;
		#endregion Fields

		#region Properties
		public IEnumerable<WireframeVertex> Vertices
		{
			get { return mVertices; }
		}
		#endregion Properties

		#region Constructors

		/// <summary>
		/// pVertices must have at least one entry: FirstExecuteCore calls First() on it, which
		/// throws InvalidOperationException on an empty list.
		/// </summary>
		public MoveVerticesCommand(
			List<WireframeVertex> pVertices,
			List<Vect3> pOffsets,
			WireframeModel pWireframe)
			: base(pWireframe)
		{
			mVertices = new List<WireframeVertex>(pVertices);
			mOffsets = new List<Vect3>(pOffsets);
		}

		#endregion Constructors

		#region Methods
		protected override Boolean FirstExecuteCore()
		{
			Wireframe.PushCommandProcessor(this);

			// The operation group is taken from the first vertex only, even if later vertices
			// belong to other groups.
			Wireframe.PreOperation(mVertices.First().Group);

			foreach (WireframeVertex v in mVertices)
			{
				// Copied to a list because RemoveFace changes the faces attached to the vertex
				// while the loop runs.
				List<WireframeFace> faces = new List<WireframeFace>(v.AllFaces);

				foreach (WireframeFace f in faces)
				{
					// A face shared by two moved vertices shows up in both loops. This check skips
					// the second removal once the first has taken the face out of the model.
					if (Wireframe.AllFaces.Contains(f))
					{
						Wireframe.RemoveFace(f);
					}
				}
			}

			// Faces touching the moved vertices are removed before the move. The move itself is a
			// single child command that moves all vertices in one step.
			ProcessCommand(new MoveVerticesImplCommand(mVertices, mOffsets, Wireframe));

			// Only the first vertex's group query executor is invalidated, matching the group
			// chosen for PreOperation.
			ProcessCommand(new Welnevan.Wireframe.Commands.InvalidateQueryExecutorCommand(mVertices.First().Group.QueryExecutor));

			// HandleMerge runs per vertex after every vertex has reached its new position, so each
			// merge check sees the final layout.
			foreach (WireframeVertex v in mVertices)
			{
				Wireframe.HandleMerge(v);
			}

			Wireframe.PostOperation();

			Wireframe.PopCommandProcessor();

			return true;
		}
		#endregion Methods
	}
	//*************************************************************************
	public class MoveVerticesImplCommand : WireframeCommand
	{
		#region Fields
		protected WireframeModel mWireframe;
		protected List<WireframeVertex> mVertices;
		protected List<Vect3> mOffsets;
		#endregion Fields

		#region Constructors

		public MoveVerticesImplCommand(
			List<WireframeVertex> pVertices,
			List<Vect3> pOffsets,
			WireframeModel pWireframe)
			: base( pWireframe)
		{
			mVertices = new List<WireframeVertex>(pVertices);
			mOffsets = new List<Vect3>(pOffsets);
			mWireframe = pWireframe;
		}

		#endregion Constructors

		#region Methods

		protected override Result ExecuteImpl()
		{
			base.ExecuteImpl();

			// Forward and backward moves are separate model methods, given the same vertex and
			// offset lists, instead of one method with a negated offset.
			mWireframe.MoveVerticesFwdImpl(mVertices, mOffsets);

			return Success();
		}

		protected override void UnexecuteImpl()
		{
			base.UnexecuteImpl();

			mWireframe.MoveVerticesBwdImpl(mVertices, mOffsets);
		}

		#endregion Methods
	}

	//*************************************************************************

	public class RemoveEdgeCommand : WireframeCommand
	{
		#region Fields
		protected WireframeEdge mEdge;
		protected IEnumerable<WireframeElementCollection> mCollections;
		#endregion Fields

		#region Properties
		public WireframeEdge Edge
		{
			get { return mEdge; }
		}
		#endregion Properties

		#region Constructors

		public RemoveEdgeCommand( WireframeEdge pEdge, WireframeModel pModel )
			: base( pModel )
		{
			mEdge = pEdge;
			mModel = pModel;
		}

		#endregion Constructors

		#region Methods

		protected override Result ExecuteImpl()
		{
			base.ExecuteImpl();

			// The same false flag as in AddEdgeCommand, so execute here and undo there call the
			// model the same way.
			mModel.RemoveEdgeImpl(mEdge, false);

			return Success();
		}

		protected override void UnexecuteImpl()
		{
			base.UnexecuteImpl();

			mModel.AddEdgeImpl(mEdge, false);
		}

		#endregion Methods
	}

	//*************************************************************************
	public class RemoveElementsCommand : DynamicBatchCommand
	{
		#region Fields
		/// <summary>
		/// Stored as given, not copied; the execute loops copy it into lists first.
		/// </summary>
		private readonly IEnumerable<WireframeElement> _elements;
		private readonly WireframeModel _wireframe;
		/// <summary>
		/// Taken from the first element in the constructor. It stays null when elements is null or
		/// empty, and then execution does nothing.
		/// </summary>
		private readonly WireframeGroup _group;
		#endregion Fields

		#region Constructors
		public RemoveElementsCommand(IEnumerable<WireframeElement> elements, WireframeModel wireframe)
		{
			_elements = elements;
			_wireframe = wireframe;

			if (HaveElementsToRemove())
			{
				_group = _elements.First().Group;
			}
		}

		#endregion Constructors

		#region Methods
		private bool HaveElementsToRemove()
		{
			// Null and empty both count as nothing to remove. The constructor and FirstExecuteCore
			// both check this, so neither First() nor the model is touched in that case.
			return _elements != null && _elements.Any();
		}

		protected override bool FirstExecuteCore()
		{
			if (HaveElementsToRemove())
			{
				_wireframe.PushCommandProcessor(this);

				// CallActionStarted comes before BeginOperation, inside this command's processor
				// push.
				_wireframe.CallActionStarted();

				_wireframe.BeginOperation(_group);

				// Vertices first, then edges, then faces. Each pass checks ContainsX because
				// removing or collapsing in an earlier step can already have taken a listed
				// element out of the model.
				foreach (var elem in new List<WireframeElement>(_elements))
				{
					if (elem is WireframeVertex && _wireframe.ContainsVertex(elem as WireframeVertex))
					{
						_wireframe.RemoveVertexAndTryCollapseNeighbour(elem as WireframeVertex);
					}
				}
				// Edges still in the model after the vertex pass are removed, with a possible
				// collapse of their vertices.
				foreach (var elem in new List<WireframeElement>(_elements))
				{
					if (elem is WireframeEdge && _wireframe.ContainsEdge(elem as WireframeEdge))
					{
						_wireframe.RemoveEdgeAndTryCollapseVertices(elem as WireframeEdge);
					}
				}
				// Faces are not deleted here: each listed face still in the model has its hidden
				// state flipped through HideFace. A visible face becomes hidden and a hidden face
				// visible.
				foreach (var elem in new List<WireframeElement>(_elements))
				{
					if (elem is WireframeFace)
					{
						var face = elem as WireframeFace;
						if (_wireframe.ContainsFace(face))
						{
							_wireframe.HideFace(face, !face.IsHidden);
						}
					}
				}

				_wireframe.EndOperation();

				_wireframe.PopCommandProcessor();
			}

			// Returns true even when there was nothing to remove; the command then has no recorded
			// steps.
			return true;
		}
		#endregion Methods
	}

	//*************************************************************************

	public class RemoveFaceCommand : WireframeCommand
	{
		#region Fields
		protected WireframeFace mFace;
		/// <summary>
		/// Declared but never assigned or read in this class.
		/// </summary>
		protected IEnumerable<WireframeElementCollection> mCollections;
		#endregion Fields

		#region Properties
		public WireframeFace Face
		{
			get { return mFace; }
		}
		#endregion Properties

		#region Constructors

		public RemoveFaceCommand( WireframeFace pFace, WireframeModel pModel )
			: base( pModel )
		{
			mFace = pFace;
			mModel = pModel;
		}

		#endregion Constructors

		#region Methods

		protected override Result ExecuteImpl()
		{
			base.ExecuteImpl();

			mModel.RemoveFaceImpl(mFace);

			return Success();
		}

		protected override void UnexecuteImpl()
		{
			base.UnexecuteImpl();

			mModel.AddFaceImpl(mFace);
		}

		#endregion Methods
	}

	//*************************************************************************
	public class RemoveGroupCommand : WireframeCommand
	{
		#region Fields
		private readonly WireframeGroup mGroup;
		private readonly WireframeGroup mParentGroup;
		#endregion Fields

		#region Constructors

		/// <summary>
		/// The model comes from pParentGroup, which must not be null. Undo re-adds the same group
		/// object to the same parent.
		/// </summary>
		public RemoveGroupCommand(WireframeGroup pGroup, WireframeGroup pParentGroup)
			: base(pParentGroup.Wireframe)
		{
			mGroup = pGroup;
			mParentGroup = pParentGroup;
		}

		#endregion Constructors

		#region Methods

		protected override Result ExecuteImpl()
		{
			base.ExecuteImpl();

			mParentGroup.RemoveGroupImpl(mGroup);

			return Success();
		}

		protected override void UnexecuteImpl()
		{
			base.UnexecuteImpl();

			mParentGroup.AddGroupImpl(mGroup);
		}

		#endregion Methods

	}

	//*************************************************************************
	public class RemoveHoleCommand : WireframeCommand
	{
		#region Fields
		protected WireframeFace mHole;
		/// <summary>
		/// Filled in during ExecuteImpl, not in the constructor, and read by UnexecuteImpl to put
		/// the hole back.
		/// </summary>
		protected WireframeFace mContainerFace;
		#endregion Fields

		#region Properties
		public WireframeFace Hole
		{
			get { return mHole; }
		}
		#endregion Properties

		#region Constructors
		public RemoveHoleCommand( WireframeFace pHole, WireframeModel pModel )
			: base( pModel )
		{
			mHole = pHole;
			mModel = pModel;
		}

		#endregion Constructors

		#region Methods

		protected override Result ExecuteImpl()
		{
			base.ExecuteImpl();

			// Read just before removal on every execution, so undo restores the hole into the
			// container it had at that moment, even after redo.
			mContainerFace = mHole.ContainerFace;

			mModel.RemoveHoleImpl(mHole);

			return Success();
		}

		protected override void UnexecuteImpl()
		{
			base.UnexecuteImpl();

			mModel.AddHoleImpl(mHole, mContainerFace);
		}

		#endregion Methods
	}

	//*************************************************************************
	public class RemoveSegmentedArcCommand : WireframeCommand
	{
		#region Fields
		protected WireframeSegmentedArc mArc;
		#endregion Fields

		#region Properties
		public WireframeSegmentedArc Arc
		{
			get { return mArc; }
		}
		#endregion Properties

		#region Constructors
		public RemoveSegmentedArcCommand( WireframeSegmentedArc pArc, WireframeModel pModel )
			: base( pModel )
		{
			mArc = pArc;
			mModel = pModel;
		}

		#endregion Constructors

		#region Methods

		protected override Result ExecuteImpl()
		{
			base.ExecuteImpl();

			mModel.RemoveSegmentedArcImpl(mArc);

			return Success();
		}

		protected override void UnexecuteImpl()
		{
			base.UnexecuteImpl();

			mModel.AddSegmentedArcImpl(mArc);
		}

		#endregion Methods

	}

	//*************************************************************************
	public class RemoveVertexCommand : WireframeCommand
	{
		#region Fields
		protected WireframeVertex mVertex;
		protected IEnumerable<WireframeElementCollection> mCollections;
		#endregion Fields

		#region Constructors

		public RemoveVertexCommand( WireframeVertex pVertex, WireframeModel pModel )
			: base( pModel )
		{
			mVertex = pVertex;
			mModel = pModel;
		}

		#endregion Constructors

		#region Methods

		protected override Result ExecuteImpl()
		{
			base.ExecuteImpl();

			mModel.RemoveVertexImpl(mVertex);

			return Success();
		}

		protected override void UnexecuteImpl()
		{
			base.UnexecuteImpl();

			mModel.AddVertexImpl(mVertex);
		}

		#endregion Methods
	}

	//*************************************************************************
	public class RemoveWireframeObjectsCommand : DynamicBatchCommand
	{
		#region Fields
		/// <summary>
		/// Not copied. Each object is removed as a group in one operation, in enumeration order.
		/// </summary>
		private readonly IEnumerable<WireframeObject> _objects;
		private readonly WireframeModel _wireframe;
		#endregion Fields

		#region Constructors
		public RemoveWireframeObjectsCommand(IEnumerable<WireframeObject> objects, WireframeModel wireframe)
		{
			_objects = objects;
			_wireframe = wireframe;
		}

		#endregion Constructors

		#region Methods
		protected override bool FirstExecuteCore()
		{
			_wireframe.PushCommandProcessor(this);

			_wireframe.CallActionStarted();

			// No operation group is passed here, unlike RemoveElementsCommand, which passes the
			// first element's group.
			_wireframe.BeginOperation();

			foreach (var o in _objects)
			{
				_wireframe.RemoveGroup(o);
			}

			_wireframe.EndOperation();

			_wireframe.PopCommandProcessor();

			return true;
		}
		#endregion Methods
	}
	//*************************************************************************
	public class ReplaceEdgeCommand : WireframeCommand
	{
		#region Fields
		protected WireframeEdge mEdge;
		protected WireframeVertex mNewStart;
		protected WireframeVertex mNewEnd;
		/// <summary>
		/// The endpoints are captured in the constructor. Undo restores the endpoints the edge had
		/// when the command was built, not when it was executed.
		/// </summary>
		protected WireframeVertex mOldStart;
		protected WireframeVertex mOldEnd;
		#endregion Fields

		#region Properties
		public WireframeEdge Edge
		{
			get { return mEdge; }
		}
		#endregion Properties

		#region Constructors
		public ReplaceEdgeCommand( WireframeEdge pEdge,
					   WireframeVertex pNewStart,
					   WireframeVertex pNewEnd )
			: base( pEdge.Model )
		{
			mEdge = pEdge;
			mNewStart = pNewStart;
			mNewEnd = pNewEnd;
			mOldStart = pEdge.StartVertex;
			mOldEnd = pEdge.EndVertex;
		}

		#endregion Constructors

		#region Methods

		protected override Result ExecuteImpl()
		{
			base.ExecuteImpl();

			// The same edge object keeps its identity; only its endpoints are swapped, so
			// references held elsewhere stay valid across undo and redo.
			mModel.ReplaceEdgeImpl( mEdge, mNewStart, mNewEnd );

			return Success();
		}

		protected override void UnexecuteImpl()
		{
			base.UnexecuteImpl();

			mModel.ReplaceEdgeImpl( mEdge, mOldStart, mOldEnd );
		}

		#endregion Methods

	}
}
