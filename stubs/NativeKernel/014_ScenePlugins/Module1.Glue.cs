// Native-kernel stand-in (stubs/NativeKernel/014_ScenePlugins, not the project's code): the native functions
// that 014's C++ glue (src/Module1*.cs) calls, with the signatures of their call sites. Allocation gives zeroed
// native memory and release frees it, a copy copies, a getter of a part of an object hands out one zeroed block
// per object; the drawing tools themselves work in the native CAD engine, which is not here, so the rest
// returns the empty value.
using System;

internal unsafe partial class Module1
{
    internal static void* adbl(ulong a0, ulong a1, bool a2)
    {
        return NativeHeap.Alloc(a0 * a1);
    }

    internal static void adbm(void* a0, ulong a1, ulong a2)
    {
        NativeHeap.Free(a0);
    }

    internal static Native.ga* adcu(Native.ga* a0, Native.ga* a1, ulong a2, ulong a3)
    {
        NativeHeap.Copy(a0, a1, sizeof(Native.ga));
        return a0;
    }

    internal static Native.ga* adpm(Native.ga* a0, Native.ga* a1, ulong a2, ulong a3)
    {
        NativeHeap.Copy(a0, a1, sizeof(Native.ga));
        return a0;
    }

    internal static void aeib(AngleDistancePluginNative* a0, int a1)
    {
    }

    internal static int aeij(Native.ga* a0, void* a1)
    {
        return default;
    }

    internal static float aely(Layouts.bxs* a0)
    {
        return default;
    }

    internal static void aenp(Native.bzd* a0)
    {
    }

    internal static void aenv(Native.bze* a0)
    {
    }

    internal static void aepr(Native.xl* a0, Native.xl* a1)
    {
    }

    internal static HGM_Point3D* aeqb(Native.NativeBlock8Part22 a0, Native.NativeBlock8Part22 a1, HGM_Point3D* a2, Native.bzi* a3)
    {
        // Each by-value range argument is read only through its first pointer-sized field, and a3
        // is ignored. The elements are copied as raw bytes, with no per-element copy step.
        return (HGM_Point3D*)CopyRange(*(void**)&a0, *(void**)&a1, a2);
    }

    internal static void aerw(DiameterDistancePluginNative* a0, int a1)
    {
    }

    internal static void aesk(DistancePluginNative* a0, DistancePluginNative.DIMENSION_STYLE a1)
    {
    }

    internal static void aeto(NativeLayouts.Group35.NativeRecord122* a0, Layouts.PackedVectorSet* a1)
    {
    }

    internal static void aetq(NativeLayouts.Group35.NativeRecord123* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2, Layouts.PackedVectorSet* a3)
    {
    }

    internal static void aets(NativeLayouts.Group35.NativeRecord124* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2)
    {
    }

    internal static void aevo(Native.cga* a0)
    {
    }

    internal static void aewl(Native.cgb* a0)
    {
    }

    internal static void aewr(Native.RangeCgc* a0)
    {
    }

    internal static void aexe(Native.cge* a0)
    {
    }

    internal static void aexu(Native.cgi* a0)
    {
    }

    internal static void aeyk(Native.cgr* a0)
    {
    }

    internal static void aezh(Native.cgu* a0)
    {
    }

    internal static H_Point3D* afdx(Native.NativeBlock8Part30 a0, Native.NativeBlock8Part30 a1, H_Point3D* a2, Native.azz* a3)
    {
        return (H_Point3D*)CopyRange(*(void**)&a0, *(void**)&a1, a2);
    }

    internal static void afjt(Native.cfx* a0)
    {
    }

    internal static void afmo(cb.__l8.clk* a0, IHGM_Canvas* a1)
    {
    }

    internal static Native.cgh* afob(Native.cgh* a0, Native.cgh* a1, Native.cgh* a2, Native.chx* a3)
    {
        // The copy is of raw bytes from a0 up to a1 into a2, and a3 is ignored. The result is the
        // end of the written bytes in a2.
        return (Native.cgh*)CopyRange(a0, a1, a2);
    }

    internal static void ahxc(HelpDimensionPair* a0)
    {
    }

    internal static void ahxn(HelpDimensionPair* a0, Layouts.PackedVectorSet* a1)
    {
    }

    internal static bool ahxp(HelpDimensionPair* a0)
    {
        return default;
    }

    internal static void ahxq(HelpDimensionPairs* a0)
    {
    }

