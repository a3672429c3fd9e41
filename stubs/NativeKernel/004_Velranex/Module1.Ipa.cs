// Native-kernel stand-in (not the project's code): the machining (IPA) definition of a piece article
// as the machining editor of 004 reads and writes it (its variables, treatments, mechanical
// properties, sub-articles, profiles and placement), the kernel's providers of sub-articles, their
// containers and 3-D drawings, and the drawing calls. What is set is kept with its native object
// and read back (see NativeHeap); the kernel's lists of permanent data are empty, and its renderer
// is not here: nothing is drawn.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>A piece article as the machining editor reads it; it starts as HP_PieceArticleRoot does.</summary>
[NativeCppClass]
public unsafe struct H_PieceArticle
{
    public H_VelranexPiecePathData* pmkVelranexPiecePathData;
    public H_PieceArticleData* pData;
    public H_SubPieceArticleContainer* subContainer;
}

/// <summary>The machining definition of a piece article: its variables, treatments, mechanical properties and profiles.</summary>
[NativeCppClass]
public struct H_PieceArticleData { }

/// <summary>The sub-articles of a piece article.</summary>
[NativeCppClass]
public struct H_SubPieceArticleContainer { }

/// <summary>A sub-article (a piece article placed on the article), at the size the editor allocates it with.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4368)]
[NativeCppClass]
public unsafe struct H_SubPieceArticle
{
    public H_SubPieceArticleData* pData;
}

/// <summary>The data of a sub-article: the article it places.</summary>
[NativeCppClass]
public struct H_SubPieceArticleData { }

/// <summary>A profile of the machining definition: the article's own (1) or the opposite one (2).</summary>
[NativeCppClass]
public struct H_ProfileInformation { }

/// <summary>Drawings of the kernel in 3-D.</summary>
[NativeCppClass]
public struct H_Drawing3Ds { }

/// <summary>The kernel's drawing of a window, with its 3-D drawings.</summary>
[NativeCppClass]
public struct H_WindDrawing { }

/// <summary>The kinds of treatment, in the order of BEARB_INFO_TYP.</summary>
public enum NodeTreatmentType
{
    NodeTreatmentType_Drilling = 0,
    NodeTreatmentType_Slot = 1,
    NodeTreatmentType_RectangularSlot = 2,
    NodeTreatmentType_ConnectorMask = 3,
    NodeTreatmentType_Action = 4,
}

public enum MechanicalPropertyType
{
    MechanicalPropertyType_Rotation = 0,
}

/// <summary>What a mouse drag does in a 3-D view.</summary>
public enum modif_type
{
    T = 0,
    ZOOMWINDOW = 1,
}

/// <summary>Makes sub-articles and gives them their data and id.</summary>
internal unsafe class H_SubPieceArticleProvider
{
    /// <summary>Makes the sub-article in the memory given (its data with it).</summary>
    internal void* H_SubPieceArticle_Create(IntPtr memory)
    {
        H_SubPieceArticle* subArticle = (H_SubPieceArticle*)memory;
        subArticle->pData = NativeHeap.New<H_SubPieceArticleData>();
        return subArticle;
    }

    /// <summary>Copies the data into the sub-article's data.</summary>
    internal void H_SubPieceArticle_SetData(H_SubPieceArticleData* target, IntPtr data)
    {
        NativeHeap.Copy(target, (void*)data, sizeof(H_SubPieceArticleData));
    }

    internal void H_SubPieceArticle_SetIpaId(IntPtr subArticle, int id) => NativeHeap.Set((void*)subArticle, "ipaId", id);
}

/// <summary>The sub-articles of a piece article, by their id.</summary>
internal unsafe class H_SubPieceArticleContainerProvider
{
    internal void H_SubPieceArticleContainer_AddSubPieceArticle(H_SubPieceArticleContainer* container, H_SubPieceArticle* subArticle) => NativeHeap.Items(container).Add((IntPtr)subArticle);

    internal void H_SubPieceArticleContainer_RemoveSubPieceArticle(H_SubPieceArticleContainer* container, H_SubPieceArticle* subArticle) => NativeHeap.Items(container).Remove((IntPtr)subArticle);

    /// <summary>The first sub-article with the id, or null.</summary>
    internal void* H_SubPieceArticleContainer_GetById(H_SubPieceArticleContainer* container, short id)
    {
        foreach (IntPtr subArticle in NativeHeap.Items(container))
        {
            if ((short)NativeHeap.Get<int>((void*)subArticle, "ipaId") == id)
            {
                return (void*)subArticle;
            }
        }
        return null;
    }
}

internal unsafe class H_Drawing3DsProvider
{
    internal H_Drawing3Ds* H_Drawing3Ds_Create() => NativeHeap.New<H_Drawing3Ds>();

