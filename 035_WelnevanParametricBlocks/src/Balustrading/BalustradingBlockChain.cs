/*
 * Rebuilds the wireframe of a chain of balustrading blocks, all held in one shared wireframe
 * object and its model. Each block first adds its slab contour, then separate slab lines are
 * detected, then the slab body is built, and finally every line group builds its own wireframe.
 * Changes to the model are wrapped in BeginOperation/EndOperation pairs.
 * RecreateWireframeFromSlabContour rebuilds the line groups without rebuilding the contours.
 */
using System.Linq;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.ParametricBlocks.Balustrading.Extension;
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks.Balustrading
{
  public class BalustradingBlockChain: BuildingBlockChain
  {
    public BalustradingWireframeObject WireframeObject
    {
      get
      {
        // The cast throws InvalidCastException if the base object is of another type.
        return (BalustradingWireframeObject)base.WireframeObject;
      }
      protected set
      {
        base.WireframeObject = value;
      }
    }

    public WireframeModel Wireframe
    {
      get
      {
        return this.WireframeObject.Wireframe;
      }
    }

    protected internal BalustradingBlockChain()
    {
    }    

    public BalustradingBlockChain(BalustradingWireframeObject pObject, IViewContext pViewContext)
      : base(pObject, pViewContext)
    {
    }

    public BalustradingBlockChain(System.Guid pId, BalustradingWireframeObject pObject, IViewContext pViewContext)
      : base(pId, pObject, pViewContext)
    {
      this.WireframeObject = pObject;
      // Links the object back to this chain, so the object can reach its owner.
      pObject.BuildingBlockChain = this;
    }

    /// <summary>
    /// Re-create wireframe based on the slab contour faces without changing the slab contour faces,
    /// so that wireframe will recreated from original contour properly
    /// </summary>
    public void RecreateWireframeFromSlabContour()
    {            
      foreach(BalustradingWireframeGroup lineGroup in this.WireframeObject.LinesGroup.SubGroups)      
      {        
        // The slab contour groups are kept, so each group is rebuilt from the contours already in
        // place.
        lineGroup.ClearGroupsExceptSlabContour();        
        lineGroup.CreateWireframe();
      }
    }
    
    protected override void RemovePreviousWireframe()
    {
      Wireframe.ClearGroupHierarchy(this.WireframeObject);
      // The id provider is reset after the hierarchy is cleared, so the new wireframe starts with
      // fresh ids.
      this.WireframeObject.IdProvider.Reset();      
    }

    protected override void CreateNewWireframe()
    {
      CreateAllSlabContours();
      WireframeObject.DetectSeparateSlabLines();
      CreateSlabBody(this.WireframeObject.SlabBodyGroup);
      foreach (BalustradingWireframeGroup lineGroup in this.WireframeObject.LinesGroup.SubGroups)      
      {        
        lineGroup.CreateWireframe();
      }

    }

    private void CreateAllSlabContours()
    {    
      // All block contours are added inside one operation.
      this.Wireframe.BeginOperation(WireframeObject);
      foreach (BalustradingBlock block in Blocks)
      {
        block.CreateSlabContour(this.WireframeObject);
      }

      this.Wireframe.EndOperation(EndOperationTasks.None);
    }

    private void CreateSlabBody(BalustradingSlabBodyGroup grp)
    {
      this.Wireframe.RemoveGroupLocalElements(grp);
      //first create slab bodies excluding stair blocks (because stair blocks need an existing wall slab body to create relation with walls)
      foreach (BalustradingBlock block in Blocks)
      {
        if(!(block is BalustradingStairBlock))
          block.CreateSlabBody(grp);
      }
      // The second pass runs after every wall slab body exists, so stair blocks can relate to
      // walls.
      foreach(BalustradingBlock block in Blocks)
      {
        if (block is BalustradingStairBlock)
          block.CreateSlabBody(grp);
      }

      // The edges are copied first, so RemoveEdge does not change the collection while it is being
      // enumerated.
      var faces = grp.Edges.ToArray();      
      foreach(var edge in faces)
      {
        // Edges with fewer than two faces are border edges and are always kept.
        if (edge.FaceCount < 2)
          continue;
        // If both faces have about the same normal, for example (0,0,1) and (0,0,1), the edge lies
        // inside a flat surface and is removed.
        bool isAbstractEdge = Math.ApproximateComparer.Default.IsZero(edge.FirstFace.Normal - edge.SecondFace.Normal);
        if (isAbstractEdge)
        {          
          this.Wireframe.BeginOperation(grp);
          this.Wireframe.RemoveEdge(edge);
          this.Wireframe.EndOperation(EndOperationTasks.UpdateVertexPositions);
        }
      }
      // This empty operation only triggers a UV coordinate update after all the removals.
      this.Wireframe.BeginOperation(grp);
      this.Wireframe.EndOperation(EndOperationTasks.UpdateUVCoordinates);
      foreach(var edge in grp.Faces)
      {
        // A face type that is already set is never overwritten.
        if(!edge.Data.ContainsKey(BalustradingRefNames.SlabFaceType))
          edge.Data.Add(BalustradingRefNames.SlabFaceType, WireframeSlabFaceTypeCalculator.GetSlabFaceType(edge));
      }
    }

    public void CreateSlabBody()
    {
      CreateSlabBody(this.WireframeObject.SlabBodyGroup);      
    }   
  }
}