    internal static void ainf(NativeLayouts.Group04.NativeRecord029* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2)
    {
    }

    internal static void ainh(NativeLayouts.Group04.NativeRecord030* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2, Layouts.PackedVectorSet* a3)
    {
    }

    internal static void ainj(NativeLayouts.Group04.NativeRecord028* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2)
    {
    }

    internal static void ainp(HGM_Base* a0, SelectedItem* a1)
    {
    }

    internal static void ainq(NativeLayouts.Group07.NativeRecord053* a0, Layouts.PackedVectorSet a1, HotPoint* a2)
    {
    }

    internal static void ainu(NativeLayouts.Group07.NativeRecord050* a0, HotPoint* a1)
    {
    }

    internal static void ainw(NativeLayouts.Group07.NativeRecord051* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2, Layouts.PackedVectorSet* a3)
    {
    }

    internal static void ainy(NativeLayouts.Group07.NativeRecord049* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2)
    {
    }

    internal static void aioa(NativeLayouts.Group07.NativeRecord047* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2, Layouts.PackedVectorSet* a3)
    {
    }

    internal static void aioc(NativeLayouts.Group07.NativeRecord052* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2)
    {
    }

    internal static void aioe(HGM_Base* a0, SelectedItem* a1)
    {
    }

    internal static void aiof(NativeLayouts.Group05.NativeRecord037* a0, Layouts.PackedVectorSet a1, HotPoint* a2)
    {
    }

    internal static void aion(NativeLayouts.Group05.NativeRecord035* a0, Layouts.PackedVectorSet a1, HotPoint* a2)
    {
    }

    internal static void aiov(NativeLayouts.Group05.NativeRecord038* a0, Layouts.PackedVectorSet a1, HotPoint* a2)
    {
    }

    internal static void aiox(NativeLayouts.Group05.NativeRecord031* a0, Layouts.PackedVectorSet* a1, HotPoint* a2)
    {
    }

    internal static void aioz(HGM_Base* a0, SelectedItem* a1)
    {
    }

    internal static void aipa(NativeLayouts.Group01.NativeRecord007* a0, Layouts.PackedVectorSet a1, HotPoint* a2)
    {
    }

    internal static void aipk(NativeLayouts.Group01.NativeRecord010* a0, Layouts.PackedVectorSet a1, HotPoint* a2)
    {
    }

    internal static void aips(NativeLayouts.Group01.NativeRecord003* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2)
    {
    }

    internal static void aipu(NativeLayouts.Group01.NativeRecord013* a0, Layouts.PackedVectorSet a1, HotPoint* a2)
    {
    }

    internal static void aiqc(NativeLayouts.Group01.NativeRecord015* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2)
    {
    }

    internal static void aiqe(NativeLayouts.Group01.NativeRecord014* a0, Layouts.PackedVectorSet a1, HotPoint* a2)
    {
    }

    internal static void aiqm(NativeLayouts.Group01.NativeRecord017* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2)
    {
    }

    internal static void aiqo(NativeLayouts.Group01.NativeRecord011* a0, Layouts.PackedVectorSet a1, HotPoint* a2)
    {
    }

    internal static void aiqu(HGM_Base* a0, SelectedItem* a1, HGM_Scene* a2)
    {
    }

    internal static void aiqv(k.Core4.ProbeDvx* a0, Layouts.PackedVectorSet a1, HotPoint* a2)
    {
    }

    internal static void airb(k.Core4.ProbeDvy* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2, Layouts.PackedVectorSet* a3)
    {
    }

    internal static void airo(HGM_Base* a0, SelectedItem* a1)
    {
    }

    internal static void airp(NativeLayouts.Group06.NativeRecord041* a0, Layouts.PackedVectorSet a1, HotPoint* a2)
    {
    }

    internal static void airt(NativeLayouts.Group06.NativeRecord046* a0, HotPoint* a1)
    {
    }

    internal static void airv(NativeLayouts.Group06.NativeRecord042* a0, Layouts.PackedVectorSet a1, HotPoint* a2)
    {
    }

    internal static void airz(NativeLayouts.Group06.NativeRecord044* a0, HotPoint* a1)
    {
    }

    internal static void aisc(NativeLayouts.Group09.NativeRecord063* a0, Layouts.PackedVectorSet a1, HotPoint* a2)
    {
    }

