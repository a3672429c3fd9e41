/*
 * Represents one vertex (node) of a hydraulic wireframe model. It keeps a numbered set of edge-end
 * slots, and a database resource that holds the node type, display name and edit id.
 * UpdateModelObject drives the update cycle: when geometry has changed it renumbers the slots,
 * rebuilds the EndNodeType model object from the node type, reads each slot's cut type and the
 * offset back from that object, then computes every slot's cutting plane and invalidates the scene
 * graphics. The rest of the class holds geometric tests on the vertex's edges and faces,
 * propagation of node classes along horizontal edges, and an alignment helper that projects the
 * vertex onto a line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenviRen.Structure;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization.Attributes;

namespace Framework3D.Geometry
{
    /// <summary>
    /// Class <c>HydroWireframeVertex</c> refines the <c>RenviRenWireframeVertex</c>
    /// for hydraulic context.
    /// Each new instance counts its connect edges in the node and calculates the node
    /// type from the referenced nodeType object.
    /// </summary>
    [Serializable]
    public class HydroWireframeVertex : RenviRenWireframeVertex, Kernel.dotnet.Framework.IHydroWireframeVertex
    {
        /// <summary>
        /// Constructor creates a manually initialized instance without line/column position.
        /// </summary>
        public HydroWireframeVertex()
        {
            // The parameterless constructor leaves the slot container without an owner vertex and
            // creates no resource; InitProjectElementData supplies both later, so it must run
            // before numbering or NodeType are used.
            mNumberedEdges = new HydroWireframeEndEdges();
            this.mIsValidNumbering = true;
            mNodeClass = Kernel.dotnet.Framework.NodeClassEnum.Unknown;
        }

        


        /// <summary>
        /// Constructor creates an instance at the given position.
        /// </summary>
        /// <param name="pCoords">Coordinates of vertex</param>
        /// <param name="pModel">Model containing the vertex.</param>
        /// <param name="pViewContext">View context of the vertex.</param>
        /// <param name="pCustomId">Custom Id</param>
        public HydroWireframeVertex(Welnevan.Math.LinearAlgebra.Vect3 pCoords, Welnevan.Wireframe.WireframeModel pModel,
                        Welnevan.AppFwExt.ProjectFramework.IViewContext pViewContext, string pCustomId = null)
            : base(pCoords, pModel, pViewContext, pCustomId)
        {
            // Unlike the parameterless constructor, the slot container here is bound to this
            // vertex right away.
            mNumberedEdges = new HydroWireframeEndEdges(this);
            this.mIsValidNumbering = true;
            mNodeClass = Kernel.dotnet.Framework.NodeClassEnum.Unknown;

            // Without a HydroWireframeVertexResource as valid resource, NodeType, NodeTypeName and
            // EditId return null or "" and their setters do nothing.
            VirtualDatabase.HydroWireframeVertexResource hr = new VirtualDatabase.HydroWireframeVertexResource(pViewContext);
            this.ResourceCollection.SetValidResource(hr, null);
        }

        

        /// <summary>
        /// Starts as an empty EndNodeType; UpdateModelObject replaces it with the object generated
        /// from the node type and releases the replaced instance.
        /// </summary>
        [Skip]
        private Kernel.dotnet.Framework.EndNodeType mpEndNodeType = new Kernel.dotnet.Framework.EndNodeType();

        /// <summary>
        /// Completes an instance made with the parameterless constructor: it adds a resource only
        /// when none is valid, so an existing resource is kept, and then binds the slot container
        /// to this vertex.
        /// </summary>
        public void InitProjectElementData()
        {
            if (this.ValidResource == null)
            {
                VirtualDatabase.HydroWireframeVertexResource hr = new VirtualDatabase.HydroWireframeVertexResource(ViewContext);
                this.ResourceCollection.SetValidResource(hr, null);
            }
            mNumberedEdges.init(this);
        }

        /// <summary>
        /// The explicit interface view filters the base edge list with OfType, so edges that do not
        /// implement IHydroWireframeEdge are silently dropped rather than causing a cast failure.
        /// </summary>
        IEnumerable<Kernel.dotnet.Framework.IHydroWireframeEdge> Kernel.dotnet.Framework.IHydroWireframeVertex.AllEdges => AllEdges.OfType<Kernel.dotnet.Framework.IHydroWireframeEdge>();

        /// <summary>
        /// Setting the coordinates is refused on a detached vertex; on success every connected
        /// edge's category is invalidated, because its direction depends on this position.
        /// </summary>
        public virtual Welnevan.Math.LinearAlgebra.Vect3 HCoords
        {
            get { return base.mCoords; }
            set
            {
                if (IsAttached == false)
                    throw new Welnevan.Wireframe.DetachedElementCannotBeChangedException("Vertex is detached.");

                base.mCoords = value;
                // The foreach casts each element of mEdges to HydroWireframeEdge, so an edge of
                // any other type throws InvalidCastException.
                foreach (HydroWireframeEdge edge in mEdges)
                {
                    edge.InvalidateCategory();
                }
            }
        }

        // Object data
        [Skip]
        private bool            isModelObjectValid = false;
        /// <summary>
        /// Starts false, so the first UpdateModelObject call builds the model object;
        /// InvalidateModelObject clears it again.
        /// </summary>
        public bool             IsModelObjectValid    { get { return isModelObjectValid; } }

        [Skip]
        private bool            isGeometryValid = false;
        /// <summary>
        /// Starts false, so the first UpdateModelObject call computes cutting planes; cleared by
        /// InvalidateGeometry and by a model object rebuild that needs a redraw.
        /// </summary>
        public bool             IsGeometryValid       { get { return isGeometryValid; } }

       // 3D drawing data
        [Skip]
        private Kernel.dotnet.SceneGraph.Node     sceneNode = null;
        /// <summary>
        /// Scene graph node used for drawing; the class only stores it and never reads it itself.
        /// </summary>
        public Kernel.dotnet.SceneGraph.Node      SceneNode
        {
            get { return sceneNode; }
            set { sceneNode = value; }
        }


        
        /// <summary>
        /// Needs the containing model to be a HydroWireframeModel, because Wireframe is
        /// dereferenced directly; only a missing Scene_Updater is tolerated.
        /// </summary>
        public void InvalidateGraphElement()
        {
            Wireframe.Scene_Updater?.Invalidate(this);
        }

        /// <summary>
        /// Get the containing model as a HydroWireframeModel (if the model is a HydroWireframeModel).
        /// </summary>
        public HydroWireframeModel          Wireframe { get { return base.mModel as HydroWireframeModel; } }

        /// <summary>
        /// Slot container indexed by edge number in the node; a slot is null when no edge holds
        /// that number.
        /// </summary>
        private HydroWireframeEndEdges mNumberedEdges;
        /// <summary>
        /// Set to Unknown in both constructors and filled by callers or by
        /// AssignSameNodeclassToHorizontalNeighbor.
        /// </summary>
        private Kernel.dotnet.Framework.NodeClassEnum mNodeClass;

        /// <summary>
        /// Reference to the node type in database (resource).
        /// </summary>
        public Kernel.dotnet.Framework.NodeTypeReferencePtr NodeType
        {
            // Returns null both when there is no vertex resource and when the resource holds no
            // node type.
            get
            {
                VirtualDatabase.HydroWireframeVertexResource r = this.ValidResource as VirtualDatabase.HydroWireframeVertexResource;
                if (r != null)
                    return r.NodeType;
                return null; 
            }
            // With no vertex resource the assignment is dropped silently; otherwise the resource's
            // name follows the node type, and clearing the type sets the name to "---".
            set
            {
                VirtualDatabase.HydroWireframeVertexResource r = this.ValidResource as VirtualDatabase.HydroWireframeVertexResource;
                if (r != null)
                {
                    r.NodeType = value;
                    // The name is copied here, so it reflects the node type's name at the time of
                    // assignment.
                    if (value != null)
                    {
                        r.Name = value.Name;
                    }
                    else
                    {
                        r.Name = "---";
                    }
                }
            }
        }

        /// <summary>
        /// Name of the node type reference.
        /// </summary>
        public virtual string NodeTypeName
        {
            // Returns "" when there is no vertex resource, as opposed to "---" after the node type
            // was cleared.
            get
            {
                VirtualDatabase.HydroWireframeVertexResource r = this.ValidResource as VirtualDatabase.HydroWireframeVertexResource;
                if (r != null)
                    return r.Name;
                return "";
            }
        }

        /// <summary>
        /// Edit id stored in the resource and passed to GenerateModelObject in UpdateModelObject;
        /// reads return null and writes are dropped when there is no vertex resource.
        /// </summary>
        public virtual Kernel.dotnet.ObjectId      EditId
        {
            get
            {
                VirtualDatabase.HydroWireframeVertexResource r = this.ValidResource as VirtualDatabase.HydroWireframeVertexResource;
                if (r != null)
                    return r.EditId;
                return null;
            }
            set
            {
                VirtualDatabase.HydroWireframeVertexResource r = this.ValidResource as VirtualDatabase.HydroWireframeVertexResource;
                if (r != null)
                {
                    r.EditId = value;
                }
            }
        }

        /// <summary>
        /// Replacing the container through the setter discards the current slot numbering and cut
        /// types; UpdateModelObject uses this to restore a backup.
        /// </summary>
        public HydroWireframeEndEdges EndEdges
        {
            get
            {
                return mNumberedEdges;
            }
            set
            { mNumberedEdges = value; }
        }

        /// <summary>
        /// true if the node numbering is correct, false otherwise.
        /// </summary>
        [Skip]
        private bool mIsValidNumbering;

        /// <summary>
        /// true if the node numbering is correct, false otherwise.
        /// </summary>
        public bool IsValidNumbering { get { return this.mIsValidNumbering; } }


        /// <summary>
        /// Current offset for  OFFSET cut.
        /// </summary>
        [Skip]
        private double mOffset;

        /// <summary>
        /// Current offset for  OFFSET cut.
        /// </summary>
        public double Offset
        {
            get { return this.mOffset; }
            set { this.mOffset = value; }
        }


        /// <summary>
        /// Current EndNodeType reference.
        /// </summary>
        public virtual Kernel.dotnet.Framework.EndNodeType EndNodeType
        {
            get { return this.mpEndNodeType; }
            set { this.mpEndNodeType = value; }
        }


        /// <summary>
        /// Current Execution Status of Node.
        /// </summary>
        [Skip]
        private ModelExecutionStatusEnum mModelStatus;

        /// <summary>
        /// Current Execution Status of Node.
        /// </summary>
        public ModelExecutionStatusEnum ModelStatus
        {
            get { return this.mModelStatus; }
            set { this.mModelStatus = value; }
        }

        /// <summary>
        /// gives the average normal vector for this node.
        /// </summary>
        public Welnevan.Math.LinearAlgebra.Vect3 Normal
        {
            // Sums the normals of all adjacent faces and normalizes the sum, giving an unweighted
            // average direction; each face must be a HydroWireframeFace or the foreach cast
            // throws.
            get
            {
                Welnevan.Math.LinearAlgebra.Vect3 sum = new Welnevan.Math.LinearAlgebra.Vect3(0, 0, 0);
                foreach (HydroWireframeFace face in AllFaces)
                {
                    sum += face.Normal;
                }
                sum.Normalize();
                return sum;
            }
        }

        /// <summary>
        /// Plain stored class of the node; changes here are not propagated, unlike in
        /// AssignSameNodeclassToHorizontalNeighbor.
        /// </summary>
        public Kernel.dotnet.Framework.NodeClassEnum NodeClass
        {
            get
            {
                return this.mNodeClass;
            }
            set
            {
                this.mNodeClass = value;
            }
        }

        /// <summary>
        /// For every occupied slot, picks the cut type read by RefreshNodeDrawingData, resolves the
        /// partner slots that type needs, and asks the edge to define its cutting plane at this
        /// vertex. It falls back to the default plane when a partner slot is empty or has no
        /// mapping, so it must run after numbering and after the cut types are refreshed.
        /// </summary>
        public void CalculateAllEdgesCuttingPlanes()
        {
            HydroWireframeEdge LeftEdge, RightEdge, MyEdge, OppositeEdge, MitreRightEdge;
            HydroWireframeModel model = (HydroWireframeModel)Model;

            EdgeEndNumberInNode nr;

            // The slot index is cast directly to EdgeEndNumberInNode below, which relies on the
            // enum values matching the slot indices.
            for (int i = 0; i < this.mNumberedEdges.Count; i++)
            {
                MyEdge = this.mNumberedEdges[i];
                if (MyEdge != null)
                {
                    // The running-through flag at this end is cleared first, so only the
                    // RunningThrough case can set it again; an edge whose end at this vertex is
                    // neither start nor end keeps its flags.
                    if (MyEdge.GetEdgeEnd(this) == Kernel.dotnet.Framework.EdgeEndEnum.EndEnd)
                        MyEdge.IsEndRunningThrough = false;
                    else if (MyEdge.GetEdgeEnd(this) == Kernel.dotnet.Framework.EdgeEndEnum.StartEnd)
                        MyEdge.IsStartRunningThrough = false;

                    // EndEdges[i] holds the cut data of the slot, while mNumberedEdges[i] holds
                    // the edge itself.
                    switch (mNumberedEdges.EndEdges[i].EdgeCuts)
                    {
                     case EdgeCutTypeEnum.TeeButtJointWithLeftEdge:
                         // For example, an edge in EdgeEnd2 has its left partner in EdgeEnd4; if
                         // that slot is empty, the edge gets the default plane instead of a tee
                         // joint.
                         nr = GetLeftEdgeNumber((EdgeEndNumberInNode)i);
                         if (nr != EdgeEndNumberInNode.EdgeEndUndefined)
                             LeftEdge = this.mNumberedEdges[((int)nr)];
                         else
                             LeftEdge = null;

                         if (LeftEdge != null)
                         {
                             MyEdge.DefineTeeButtJoint(LeftEdge);
                         }
                         else
                             MyEdge.DefineDefaultCuttingPlane(MyEdge.GetEdgeEnd(this));

                         break;
                     case EdgeCutTypeEnum.TeeButtJointWithRightEdge:
                         nr = GetRightEdgeNumber((EdgeEndNumberInNode)i);
                         if (nr != EdgeEndNumberInNode.EdgeEndUndefined)
                             RightEdge = this.mNumberedEdges[((int)nr)];
                         else
                             RightEdge = null;

                         if (RightEdge != null)
                         {
                             MyEdge.DefineTeeButtJoint(RightEdge);
                         }
                         else
                             MyEdge.DefineDefaultCuttingPlane(MyEdge.GetEdgeEnd(this));

                         break;


                    case EdgeCutTypeEnum.MitreCutWithLeftEdge:
                    case EdgeCutTypeEnum.MitreCutWithRightEdge:
                        // Both mitre variants look up the same partner: the first other slot that
                        // also has a mitre cut, whichever side that slot names.
                        nr =  GetMitreFriendEdge((EdgeEndNumberInNode)i);
                        if (nr != EdgeEndNumberInNode.EdgeEndUndefined)
                            MitreRightEdge = this.mNumberedEdges[((int)nr)];
                        else
                            MitreRightEdge = null;

                        if (MitreRightEdge != null)
                        {
                            MyEdge.DefineMitreCut(MitreRightEdge);
                        }
                        else
                            MyEdge.DefineDefaultCuttingPlane(MyEdge.GetEdgeEnd(this));

                        break;

                    // The offset cut uses whichever of the right and left partners exist, and with
                    // neither it still applies the offset using only this edge's end, so it never
                    // falls back to the default plane.
                    case EdgeCutTypeEnum.Offset:
                         nr = GetRightEdgeNumber((EdgeEndNumberInNode)i);
                         if (nr != EdgeEndNumberInNode.EdgeEndUndefined)
                             RightEdge = this.mNumberedEdges[((int)nr)];
                         else
                             RightEdge = null;

                         nr = GetLeftEdgeNumber((EdgeEndNumberInNode)i);
                         if (nr != EdgeEndNumberInNode.EdgeEndUndefined)
                             LeftEdge = this.mNumberedEdges[((int)nr)];
                         else
                             LeftEdge = null;

                         // Both partners are preferred over one, and the right partner over the
                         // left when only one is present.
                         if ((RightEdge != null) && (LeftEdge != null))
                             MyEdge.DefineOffset(RightEdge, LeftEdge, this.Offset);
                         else if (RightEdge != null)
                             MyEdge.DefineOffset(RightEdge, this.Offset);
                         else if (LeftEdge != null)
                             MyEdge.DefineOffset(LeftEdge, this.Offset);
                         else
                             MyEdge.DefineOffset(this.Offset, MyEdge.GetEdgeEnd(this));

                         break;
                     // Same partner lookup as Offset, but joints are defined without an offset,
                     // and the default plane is used when both partners are missing.
                     case EdgeCutTypeEnum.TeeButJointWithLeftAndRightEdge:
                         nr = GetRightEdgeNumber((EdgeEndNumberInNode)i);
                         if (nr != EdgeEndNumberInNode.EdgeEndUndefined)
                             RightEdge = this.mNumberedEdges[((int)nr)];
                         else
                             RightEdge = null;
                         nr = GetLeftEdgeNumber((EdgeEndNumberInNode)i);
                         if (nr != EdgeEndNumberInNode.EdgeEndUndefined)
                             LeftEdge = this.mNumberedEdges[((int)nr)];
                         else
                             LeftEdge = null;

                         if ((RightEdge != null) && (LeftEdge != null))
                             MyEdge.DefineTeeButtJoint(RightEdge, LeftEdge);
                         else if (RightEdge != null)
                             MyEdge.DefineTeeButtJoint(RightEdge);
                         else if (LeftEdge != null)
                             MyEdge.DefineTeeButtJoint(LeftEdge);
                         else
                             MyEdge.DefineDefaultCuttingPlane(MyEdge.GetEdgeEnd(this));

                         break;
                     // Only slots EdgeEnd1 to EdgeEnd4 have an opposite partner, so
                     // running-through requested for higher slots ends in the default plane.
                     case EdgeCutTypeEnum.RunningThrough:
                         nr = GetOppositeEdgeNumber((EdgeEndNumberInNode)i);
                         if (nr != EdgeEndNumberInNode.EdgeEndUndefined)
                             OppositeEdge = this.mNumberedEdges[((int)nr)];
                         else
                             OppositeEdge = null;

                         if (OppositeEdge != null)
                         {
                             // return value false: edge is bent or runs in opposite direction
                             bool isEdgeRunningThrough = MyEdge.DefineRunningThrough(OppositeEdge);
                             // The result is stored on the end that touches this vertex, so an
                             // edge can run through at one end and not at the other.
                             if (MyEdge.GetEdgeEnd(this) == Kernel.dotnet.Framework.EdgeEndEnum.EndEnd)
                                 MyEdge.IsEndRunningThrough = isEdgeRunningThrough;
                             else if (MyEdge.GetEdgeEnd(this) == Kernel.dotnet.Framework.EdgeEndEnum.StartEnd)
                                 MyEdge.IsStartRunningThrough = isEdgeRunningThrough;
                         }
                         else
                             MyEdge.DefineDefaultCuttingPlane(MyEdge.GetEdgeEnd(this));

                         break;
                     // Undefined and any unlisted cut type both get the default cutting plane for
                     // this vertex's end.
                     case EdgeCutTypeEnum.Undefined:
                     default:
                         MyEdge.DefineDefaultCuttingPlane(MyEdge.GetEdgeEnd(this));
                         break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the number of the left edge on the node.
        /// </summary>
        /// <param name="aEdgeNum"> edge number in node</param>
        /// <returns>number of the left edge</returns>
        private EdgeEndNumberInNode GetLeftEdgeNumber(EdgeEndNumberInNode aEdgeNum)
        {
            EdgeEndNumberInNode retVal;

            // Fixed table: slots 1 to 4 map to 3, 4, 2, 1, and slots 5 to 8 repeat the 1 to 4
            // pattern; any other value, including EdgeEndUndefined, gives EdgeEndUndefined.
            switch(aEdgeNum)
            {
                case EdgeEndNumberInNode.EdgeEnd1:
                    retVal = EdgeEndNumberInNode.EdgeEnd3;
                    break;
                case EdgeEndNumberInNode.EdgeEnd2:
                    retVal = EdgeEndNumberInNode.EdgeEnd4;
                    break;
                case EdgeEndNumberInNode.EdgeEnd3:
                    retVal = EdgeEndNumberInNode.EdgeEnd2;
                    break;
                case EdgeEndNumberInNode.EdgeEnd4:
                    retVal = EdgeEndNumberInNode.EdgeEnd1;
                    break;
                case EdgeEndNumberInNode.EdgeEnd5:
                    retVal = EdgeEndNumberInNode.EdgeEnd3;
                    break;
                case EdgeEndNumberInNode.EdgeEnd6:
                    retVal = EdgeEndNumberInNode.EdgeEnd4;
                    break;
                case EdgeEndNumberInNode.EdgeEnd7:
                    retVal = EdgeEndNumberInNode.EdgeEnd2;
                    break;
                case EdgeEndNumberInNode.EdgeEnd8:
                    retVal = EdgeEndNumberInNode.EdgeEnd1;
                    break;
                default:
                    retVal = EdgeEndNumberInNode.EdgeEndUndefined;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Returns the number of the right edge on the node.
        /// </summary>
        /// <param name="aEdgeNum">edge number in node</param>
        /// <returns>number of the right edge</returns>
        private EdgeEndNumberInNode GetRightEdgeNumber(EdgeEndNumberInNode aEdgeNum)
        {

            EdgeEndNumberInNode retVal;

            // Fixed table: slots 1 to 4 map to 4, 3, 1, 2, and slots 5 to 8 map to 1, 2, 3, 4; any
            // other value gives EdgeEndUndefined.
            switch (aEdgeNum)
            {
                case EdgeEndNumberInNode.EdgeEnd1:
                    retVal = EdgeEndNumberInNode.EdgeEnd4;
                    break;
                case EdgeEndNumberInNode.EdgeEnd2:
                    retVal = EdgeEndNumberInNode.EdgeEnd3;
                    break;
                case EdgeEndNumberInNode.EdgeEnd3:
                    retVal = EdgeEndNumberInNode.EdgeEnd1;
                    break;
                case EdgeEndNumberInNode.EdgeEnd4:
                    retVal = EdgeEndNumberInNode.EdgeEnd2;
                    break;
                case EdgeEndNumberInNode.EdgeEnd5:
                    retVal = EdgeEndNumberInNode.EdgeEnd1;
                    break;
                case EdgeEndNumberInNode.EdgeEnd6:
                    retVal = EdgeEndNumberInNode.EdgeEnd2;
                    break;
                case EdgeEndNumberInNode.EdgeEnd7:
                    retVal = EdgeEndNumberInNode.EdgeEnd3;
                    break;
                case EdgeEndNumberInNode.EdgeEnd8:
                    retVal = EdgeEndNumberInNode.EdgeEnd4;
                    break;
                default:
                    retVal = EdgeEndNumberInNode.EdgeEndUndefined;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Returns the number of the opposite edge on the node.
        /// </summary>
        /// <param name="aEdgeNum">edge number in node</param>
        /// <returns>number of the opposite edge</returns>
        private EdgeEndNumberInNode GetOppositeEdgeNumber(EdgeEndNumberInNode aEdgeNum)
        {
            EdgeEndNumberInNode retVal;

            // Pairs 1 with 2 and 3 with 4, both ways; slots 5 and above have no opposite.
            switch (aEdgeNum)
            {
                case EdgeEndNumberInNode.EdgeEnd1:
                    retVal = EdgeEndNumberInNode.EdgeEnd2;
                    break;
                case EdgeEndNumberInNode.EdgeEnd2:
                    retVal = EdgeEndNumberInNode.EdgeEnd1;
                    break;
                case EdgeEndNumberInNode.EdgeEnd3:
                    retVal = EdgeEndNumberInNode.EdgeEnd4;
                    break;
                case EdgeEndNumberInNode.EdgeEnd4:
                    retVal = EdgeEndNumberInNode.EdgeEnd3;
                    break;
                default:
                    retVal = EdgeEndNumberInNode.EdgeEndUndefined;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// returns the next edge with MITER_CUT cut joint type (edges are set bevor this method is called)
        /// </summary>
        /// <param name="aEdgeNum">edge number in node</param>
        /// <returns> foungd edge number, if not found EdgeEndUndefined</returns>
        private EdgeEndNumberInNode GetMitreFriendEdge(EdgeEndNumberInNode aEdgeNum)
        {

            // The loop covers every slot, so the last slot can also be returned as a mitre partner.
            for (int i = 0; i < this.EndEdges.Count; i++)
            {
              // The slot asking for a partner is skipped, so the result is the first other mitre
              // slot, and with several candidates the lowest index wins.
              if (i != (int)aEdgeNum)
                if ((this.mNumberedEdges.EndEdges[i].EdgeCuts == EdgeCutTypeEnum.MitreCutWithLeftEdge) ||
                    (this.mNumberedEdges.EndEdges[i].EdgeCuts == EdgeCutTypeEnum.MitreCutWithRightEdge))
                    return (EdgeEndNumberInNode)i;
            }

            return EdgeEndNumberInNode.EdgeEndUndefined;
        }


        /// <summary>
        /// Returns the first slot index holding the given edge, compared by reference, or -1 when
        /// the edge has no number at this node.
        /// </summary>
        public virtual int GetEndEdgeNumber(Kernel.dotnet.Framework.IHydroWireframeEdge aEdge)
        {
            for (int i = 0; i < this.EndEdges.Count; i++)
            {
                if (EndEdges[i] == aEdge)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Clears every slot that holds the edge, so an edge entered twice is removed from all of
        /// them; the slots' cut data is left unchanged.
        /// </summary>
        public void Unlink(HydroWireframeEdge aEdge)        // delete all references to this edge
        {
            if (this.EndEdges != null)
            {
                for (int i = 0; i < this.EndEdges.Count; i++)
                {
                    if (this.EndEdges[i] == aEdge)
                        this.EndEdges[i] = null;
                }
            }
        }


        /// <summary>
        /// Empties the edge slots of the current container without touching their cut types or the
        /// validity flag.
        /// </summary>
        public void ResetNumbering()
        {
            for (int i = 0; i < EndEdges.Count; i++)
            {
                EndEdges[i] = null;
            }
        }


        /// <summary>
        /// Updates the node numbering on a node.
        /// </summary>
        public void UpdateNumbering()
        {
            // A fresh container is built first, so slot data from the previous numbering,
            // including cut types, is not carried over.
            this.mNumberedEdges = new HydroWireframeEndEdges(this);

            VirtualDatabase.NodeNumberer numberer = null;

            // Anticlockwise numbering is used only when a node type exists and requests it;
            // without a node type the standard numberer applies.
            if ((NodeType != null) && (NodeType.NodeNumMode == Kernel.dotnet.Framework.NodeNumberingMode.AntiClockwiseNumbering))
            {
                numberer = new VirtualDatabase.AnticlockwiseNodeNumberer(this);
            }
            else
            {
                numberer = new VirtualDatabase.StdNodeNumberer(this);
            }
            numberer.UpdateNumbering();
            // The validity flag is taken from the same numberer right after it has renumbered.
            this.mIsValidNumbering = numberer.IsNumberingValid();
        }

        /// <summary>
        /// This function checks if the node numbering ist valid without renumbering it.
        /// </summary>
        public void CheckNumbering()
        {
            // Chooses the numberer the same way UpdateNumbering does, but only asks it for
            // validity, so the slots stay as they are.
            VirtualDatabase.NodeNumberer numberer = null;

            if ((NodeType != null) && (NodeType.NodeNumMode == Kernel.dotnet.Framework.NodeNumberingMode.AntiClockwiseNumbering))
            {
                numberer = new VirtualDatabase.AnticlockwiseNodeNumberer(this);
            }
            else
            {
                numberer = new VirtualDatabase.StdNodeNumberer(this);
            }

            this.mIsValidNumbering = numberer.IsNumberingValid();
        }

        /// <summary>
        /// Builds a unit direction per edge and tests each pair once; edge orientation does not
        /// matter because only the dot product's closeness to zero is checked.
        /// </summary>
        public bool hasOrthogonalEdges()
        {
            List<Vect3> edges = new List<Vect3>();
            foreach (var edge in AllEdges)
            {
                Vect3 e = edge.EndVertex.Coords - edge.StartVertex.Coords;
                e.Normalize();
                edges.Add(e);
            }
            for (int i = 0; i < edges.Count; ++i)
            {
                for (int j = i + 1; j < edges.Count; ++j)
                {
                    // Returns on the first pair that NearEqual judges perpendicular at tolerance
                    // 0.0001; for example edges along x and y give a dot product of 0 and return
                    // true.
                    if (Utility.NearEqual(Vect3.Dot(edges[i], edges[j]), 0, 0.0001))
                        return true;
                }
            }
            return false;
        }
         /// <summary>
         /// Compares the enclosing angles between three edge directions, each pointing away from
         /// this vertex, and reports whether any two of the three angles agree within 0.0001.
         /// </summary>
         public bool Is3Symetric()
         {
            Vect3[] edges = new Vect3[3];
            int i = 0;
            foreach (var edge in AllEdges)
            {
                // A fourth edge ends the test with false, so only vertices with at most three
                // edges can pass.
                if (i >= 3)
                    return false;
                // The direction is flipped as needed so it always starts at this vertex, which
                // keeps the angles independent of how each edge is stored.
                if (edge.StartVertex == this)
                {
                    edges[i] = edge.EndVertex.Coords - edge.StartVertex.Coords;
                    edges[i].Normalize();
                }
                else
                {
                    edges[i] = edge.StartVertex.Coords - edge.EndVertex.Coords;
                    edges[i].Normalize();
                }
                i++;
            }
            double angle1 = Vect3.EnclosingAngle(edges[0], edges[1]);
            double angle2 = Vect3.EnclosingAngle(edges[1], edges[2]);
            // For example, angles of 90, 90 and 180 between the three pairs return true at this
            // first comparison.
            if (Math.Abs(angle1 - angle2) < 0.0001)
                return true;
            double angle3 = Vect3.EnclosingAngle(edges[2], edges[0]);
            if (Math.Abs(angle1 - angle3) < 0.0001) return true;
            if (Math.Abs(angle2 - angle3) < 0.0001) return true;
            return false;
         }

        /// <summary>
        /// Collects face normals that are pairwise non-parallel, stopping at three, and reports
        /// true only when three such directions exist, meaning the faces at the vertex do not share
        /// one or two planes' orientation.
        /// </summary>
        public bool IsVertex3D()
        {
            List<Vect3> normals = new List<Vect3>();
            var enumerator = AllFaces.GetEnumerator();
            enumerator.Reset();
            while (enumerator.MoveNext() && normals.Count < 3)
            {
                var n = ((HydroWireframeFace)enumerator.Current).Normal;
                bool found = false;
                foreach (Vect3 r in normals)
                {
                    // A cross product shorter than 0.0001 counts as parallel, so opposite normals
                    // also count as the same direction.
                    if (Vect3.Cross(r, n).Length < 0.0001)
                    {
                        found = true;
                        break;
                    }
                }
                if (found == false)
                    normals.Add(n);
            }
            return normals.Count > 2;
        }

        /// <summary>
        /// Compares every later face normal with the first one and returns true on the first whose
        /// cross product exceeds 0.0001; fewer than two faces give false.
        /// </summary>
        public bool HasNotCoplanarFaces()
        {
            var enumerator = AllFaces.GetEnumerator();
            enumerator.Reset();
            bool diff = false;
            if (enumerator.MoveNext())
            {
                var n = ((HydroWireframeFace)enumerator.Current).Normal;
                while (enumerator.MoveNext())
                {
                    var n1 = ((HydroWireframeFace)enumerator.Current).Normal;
                    if (Vect3.Cross(n, n1).Length > 0.0001)
                    {
                        diff = true;
                        break;
                    }
                }
            }
            return diff;
        }

        /// <summary>
        /// Tests each pair of edges once: the inner enumerator is advanced past the outer edge, so
        /// only edges after it are compared with it.
        /// </summary>
        public bool HasColinearEdges()
        {
            var enumerator = AllEdges.GetEnumerator();
            enumerator.Reset();
            var innerEnumerator = AllEdges.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var e = (HydroWireframeEdge)enumerator.Current;
                innerEnumerator.Reset();
                while (innerEnumerator.MoveNext())
                {
                    if (innerEnumerator.Current == enumerator.Current)
                        break;
                }
                // The inner loop continues from where the search above stopped, which is just
                // after the outer edge.
                while (innerEnumerator.MoveNext())
                {
                    var e1 = (HydroWireframeEdge)innerEnumerator.Current;
                    if (e1.IsCollinear(e, ref Welnevan.Math.ApproximateComparer.LargeTolerance ))
                        return true;
                }
                
            }
            return false;

        }

        /// <summary>
        /// True when some neighbour lies more than 1.0 above this vertex; for example z = 10 here
        /// and z = 11.5 at the neighbour gives 1.5 and returns true.
        /// </summary>
        public bool HasUpwardEdge()
        {
            foreach (HydroWireframeEdge edge in AllEdges)
            {
                HydroWireframeVertex neighbour = (HydroWireframeVertex)edge.OppositeVertex(this);
                if ((neighbour.Coords.z - Coords.z) > 1.0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Mirror of HasUpwardEdge: true when some neighbour lies more than 1.0 below this vertex.
        /// </summary>
        public bool HasDownwardEdge()
        {
            foreach (HydroWireframeEdge edge in AllEdges)
            {
                HydroWireframeVertex neighbour = (HydroWireframeVertex)edge.OppositeVertex(this);
                if ((neighbour.Coords.z - Coords.z) < -1.0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True as soon as one edge reports itself vertical.
        /// </summary>
        public bool HasVerticalEdge()
        {
            foreach (HydroWireframeEdge edge in AllEdges)
            {
                if (edge.IsVertical)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Spreads this vertex's class along horizontal edges through the whole horizontally
        /// connected group, but only into neighbours whose class is still Unknown.
        /// </summary>
        public void AssignSameNodeclassToHorizontalNeighbor ()
        {
            foreach (HydroWireframeEdge edge in AllEdges)
            {
                if (edge.IsHorizontal)
                {
                    HydroWireframeVertex neighbour = (HydroWireframeVertex)edge.OppositeVertex(this);
                    // A vertex of Unknown class spreads nothing, and neighbours that already have
                    // a class are left alone and not traversed.
                    if (neighbour.NodeClass == Kernel.dotnet.Framework.NodeClassEnum.Unknown &&
                        this.NodeClass != Kernel.dotnet.Framework.NodeClassEnum.Unknown)
                    {
                        neighbour.NodeClass = this.NodeClass;
                        // The recursion ends because each neighbour gets a class before recursing,
                        // so it is never Unknown again when reached a second time.
                        neighbour.AssignSameNodeclassToHorizontalNeighbor();
                    }
                }
            }
        }

        /// <summary>
        /// Counts by enumeration and casts each edge to HydroWireframeEdge, so an edge of another
        /// type throws.
        /// </summary>
        public int EdgesCount
        {
            get
            {
                int count = 0;
                foreach (HydroWireframeEdge edge in AllEdges)
                {
                    count++;
                }
                return count;
            }
        }

        /// <summary>
        /// Counts only edges reporting IsHorizontal; the foreach cast also applies here.
        /// </summary>
        public int HorizontalEdgesCount
        {
            get
            {
                int count = 0;
                foreach (HydroWireframeEdge edge in AllEdges)
                {
                    if (edge.IsHorizontal)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        public int VerticalEdgesCount
        {
            get
            {
                int count = 0;
                foreach (HydroWireframeEdge edge in AllEdges)
                {
                    if (edge.IsVertical)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// Counts adjacent faces reporting IsHorizontal; each face must be a HydroWireframeFace.
        /// </summary>
        public int HorizontalFacesCount
        {
            get
            {
                int count = 0;
                foreach (HydroWireframeFace face in AllFaces)
                {
                    if (face.IsHorizontal)
                        count++;
                }
                return count;
            }
        }
        #region Included Functions from Kernel External

        /// <summary>
        /// Invalidate only the resource and the object but not the geometry
        /// </summary>
        public void InvalidateModelObject()
        {
            // Forces UpdateModelObject to regenerate the EndNodeType on its next call.
            isModelObjectValid = false;
        }

        /// <summary>
        /// Invalidate only the geometry but not the resource and the object
        /// </summary>
        public void InvalidateGeometry()
        {
            // Forces UpdateModelObject to recompute cutting planes and invalidate graphics on its
            // next call.
            isGeometryValid = false;
        }

        /// <summary>
        /// Read all drawing data from resource
        /// </summary>
        public void RefreshNodeDrawingData()
        {
            // Reads each slot's cut type and the offset from the current EndNodeType, or resets
            // them when there is no node type or execution failed, so it must run after
            // EndNodeType has been set.
            Kernel.dotnet.Framework.NodeTypeReferencePtr nodeType = NodeType;
            
            if (nodeType != null && ModelStatus != ModelExecutionStatusEnum.ErrorDuringExecution)
            {
                for (int i = 0; i < EndEdges.Count; i++)
                {
                    HydroWireframeEdge edge = EndEdges[i];
                    if (edge != null)
                    {
                        // The variable name is built from the slot index: slot 0 reads K1_ENDE,
                        // slot 2 reads K3_ENDE.
                        string edgeVar = "K" + (char)('1' + i) + "_ENDE";
                        // The value is cast directly to EdgeCutTypeEnum; empty slots are skipped
                        // and keep their earlier cut type.
                        EndEdges.EndEdges[i].EdgeCuts = (EdgeCutTypeEnum)EndNodeType.GetVariable(edgeVar);
                    }
                }

                // The offset is read once for the whole node and later used by every Offset cut.
                Offset = EndNodeType.GetOffsetVariable();
            }
            else
            {
                // On reset every slot is cleared, occupied or not, so all edges later get default
                // cutting planes and a zero offset.
                for (int i = 0; i < EndEdges.Count; i++)
                {
                    EndEdges.EndEdges[i].EdgeCuts = EdgeCutTypeEnum.Undefined;
                }
                Offset = 0.0;
            }
        }

        /// <summary>
        /// Runs the update cycle in three stages: renumbering when geometry changed in automatic
        /// mode, rebuilding the model object when it is invalid, and recomputing cutting planes and
        /// graphics when geometry is invalid. Each stage may invalidate the next, so their order
        /// matters.
        /// </summary>
        public bool UpdateModelObject(VirtualDatabase.Framework fwk, Kernel.dotnet.H_ErrorPtr error)
        {
            bool isValidObject = !IsModelObjectValid;

            bool needRedraw = false;

            // Renumbering happens only when geometry is invalid and the container is in automatic
            // mode; manual numbering is never changed here.
            if (!isGeometryValid && EndEdges.AutomaticMode)
            {
                // The backup is taken before ResetNumbering clears the slots, so the earlier
                // numbering can be restored.
                HydroWireframeEndEdges backupEdges = EndEdges.Clone(null);
                ResetNumbering();
                UpdateNumbering();
                // Only a real change of slot assignment forces the model object to be rebuilt.
                if (!EndEdges.EdgeNumberEquals(backupEdges))
                {
                    InvalidateModelObject();
                }
                else
                {
                    // When the numbering did not change, the backup replaces the new container, so
                    // the previous slot data stays in use.
                    EndEdges = backupEdges;
                }
            }

            // The flag is set before rebuilding, so a failed generation still counts as valid
            // until it is invalidated again.
            if (!isModelObjectValid)
            {
                isModelObjectValid = true;

                // One entry per slot, in slot order, so the generator sees slot i as edge number
                // i.
                Kernel.dotnet.Framework.EdgeEndInNodeData[] edgeEnds = new Kernel.dotnet.Framework.EdgeEndInNodeData[EndEdges.Count];
                
                for (int i = 0; i < EndEdges.Count; i++)
                {
                    edgeEnds[i] = new Kernel.dotnet.Framework.EdgeEndInNodeData();
                    HydroWireframeEdge edge = EndEdges[i];
                    if (edge != null)
                    {
                        edgeEnds[i].EndType = edge.EndEdgeType;
                        // The oriented vertices decide which end touches this node; if neither
                        // matches, the end is left undefined.
                        if (edge.OrientedStartVertex == this)
                        {
                            edgeEnds[i].EdgeEnd = Kernel.dotnet.Framework.EdgeEndEnum.StartEnd;
                        }
                        else if (edge.OrientedEndVertex == this)
                        {
                            edgeEnds[i].EdgeEnd = Kernel.dotnet.Framework.EdgeEndEnum.EndEnd;
                        }
                        else
                        {
                            edgeEnds[i].EdgeEnd = Kernel.dotnet.Framework.EdgeEndEnum.UndefEnd;
                        }
                    }
                    else
                    {
                        // Empty slots still get an entry, with a fresh end type and an undefined
                        // end, so the array length always equals the slot count.
                        edgeEnds[i].EndType = new Kernel.dotnet.Framework.EndEdgeType();
                        edgeEnds[i].EdgeEnd = Kernel.dotnet.Framework.EdgeEndEnum.UndefEnd;
                    }
                }
                Kernel.dotnet.Framework.EndNodeType oldEndNodeType = EndNodeType;
                /** generate model object out of data **/
                if (NodeType != null)
                {
                    // Generation needs the framework, the per-slot edge ends and the edit id; a
                    // null result marks the object as invalid.
                    EndNodeType = NodeType.GenerateModelObject(fwk.CFramework, edgeEnds, EditId, error);
                    isValidObject = (EndNodeType != null);
                }

                // After a failed generation a fresh EndNodeType is used, so later reads of
                // EndNodeType find an object rather than null.
                if (!isValidObject)
                {
                    EndNodeType = new Kernel.dotnet.Framework.EndNodeType();
                }
                // Without a node type a non-empty model object always forces a redraw; otherwise a
                // redraw is needed only when the generated object differs from the previous one.
                if (NodeType == null && !EndNodeType.is_nullptr())
                {
                    needRedraw = true;
                }
                else
                {
                    needRedraw = !EndNodeType.PointersAreEquals(oldEndNodeType);
                }

                // The previous object is released only when it is a different instance, so an
                // object that was returned again is not released while still in use.
                if (oldEndNodeType != null && !ReferenceEquals(oldEndNodeType, EndNodeType))
                {
                    oldEndNodeType.Release();
                }
                /** read drawing data from resource **/
                if ((needRedraw) || (!isGeometryValid))
                {
                    // Cut types are read before geometry is invalidated, so the stage below
                    // computes the planes from the new values.
                    RefreshNodeDrawingData();
                    InvalidateGeometry();
                }
            }

            // The flag is set first, then the cutting planes are rebuilt from the current
            // numbering and cut types.
            if (!isGeometryValid)
            {
                isGeometryValid = true;
                CalculateAllEdgesCuttingPlanes();
                // Each edge's drawing is invalidated as well, because its cutting plane at this
                // vertex may have changed.
                foreach (HydroWireframeEdge edge in AllEdges)
                {
                    edge.InvalidateGraphElement();
                }
                InvalidateGraphElement();
                needRedraw = true;
            }

            return isValidObject;
        }

        public static Welnevan.Math.Geometry.AABB3 GetBoundingBox(List<Welnevan.Wireframe.WireframeVertex> vertices)
        {
            Welnevan.Math.Geometry.AABB3 box = default(Welnevan.Math.Geometry.AABB3);
            foreach (var v in vertices)
            {

            }
            return box;
        }
        #endregion
    

        #region AlignementFunctions

        /// <summary>
        /// Finds where the line through this vertex and the point direction meets the segment from
        /// firstNode to lastNode, working in a local frame built from the vertex normal. On success
        /// it writes the offset from the vertex to that meeting point, mapped back by objToWorld,
        /// into newPosition; it returns false for parallel lines or a meeting point outside the
        /// segment's box.
        /// </summary>
        public bool getAlignementPosition(HydroWireframeVertex firstNode, HydroWireframeVertex lastNode, Vect3 direction, ref Vect3 newPosition)
        {
            // choose coordinate system from normal of node
            Matrix4x4 objToWorld = Utility.GetMatrixCoordinateSystemFromNormal(Normal, this.Coords);
            // The inverse matrix maps all four input points into the local frame, where only x and
            // y are used.
            Matrix4x4 worldToObj = objToWorld.Inverse;


            // transform to object coordinate system
            Vect3 node = worldToObj.HomogeneTransform(this.Coords);
            Vect3 first = worldToObj.HomogeneTransform(firstNode.Coords);
            Vect3 last = worldToObj.HomogeneTransform(lastNode.Coords);
            // Direction is mapped like a point and used as the second point of the vertex line,
            // not as a free vector.
            Vect3 direct = worldToObj.HomogeneTransform(direction);


            // The axis-aligned box of the segment later limits the meeting point to the segment's
            // extent.
            double minX = Math.Min(first.x, last.x);
            double minY = Math.Min(first.y, last.y);
            double maxX = Math.Max(first.x, last.x);
            double maxY = Math.Max(first.y, last.y);
            double x = 0;
            double y = 0;
            double x1 = first.x;
            double y1 = first.y;
            double x2 = last.x;
            double y2 = last.y;
            double a1 = node.x;
            double b1 = node.y;
            double vx = direct.x;
            double vy = direct.y;
            double a = 0;
            double b = 0;
            double d = 0;
            double e = 0;
            // Slope form of the segment line y = a·x + d. For example first (0,0) and last (4,2)
            // give a = 0.5 and d = 0; with node (1,3) and direct (3,1), b = -1 and e = 4, so x =
            // (0-4)/(-1-0.5) ≈ 2.667 and y ≈ 1.333.
            if (Math.Abs(x2 - x1) > 1e-06)
            {
                a = (y2 - y1) / (x2 - x1);
                d = y1 - a * x1;

                // The vertex line gets slope form too unless it is vertical, where a 1e-06
                // difference in x counts as vertical.
                if (Math.Abs(vx - a1) > 1e-06)
                {
                    b = (vy - b1) / (vx - a1);
                    e = b1 - b * a1;
                    // Lines whose slopes differ by less than 1e-06 are treated as parallel, with
                    // no meeting point.
                    if (Math.Abs(b - a) < 1e-06)
                        return false;
                    x = (d - e) / (b - a);
                    y = b * x + e;
                }
                else
                {
                    // A vertical vertex line meets the segment line at the vertex's own x.
                    x = a1;
                    y = a * x + d;
                }
            }
            else
            {
                // A vertical segment fixes x, and the vertex line must not be vertical as well.
                x = x1;
                if (Math.Abs(vx - a1) > 1e-06)
                {
                    b = (vy - b1) / (vx - a1);
                    e = b1 - b * a1;
                    y = b * x + e;
                }
                else
                {
                    // Both lines vertical means they are parallel, so no position is produced.
                    return false;
                }
            }
            // A meeting point outside the segment's box in x or y is rejected, so only points on
            // the segment's extent are accepted.
            if (((x - minX) < 0) || ((x - maxX) > 0))
                return false;
            if (((y - minY) < 0) || ((y - maxY) > 0))
                return false;

            // The local offset uses z = 0, so the result moves the vertex into the segment's local
            // plane as well as along it.
            newPosition = (new Vect3(x, y, 0.0)) - node;
            newPosition = objToWorld.HomogeneTransform(newPosition);

            return true;
        }

        /// <summary>
        /// Writes the coordinates directly, without the detached check and edge invalidation that
        /// the HCoords setter performs.
        /// </summary>
        public void setCoords (Vect3 newPosition)
        {
            this.mCoords.x = newPosition.x;
            this.mCoords.y = newPosition.y;
            this.mCoords.z = newPosition.z;
        }
        #endregion
    }
}
