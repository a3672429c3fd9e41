/*
 * Defines the base of a replaceable interface through which the geometry code reaches framework
 * editing, element-type buffers, variable push and pop, construction runs, cross sections and
 * trims. Every member here is virtual and either does nothing or returns a neutral value: null,
 * false, 0, an empty string or list, IntPtr.Zero or Vect3.Zero, or true for the buffer-empty and
 * trims checks. The constructor is protected, so working behaviour has to come from a derived
 * class. Building any instance also installs this assembly's block factory as the global
 * parametric blocks factory. Callers reach the chosen instance through the static amadeusInterface
 * field.
 */
using System;
using System.Collections.Generic;

using Kernel.dotnet.Framework;
using Framework3D.Export;
using Framework3D.Geometry;
using Framework3D.VirtualDatabase;
using Kernel.dotnet;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Welnevan.ParametricBlocks;
using Framework3D.Geometry.Blocks;
using Kernel.dotnet.SceneGraph;
using TelterelWireframeFace = Framework3D.Geometry.HydroWireframeFace;
using TelterelWireframeModel = Framework3D.Geometry.HydroWireframeModel;


namespace Framework3D.AmadeusInterface
{
    /// <summary>
    /// Carries the scene-graph nodes from a construction run: the root and the nodes for edge, node
    /// and infill identifiers. ExecuteConstructionF40 takes it by ref, so an override may hand back
    /// a new instance; the base leaves it unchanged.
    /// </summary>
    public class ExecutedSceneElements
    {
        public GraphElement Root;
        public GraphElement EdgeIDs;
        public GraphElement NodeIDs;
        public GraphElement InfillIDs;
    }

    public class InterfClass
    {
        /// <summary>
        /// Shared entry point for the active implementation; nothing in this class assigns it, so
        /// it holds null until something sets it.
        /// </summary>
        public static InterfClass amadeusInterface;

        

        /// <summary>
        /// Protected, so only derived classes can be created. Each construction replaces Welnevan's
        /// ParametricBlocksFactory.Instance with the Framework3D factory, so blocks built by name
        /// afterwards go through that factory's reflection.
        /// </summary>
        protected InterfClass()
        {
            Welnevan.ParametricBlocks.ParametricBlocksFactory.Instance = new Framework3D.Geometry.Blocks.ParametricBlocksFactory();
        }

        /// <summary>
        /// The base leaves aRotation exactly as the caller passed it.
        /// </summary>
        public virtual void GetEdgeDrawing(EndEdgeType pEETAdress, ComplexShape CShape, ref double aRotation)
        {
        }

        public virtual void GetInfillClassEnumList(InfillTypeReferenceList infillTypeList, string name, List<InfillClassEnum> list)
        {
            // Clearing the caller's list makes the base report an empty result instead of leaving
            // earlier entries in place; the list must not be null.
            list.Clear();
        }

        public virtual TelterelWireframeModel GetWireframeModel(InfillTypeReferencePtr infillType)
        {
            return null;
        }

        /// <summary>
        /// The push and pop variable members are paired hooks; in this base all of them are no-ops,
        /// so unbalanced calls have no effect here.
        /// </summary>
        public virtual void PushRootVariables1(FrameworkPtr frameworkPtr)
        {
        }

        public virtual void PushVariables1(FrameworkPtr frameworkPtr, InfillTypeReferencePtr infillTypeReferencePtr)
        {
        }

        public virtual void PushVariables1(FrameworkPtr frameworkPtr, EndInfillType endInfillType)
        {
        }

        public virtual void PopVariables1(FrameworkPtr frameworkPtr)
        {
        }

        public virtual void PopVariable1UntilRoot(FrameworkPtr frameworkPtr)
        {
        }

        public virtual Framework GetFramework(FrameworkPtr a3DFramework)
        {
            return null;
        }

        public virtual bool Edit(FrameworkPtr framework, EdgeTypeReferencePtr edgeType)
        {
            return false;
        }

        public virtual bool Edit(FrameworkPtr framework, NodeTypeReferencePtr nodeType)
        {
            return false;
        }

        public virtual bool Edit(FrameworkPtr framework, InfillTypeReferencePtr infillType, ref bool WasReset)
        {
            return false;
        }

        public virtual void CopyElementType(FrameworkPtr framework, ElementTypeEnum nType, string sName)
        {
        }