    internal static void aisg(NativeLayouts.Group09.NativeRecord062* a0, HotPoint* a1)
    {
    }

    internal static void aisi(NativeLayouts.Group09.NativeRecord066* a0, Layouts.PackedVectorSet a1, HotPoint* a2)
    {
    }

    internal static void aism(NativeLayouts.Group09.NativeRecord055* a0, HotPoint* a1)
    {
    }

    internal static void aiso(NativeLayouts.Group09.NativeRecord060* a0, Layouts.PackedVectorSet a1, HotPoint* a2)
    {
    }

    internal static void aiss(NativeLayouts.Group09.NativeRecord065* a0, HotPoint* a1)
    {
    }

    internal static void aisu(NativeLayouts.Group09.NativeRecord056* a0, Layouts.PackedVectorSet a1, HotPoint* a2)
    {
    }

    internal static void aisw(NativeLayouts.Group09.NativeRecord064* a0, Layouts.PackedVectorSet* a1, HotPoint* a2)
    {
    }

    internal static void aisy(NativeLayouts.Group09.NativeRecord057* a0, HotPoint* a1)
    {
    }

    internal static void aitc(NativeLayouts.Group10.NativeRecord070* a0, Layouts.PackedVectorSet* a1, HotPoint* a2)
    {
    }

    internal static void aitg(NativeLayouts.Group10.NativeRecord069* a0, Layouts.PackedVectorSet* a1, HotPoint* a2)
    {
    }

    internal static void aitk(NativeLayouts.Group10.NativeRecord068* a0, Layouts.PackedVectorSet* a1, HotPoint* a2)
    {
    }

    internal static void aito(NativeLayouts.Group10.NativeRecord067* a0, Layouts.PackedVectorSet* a1, HotPoint* a2)
    {
    }

    internal static void aitt(NativeLayouts.Group12.NativeRecord090* a0, Layouts.PackedVectorSet* a1, HotPoint* a2)
    {
    }

    internal static void aitx(NativeLayouts.Group12.NativeRecord089* a0, Layouts.PackedVectorSet* a1, HotPoint* a2)
    {
    }

    internal static void aiub(NativeLayouts.Group12.NativeRecord093* a0, Layouts.PackedVectorSet* a1, HotPoint* a2)
    {
    }

    internal static void aiuf(NativeLayouts.Group12.NativeRecord088* a0, Layouts.PackedVectorSet* a1, HotPoint* a2)
    {
    }

    internal static void aiuh(NativeLayouts.Group11.NativeRecord075* a0, Layouts.PackedVectorSet a1, HotPoint* a2)
    {
    }

    internal static void aiul(NativeLayouts.Group11.NativeRecord084* a0, HotPoint* a1)
    {
    }

    internal static void aiun(NativeLayouts.Group11.NativeRecord076* a0, Layouts.PackedVectorSet a1, HotPoint* a2)
    {
    }

    internal static void aiup(NativeLayouts.Group11.NativeRecord085* a0, Layouts.PackedVectorSet* a1, HotPoint* a2)
    {
    }

    internal static void aiur(NativeLayouts.Group11.NativeRecord086* a0, HotPoint* a1)
    {
    }

    internal static void aiut(NativeLayouts.Group11.NativeRecord082* a0, Layouts.PackedVectorSet a1, HotPoint* a2)
    {
    }

    internal static void aiuv(NativeLayouts.Group11.NativeRecord077* a0, Layouts.PackedVectorSet* a1, HotPoint* a2)
    {
    }

    internal static void aiux(NativeLayouts.Group11.NativeRecord081* a0, HotPoint* a1)
    {
    }

    internal static void aiuz(NativeLayouts.Group11.NativeRecord078* a0, Layouts.PackedVectorSet a1, HotPoint* a2)
    {
    }

    internal static void aivb(NativeLayouts.Group11.NativeRecord080* a0, Layouts.PackedVectorSet* a1, HotPoint* a2)
    {
    }

    internal static void aivd(NativeLayouts.Group11.NativeRecord079* a0, HotPoint* a1)
    {
    }

    internal static void aoki(k.Core4.ProbeDwc* a0, Layouts.PackedVectorSet* a1, HotPoint* a2)
    {
    }

    internal static void asmx(RadiusDistancePluginNative* a0, int a1)
    {
    }

    internal static void asqy(Native.gbv* a0)
    {
    }

    internal static void asry(Layouts.PackedVectorSet* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2)
    {
    }

