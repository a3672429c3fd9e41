/*
 * Lets the user place a building block, or move an existing one, by following the mouse or a
 * drag-drop. The block snaps to compatible connection faces of blocks already in the structure
 * while red wireframe and connection-point feedback is drawn. Setting Block resets the cached
 * feedback and collects candidate faces, so MoveBlock and BlockToDelete must be set before Block.
 * Mouse move and drag-over drive a two-state snap machine. Left click, drop, or left release in
 * move mode hand the final pose to the controller and switch back to the selection tool; Escape
 * and drag leave switch back without placing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Welnevan.MathF.LinearAlgebra;
using RenviRen.Structure;
using Welnevan.ParametricBlocks;
using Welnevan.VisualModeler3.Tools;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Presentation;
using Vect3 = Welnevan.Math.LinearAlgebra.Vect3;
using Vect2 = Welnevan.Math.LinearAlgebra.Vect2;
using Ray3 = Welnevan.Math.Geometry.Ray3;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Shapes;

namespace RenviRen.Tools
{
  public class BuildingBlockPlacementTool : BuildingBlockTool
  {
    /// <summary>
    /// NotSnapped lets the block follow the workplane under the cursor; Snapped holds it on a
    /// connection face until the cursor moves more than _snapRange away from the projected snap
    /// point.
    /// </summary>
    private enum States
    {
      NotSnapped,
      Snapped
    };

    private readonly Structure.Structure _structure;
    protected IBlockToolContext _tools;
    private BuildingBlock _block;
    private BuildingBlock _snappedBlock;
    private readonly Vect4F _color = Vect4F.Red;
    private States _state = States.NotSnapped;
    /// <summary>
    /// Compared against viewport coordinates, both as the snap tolerance and as the release
    /// distance when leaving Snapped.
    /// </summary>
    private readonly double _snapRange = 10;
    private BuildingBlock _blockToDelete;
    private bool _moveBlock;
    /// <summary>
    /// Block origin recorded just before a snap moves the block, i.e. the cursor's workplane point
    /// at snap time.
    /// </summary>
    private Vect3 _snappedPoint;
    /// <summary>
    /// Wireframe built in block-local coordinates once per block; Init sets it to null so the next
    /// draw rebuilds it.
    /// </summary>
    private RenviRenWireframeModel _feedbackWf;
    /// <summary>
    /// Faces on existing blocks that some face of the placed block can connect to; a face may
    /// appear more than once.
    /// </summary>
    private List<ConnectionFace> _connectionFaces;
    /// <summary>
    /// Faces of the placed block that matched any entry of _connectionFaces, kept without
    /// duplicates.
    /// </summary>
    private List<ConnectionFace> _placementConnectionFaces;
    private Welnevan.Math.ApproximateComparer _snapComparer;

    public BuildingBlockPlacementTool(Structure.Structure structure, IBlockToolContext tools,
      IBlockController controller) : base(controller, tools.Scene)
    {
      _structure = structure;
      _tools = tools;
      _snapComparer = new Welnevan.Math.ApproximateComparer(_snapRange);
    }

    public BuildingBlock Block
    {
      get { return _block; }
      set
      {
        _block = value;
        if (_block != null)
          Init();
      }
    }

    public Vect3 MousePosWorld
    {
      get
      {
        Vect3 point;
        _tools.Workplane.WorkPlane.Intersect(Control.Renderer.PickRay(LastMousePos), out point);
        return point;
      }
    }

    public BuildingBlock BlockToDelete
    {
      get { return _blockToDelete; }
      set { _blockToDelete = value; }
    }

    public bool MoveBlock
    {
      get { return _moveBlock; }
      set { _moveBlock = value; }
    }

    protected override void OnAttached()
    {
      // empty feedback
      FeedbackGroup.Clear();
      Scene.CommitChanges();
    }

    #region Mouseevents

    /// <summary>
    /// Places at once whether snapped or not; when unsnapped, _snappedBlock is null.
    /// </summary>
    protected override bool OnLeftButtonDown(Vect2F mousepos)
    {
      PlaceBuildingBlock();
      Control.UserTool = _tools.SelectionTool;
      _tools.XnaControl.Invalidate();
      return true;
    }

    /// <summary>
    /// In move mode releasing the button also commits, so dragging an existing block ends on
    /// release.
    /// </summary>
    protected override bool OnLeftButtonUp(Vect2F mousepos)
    {
      if (_moveBlock)
      {
        PlaceBuildingBlock();
        Control.UserTool = _tools.SelectionTool;
        _tools.XnaControl.Invalidate();
      }
      return true;
    }

    protected override bool OnMouseMove(Vect2F mousepos, MouseButtons buttons)
    {
      HandleMouseMove();
      return true;
    }

    protected override bool OnMouseWheel(int delta)
    {
      DrawFeedback();
      return base.OnMouseWheel(delta);
    }

    protected override bool OnDragLeave()
    {
      LeaveTool();
      return true;
    }

    protected override bool OnDragEnter(Vect2F mousepos, DragEventArgs e)
    {
      e.Effect = DragDropEffects.Move;
      
      return base.OnDragEnter(mousepos, e);
    }

    /// <summary>
    /// Gives other code in the assembly a way to raise the protected drag-enter handling.
    /// </summary>
    internal void HandleDragEnter(Vect2F mousepos, DragEventArgs e)
    {
      OnDragEnter(mousepos, e);
    }


    protected override bool OnDragOver(Vect2F mousepos, DragEventArgs e)
    {
      HandleMouseMove();
      return true;
    }

    protected override bool OnDragDrop(Vect2F mouspos, DragEventArgs e)
    {
      PlaceBuildingBlock();
      Control.UserTool = _tools.SelectionTool;
      _tools.XnaControl.Invalidate();
      return true;
    }

    protected override bool OnKeyDown(KeyEventArgs e)
    {
      base.OnKeyDown(e);
      if (e.KeyCode == Keys.Escape)
        LeaveTool();
      return true;
    }

    #endregion

    protected override void DrawFeedbackCore()
    {
      // Origo is zeroed while the wireframe is created so its vertices are block-local; restoring
      // it afterwards keeps the block's real position.
      if (_feedbackWf == null)
      {
        Vect3 org = _block.Origo;
        _block.Origo = Vect3.Zero;
        _feedbackWf = new RenviRenWireframeModel();
        _block.CreateWireframe(_feedbackWf, _feedbackWf.RootGroup);
        _block.Origo = org;
      }

      // Feedback is rebuilt from scratch on every draw, with each local edge mapped through the
      // block's current transform.
      FeedbackGroup.Clear();
      foreach (var edge in _feedbackWf.Edges)
      {
        var line = new Line3D(
          _block.Transform(edge.StartVertex.Coords),
          _block.Transform(edge.EndVertex.Coords),
          _color);
        FeedbackGroup.Add(line);
      }
      DrawConnectionPoints(_connectionFaces);
      DrawConnectionPoints(_placementConnectionFaces);

      Scene.CommitChanges();
    }

    private void DrawConnectionPoints(List<ConnectionFace> connectionFaces)
    {
      foreach (ConnectionFace connectionFace in connectionFaces)
      {
        var group = new BillboardGroup(connectionFace.Origo);
        var _circle = new Circle(3, 32, Materials.Red);
        group.Add(_circle);
        FeedbackGroup.Add(group);
      }
    }

    /// <summary>
    /// Must run after _block is assigned; fresh lists keep faces of a previous block from
    /// lingering.
    /// </summary>
    private void Init()
    {
      _connectionFaces = new List<ConnectionFace>();
      _placementConnectionFaces = new List<ConnectionFace>();
      _feedbackWf = null;
      CollectMatchingConnectionFaces();
    }

    /// <summary>
    /// Clears move state and the library selection without calling the controller, so nothing is
    /// placed.
    /// </summary>
    private void LeaveTool()
    {
      _moveBlock = false;
      _blockToDelete = null;
      Control.UserTool = _tools.SelectionTool;
      _tools.LibraryManager.SelectedElement = null;
      _tools.XnaControl.Invalidate();
    }

    /// <summary>
    /// A move passes the original block together with the new pose and snap target; all placement
    /// fields are then cleared.
    /// </summary>
    private void PlaceBuildingBlock()
    {
      if (_moveBlock)
      {
        Controller.MoveBuildingBlock(_blockToDelete, _block, _snappedBlock);
      }
      else
      {
        Controller.PlaceBuildingBlock(_block, _snappedBlock);
      }
      _moveBlock = false;
      _block = null;
      _blockToDelete = null;
      _snappedBlock = null;
      Scene.CommitChanges();
    }

    /// <summary>
    /// The NotSnapped branch moves the block and tries to snap; the Snapped branch leaves the block
    /// fixed until the cursor leaves a square of half-width _snapRange around the projected snap
    /// point.
    /// </summary>
    private void HandleMouseMove()
    {
      switch (_state)
      {
        case States.NotSnapped:
          _block.Origo = MousePosWorld;
          if (Snap())
            _state = States.Snapped;
          break;
        case States.Snapped:
          // Only x and y of the snap point are used; z is forced to zero before projecting.
          Vect2 projectedPoint = Control.Renderer.ProjectToViewport(new Vect3F((float)_snappedPoint.x, (float)_snappedPoint.y, 0));
          if (Math.Abs(LastMousePos.x - projectedPoint.x) > _snapRange ||
            Math.Abs(LastMousePos.y - projectedPoint.y) > _snapRange)
          {
            _block.Origo = MousePosWorld;
            // Undoes the snap rotation by rotating back by the block's current rotation, then
            // drops the snap target.
            _block.Rotate(-_block.Rotation);
            _block.ActiveConnectionFace = null;
            _snappedBlock = null;
            _state = States.NotSnapped;
          }
          break;
      }
      DrawFeedback();
    }

    /// <summary>
    /// The first pair of connectable faces whose projected origins lie within _snapComparer's
    /// tolerance wins.
    /// </summary>
    private bool Snap()
    {
      _snappedPoint = _block.Origo;
      foreach (var connectionFace in _connectionFaces)
      {
        foreach (var face in _block.ConnectionFaces)
        {
          if (face.Connectable(connectionFace))
          {
            Vect2 faceProjected = Control.Renderer.ProjectToViewport(face.Origo);
            Vect2 connectionFaceProjected = Control.Renderer.ProjectToViewport(connectionFace.Origo);

            if (!_snapComparer.IsZero(faceProjected - connectionFaceProjected))
              continue;

            // alpha is the direction opposite the target face's normal, wrapped into 0..2π.
            // Example: target normal 3π/2 gives 5π/2, wrapped to π/2.
            double alpha = connectionFace.Normal.Angle + Math.PI;
            if (alpha > 2 * Math.PI)
              alpha -= 2 * Math.PI;

            // Rotation turning the block face toward alpha. Example: alpha π/2 with block face
            // normal π gives -π/2, wrapped to 3π/2.
            double rad = alpha - face.Normal.Angle;
            if (rad < 0)
              rad += 2 * Math.PI;

            _block.Rotate(rad);
            // Uses the face origin as read after the rotation, shifting the block by the remaining
            // gap between the two origins.
            _block.Origo += (connectionFace.Origo - face.Origo);

            // The break only leaves the inner loop, so the remaining chains are still scanned.
            foreach (var chain in _structure.Blocks.Chains)
            {
              foreach (var block in chain.Blocks)
              {
                if (block.ConnectionFaces.Contains(connectionFace))
                {
                  _snappedBlock = block;
                  break;
                }
              }
            }

            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// The block being moved is skipped so it cannot snap to its own old position. A face qualifies
    /// when it is connectable with some face of the placed block and either its connected group
    /// allows the pairing or it has a ConnectionSide other than NONE.
    /// </summary>
    private void CollectMatchingConnectionFaces()
    {
      foreach (BuildingBlockChain chain in _structure.Blocks.Chains)
      {
        foreach (BuildingBlock chainBlock in chain.Blocks)
        {
          if (MoveBlock && chainBlock == BlockToDelete)
          {
            continue;
          }

          bool bIsConnected = IsConnectable(chainBlock);

          foreach (ConnectionFace cface in chainBlock.ConnectionFaces)
          {
            // Evaluated per face although it depends only on the two blocks.
            if (!CanConnectBlocks(chainBlock, _block))
            {
              continue;
            }

            foreach (ConnectionFace myface in _block.ConnectionFaces)
            {
              if (cface.Connectable(myface))
              {
                if (bIsConnected || (cface.ConnectionSide != ConnectionFaceSide.NONE))
                {
                  _connectionFaces.Add(cface);
                  if (!_placementConnectionFaces.Contains(myface))
                  {
                    _placementConnectionFaces.Add(myface);
                  }
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Hook for subclasses to veto pairing two blocks; the default allows every pair.
    /// </summary>
    protected virtual bool CanConnectBlocks(BuildingBlock block, BuildingBlock otherblock)
    {
      return true;
    }

    /// <summary>
    /// Breadth-first walk over ConnectedBuildingBlock links gathers the block's whole connected
    /// group, itself included. The result is false only when the placed block and some block in
    /// that group are both ridge, gable roof or roof types.
    /// </summary>
    private bool IsConnectable(BuildingBlock block)
    {
      bool isConnectable = true;
      List<BuildingBlock> isRoofOrFrieze = new List<BuildingBlock>();
      isRoofOrFrieze.Add(block);

      Queue<BuildingBlock> queue = new Queue<BuildingBlock>();
      queue.Enqueue(block);
      while (queue.Count != 0)
      {
        BuildingBlock temp = queue.Dequeue();
        Queue<BuildingBlock> tmp = GetConnectedBlocks(temp);
        // The null marks the end of the queue; GetConnectedBlocks never enqueues null, so it
        // cannot stop the loop early.
        tmp.Enqueue(null);
        BuildingBlock bb = tmp.Dequeue();
        while (bb != null)
        {
          // The visited list keeps cycles from being walked again.
          if (!isRoofOrFrieze.Contains(bb))
          {
            isRoofOrFrieze.Add(bb);
            queue.Enqueue(bb);
          }
          bb = tmp.Dequeue();
        }
      }

      if (_block.GetObjectType() == ParametricObjectType.RIDGE_BLOCK || 
        _block.GetObjectType() == RenviRenParametricObjectType.GABLE_ROOF || 
        _block.GetObjectType() == RenviRenParametricObjectType.ROOF)
      {
        foreach (BuildingBlock b in isRoofOrFrieze)
        {
          if (b.GetObjectType() == ParametricObjectType.RIDGE_BLOCK ||
            b.GetObjectType() == RenviRenParametricObjectType.GABLE_ROOF ||
            b.GetObjectType() == RenviRenParametricObjectType.ROOF)
          {
            isConnectable = false;
            break;
          }
        }
      }

      return isConnectable;
    }

    /// <summary>
    /// Faces without a connected block are skipped; a block linked through two faces is enqueued
    /// twice, and the caller's visited check absorbs that.
    /// </summary>
    private Queue<BuildingBlock> GetConnectedBlocks(BuildingBlock block)
    {
      var blocks = new Queue<BuildingBlock>();
      foreach (var face in block.ConnectionFaces)
      {
        if (face.ConnectedBuildingBlock != null)
          blocks.Enqueue(face.ConnectedBuildingBlock);
      }

      return blocks;
    }
  }
}
