// Native-kernel stand-in (not the project's code): the native objects of the static construction
// that 029 wraps. The shape models, the statics object (nodes, beams, panels, supports, loads),
// the deflection limits and the construction's settings keep what the managed side writes and
// give it back; the kernel's own work (sections from the database, scenes, climatic roof loads)
// is not done here.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;
using StaticCalcModule;

[StructLayout(LayoutKind.Sequential)]
internal struct H_ShapeModel
{
    public ShapeType Type;
}

[StructLayout(LayoutKind.Sequential)]
internal struct H_WindowModel
{
    public ShapeType Type;
    public double Length;
    public double Height;
    public int NumberOfVents;
}

/// <summary>A plane of mullions and transoms (facade, composite construction).</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct H_MullionTransomModel
{
    public ShapeType Type;
    public double Length;
    public double Height;
    public int Mullions;
    public int Transoms;
}

[StructLayout(LayoutKind.Sequential)]
internal struct H_OnePaneModel
{
    public ShapeType Type;
    public double Length;
    public double Height;
    public double B;
    public int Rafters;
    public int Transoms;
}

[StructLayout(LayoutKind.Sequential)]
internal struct H_TwoPanesModel
{
    public ShapeType Type;
    public double Length;
    public double H1;
    public double H2;
    public double B1;
    public double B2;
    public int Rafters;
    public int TransomsLeft;
    public int TransomsRight;
}

/// <summary>A sloped part (panel 1) on a vertical facade (panel 2): veranda, sloped facade.</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct H_SlopedPartOnFacadeModel
{
    public ShapeType Type;
    public double Length;
    public double H1;
    public double H2;
    public double B;
    public int Mullions;
    public int Rafters;
    public int Transoms;
    public int TransomsTop;
}

[StructLayout(LayoutKind.Sequential)]
internal struct H_SloppedFacadeModel
{
    public H_SlopedPartOnFacadeModel Model;
}

[StructLayout(LayoutKind.Sequential)]
internal struct H_VerandaModel
{
    public H_SlopedPartOnFacadeModel Model;
}

[StructLayout(LayoutKind.Sequential)]
internal struct H_BeamModel
{
    public ShapeType Type;
    public double Length;
}

/// <summary>
/// The static construction the host hands over: the shape chosen for it, and what the kernel keeps
/// beside it (shape model, statics object, limits, settings).
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct H_StaticConstruction
{
    public ShapeType Shape;

    /// <summary>The native model of the construction's shape, one block per construction.</summary>
    internal static H_ShapeModel* GetShapeModel(H_StaticConstruction* construction)
    {
        ulong size;
        switch (construction->Shape)
        {
            case ShapeType.Window: size = (ulong)sizeof(H_WindowModel); break;
            case ShapeType.CompositeConstruction: size = (ulong)sizeof(H_MullionTransomModel); break;
            case ShapeType.OnePane: size = (ulong)sizeof(H_OnePaneModel); break;
            case ShapeType.TwoPanes: size = (ulong)sizeof(H_TwoPanesModel); break;
            case ShapeType.Facade: size = (ulong)sizeof(H_MullionTransomModel); break;
            case ShapeType.SloppedFacade:
            case ShapeType.Veranda: size = (ulong)sizeof(H_SlopedPartOnFacadeModel); break;
            case ShapeType.Beam: size = (ulong)sizeof(H_BeamModel); break;
            default: size = (ulong)sizeof(H_ShapeModel); break;
        }
        H_ShapeModel* model = (H_ShapeModel*)NativeHeap.Member(construction, "ShapeModel" + (int)construction->Shape, size);
        model->Type = construction->Shape;
        return model;
    }

    internal static H_StaticsObject* GetStatics(H_StaticConstruction* construction)
    {
        return (H_StaticsObject*)NativeHeap.Get<IntPtr>(construction, "Statics");
    }

    /// <summary>The construction takes the statics object over and deletes the one it held.</summary>
    internal static void SetStatics(H_StaticConstruction* construction, H_StaticsObject* statics)
    {
        H_StaticsObject* old = GetStatics(construction);
        if (old != null && old != statics)
        {
            H_StaticsObject.Delete(old);
        }
        NativeHeap.Set(construction, "Statics", (IntPtr)statics);
    }

    /// <summary>The construction's deflection limits (H_LimitChannelDisplacement items).</summary>
    internal static List<IntPtr> GetLimits(H_StaticConstruction* construction)
    {
        return NativeHeap.Items(NativeHeap.Member(construction, "Limits", 1));
    }

    internal static T Get<T>(H_StaticConstruction* construction, string name)
    {
        return NativeHeap.Get<T>(construction, name);
    }

    internal static void Set<T>(H_StaticConstruction* construction, string name, T value)
    {
        NativeHeap.Set(construction, name, value);
    }
}