    internal static void asrz(Layouts.PackedVectorSet* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2)
    {
    }

    internal static double assi(Layouts.RawBlock16* a0)
    {
        return default;
    }

    internal static void AssignCoa(CoaBlock* a0, CoaBlock* a1)
    {
    }

    internal static void AssignCob(CobBlock* a0, CobBlock* a1)
    {
    }

    internal static void aswy(Native.ghu* a0)
    {
    }

    internal static void asxk(Native.ghx* a0)
    {
    }

    internal static Native.ga* aszq(Native.ga* a0, ulong a1, Native.ga* a2, ulong a3, ulong a4)
    {
        return a0;
    }

    internal static SnapPointVisualizer.TranslatedReferencePoint* atbr(SnapPointVisualizer.TranslatedReferencePoint* a0, SnapPointVisualizer.TranslatedReferencePoint* a1, SnapPointVisualizer.TranslatedReferencePoint* a2, Native.gig* a3)
    {
        return (SnapPointVisualizer.TranslatedReferencePoint*)NativeHeap.Member(a0, "atbr", 64);
    }

    internal static void atcp(OrthoHelper* a0, double a1, Layouts.PackedVectorSet a2, Layouts.PackedVectorSet* a3)
    {
    }

    internal static void atcx(Layouts.PackedVectorSet* a0, Layouts.PackedVectorSet* a1)
    {
    }

    internal static void atds(Native.dye* a0)
    {
    }

    internal static void atdx(Native.RangeDef* a0)
    {
    }

    internal static Native.dyd* atff(Native.dyd* a0, Native.dyd* a1, Native.dyd* a2, Native.glv* a3)
    {
        return (Native.dyd*)NativeHeap.Member(a0, "atff", 64);
    }

    internal static CAD_OBJECT_TYPE atsr(HGM_Base* a0)
    {
        return default;
    }

    internal static void atug(HGM_Point3D* a0, HGM_Point3D* a1)
    {
    }

    internal static OBJECT_GROUP_TYPE atvm(HGM_Group* a0)
    {
        return default;
    }

    internal static HGM_ScenePlugin* atwk(HGM_ScenePlugin* a0)
    {
        return a0;
    }

    internal static void atxa(HGM_Point3D* a0, Layouts.PackedVectorSet* a1)
    {
    }

    internal static Native.bze* atxc(HGM_BoundingBox* a0)
    {
        return (Native.bze*)NativeHeap.Member(a0, "atxc", 64);
    }

    internal static void atyl(HGM_ScenePlugin* a0, Layouts.PackedVectorSet* a1, Vector3Pack a2)
    {
    }

    internal static void* atzq(HGM_Group* a0)
    {
        return default;
    }

    internal static DRAWING_TYPES_INFORMATION auex(H_DrawingTypeInformation* a0)
    {
        return default;
    }

    internal static void CopyPoint3D(H_Point3D* a0, H_Point3D* a1)
    {
        NativeHeap.Copy(a0, a1, sizeof(H_Point3D));
    }

    internal static void @delete(void* a0, void* a1)
    {
        // placement delete: the memory is the caller's
    }

    internal static void @delete(void* a0, ulong a1)
    {
        NativeHeap.Free(a0);
    }

    internal static void DestroyCoa(CoaBlock* a0)
    {
    }

    internal static void DestroyCob(CobBlock* a0)
    {
    }

    internal static void InitDto(NativeLayouts.Group14.NativeRecord099* a0, HotPoint* a1)
    {
    }

    internal static void InitDtu(NativeLayouts.Group14.NativeRecord100* a0, Layouts.PackedVectorSet a1, HotPoint* a2)
    {
    }

    internal static void InitDtx(NativeLayouts.Group13.NativeRecord097* a0, Layouts.PackedVectorSet a1, HotPoint* a2)
    {
    }

    internal static void InitDty(NativeLayouts.Group04.NativeRecord024* a0, HotPoint* a1)
    {
    }

    internal static void InitDua(NativeLayouts.Group04.NativeRecord025* a0, Layouts.PackedVectorSet a1, HotPoint* a2)
    {
    }

    internal static void InitDub(NativeLayouts.Group04.NativeRecord027* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2, Layouts.PackedVectorSet* a3)
    {
    }

    internal static void InvokeClkOnCanvas(ClkHandle* a0, IHGM_Canvas* a1)
    {
    }

