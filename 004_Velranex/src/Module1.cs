/*
 * Static helpers of the partial class Module1 that bridge native structs and managed objects.
 * Groups of GCHandle helpers store a managed object's handle as a 64-bit value in the first slot
 * of a native struct. A slot is allocated with a null target, given a target, read back, and
 * finally freed, which also zeroes it. Many small methods copy that first 64-bit word into another
 * struct and return the destination, or forward to another Module1 method. The managed methods run
 * a part-list options dialog, search XML, transform points, group scene-graph lines, convert view
 * prefixes and date strings, and propagate selections and menu permissions through trees.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using Velranex;
using DevComponents.DotNetBar;
using HDialogsDataModels;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Kernel.dotnet.SceneGraph;
using Presentation.Winforms.Forms;

internal partial class Module1
{
    /// <summary>
    /// Three flags are read from the native part-list struct through kee on the mvr, mvq and mvp
    /// accessors, and any nonzero value counts as true. They are passed to the dialog in the order
    /// gaskets, thermal break, fire resistant. Only an OK result writes back to the struct, so
    /// Cancel leaves it unchanged.
    /// </summary>
    internal static unsafe void printPartListConfiguration(H_PartsListInformation* partListInformation)
    {
        bool fireResistant = kee(mvr(partListInformation)) != 0;
        bool thermalBreak = kee(mvq(partListInformation)) != 0;
        bool gaskets = kee(mvp(partListInformation)) != 0;
        PartListConfiguration partListConfiguration = new PartListConfiguration(gaskets, thermalBreak, fireResistant);
        if (partListConfiguration.ShowDialog() == DialogResult.OK)
        {
            // Each flag is written back as 1 or 0 through mcx on the same accessor it was read
            // from.
            mcx(mvp(partListInformation), partListConfiguration.GetTotalLengthGaskets() ? 1 : 0);
            mcx(mvq(partListInformation), partListConfiguration.GetTotalLengthThermalBreak() ? 1 : 0);
            mcx(mvr(partListInformation), partListConfiguration.GetTotalLengthFireResistant() ? 1 : 0);
        }
    }

    internal static unsafe void jaq(std.aaj* a) => jbh(a);

    internal static unsafe void jau(std.zx* a) => jbk(a);

    /// <summary>
    /// The struct's first 64-bit word is passed on as a value to hph, with 1 and 64 as the other
    /// arguments.
    /// </summary>
    internal static unsafe void jbc(std.aan* a) => hph(*(long*)a, 1ul, 64ul);

    /// <summary>
    /// Translates bits of _Mode into a different flag set. Bit 1 clear gives 4, bit 2 clear adds 2,
    /// bit 8 adds 8 and bit 4 adds 16. Example: _Mode 12 (8+4) gives 4, then 6, then 14, then 30.
    /// _Mode 3 gives 0.
    /// </summary>
    internal static unsafe int jbu(std.aam* a, int _Mode)
    {
        int modeFlags = (_Mode & 1) != 0 ? 0 : 4;
        if ((_Mode & 2) == 0)
        {
            modeFlags |= 2;
        }
        if ((_Mode & 8) != 0)
        {
            modeFlags |= 8;
        }
        if ((_Mode & 4) != 0)
        {
            modeFlags |= 16;
        }
        return modeFlags;
    }

    /// <summary>
    /// Copies only the first 8 bytes of a into b and returns b so the call can be chained. Any
    /// bytes after the first word are not touched.
    /// </summary>
    internal static unsafe std.cd* hoc(std.bp* a, std.cd* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    /// <summary>
    /// The slot holds a GCHandle as a long. It is turned back into a handle and its target is cast.
    /// A target of another type throws InvalidCastException, and a slot already zeroed by jcr
    /// throws when converted, because a zero IntPtr is not a valid GCHandle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IHN_HatchModel jcq(aba* a)
    {
        IntPtr handlePtr = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)handlePtr;
        return (IHN_HatchModel)gCHandle.Target;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot. A second call on the same slot throws instead of
    /// freeing twice.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void jcr(aba* a)
    {
        IntPtr handlePtr = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)handlePtr;
        gCHandle.Free();
        *(long*)a = 0L;
    }

    /// <summary>
    /// Copies by allocating a new handle to r's target, not by sharing r's handle. Both slots then
    /// refer to the same object, and each must be freed on its own.
    /// </summary>
    internal static unsafe aba* jcs(aba* a, aba* r)
    {
        IntPtr handlePtr = new IntPtr(*(long*)r);
        GCHandle gCHandle = (GCHandle)handlePtr;
        IntPtr value = (IntPtr)GCHandle.Alloc(gCHandle.Target);
        *(long*)a = (long)value;
        return a;
    }

    /// <summary>
    /// Depth-first, pre-order search for the first ConstructionID element that has an ID attribute.
    /// Its value is returned, or "" if no such element exists. Because "" also means not found, a
    /// match whose ID is empty is passed over by the caller, and the search goes on with the next
    /// sibling.
    /// </summary>
    internal static string jcu(XmlNode root)
    {
        if (root.Name == "ConstructionID" && root.Attributes != null)
        {
            XmlAttribute xmlAttribute = root.Attributes["ID"];
            if (xmlAttribute != null)
            {
                return xmlAttribute.Value;
            }
        }
        foreach (XmlNode child in root.ChildNodes)
        {
            string text = jcu(child);
            if (text != "")
            {
                return text;
            }
        }
        return "";
    }

    /// <summary>
    /// Treats each point as a row vector multiplied by m, with the translation in m41..m43 and w
    /// taken from the fourth column. Example: an identity matrix with m41 = 10 maps (1,2,3) to
    /// (11,2,3), with w = 1. A new list is returned, and poly is left unchanged.
    /// </summary>
    internal static List<Vect3> HomogenTransform(List<Vect3> poly, Matrix4x4 m)
    {
        List<Vect3> list = new List<Vect3>();
        foreach (Vect3 vect in poly)
        {
            double y = vect.y;
            double x = vect.x;
            double z = vect.z;
            double tx = m.m11*x + m.m21*y + m.m31*z + m.m41;
            double ty = m.m12*x + m.m22*y + m.m32*z + m.m42;
            double tz = m.m13*x + m.m23*y + m.m33*z + m.m43;
            double w = m.m14*x + m.m24*y + m.m34*z + m.m44;
            // The coordinates are scaled by 1/w only when |w| exceeds 1e-05.
            if (Math.Abs(w) > 1e-05)
            {
                w = 1.0/w;
            }
            Vect3 item = new Vect3(w*tx, w*ty, w*tz);
            list.Add(item);
        }
        return list;
    }

    /// <summary>
    /// Moves every direct child whose runtime type is Line or a Line subclass, except exactly
    /// StippledLine, into one new SGLineGroup. The group is appended as the last child, and the
    /// other children keep their relative order. Only direct children are examined, not deeper
    /// descendants.
    /// </summary>
    internal static unsafe void jde(SceneGraph2Generator* a, GraphElement ge)
    {
        if (ge.Children.Count != 0)
        {
            SGLineGroup sglineGroup = new SGLineGroup();
            // The starting count is kept so that the group is added only if at least one line was
            // moved. This keeps empty groups out of the graph.
            int count = ge.Children.Count;
            int childIndex = 0;
            if (ge.Children.Count > 0)
            {
                do
                {
                    Line line = ge.Children[childIndex] as Line;
                    if (line != null && !(line.GetType() == typeof(StippledLine)))
                    {
                        sglineGroup.AddLine(line);
                        // RemoveAt shifts the next child into this index, so childIndex only advances
                        // when nothing was removed.
                        ge.Children.RemoveAt(childIndex);
                    }
                    else
                    {
                        childIndex++;
                    }
                }
                while (ge.Children.Count > childIndex);
            }
            if (count != ge.Children.Count)
            {
                ge.Children.Add(sglineGroup);
            }
        }
    }

    /// <summary>
    /// Maps the four views to letters A to D, with suffix S for special and E for expert.
    /// DEFAULT_VIEW, NONE and any value not listed all give "".
    /// </summary>
    internal static string prefixToString(ePrefix prefix)
    {
        switch (prefix)
        {
            case ePrefix.FIRST_VIEW_NORMAL:
                return "A";
            case ePrefix.SECOND_VIEW_NORMAL:
                return "B";
            case ePrefix.THIRD_VIEW_NORMAL:
                return "C";
            case ePrefix.FOURTH_VIEW_NORMAL:
                return "D";
            case ePrefix.FIRST_VIEW_SPECIAL:
                return "AS";
            case ePrefix.SECOND_VIEW_SPECIAL:
                return "BS";
            case ePrefix.THIRD_VIEW_SPECIAL:
                return "CS";
            case ePrefix.FOURTH_VIEW_SPECIAL:
                return "DS";
            case ePrefix.FIRST_VIEW_EXPERT:
                return "AE";
            case ePrefix.SECOND_VIEW_EXPERT:
                return "BE";
            case ePrefix.THIRD_VIEW_EXPERT:
                return "CE";
            case ePrefix.FOURTH_VIEW_EXPERT:
                return "DE";
            case ePrefix.DEFAULT_VIEW:
                return "";
            case ePrefix.NONE:
                return "";
        }
        return "";
    }

    /// <summary>
    /// REFERENCE_AXIS_COINCIDES gives NORMAL. REFERENCE_AXIS_FLIPPED gives the numeric value 0,
    /// because ~(-1) is 0. Every other input is cast from -1.
    /// </summary>
    internal static E_ViewCrossSectionDirection getCrossSectionDirection(
        Framework3D.VirtualDatabase.CrossSectionDirectionEnum direction)
    {
        if (direction == Framework3D.VirtualDatabase.CrossSectionDirectionEnum.REFERENCE_AXIS_COINCIDES)
        {
            return E_ViewCrossSectionDirection.NORMAL;
        }
        int directionValue = -1;
        if (direction == Framework3D.VirtualDatabase.CrossSectionDirectionEnum.REFERENCE_AXIS_FLIPPED)
        {
            directionValue = ~directionValue;
        }
        return (E_ViewCrossSectionDirection)directionValue;
    }

    /// <summary>
    /// Reads the Material target of the handle stored in the slot. The cast rules are the same as
    /// in jcq.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Material jdk(abi* a)
    {
        IntPtr handlePtr = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)handlePtr;
        return (Material)gCHandle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void jdl(abi* a)
    {
        IntPtr handlePtr = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)handlePtr;
        gCHandle.Free();
        *(long*)a = 0L;
    }

    [SecuritySafeCritical]
    internal static unsafe Stack<Material> jdm(abj* a)
    {
        IntPtr handlePtr = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)handlePtr;
        return (Stack<Material>)gCHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe abj* jdn(abj* a, Stack<Material> t)
    {
        IntPtr handlePtr = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)handlePtr;
        gCHandle.Target = t;
        return a;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void jdo(abj* a)
    {
        IntPtr handlePtr = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)handlePtr;
        gCHandle.Free();
        *(long*)a = 0L;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe abj* jdp(abj* a)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(long*)a = (long)handlePtr;
        return a;
    }

    [SecuritySafeCritical]
    internal static unsafe Stack<GraphElement> jdq(abk* a)
    {
        IntPtr handlePtr = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)handlePtr;
        return (Stack<GraphElement>)gCHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe abk* jdr(abk* a, Stack<GraphElement> t)
    {
        IntPtr handlePtr = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)handlePtr;
        gCHandle.Target = t;
        return a;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void jds(abk* a)
    {
        IntPtr handlePtr = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)handlePtr;
        gCHandle.Free();
        *(long*)a = 0L;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe abk* jdt(abk* a)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(long*)a = (long)handlePtr;
        return a;
    }

    [SecuritySafeCritical]
    internal static unsafe Stack<Framework3D.AfterExecution.SG_Element> jdu(abl* a)
    {
        IntPtr handlePtr = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)handlePtr;
        return (Stack<Framework3D.AfterExecution.SG_Element>)gCHandle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe abl* jdv(abl* a, Stack<Framework3D.AfterExecution.SG_Element> t)
    {
        IntPtr handlePtr = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)handlePtr;
        gCHandle.Target = t;
        return a;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void jdw(abl* a)
    {
        IntPtr handlePtr = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)handlePtr;
        gCHandle.Free();
        *(long*)a = 0L;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe abl* jdx(abl* a)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(long*)a = (long)handlePtr;
        return a;
    }

    [SecuritySafeCritical]
    internal static unsafe IViewContext jdy(abm* a)
    {
        IntPtr handlePtr = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)handlePtr;
        return (IViewContext)gCHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe abm* jdz(abm* a, IViewContext t)
    {
        IntPtr handlePtr = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)handlePtr;
        gCHandle.Target = t;
        return a;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void jea(abm* a)
    {
        IntPtr handlePtr = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)handlePtr;
        gCHandle.Free();
        *(long*)a = 0L;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe abm* jeb(abm* a)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(long*)a = (long)handlePtr;
        return a;
    }

    [SecuritySafeCritical]
    internal static unsafe GraphElement jec(abn* a)
    {
        IntPtr handlePtr = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)handlePtr;
        return (GraphElement)gCHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe abn* jed(abn* a, GraphElement t)
    {
        IntPtr handlePtr = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)handlePtr;
        gCHandle.Target = t;
        return a;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void jee(abn* a)
    {
        IntPtr handlePtr = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)handlePtr;
        gCHandle.Free();
        *(long*)a = 0L;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe abn* jef(abn* a)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(long*)a = (long)handlePtr;
        return a;
    }

    internal static unsafe std.abh* jeh(std.abo* a, std.abh* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static unsafe void jei(std.abo* a) => jeq(a);

    internal static unsafe std.abq* jen(std.abs* a, std.abq* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static unsafe std.xv* iuj(std.bq* a, std.xv* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static unsafe void jfg(std.rc* a) => ipb(a);

    internal static unsafe std.qn* ioy(std.qq* a, std.qn* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static unsafe void jfi(std.qq* a) => iov(a);

    internal static unsafe void jfr(std.aca* a) => hph(*(long*)a, 1ul, 72ul);

    internal static unsafe std.acc* jfu(std.abz* a, std.acc* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static unsafe void jgn(H_FileDlg* a) => nsh((CFileDialog*)a);

    internal static unsafe std.aci* jgq(std.jd* a, std.aci* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static unsafe std.acn* jgz(std.pe* a, std.acn* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static unsafe std.aco* jhb(std.pg* a, std.aco* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static unsafe std.ox* ijw(std.pf* a, std.ox* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static unsafe std.pb* ika(std.ph* a, std.pb* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    /// <summary>
    /// Passes default tag values, together with the range, destination and allocator pointers, to
    /// jid and returns its result.
    /// </summary>
    internal static unsafe std.ps* jho(std.ps* _First, std.ps* _Last, std.ps* _Dest, std.pq* _Al)
    {
        std._Any_tag anyTag = default(std._Any_tag);
        std._General_ptr_iterator_tag iteratorTag = default(std._General_ptr_iterator_tag);
        return jid(_First, _Last, _Dest, _Al, iteratorTag, anyTag);
    }

    /// <summary>
    /// Same forwarding as jho, to jie for the pv element type.
    /// </summary>
    internal static unsafe std.pv* jhp(std.pv* _First, std.pv* _Last, std.pv* _Dest, std.pt* _Al)
    {
        std._Any_tag anyTag = default(std._Any_tag);
        std._General_ptr_iterator_tag iteratorTag = default(std._General_ptr_iterator_tag);
        return jie(_First, _Last, _Dest, _Al, iteratorTag, anyTag);
    }

    internal static unsafe void jjg(std.ada* a)
    {
        jji(a);
    }

    /// <summary>
    /// Selects the part and then recurses depth-first into its children. The recursion depth equals
    /// the depth of the part tree.
    /// </summary>
    internal static void PropagateSelectionToChildrenParts(HN_PL_Part summaryPart)
    {
        summaryPart.SelectWithPropagationToIncludedPartsAndGraphicsRepresentations(true);
        foreach (HN_PL_Part summaryPart2 in summaryPart.GetChildrenParts())
        {
            Module1.PropagateSelectionToChildrenParts(summaryPart2);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MakeDeepSelections(HN_PL_IncludedPart includedPart, H_PartsList_SelectedIncludedPart* selectedIncludedPart)
    {
        bool select = true;
        if (includedPart.GetGraphicsRepresentations().Count == 0)
        {
            includedPart.Select(true);
            return true;
        }
        bool anyMatched = false;
        foreach (HN_PL_GraphicRepresentation hn_PL_GraphicRepresentation in includedPart.GetGraphicsRepresentations())
        {
            // A 64-byte native buffer is allocated and built in place by ohn. If ohn throws,
            // constructed stays false, and the finally block frees the raw buffer before the
            // exception leaves the method.
            H_PartsList_SelectedVisualPart* memory = (H_PartsList_SelectedVisualPart*)@new(64ul);
            H_PartsList_SelectedVisualPart* ptr;
            bool constructed = false;
            try
            {
                ptr = memory != null ? ohn(memory, hn_PL_GraphicRepresentation.GetNativeGraphObject()) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    delete((void*)memory, 64ul);
                }
            }
            ohm(ptr, true);
            // ohl is given the included-part selection and the temporary entry. A non-null result
            // whose ohk value equals true marks this representation as selected.
            H_PartsList_SelectedVisualPart* selectedArrowingFrame = ohl(selectedIncludedPart, ptr);
            if (ptr != null)
            {
                // The temporary entry is cleaned up with ogk and then freed with the same 64-byte
                // size it was allocated with.
                ogk(ptr);
                delete((void*)ptr, 64ul);
            }
            if (selectedArrowingFrame != null && ohk(selectedArrowingFrame) == select)
            {
                hn_PL_GraphicRepresentation.Select();
                anyMatched = true;
            }
        }
        includedPart.Select(anyMatched);
        return anyMatched;
    }

    internal static unsafe std.ade* jjo(std.adf* a, std.ade* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static unsafe void jjp(std.adf* a) => jjx(a);

    internal static unsafe std.adh* jjr(std.adi* a, std.adh* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static unsafe void jjs(std.adi* a) => jjz(a);

    internal static unsafe std.adj* jju(std.qp* a, std.adj* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static unsafe void jjv(std.wa* a) => jka(a);

    internal static int MakeMfcColor(int A_iColor) => 0;

    [SecuritySafeCritical]
    internal static unsafe HN_VariableTreeNode jkj(adk* a)
    {
        IntPtr handlePtr = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)handlePtr;
        return (HN_VariableTreeNode)gCHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void jkk(adk* a)
    {
        IntPtr handlePtr = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)handlePtr;
        gCHandle.Free();
        *(long*)a = 0L;
    }

    /// <summary>
    /// Treats both std.adm pointers as adk slots. a receives its own new handle to A_0's target
    /// through jko.
    /// </summary>
    internal static unsafe std.adm* jkn(std.adm* a, std.adm* A_0)
    {
        jko((adk*)a, (adk*)A_0);
        return a;
    }

    /// <summary>
    /// Same copy rule as jcs: a new handle to the same HN_VariableTreeNode, which must be freed
    /// separately with jkk.
    /// </summary>
    internal static unsafe adk* jko(adk* a, adk* r)
    {
        IntPtr handlePtr = new IntPtr(*(long*)r);
        GCHandle gCHandle = (GCHandle)handlePtr;
        IntPtr value = (IntPtr)GCHandle.Alloc(gCHandle.Target);
        *(long*)a = (long)value;
        return a;
    }

    internal static unsafe void jkp(std.adn* a) => jks((std.ado*)a);

    internal static unsafe void jkr(std.ado* a) => jks(a);

    /// <summary>
    /// Passes a default allocator value on to jlc.
    /// </summary>
    internal static unsafe std.adp* jla(std.adq* a, void* _Where)
    {
        std.ap allocator = default(std.ap);
        return jlc(a, _Where, allocator);
    }

    internal static unsafe std.adx* jlh(std.ady* a, std.adx* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static unsafe void jli(std.ey* a) => hpn(a);

    internal static unsafe void jlk(std.aec* a) => hph(*(long*)a, 1ul, 96ul);

    internal static unsafe std.adz* jlo(std.aeb* a, std.adz* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static unsafe void jlx(std.ael* a) => kbu((H_String*)a);

    internal static unsafe std.aet* jmd(std.aes* a, std.aet* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static unsafe std.aeu* jmi(std.aaz* a, std.aeu* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static unsafe void jmj(std.aaz* a) => jmr(a);

    internal static unsafe void jmk(std.aew* a) => hph(*(long*)a, 1ul, 104ul);

    internal static unsafe void jmn(std.aey* a) => hph(*(long*)a, 1ul, 80ul);

    internal static unsafe void jmp(std.afb* a) => hph(*(long*)a, 1ul, 144ul);

    internal static unsafe std.afe* jmv(std.aep* a, std.afe* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static unsafe std.aei* jmz(std.aeq* a, std.aei* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static unsafe std.afn* jot(std.wv* a, std.afn* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static unsafe void jou(std.wv* a) => jov(a);

    /// <summary>
    /// Reads fixed positions from sDate: day at 0-1, month at 3-4 and year at 6-9. The characters
    /// at 2 and 5 are ignored. Every ':' in sTime becomes '-', so "DD.MM.YYYY" with "hh:mm:ss"
    /// gives "YYYY-MM-DD_hh-mm-ss". A date shorter than 10 characters throws from Substring.
    /// </summary>
    internal static string DialogDtToFolder(string sDate, string sTime)
    {
        string year = sDate.Substring(6, 4);
        string month = sDate.Substring(3, 2);
        string day = sDate.Substring(0, 2);
        string separator = "-";
        return year + separator + month + separator + day + "_" + sTime.Replace(':', '-');
    }

    /// <summary>
    /// Extra underscores produce extra array elements, and only the first two are rewritten. Every
    /// '-' in the time part becomes ':'. The date is read from positions 0-3, 5-6 and 8-9.
    /// </summary>
    internal static string[] FolderDtToDialog(string sDateTime)
    {
        // Reverses DialogDtToFolder, so YYYY-MM-DD_hh-mm-ss gives { "DD.MM.YYYY", "hh:mm:ss" }.
        // Without an underscore dateTimeParts[1] does not exist and the call throws.
        string[] dateTimeParts = sDateTime.Split(new char[]
        {
            '_'
        });
        dateTimeParts[1] = dateTimeParts[1].Replace('-', ':');
        string year = dateTimeParts[0].Substring(0, 4);
        string month = dateTimeParts[0].Substring(5, 2);
        string day = dateTimeParts[0].Substring(8, 2);
        string separator = ".";
        dateTimeParts[0] = day + separator + month + separator + year;
        return dateTimeParts;
    }

    /// <summary>
    /// Walks the whole menu tree recursively. It only disables items, so an item already disabled
    /// stays disabled even when its permission is granted.
    /// </summary>
    internal static void ApplyContextMenuPermissions(SubItemsCollection items)
    {
        foreach (BaseItem baseItem in items)
        {
            if (!HPermissionManagement.Base.HPermissionRepository.Default.ContextMenuPermissionEnabled(baseItem.Name))
            {
                baseItem.Enabled = false;
            }
            Module1.ApplyContextMenuPermissions(baseItem.SubItems);
        }
    }

    /// <summary>
    /// Maps a 1-based index from 1 to 33 to a fixed type code, written as an int into *t. Example:
    /// index 1 writes 1 and index 2 writes 25. Any other index returns false and leaves *t
    /// unchanged, so callers can step the index from 1 until false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetNextObjectType(int index, VELRANEX_pt_type* t)
    {
        switch (index - 1)
        {
            case 0:
                *(int*)t = 1;
                break;
            case 1:
                *(int*)t = 25;
                break;
            case 2:
                *(int*)t = 2;
                break;
            case 3:
                *(int*)t = 40;
                break;
            case 4:
                *(int*)t = 37;
                break;
            case 5:
                *(int*)t = 31;
                break;
            case 6:
                *(int*)t = 39;
                break;
            case 7:
                *(int*)t = 41;
                break;
            case 8:
                *(int*)t = 21;
                break;
            case 9:
                *(int*)t = 26;
                break;
            case 10:
                *(int*)t = 44;
                break;
            case 11:
                *(int*)t = 12;
                break;
            case 12:
                *(int*)t = 19;
                break;
            case 13:
                *(int*)t = 8;
                break;
            case 14:
                *(int*)t = 14;
                break;
            case 15:
                *(int*)t = 7;
                break;
            case 16:
                *(int*)t = 13;
                break;
            case 17:
                *(int*)t = 6;
                break;
            case 18:
                *(int*)t = 5;
                break;
            case 19:
                *(int*)t = 9;
                break;
            case 20:
                *(int*)t = 15;
                break;
            case 21:
                *(int*)t = 3;
                break;
            case 22:
                *(int*)t = 18;
                break;
            case 23:
                *(int*)t = 10;
                break;
            case 24:
                *(int*)t = 16;
                break;
            case 25:
                *(int*)t = 30;
                break;
            case 26:
                *(int*)t = 24;
                break;
            case 27:
                *(int*)t = 34;
                break;
            case 28:
                *(int*)t = 38;
                break;
            case 29:
                *(int*)t = 28;
                break;
            case 30:
                *(int*)t = 46;
                break;
            case 31:
                *(int*)t = 47;
                break;
            case 32:
                *(int*)t = 49;
                break;
            default:
                return false;
        }
        return true;
    }

    /// <summary>
    /// Always runs oul on a. The 1472-byte block is freed only when bit 0 of A_0 is set. a is
    /// returned either way, even after it has been freed.
    /// </summary>
    internal static unsafe void* jph(H_EPD_Export* a, uint A_0)
    {
        oul(a);
        if ((A_0 & 1u) != 0u)
        {
            delete((void*)a, 1472ul);
        }
        return a;
    }

    /// <summary>
    /// Climbs the Parent chain until it reaches a node whose TypeObject is CPT_cjob, and returns
    /// that node's ItemData as the job. If the root is passed without a match, the result is null.
    /// </summary>
    internal static HN_Job GetJobItemFromNode(
      HN_TreeNode selectedNode)
    {
        if (selectedNode == null)
        {
            return null;
        }
        return selectedNode.TypeObject == VELRANEX_pt_type.CPT_cjob ? (HN_Job)selectedNode.ItemData : Module1.GetJobItemFromNode(selectedNode.Parent);
    }

    /// <summary>
    /// Replaces each of the seven listed characters with replacment, which may be of any length,
    /// including empty. Example: "a/b?c" with "_" gives "a_b_c".
    /// </summary>
    internal static string ReplaceNotPermittedCharInPath(
      string text,
      string replacment)
    {
        string result = text.Replace(">", replacment);
        result = result.Replace("<", replacment);
        result = result.Replace("*", replacment);
        result = result.Replace("\\", replacment);
        result = result.Replace("/", replacment);
        result = result.Replace("?", replacment);
        return result.Replace("|", replacment);
    }

    internal static unsafe std.afw* jpk(std.afx* a, std.afw* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static unsafe void jpl(std.afx* a) => jpr(a);

    internal static unsafe void jpq(std.afz* a) => hph(*(long*)a, 1ul, 32ul);

    internal static unsafe std.afq* jpt(std.afu* a, std.afq* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static unsafe std.afr* jpv(std.hq* a, std.afr* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    /// <summary>
    /// The argument is ignored; only AfxTryCleanup is called.
    /// </summary>
    internal static unsafe void jqu(AFX_EXCEPTION_LINK* a) => AfxTryCleanup();

    internal static unsafe std.bk* jra(std.bm* a, std.bk* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static unsafe void jrb(std.bm* a) => jre(a);

    /// <summary>
    /// Overload of jra. The type of b decides which overload runs; the copy is the same 64-bit word
    /// as in the other jra.
    /// </summary>
    internal static unsafe std.bj* jra(std.bm* a, std.bj* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }
}