/// <summary>
/// The statics geometry of a construction: lists of nodes, beams, panels, supports and loads.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 1)]
public unsafe struct H_StaticsObject
{
    internal static H_StaticsObject* New()
    {
        return NativeHeap.New<H_StaticsObject>();
    }

    internal static List<IntPtr> Nodes(H_StaticsObject* statics) { return List(statics, "Nodes"); }
    internal static List<IntPtr> Beams(H_StaticsObject* statics) { return List(statics, "Beams"); }
    internal static List<IntPtr> Panels(H_StaticsObject* statics) { return List(statics, "Panels"); }
    internal static List<IntPtr> Supports(H_StaticsObject* statics) { return List(statics, "Supports"); }
    internal static List<IntPtr> PointLoads(H_StaticsObject* statics) { return List(statics, "PointLoads"); }
    internal static List<IntPtr> LineLoads(H_StaticsObject* statics) { return List(statics, "LineLoads"); }

    private static List<IntPtr> List(H_StaticsObject* statics, string name)
    {
        return NativeHeap.Items(NativeHeap.Member(statics, name, 1));
    }

    /// <summary>Deletes the object with everything in its lists.</summary>
    internal static void Delete(H_StaticsObject* statics)
    {
        foreach (string name in new[] { "Nodes", "Beams", "Panels", "Supports", "PointLoads", "LineLoads" })
        {
            foreach (IntPtr item in List(statics, name))
            {
                NativeHeap.Free((void*)item);
            }
        }
        NativeHeap.Free(statics);
    }
}

[StructLayout(LayoutKind.Sequential)]
public struct H_StaticNode
{
    public int ID;
    public double X;
    public double Y;
    public double Z;
}

[StructLayout(LayoutKind.Sequential)]
public unsafe struct H_StaticBeam
{
    public enum BeamType
    {
        RegularBeam,
        FixedBeam
    }

    public int ID;
    public H_StaticNode* Begin;
    public H_StaticNode* End;
    public BeamType Type;
    public int PanelID;
    public double TurnAngle;
    public int LimitType;
    public int LimitAbsoluteXId;
    public int LimitRelativeXId;
    public int LimitAbsoluteYId;
    public int LimitRelativeYId;
    public byte Deletable;
    public byte DislocationEnabled;
    public byte CanBeDivided;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct H_StaticPanel
{
    public int ID;
    public int CornerCount;
    public fixed int CornerIds[8];
}

[StructLayout(LayoutKind.Sequential)]
internal struct H_StaticSupport
{
    public int ID;
    public int NodeId;
    public int BeamId;
    public ESupportType Type;
    public StaticSupportDisplayType DisplayType;
    public double RotationX;
    public double RotationY;
    public double RotationZ;
    public byte FixedUX;
    public byte FixedUY;
    public byte FixedUZ;
    public byte FixedRX;
    public byte FixedRY;
    public byte FixedRZ;
}

[StructLayout(LayoutKind.Sequential)]
internal struct H_StaticPointLoad
{
    public int ID;
    public int BeamId;
    public int EdgeId;
    public double Distance;
    public double X;
    public double Y;
    public double Z;
    public double FX;
    public double FY;
    public double FZ;
    public double MX;
    public double MY;
    public double MZ;
}

[StructLayout(LayoutKind.Sequential)]
internal struct H_StaticLineLoad
{
    public int ID;
    public int BeamId;
    public double StartX;
    public double EndX;
    public double StartLoad;
    public double EndLoad;
    public byte IsVertical;
    public byte IsPlain;
}

public enum H_LimitChannelDisplacementType
{
    ABSOLUTE_LIMIT,
    RELATIVE_LIMIT
}

/// <summary>One deflection limit item: absolute (a length) or relative (a divider of the span).</summary>
[StructLayout(LayoutKind.Sequential, Size = 32)]
public unsafe struct H_LimitChannelDisplacement
{
    public H_LimitChannelDisplacementType Type;
    public int LimitId;
    public int RelLimit;
    public double AbsLimit;