    internal void H_Drawing3Ds_Copy(H_Drawing3Ds* target, H_Drawing3Ds* source) => NativeHeap.Copy(target, source, sizeof(H_Drawing3Ds));
}

internal unsafe class H_WindDrawingProvider
{
    internal H_WindDrawing* H_WindDrawing_Create() => NativeHeap.New<H_WindDrawing>();

    internal H_Drawing3Ds* H_WindDrawing_GetDrawing3Ds(H_WindDrawing* drawing) => NativeHeap.Member<H_Drawing3Ds>(drawing, "drawings");
}

internal static unsafe partial class Module1
{
    #region The machining definition of a piece article

    /// <summary>
    /// The machining definition of the article. The kernel makes it, and the article's container
    /// of sub-articles, with the article; here when first asked for.
    /// </summary>
    internal static H_PieceArticleData* mee(HP_PieceArticleRoot* pieceArticle)
    {
        H_PieceArticle* article = (H_PieceArticle*)pieceArticle;
        if (article->pData == null)
        {
            article->pData = NativeHeap.New<H_PieceArticleData>();
        }
        if (article->subContainer == null)
        {
            article->subContainer = NativeHeap.New<H_SubPieceArticleContainer>();
        }
        return article->pData;
    }

    /// <summary>The part of the definition that holds the treatments (the definition itself).</summary>
    internal static H_PieceArticleData* mef(HP_PieceArticleRoot* pieceArticle) => mee(pieceArticle);

    /// <summary>The variables that the DXF drawing of the article defines.</summary>
    internal static HG_List* lvw(H_PieceArticleData* definition) => NativeHeap.Member<HG_List>(definition, "dxfVariables");

    /// <summary>The variables that the user defines.</summary>
    internal static HG_List* mbx(H_PieceArticleData* definition) => NativeHeap.Member<HG_List>(definition, "userVariables");

    /// <summary>The variables of the system (the article's measures) that the expressions may use.</summary>
    internal static HG_List* Ipa_SystemVariables(H_PieceArticleData* definition) => NativeHeap.Member<HG_List>(definition, "systemVariables");

    /// <summary>The treatments.</summary>
    internal static HG_List* mdy(H_PieceArticleData* definition) => NativeHeap.Member<HG_List>(definition, "treatments");

    /// <summary>The mechanical properties.</summary>
    internal static HG_List* lyt(H_PieceArticleData* definition) => NativeHeap.Member<HG_List>(definition, "mechanicalProperties");

    /// <summary>A new treatment of the kind, with its id (not yet in the definition).</summary>
    internal static H_SubTreatment* lyh(H_PieceArticleData* definition, BEARB_INFO_TYP type, int id)
    {
        H_SubTreatment* treatment = NativeHeap.New<H_SubTreatment>();
        NativeHeap.Set(treatment, "type", (NodeTreatmentType)(int)type);
        NativeHeap.Set(treatment, "ipaId", id);
        return treatment;
    }

    internal static void lyg(HG_List* treatments, H_SubTreatment* treatment) => NativeHeap.Items(treatments).Add((IntPtr)treatment);

    internal static NodeTreatmentType lyl(H_SubTreatment* treatment) => NativeHeap.Get<NodeTreatmentType>(treatment, "type");

    /// <summary>The machining node of the treatment: every treatment has one.</summary>
    internal static void* kol(H_SubTreatment* treatment) => NativeHeap.Member(treatment, "node", 8);

    /// <summary>A new mechanical property of the kind, with its id (not yet in the definition).</summary>
    internal static H_SubMechanicalProperty* lyn(H_PieceArticleData* definition, MechanicalPropertyType type, int id)
    {
        H_SubMechanicalProperty* property = NativeHeap.New<H_SubMechanicalProperty>();
        NativeHeap.Set(property, "type", type);
        NativeHeap.Set(property, "ipaId", id);
        return property;
    }

    internal static void lym(HG_List* properties, H_SubMechanicalProperty* property) => NativeHeap.Items(properties).Add((IntPtr)property);

    internal static MechanicalPropertyType lyu(H_SubMechanicalProperty* property) => NativeHeap.Get<MechanicalPropertyType>(property, "type");

    /// <summary>The movement node of the mechanical property: every property has one.</summary>
    internal static void* kfi(H_SubMechanicalProperty* property) => NativeHeap.Member(property, "node", 8);

    /// <summary>A profile of the definition (1: the article's, 2: the opposite one).</summary>
    internal static H_ProfileInformation* Ipa_ProfileInformation(H_PieceArticleData* definition, int index) => NativeHeap.Member<H_ProfileInformation>(definition, "profile" + index);