    internal static void InvokeCqbOnCanvas(CqbHandle* a0, IHGM_Canvas* a1)
    {
    }

    internal static void InvokeCulOnCanvas(CulHandle* a0, IHGM_Canvas* a1)
    {
    }

    internal static float powf(float a0, int a1)
    {
        return (float)Math.Pow(a0, a1);
    }

    internal static void ResizeGroup(long a0, Layouts.PackedVectorSet a1, int a2, int a3)
    {
        // the object as the glue reads it out of its closure: a pointer held in a long
        ResizeGroup((SelectedVirtualGroup*)a0, a1, a2, a3);
    }

    internal static void ResizeGroup(SelectedVirtualGroup* a0, Layouts.PackedVectorSet a1, int a2, int a3)
    {
    }

    internal static void RotateGroup(long a0, Layouts.PackedVectorSet a1, int a2, int a3)
    {
        // the object as the glue reads it out of its closure: a pointer held in a long
        RotateGroup((SelectedVirtualGroup*)a0, a1, a2, a3);
    }

    internal static void RotateGroup(SelectedVirtualGroup* a0, Layouts.PackedVectorSet a1, int a2, int a3)
    {
    }

    internal static float tanf(float a0)
    {
        return (float)Math.Tan(a0);
    }

    internal static void TidyCup(CupBlock* a0)
    {
    }

    internal static void UpdateHatch(long a0)
    {
        // the object as the glue reads it out of its closure: a pointer held in a long
        UpdateHatch((HGM_Hatch*)a0);
    }

    internal static void UpdateHatch(HGM_Hatch* a0)
    {
    }