    internal static H_LimitChannelDisplacement* Initialize(H_LimitChannelDisplacement* limit, H_LimitChannelDisplacementType type)
    {
        *limit = default(H_LimitChannelDisplacement);
        limit->Type = type;
        return limit;
    }

    internal static int GetLimitId(H_LimitChannelDisplacement* limit) { return limit->LimitId; }
    internal static void SetLimitId(H_LimitChannelDisplacement* limit, int id) { limit->LimitId = id; }
    internal static H_LimitChannelDisplacementType GetLimitType(H_LimitChannelDisplacement* limit) { return limit->Type; }
    internal static double GetAbsLimit(H_LimitChannelDisplacement* limit) { return limit->AbsLimit; }
    internal static void SetAbsLimit(H_LimitChannelDisplacement* limit, double value) { limit->AbsLimit = value; }
    internal static int GetRelLimit(H_LimitChannelDisplacement* limit) { return limit->RelLimit; }
    internal static void SetRelLimit(H_LimitChannelDisplacement* limit, int value) { limit->RelLimit = value; }
}

/// <summary>The calculation's bounds for a section (only read back here).</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct H_StaticSectionMinMaxValues
{
    public int ID;
    public int LimitId;
    public double MaxIX;
    public double MaxIY;
    public double MaxWX;
    public double MaxWY;

    internal static int GetID(H_StaticSectionMinMaxValues* values) { return values->ID; }
    internal static int GetLimitId(H_StaticSectionMinMaxValues* values) { return values->LimitId; }
    internal static double GetMaxIX(H_StaticSectionMinMaxValues* values) { return values->MaxIX; }
    internal static double GetMaxIY(H_StaticSectionMinMaxValues* values) { return values->MaxIY; }
    internal static double GetMaxWX(H_StaticSectionMinMaxValues* values) { return values->MaxWX; }
    internal static double GetMaxWY(H_StaticSectionMinMaxValues* values) { return values->MaxWY; }
}

/// <summary>
/// The section values of the profiles of each member kind (lists of H_StaticProfileData).
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 1)]
public unsafe struct H_StaticResources
{
    internal static List<IntPtr> GetRafters(H_StaticResources* resources) { return List(resources, "Rafters"); }
    internal static List<IntPtr> GetMullions(H_StaticResources* resources) { return List(resources, "Mullions"); }
    internal static List<IntPtr> GetTransomsFasade(H_StaticResources* resources) { return List(resources, "TransomsFasade"); }
    internal static List<IntPtr> GetTransomsRoof(H_StaticResources* resources) { return List(resources, "TransomsRoof"); }
    internal static List<IntPtr> GetPurlins(H_StaticResources* resources) { return List(resources, "Purlins"); }

    private static List<IntPtr> List(H_StaticResources* resources, string name)
    {
        return NativeHeap.Items(NativeHeap.Member(resources, name, 1));
    }
}

/// <summary>One profile's section values, with the designations it stands for.</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct H_StaticProfileData
{
    public double Section;
    public double IX;
    public double IY;
    public double WX;
    public double WY;
    public double E;
    public double UnitWeigth;
    public double Resistance;
    public double Poisson;
    public byte Material;
    public double IX_0_2500;
    public double IX_2500_3000;
    public double IX_3000_4000;
    public double IX_4000_Inf;
}

/// <summary>A load case of a beam load.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct H_BeamLoadCase
{
    public int CaseId;

    internal static H_BeamLoadCase* New(H_BeamLoadCase* source)
    {
        H_BeamLoadCase* loadCase = NativeHeap.New<H_BeamLoadCase>();
        if (source != null)
        {
            NativeHeap.Copy(loadCase, source, sizeof(H_BeamLoadCase));
        }
        return loadCase;
    }

    internal int GetCaseId() { return CaseId; }

    internal void Deconstruct()
    {
        fixed (H_BeamLoadCase* self = &this) NativeHeap.Destroy(self);
    }

    internal void Delete()
    {
        fixed (H_BeamLoadCase* self = &this) NativeHeap.Free(self);
    }
}

/// <summary>A load on a beam segment: start and end values, a force per position.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct H_BeamLoad
{
    public int SegmentId;
    public byte IsVertical;
    public byte IsPlain;
    public double StartLoad;
    public double EndLoad;
    public double StartX;
    public double EndX;
}

