/*
 * Builds a bay-shaped block from a side calculator. RefreshParameters reads the current Depth side
 * length and rebuilds every side from it, and CreateWireframe turns the generated plan vertices
 * into a ground ring, an eave ring whose mActVertices[0] corner rises to the ridge, walls and a
 * fan of roof triangles. A single right-hand connection face drives the block:
 * UpdateParametersImpl takes its values unchecked, and UpdateCheckedParametersImpl clamps them and
 * reports whether it had to.
 */
using System;
using System.Collections.Generic;
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks
{
  /// <summary>
  /// Asymmetric DOM (3/4) parametric block
  /// </summary>
  public class PB019 : AsymmetricParametricBlock
  {
    /// <summary>
    /// The Depth side is added before RefreshParameters because that method starts by reading the
    /// Depth side length; without it there is no length to rebuild from. mNoOfSegments = 3 selects
    /// the 22.5° layout there and three roof triangles in CreateWireframe.
    /// </summary>
    public PB019(Welnevan.AppFwExt.ProjectFramework.IViewContext pViewContext = null) : base(pViewContext)
    {
      // these values are only temporary
      const double width = 3000.0;
      mNoOfSegments = 3;

      // build contour
      calculator.AddSide(ObjectParameter.Depth, width, 0.0, false);
      this.RefreshParameters();


      // The face points along +x, starts at the same width of 3000 and takes the block's current
      // heights.
      var face01 = new Face01(0, new Welnevan.Math.LinearAlgebra.Vect2(1, 0), ConnectionSide.Right, this);
      face01.EveHeight = mEveHeight;
      face01.RidgeHeight = mRidgeHeight;
      face01.Width = width;

      // add right connection face
      AddConnectionFace(face01, new OffsetCalculator(RightTrapezoidFaceOrigo));
    }


    protected override void AfterFullDeserializationImpl(Serialization.DeserializationContext deserializationContext)
    {
      base.AfterFullDeserializationImpl(deserializationContext);
      // Clearing first leaves a single entry, keyed by the face object present after
      // deserialization.
      mOffsetCalculators.Clear();
      mOffsetCalculators.Add(mConnectionFaces[0], new OffsetCalculator(RightTrapezoidFaceOrigo));
    }

    /// <summary>
    /// Reads the Depth side length on every call, so it follows contour rebuilds; with Depth 3000
    /// the local point is (0, -1500, 0) before Transform.
    /// </summary>
    public Math.LinearAlgebra.Vect3 RightTrapezoidFaceOrigo()
    {
      return Transform(new Math.LinearAlgebra.Vect3(0.0, -calculator.GetSideLength(ObjectParameter.Depth) / 2.0, 0.0));
    }

    public override ParametricObject ShallowCopy()
    {
      PB019 copy = new PB019(ViewContext);
      copy.ShallowSet(this);
      return copy;
    }

    /// <summary>
    /// Applies the face's values without range checks, and faces that are not Face01 change
    /// nothing. The contour is rebuilt before the faces receive the new Depth, and then every face
    /// is synchronised to the selected one.
    /// </summary>
    protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
    {
      Face01 selectedConnectionFace = pConnectionFace as Face01;
      if (selectedConnectionFace != null)
      {
        this.EveHeight = selectedConnectionFace.EveHeight;
        this.RidgeHeight = selectedConnectionFace.RidgeHeight;
        TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;

        calculator.RebuildContour(ObjectParameter.Depth, selectedConnectionFace.Width, false);
        KeyValuePair<ObjectParameter, object> pair = new KeyValuePair<ObjectParameter, object>(ObjectParameter.Depth, selectedConnectionFace.Width); 
        this.UpdateConnectionFaces(pair);

        foreach (ConnectionFace face in ConnectionFaces)
        {
          face.SynchronizeParameters(selectedConnectionFace);
        }
      }
    }

    /// <summary>
    /// Clamps width, eave and ridge to GetMinValue/GetMaxValue and returns this if any value was
    /// clamped, otherwise null. For example, with a Depth maximum of 12000 and a requested width of
    /// 15000, the contour is rebuilt at 12000 and this is returned.
    /// </summary>
    protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
    {
      BuildingBlock result = null;

      Face01 selectedConnectionFace = pConnectionFace as Face01;

      if (selectedConnectionFace != null)
      {
        if (selectedConnectionFace.Width > (double)GetMaxValue(ObjectParameter.Depth))
        {
          calculator.RebuildContour(ObjectParameter.Depth, (double)GetMaxValue(ObjectParameter.Depth), false);
          result = this;
        }
        else if (selectedConnectionFace.Width < (double)GetMinValue(ObjectParameter.Depth))
        {
          calculator.RebuildContour(ObjectParameter.Depth, (double)GetMinValue(ObjectParameter.Depth), false);
          result = this;
        }
        else
        {
          calculator.RebuildContour(ObjectParameter.Depth, selectedConnectionFace.Width, false);
        }

        //Eves
        RaiseRidgeTowards(selectedConnectionFace.RidgeHeight);
        // The ridge is moved before the eave limits are read, so an eave limit that depends on the
        // ridge sees the moved value.
        if (selectedConnectionFace.EveHeight > (double)GetMaxValue(ObjectParameter.EveHeight))
        {
          this.EveHeight = (double)GetMaxValue(ObjectParameter.EveHeight);
          result = this;
        }
        else if (selectedConnectionFace.EveHeight < (double)GetMinValue(ObjectParameter.EveHeight))
        {
          this.EveHeight = (double)GetMinValue(ObjectParameter.EveHeight);
          result = this;
        }
        else
          this.EveHeight = selectedConnectionFace.EveHeight;

        //Ridge
        if (selectedConnectionFace.RidgeHeight > (double)GetMaxValue(ObjectParameter.RidgeHeight))
        {
          this.RidgeHeight = (double)GetMaxValue(ObjectParameter.RidgeHeight);
          result = this;
        }
        else if (selectedConnectionFace.RidgeHeight < (double)GetMinValue(ObjectParameter.RidgeHeight))
        {
          this.RidgeHeight = (double)GetMinValue(ObjectParameter.RidgeHeight);
          result = this;
        }
        else
          this.RidgeHeight = selectedConnectionFace.RidgeHeight;

        // This runs after the ridge is clamped, so it uses the new RidgeHeight.
        TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;

        // Unclamped values are simply copied from the selected face; clamped values are pushed to
        // each face explicitly, so no face keeps the out-of-range request.
        if (result == null)
        {
          foreach (ConnectionFace face in ConnectionFaces)
          {
            face.SynchronizeParameters(selectedConnectionFace);
          }
        }
        else
        {
          foreach (ConnectionFace face in ConnectionFaces)
          {
            face.UpdateParameters(ObjectParameter.Depth, calculator.GetSideLength(ObjectParameter.Depth));
            face.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
            face.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
          }
        }
      }

      return result;
    }

    /// <summary>
    /// mainWalls holds a ground ring at indices 0..n-1 and an upper ring at n..2n-1, where n is
    /// mActVertices.Count; gableWall keeps only the ground ring.
    /// </summary>
    public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
    {
      var mainWalls = new List<WireframeVertex>();
      var gableWall = new List<WireframeVertex>();

      wireframe.BeginOperation(group);
      EnsureVerticesGenerated();

      double height;
      WireframeVertex tmpVertex;

      // Each ring is rotated by one: slot i takes mActVertices[i + 1] and the last slot takes
      // mActVertices[0]. That vertex therefore sits at n-1, and at 2n-1 on the upper ring, where
      // it gets the ridge height while every other upper vertex gets the eave height.
      for (int x = 0; x < 2; ++x)
      {
        for (int i = 0; i < mActVertices.Count; ++i)
        {
          Math.LinearAlgebra.Vect2 point;
          if (i == mActVertices.Count - 1)
          {
            point = mActVertices[0];
            height = (x == 0 ? 0 : RidgeHeight);
          }
          else
          {
            point = mActVertices[i + 1];
            height = (x == 0 ? 0 : EveHeight);
          }
          tmpVertex = wireframe.AddVertex(new Math.LinearAlgebra.Vect3(point.x, point.y, height), null);
          mainWalls.Add(tmpVertex);
          if(x==0) gableWall.Add(tmpVertex);
        }
      }

      var connection = GetConnection(mConnectionFaces[0]);

      for (int i = 0; i < mActVertices.Count - 1; ++i)
      {
        if (i != mActVertices.Count - 2)
          AddEdge(mainWalls[i], mainWalls[i + 1], wireframe);
        else
          AddEdge(mainWalls[mActVertices.Count - 2], mainWalls[mActVertices.Count - 1], ConnectionFaceEdgeType.GroundEdge, connection,
                  wireframe);
      }

      AddEdge(mainWalls[mActVertices.Count - 1], mainWalls[0], wireframe);

      // The last upper edge, from 2n-2 to the ridge vertex 2n-1, is the connection's roof edge;
      // the edge from n to 2n-1 comes from the hip loop below.
      for (int i = mActVertices.Count; i < 2 * mActVertices.Count - 1; ++i)
      {
        if (i != 2 * mActVertices.Count - 2)
          AddEdge(mainWalls[i], mainWalls[i + 1], wireframe);
        else
          AddEdge(mainWalls[2 * mActVertices.Count - 2], mainWalls[2 * mActVertices.Count - 1], ConnectionFaceEdgeType.RoofEdge,
                  connection, wireframe);
      }
    
      // Hip lines run from the upper corners n..2n-3 to the ridge vertex.
      for (int i = 0; i < mActVertices.Count - 2; ++i)
      {
        AddEdge(mainWalls[mActVertices.Count + i], mainWalls[2 * mActVertices.Count - 1], wireframe);
      }

      for (int i = 0; i < mActVertices.Count - 2; ++i)
      {
        AddEdge(mainWalls[i], mainWalls[mActVertices.Count + i], wireframe);
      }

      // These are the connection side's verticals: n-2 is the wall edge and n-1, under the ridge
      // vertex, is the back edge.
      AddEdge(mainWalls[mActVertices.Count - 2], mainWalls[2 * mActVertices.Count - 2], ConnectionFaceEdgeType.WallEdge, connection,
              wireframe);
      AddEdge(mainWalls[mActVertices.Count - 1], mainWalls[2 * mActVertices.Count - 1], ConnectionFaceEdgeType.BackEdge, connection,
              wireframe);

      // One wall quad per side except the connection side, which follows, and the Width side
      // along y = 0, which stands against the house and gets no wall.
      for (int i = 0; i < mActVertices.Count - 2; ++i)
        CreateFace(wireframe, mainWalls, new[]
        {
          i, 
          i + 1,
          i + 1 + mActVertices.Count,
          i + mActVertices.Count
        });

      // The connection-side wall is closed only while no block is attached to the face.
      if (mConnectionFaces[0].ConnectedBuildingBlock == null)
        CreateFace(wireframe, mainWalls, new[]
                                         {
                                           mActVertices.Count - 2, 
                                           mActVertices.Count - 1, 
                                           2 * mActVertices.Count - 1,
                                           2 * mActVertices.Count - 2
                                         });

      // For n = 5 and three segments the roof triangles are (5,6,9), (6,7,9) and (7,8,9).
      for (int i=0; i < mNoOfSegments; ++i)
        CreateFace(wireframe, mainWalls, new[]
                                         {
                                           mActVertices.Count + i, 
                                           mActVertices.Count + i + 1, 
                                           2 * mActVertices.Count - 1
                                         });

      // Reversing the ground ring turns it into the floor face with the opposite winding.
      gableWall.Reverse();

      wireframe.AddFace(gableWall, null);

      wireframe.EndOperation(EndOperationTasks.Shade);
    }

    public override ParametricObjectType GetObjectType()
    {
      return ParametricObjectType.PB019;
    }

    /// <summary>
    /// Width gets the same length as Depth. With three segments the short sides are width·tan
    /// 22.5°: for a width of 3000, D1 and D3 are about 1242.6 and D2 is about 2485.3. Any other
    /// count uses tan 15°, giving about 803.8 for D1 and D4 and 1607.7 for D2 and D3. Begin points
    /// are computed only after all sides exist.
    /// </summary>
    public override void RefreshParameters()
    {
      double width = calculator.GetSideLength(ObjectParameter.Depth);
      calculator.DropSides();

      if (mNoOfSegments == 3)
      {
        double offset = width * System.Math.Tan(System.Math.PI / 8);
        calculator.AddSide(ObjectParameter.Width, width, System.Math.PI, false);
        calculator.AddSide(ObjectParameter.D3, offset, System.Math.PI / 2, false);
        calculator.AddSide(ObjectParameter.D2, offset * 2, 0.7853981633974483, false); //+ 45 deg
        calculator.AddSide(ObjectParameter.D1, offset, 0.7853981633974483, false); //+ 45 deg
        calculator.AddSide(ObjectParameter.Depth, width, System.Math.PI / 2, false);
      }
      else
      {
        double offset = width * System.Math.Tan(System.Math.PI / 12);
        calculator.AddSide(ObjectParameter.Width, width, System.Math.PI, false);
        calculator.AddSide(ObjectParameter.D1, offset, System.Math.PI / 2, false);
        calculator.AddSide(ObjectParameter.D2, offset * 2, 0.5235987755982988, false); //+ 30 deg
        calculator.AddSide(ObjectParameter.D3, offset * 2, 0.5235987755982988, false); //+ 30 deg
        calculator.AddSide(ObjectParameter.D4, offset, 0.5235987755982988, false); //+ 30 deg
        calculator.AddSide(ObjectParameter.Depth, width, System.Math.PI / 2, false);
      }

      calculator.CalculateBeginPoints();
    }

    /// <summary>
    /// Only Depth is forwarded, and the faces get the calculator's Depth length times
    /// UnitMultiplier rather than the pair's own value.
    /// </summary>
    protected override void UpdateConnectionFacePair(KeyValuePair<ObjectParameter, object> pPair)
    {
      if (pPair.Key == ObjectParameter.Depth)
      {
        UpdateConnectionFaces(new KeyValuePair<ObjectParameter, object>(ObjectParameter.Depth,
                            calculator.GetSideLength(ObjectParameter.Depth) * UnitMultiplier));
      }
    }
  }
}