    /// <summary>The profiles of the definition, read from the permanent data: 0, or -1 with the error when one is missing. None is missing here.</summary>
    internal static int Ipa_InitProfileInformationList(H_PieceArticleData* definition, H_Error* error) => 0;

    /// <summary>Whether the opposite profile is drawn.</summary>
    internal static void mdn(H_ProfileInformation* profile, bool show) => NativeHeap.Set(profile, "show", show);

    /// <summary>The items of a list of the definition.</summary>
    internal static IntPtr[] Ipa_Items(void* list) => NativeHeap.Items(list).ToArray();

    internal static void Ipa_Remove(void* list, void* item) => NativeHeap.Items(list).Remove((IntPtr)item);

    internal static void Ipa_Clear(void* list) => NativeHeap.Items(list).Clear();

    internal static void Ipa_Add(void* list, void* item) => NativeHeap.Items(list).Add((IntPtr)item);

    /// <summary>A new variable (name, expression and value as texts, see VariableExpr_Value).</summary>
    internal static H_VariableExpression* Ipa_NewVariable() => NativeHeap.New<H_VariableExpression>();

    /// <summary>A value of an element of the definition (a treatment, a property, a profile, a sub-article's data, the definition).</summary>
    internal static T Ipa_Value<T>(void* element, string field) => NativeHeap.Get<T>(element, field);

    internal static void Ipa_SetValue<T>(void* element, string field, T value) => NativeHeap.Set(element, field, value);

    internal static int SubPieceArticle_IpaId(H_SubPieceArticle* subArticle) => NativeHeap.Get<int>(subArticle, "ipaId");

    internal static int Ipa_Id(void* element) => NativeHeap.Get<int>(element, "ipaId");

    /// <summary>The template the article's machining comes from.</summary>
    internal static string PieceArticle_IpaTemplate(HP_PieceArticleRoot* pieceArticle) => NativeHeap.Get<string>(mee(pieceArticle), "template") ?? "";

    /// <summary>
    /// The article takes the machining elements of the template in place of those of the previous
    /// one. No template is loaded here: the article keeps its elements and names the template.
    /// </summary>
    internal static void PieceArticle_InitializeIpaElements(HP_PieceArticleRoot* pieceArticle, string template, string previousTemplate) => NativeHeap.Set(mee(pieceArticle), "template", template);

    /// <summary>The permanent data that machining needs (the system variables, the profiles): 0 when present. Nothing is missing here.</summary>
    internal static int Ipa_CheckPermanentData(H_Error* error) => 0;

    /// <summary>The choice lists of the permanent data that actions may use: none are loaded.</summary>
    internal static string[] Ipa_ChoiceListDefinitions() => new string[0];

    /// <summary>The colour (ARGB) of a side (1 to 6) of an article in the drawings: the kernel's settings are not here.</summary>
    internal static int Ipa_DirectionColor(int side) => 0;

    /// <summary>The DXF drawing of the article's view.</summary>
    internal static H_Drawing3Ds* PieceArticle_DxfDrawing(HP_PieceArticleRoot* pieceArticle) => NativeHeap.Member<H_Drawing3Ds>(mee(pieceArticle), "dxf");

    #endregion

    #region Drawings in 3-D

    /// <summary>Makes the coordinate system (the zeroed block is the identity).</summary>
    internal static void lbl(H_CsysOn3D* csys)
    {
    }

    internal static H_Drawing3Ds* mdo(H_WindDrawing* drawing) => HN_Manager.win_drawing_provider.H_WindDrawing_GetDrawing3Ds(drawing);

    internal static void mdp(H_Drawing3Ds* target, H_Drawing3Ds* source) => HN_Manager.drawing3Ds_provider.H_Drawing3Ds_Copy(target, source);

    /// <summary>Draws the article's definition seen from the side: the renderer is not here, nothing is drawn.</summary>
    internal static void WindDrawing_DrawDefinition(H_WindDrawing* drawing, HP_PieceArticleRoot* pieceArticle, int side, int[] hiddenSubArticles, int referencePoint, bool allViews, bool coordinateSystem, bool arrowsZoom)
    {
    }

    /// <summary>Draws the article placed by its side on its profiles: nothing is drawn here.</summary>
    internal static void Drawing3Ds_DrawPlacement(H_Drawing3Ds* drawing, HP_PieceArticleRoot* pieceArticle, int side, string profile, double rotation, string oppositeProfile, double oppositeRotation)
    {
    }

    /// <summary>Paints the drawings into the device context: nothing is painted here.</summary>
    internal static void Drawing3Ds_Paint(H_Drawing3Ds* drawing, IntPtr hdc, int width, int height, uint view, double zoom)
    {
    }

    #endregion
}