/// <summary>The wind and snow values handed to the calculation.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct HWindAndSnowResults
{
    public double wind;
    public double cpe_cpi;
    public double snow;

    internal static HWindAndSnowResults* New()
    {
        return NativeHeap.New<HWindAndSnowResults>();
    }

    internal HWindAndSnowResults* Duplicate()
    {
        HWindAndSnowResults* copy = New();
        *copy = this;
        return copy;
    }

    internal void Deconstruct()
    {
    }

    internal void Delete()
    {
        fixed (HWindAndSnowResults* self = &this) NativeHeap.Free(self);
    }
}

[StructLayout(LayoutKind.Sequential)]
public struct H_Point3D
{
    public double X;
    public double Y;
    public double Z;
}

/// <summary>The native scene a helper draws into (a renderer: nothing is drawn here).</summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal unsafe struct NativeScene
{
    internal void Deconstruct()
    {
        fixed (NativeScene* self = &this) NativeHeap.Destroy(self);
    }

    internal void Delete()
    {
        fixed (NativeScene* self = &this) NativeHeap.Free(self);
    }
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct NativeSceneBase
{
}

/// <summary>A length article of the database with its section values.</summary>
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct HP_LengthArticle
{
    public byte Material;
    public double IX;
    public double IY;
    public double WX;
    public double WY;
    public HP_ParameterList Parameters;

    internal byte GetMaterial() { return Material; }
    internal void SetMaterial(byte material) { Material = material; }
    internal double* GetIx() { fixed (double* p = &IX) return p; }
    internal double* GetIy() { fixed (double* p = &IY) return p; }
    internal double* GetWx() { fixed (double* p = &WX) return p; }
    internal double* GetWy() { fixed (double* p = &WY) return p; }
    internal void SetIx(double value) { IX = value; }
    internal void SetIy(double value) { IY = value; }
    internal void SetWx(double value) { WX = value; }
    internal void SetWy(double value) { WY = value; }
    internal HP_ParameterList* GetParameterList() { fixed (HP_ParameterList* p = &Parameters) return p; }
}

/// <summary>The article's parameter list; its first parameter is the section.</summary>
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct HP_ParameterList
{
    public double Parameter;

    internal double* GetParameter() { fixed (double* p = &Parameter) return p; }
    internal void SetParameter(double value) { Parameter = value; }
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct HP_VelranexPtObject
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct HP_Group
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct H_DbConditionC
{
}

/// <summary>The database's length-article rules (defaults are the kernel's: none here).</summary>
internal static unsafe class KB_LengthArticle
{
    internal static void SetDefaultValues(HP_VelranexPtObject* article)
    {
    }
}

/// <summary>The wind-load values of the static mode, laid out for the calculation.</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct NativeWindLoadBuffer
{
    public ShapeType Shape;
    public double Length;
    public double Height1;
    public double Height2;
    public double Depth1;
    public double Depth2;
    public int ZoneWind;
    public int ZoneSnow;
}

/// <summary>The kernel's operator new and delete for the objects the managed side makes.</summary>
internal static unsafe class NativeMemory
{
    internal static void* New(ulong size)
    {
        return NativeHeap.Alloc(size);
    }

    internal static void Delete(void* p, ulong size)
    {
        NativeHeap.Free(p);
    }
}

namespace StaticCalcModule
{
    /// <summary>How the calculation holds a node.</summary>
    public enum ESupportType
    {
        SuportNone = 0,
        SuportPinned = 1,
        SuportMove = 2,
        SuportMomentFixed = 3
    }
}

namespace icClimaticRoofSystem
{
    internal enum FranceECWindTerrainCategory
    {
        Category0,
        CategoryII,
        CategoryIIIa,
        CategoryIIIb,
        CategoryIV
    }

    internal enum FranceECWindZone
    {
        Zone1 = 1,
        Zone2,
        Zone3,
        Zone4,
        Zone5,
        Zone6,
        Zone7,
        Zone8
    }

    internal enum FranceECSnowZone
    {
        A1,
        A2,
        B1,
        B2,
        C1,
        C2,
        D,
        E
    }
}

namespace StaticCalcModule
{
    /// <summary>
    /// The kernel's statics calculation (a solver engine, not rebuilt here): it reports that it
    /// cannot check the profiles.
    /// </summary>
    internal static unsafe class StaticCalculation
    {
        internal static bool VerificateProfiles(H_StaticConstruction* construction, ref string results)
        {
            results = @"{\rtf1\ansi The statics calculation is not available.\par}";
            return false;
        }
    }
}