        public virtual string AppendBufferElementType(FrameworkPtr framework, ElementTypeEnum nType, string sName, int index)
        {
            return null;
        }

        public virtual bool IsElementTypeBufferEmpty(FrameworkPtr framework, ElementTypeEnum nType)
        {
            // Returning true lets callers treat the base as having nothing buffered.
            return true;
        }

        public virtual bool EditPermanentDataType(ElementTypeEnum nType, string sName)
        {
            return false;
        }

        public virtual void AppendEdgeType(FrameworkPtr framework, ExportEdgeType exportEdgeType)
        {
        }

        public virtual void AppendInfillType(FrameworkPtr framework, ExportInfillType exportInfillType)
        {
        }

        public virtual string GetClassName(int NumClass, ElementTypeEnum type)
        {
            return "";
        }

        public virtual bool EditInfillFramework(Framework framework, TelterelWireframeFace face)
        {
            return false;
        }

        public virtual bool HasInfillFramework(Framework framework, string name)
        {
            return false;
        }

        /// <summary>
        /// The base reports 0 and leaves SceneElements, Errors and the progress data untouched.
        /// </summary>
        public virtual int ExecuteConstructionF40(Framework framework, bool dDetailedDrawing, ref ExecutedSceneElements SceneElements, List<Kernel.dotnet.Error> Errors, ProgressBarThreadHandleData PBThreadHandleData, IntPtr ParentHWND)
        {
            return 0;
        }

        public virtual List<Kernel.dotnet.Error> GetErrorList(H_ErrorPtr Errors)
        {
            // A new empty list on each call, so a caller can add to it without affecting later
            // calls.
            return new List<Kernel.dotnet.Error>();
        }

        /// <summary>
        /// The returned handle is what the other cross-section members take; the base hands out
        /// IntPtr.Zero, and its handle-taking members ignore the handle and return false, null or
        /// Vect3.Zero.
        /// </summary>
        public virtual IntPtr initCrossSection(Framework framework)
        {
            return IntPtr.Zero;
        }        
        
        public virtual void deleteCrossSectionPtr(IntPtr crossSectionSelectionPtr)
        {
        }

        public virtual bool displayCrossSection(IntPtr crossSectionSelectionPtr)
        {
            return false;
        }

        public virtual bool selectEdgeForCrossSection(IntPtr crossSectionSelectionPtr, ObjectId edgeObjectId, CrossSectionDirectionEnum direction)
        {
            return false;
        }

        public virtual bool selectEdgeForCrossSection(IntPtr crossSectionSelectionPtr, IntPtr hgEdgePtr, CrossSectionDirectionEnum direction)
        {
            return false;
        }

        public virtual bool selectEdgesForCrossSection(IntPtr crossSectionSelectionPtr, Kernel.dotnet.SceneGraph.Picking.Plane3D plane, CrossSectionDirectionEnum direction)
        {
            return false;
        }

        public virtual bool selectEdgesForCrossSection(IntPtr crossSectionSelectionPtr, Kernel.dotnet.SceneGraph.Picking.Section section, CrossSectionDirectionEnum direction)
        {
            return false;
        }
        
        public virtual Dictionary<IntPtr,LineSegment3> getHGEdgesFromInfill(IntPtr crossSectionSelectionPtr,ObjectId infillObjectId)
        {
            return null;
        }

        public virtual bool  addCuttingPlaneToSelectedEdges(IntPtr crossSectionSelectionPtr,Vect3 startPoint,Vect3 endPoint,Vect3 planeDirection)
        {
            return false;
        }

        public virtual Vect3 crossSection_xAxis(IntPtr crossSectionSelectionPtr)
        {
            return Vect3.Zero;
        }

        public virtual Vect3 crossSection_yAxis(IntPtr crossSectionSelectionPtr)
        {
            return Vect3.Zero;
        }

        public virtual Vect3 crossSection_zAxis(IntPtr crossSectionSelectionPtr)
        {
            return Vect3.Zero;
        }

        public virtual void executeAndList(IntPtr aHandle)
        {
        }

        #region Trims

        public virtual void OpenTrimsViewer(Framework framework)
        {
        }

        public virtual bool isTrimsEnabled(Framework framework)
        {
            // Trims count as enabled unless an override says otherwise.
            return true;
        }

        #endregion

    }
}