    // The same native functions under the names that Module1.LinePolylineRectangle.cs and Module1.HotPointRecordInits.cs call them by.
    internal static void* AllocateBytes(ulong a0, ulong a1, bool a2) => adbl(a0, a1, a2);
    internal static void DeallocateBytes(void* a0, ulong a1, ulong a2) => adbm(a0, a1, a2);
    internal static void InitDuc(NativeLayouts.Group04.NativeRecord029* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2) => ainf(a0, a1, a2);
    internal static void InitDud(NativeLayouts.Group04.NativeRecord030* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2, Layouts.PackedVectorSet* a3) => ainh(a0, a1, a2, a3);
    internal static void InitDue(NativeLayouts.Group04.NativeRecord028* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2) => ainj(a0, a1, a2);
    internal static void InitDuh(NativeLayouts.Group07.NativeRecord050* a0, HotPoint* a1) => ainu(a0, a1);
    internal static void InitDuj(NativeLayouts.Group07.NativeRecord053* a0, Layouts.PackedVectorSet a1, HotPoint* a2) => ainq(a0, a1, a2);
    internal static void InitDuk(NativeLayouts.Group07.NativeRecord051* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2, Layouts.PackedVectorSet* a3) => ainw(a0, a1, a2, a3);
    internal static void InitDul(NativeLayouts.Group07.NativeRecord049* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2) => ainy(a0, a1, a2);
    internal static void InitDum(NativeLayouts.Group07.NativeRecord047* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2, Layouts.PackedVectorSet* a3) => aioa(a0, a1, a2, a3);
    internal static void InitDun(NativeLayouts.Group07.NativeRecord052* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2) => aioc(a0, a1, a2);
    internal static void InitDup(NativeLayouts.Group05.NativeRecord037* a0, Layouts.PackedVectorSet a1, HotPoint* a2) => aiof(a0, a1, a2);
    internal static void InitDut(NativeLayouts.Group05.NativeRecord035* a0, Layouts.PackedVectorSet a1, HotPoint* a2) => aion(a0, a1, a2);
    internal static void InitDuw(NativeLayouts.Group05.NativeRecord031* a0, Layouts.PackedVectorSet* a1, HotPoint* a2) => aiox(a0, a1, a2);
    internal static void InitDux(NativeLayouts.Group05.NativeRecord038* a0, Layouts.PackedVectorSet a1, HotPoint* a2) => aiov(a0, a1, a2);
    internal static void InitDva(NativeLayouts.Group01.NativeRecord007* a0, Layouts.PackedVectorSet a1, HotPoint* a2) => aipa(a0, a1, a2);
    internal static void InitDvf(NativeLayouts.Group01.NativeRecord010* a0, Layouts.PackedVectorSet a1, HotPoint* a2) => aipk(a0, a1, a2);
    internal static void InitDvh(NativeLayouts.Group01.NativeRecord003* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2) => aips(a0, a1, a2);
    internal static void InitDvk(NativeLayouts.Group01.NativeRecord013* a0, Layouts.PackedVectorSet a1, HotPoint* a2) => aipu(a0, a1, a2);
    internal static void InitDvm(NativeLayouts.Group01.NativeRecord015* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2) => aiqc(a0, a1, a2);
    internal static void InitDvp(NativeLayouts.Group01.NativeRecord014* a0, Layouts.PackedVectorSet a1, HotPoint* a2) => aiqe(a0, a1, a2);
    internal static void InitDvr(NativeLayouts.Group01.NativeRecord017* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2) => aiqm(a0, a1, a2);
    internal static void InitDvu(NativeLayouts.Group01.NativeRecord011* a0, Layouts.PackedVectorSet a1, HotPoint* a2) => aiqo(a0, a1, a2);
    internal static void InitDvx(k.Core4.ProbeDvx* a0, Layouts.PackedVectorSet a1, HotPoint* a2) => aiqv(a0, a1, a2);
    internal static void InitDvy(k.Core4.ProbeDvy* a0, Layouts.PackedVectorSet* a1, Layouts.PackedVectorSet* a2, Layouts.PackedVectorSet* a3) => airb(a0, a1, a2, a3);
    internal static void InitDwc(k.Core4.ProbeDwc* a0, Layouts.PackedVectorSet* a1, HotPoint* a2) => aoki(a0, a1, a2);
    internal static void InitDwe(NativeLayouts.Group06.NativeRecord046* a0, HotPoint* a1) => airt(a0, a1);
    internal static void InitDwg(NativeLayouts.Group06.NativeRecord041* a0, Layouts.PackedVectorSet a1, HotPoint* a2) => airp(a0, a1, a2);
    internal static void InitDwh(NativeLayouts.Group06.NativeRecord044* a0, HotPoint* a1) => airz(a0, a1);
    internal static void InitDwj(NativeLayouts.Group06.NativeRecord042* a0, Layouts.PackedVectorSet a1, HotPoint* a2) => airv(a0, a1, a2);
    internal static void InitDwk(NativeLayouts.Group09.NativeRecord062* a0, HotPoint* a1) => aisg(a0, a1);
    internal static void InitDwm(NativeLayouts.Group09.NativeRecord063* a0, Layouts.PackedVectorSet a1, HotPoint* a2) => aisc(a0, a1, a2);
    internal static void InitDwn(NativeLayouts.Group09.NativeRecord055* a0, HotPoint* a1) => aism(a0, a1);
    internal static void InitDwp(NativeLayouts.Group09.NativeRecord066* a0, Layouts.PackedVectorSet a1, HotPoint* a2) => aisi(a0, a1, a2);
    internal static void InitDwq(NativeLayouts.Group09.NativeRecord065* a0, HotPoint* a1) => aiss(a0, a1);
    internal static void InitDws(NativeLayouts.Group09.NativeRecord060* a0, Layouts.PackedVectorSet a1, HotPoint* a2) => aiso(a0, a1, a2);
    internal static void InitDwt(NativeLayouts.Group09.NativeRecord057* a0, HotPoint* a1) => aisy(a0, a1);
    internal static void InitDwu(NativeLayouts.Group09.NativeRecord064* a0, Layouts.PackedVectorSet* a1, HotPoint* a2) => aisw(a0, a1, a2);
    internal static void InitDwv(NativeLayouts.Group09.NativeRecord056* a0, Layouts.PackedVectorSet a1, HotPoint* a2) => aisu(a0, a1, a2);
    internal static void InitDww(NativeLayouts.Group10.NativeRecord070* a0, Layouts.PackedVectorSet* a1, HotPoint* a2) => aitc(a0, a1, a2);

    /// <summary>Copies the bytes from first up to last to dest and returns the end of the copy.</summary>
    private static void* CopyRange(void* first, void* last, void* dest)
    {
        // The byte count comes from the distance between the two pointers. For example, three
        // 24-byte elements give n = 72, so 72 bytes are copied and the result is dest + 72. When
        // last is not past first, nothing is copied.
        long n = (byte*)last - (byte*)first;
        if (n > 0) Buffer.MemoryCopy(first, dest, n, n);
        return (byte*)dest + n;
    }
}
