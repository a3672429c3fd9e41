// Native-kernel stand-in (not the project's code): the native functions that the 028 wrappers
// call through Module1, with the signatures of their call sites. They keep what the wrappers
// set, hand out zeroed native memory and return empty values otherwise (see NativeHeap).
using System;
using System.Collections.Generic;

internal unsafe partial class Module1
{
    internal static SceneGraph.GraphElement* Billboard_New(GlmSharp.vec3 a0, GlmSharp.vec3 a1)
    {
        return NativeHeap.New<SceneGraph.GraphElement>();
    }

    internal static void Billboard_SetAlwaysUpward(SceneGraph.GraphElement* a0, bool a1)
    {
    }

    internal static void Block_AddFace(SceneGraph.Mesh* a0, GlmSharp.vec2* a1, int a2, GlmSharp.mat4 a3)
    {
    }

    internal static SceneGraph.Mesh* Block_New()
    {
        return NativeHeap.New<SceneGraph.Mesh>();
    }

    internal static GlmSharp.vec3 Camera_CastDirection(SceneGraph.Camera* a0, int a1, int a2)
    {
        return default;
    }

    internal static GlmSharp.vec3 Camera_CastOrigin(SceneGraph.Camera* a0, int a1, int a2)
    {
        return default;
    }

    internal static void Camera_FocusElements(SceneGraph.Camera* a0, HP_Blob* a1, void** a2, int a3)
    {
    }

    internal static float Camera_GetDistFromVisionCenter(SceneGraph.Camera* a0)
    {
        return NativeHeap.Get<float>(a0, "Camera_GetDistFromVisionCenter");
    }

    internal static bool Camera_GetGridSlide(SceneGraph.Camera* a0)
    {
        return NativeHeap.Get<bool>(a0, "Camera_GetGridSlide");
    }

    internal static GlmSharp.vec3 Camera_GetLookDirection(SceneGraph.Camera* a0)
    {
        return NativeHeap.Get<GlmSharp.vec3>(a0, "Camera_GetLookDirection");
    }

    internal static GlmSharp.vec3 Camera_GetVisionCenter(SceneGraph.Camera* a0)
    {
        return NativeHeap.Get<GlmSharp.vec3>(a0, "Camera_GetVisionCenter");
    }

    internal static SceneGraph.Camera* Camera_New(float a0, float a1, GlmSharp.vec3 a2, float a3, float a4, float a5)
    {
        return NativeHeap.New<SceneGraph.Camera>();
    }

    internal static void Camera_Pan(SceneGraph.Camera* a0, GlmSharp.vec2 a1, GlmSharp.vec2 a2)
    {
    }

    internal static GlmSharp.vec3 Camera_Position(SceneGraph.Camera* a0)
    {
        return default;
    }

    internal static GlmSharp.mat4 Camera_ProjectionMatrix(SceneGraph.Camera* a0)
    {
        return default;
    }

    internal static GlmSharp.vec2 Camera_ProjectToViewport(SceneGraph.Camera* a0, GlmSharp.vec3 a1)
    {
        return default;
    }

    internal static void Camera_Rotate(SceneGraph.Camera* a0, GlmSharp.vec2 a1, GlmSharp.vec2 a2)
    {
    }

    internal static void Camera_SetDistFromVisionCenter(SceneGraph.Camera* a0, float a1)
    {
        NativeHeap.Set(a0, "Camera_GetDistFromVisionCenter", a1);
    }

    internal static void Camera_SetGridSlide(SceneGraph.Camera* a0, bool a1)
    {
        NativeHeap.Set(a0, "Camera_GetGridSlide", a1);
    }

    internal static void Camera_SetLookDirection(SceneGraph.Camera* a0, GlmSharp.vec3 a1)
    {
        NativeHeap.Set(a0, "Camera_GetLookDirection", a1);
    }

    internal static void Camera_SetVisionCenter(SceneGraph.Camera* a0, GlmSharp.vec3 a1)
    {
        NativeHeap.Set(a0, "Camera_GetVisionCenter", a1);
    }

    internal static GlmSharp.mat4 Camera_ViewMatrix(SceneGraph.Camera* a0)
    {
        return default;
    }

    internal static SceneGraph.Mesh* Cylinder_New(int a0, float a1, int a2)
    {
        return NativeHeap.New<SceneGraph.Mesh>();
    }

    internal static SceneGraph.GraphElement* Dimension_New(GlmSharp.vec3 a0, GlmSharp.vec3 a1, GlmSharp.vec3 a2, float a3)
    {
        return NativeHeap.New<SceneGraph.GraphElement>();
    }

    internal static void Dimension_SetMaxSize(SceneGraph.GraphElement* a0, float a1)
    {
    }

    internal static void Edge_AddCrossSection(SceneGraph.Mesh* a0, GlmSharp.vec2* a1, int a2)
    {
    }

    internal static void Edge_AddCutPlane(SceneGraph.Mesh* a0, bool a1, GlmSharp.vec3 a2, GlmSharp.vec3 a3)
    {
    }

    internal static GlmSharp.vec3 Edge_Center(SceneGraph.Mesh* a0)
    {
        return default;
    }

    internal static SceneGraph.Mesh* Edge_New(GlmSharp.mat4 a0, float a1, bool a2, bool a3)
    {
        return NativeHeap.New<SceneGraph.Mesh>();
    }

    internal static void Edge_SetBasic(SceneGraph.Mesh* a0, bool a1)
    {
    }

    internal static void Edge_SetDisplayDir(SceneGraph.Mesh* a0, bool a1)
    {
    }

    internal static SceneGraph.Mesh* EndEdge_New()
    {
        return NativeHeap.New<SceneGraph.Mesh>();
    }

    internal static void GraphElement_Delete(SceneGraph.GraphElement* a0)
    {
        NativeHeap.Free(a0);
    }

    internal static GlmSharp.mat4 GraphElement_GetTransform(SceneGraph.GraphElement* a0)
    {
        return NativeHeap.Get<GlmSharp.mat4>(a0, "GraphElement_GetTransform");
    }

    internal static bool GraphElement_GetPickable(SceneGraph.GraphElement* a0)
    {
        return NativeHeap.Get<bool?>(a0, "GraphElement_GetPickable") ?? true;
    }

    /// <summary>A native node is created visible.</summary>
    internal static bool GraphElement_GetVisible(SceneGraph.GraphElement* a0)
    {
        return NativeHeap.Get<bool?>(a0, "GraphElement_GetVisible") ?? true;
    }

    internal static bool GraphElement_Intersect(SceneGraph.GraphElement* a0, GlmSharp.vec3 a1, GlmSharp.vec3 a2, out float a3)
    {
        a3 = 0;
        return false;
    }

    internal static SceneGraph.GraphElement* GraphElement_New()
    {
        return NativeHeap.New<SceneGraph.GraphElement>();
    }

    internal static void GraphElement_Postrender(SceneGraph.GraphElement* a0)
    {
    }

    internal static void GraphElement_SetColor(SceneGraph.GraphElement* a0, GlmSharp.vec4 a1)
    {
    }

    internal static void GraphElement_SetMaterial(SceneGraph.GraphElement* a0, float a1, GlmSharp.vec3 a2, GlmSharp.vec3 a3, float a4)
    {
    }

    internal static void GraphElement_SetPickable(SceneGraph.GraphElement* a0, bool a1)
    {
        NativeHeap.Set(a0, "GraphElement_GetPickable", a1);
    }

    internal static void GraphElement_SetPosition(SceneGraph.GraphElement* a0, GlmSharp.vec3 a1)
    {
    }

    internal static void GraphElement_SetTransform(SceneGraph.GraphElement* a0, GlmSharp.mat4 a1)
    {
        NativeHeap.Set(a0, "GraphElement_GetTransform", a1);
    }

    internal static void GraphElement_SetVisible(SceneGraph.GraphElement* a0, bool a1)
    {
        NativeHeap.Set(a0, "GraphElement_GetVisible", a1);
    }

    internal static void GraphElement_UpdateBoundingBox(SceneGraph.GraphElement* a0)
    {
    }

    internal static SceneGraph.GraphElement* Grid_New()
    {
        return NativeHeap.New<SceneGraph.GraphElement>();
    }

    internal static void Grid_Update(SceneGraph.GraphElement* a0, SceneGraph.GraphElement* a1)
    {
    }

    internal static void hhy(void* a0, HP_Blob* a1, HP_Blob* a2)
    {
    }

    internal static void hhz(void* a0, bool a1)
    {
        NativeHeap.Set(a0, "Perspective", a1);
    }

    internal static float hia(void* a0)
    {
        return default;
    }

    internal static float hib(void* a0)
    {
        return default;
    }

    internal static void hif(void* a0)
    {
    }

    internal static void hig(void* a0)
    {
    }

    internal static void hih(void* a0)
    {
    }

    internal static void hii(void* a0)
    {
    }

    internal static void hij(void* a0)
    {
    }

    internal static void hik(void* a0)
    {
    }

    internal static void hil(void* a0)
    {
    }

    internal static void him(void* a0)
    {
    }

    internal static void hir(void* a0, float a1)
    {
    }

    internal static void his(void* a0, int a1, int a2)
    {
    }

    internal static void hjx(SceneGraph.Infill* a0, bool a1)
    {
    }

    internal static void hjy(SceneGraph.Infill* a0, bool a1)
    {
    }

    internal static void hjz(SceneGraph.Infill* a0, bool a1)
    {
    }

    internal static void hlp(SceneGraph.SGLineGroup* a0, SceneGraph.Line* a1)
    {
    }

    internal static void hlw(SceneGraph.SGShape* a0, SceneGraph.SGPolygon* a1)
    {
    }

    internal static SceneGraph.ImageLabel* ImageLabel_New()
    {
        return NativeHeap.New<SceneGraph.ImageLabel>();
    }

    internal static void ImageLabel_SetTexture(SceneGraph.ImageLabel* a0, SceneGraph.Texture* a1)
    {
    }

    internal static void Infill_AddSymbolLine(SceneGraph.Infill* a0, GlmSharp.vec2* a1, int a2, int a3)
    {
    }

    internal static void Infill_ClearSymbolLines(SceneGraph.Infill* a0)
    {
    }

    internal static SceneGraph.Infill* Infill_New()
    {
        return NativeHeap.New<SceneGraph.Infill>();
    }

    internal static void Infill_SetPolygon(SceneGraph.Infill* a0, GlmSharp.vec2* a1, int a2)
    {
    }

    internal static GlmSharp.vec2 Label_BoundingRect(SceneGraph.Label* a0)
    {
        return default;
    }

    internal static SceneGraph.Label* Label_New(char* a0)
    {
        return NativeHeap.New<SceneGraph.Label>();
    }

    internal static SceneGraph.Line* Line_New(GlmSharp.vec3 a0, GlmSharp.vec3 a1, GlmSharp.vec4 a2)
    {
        return NativeHeap.New<SceneGraph.Line>();
    }

    internal static void Line_Set(SceneGraph.Line* a0, GlmSharp.vec3 a1, GlmSharp.vec3 a2)
    {
    }

    internal static SceneGraph.GraphElement* Node_New()
    {
        return NativeHeap.New<SceneGraph.GraphElement>();
    }

    internal static SceneGraph.Pyramid* Pyramid_New(GlmSharp.vec2* a0, int a1, int a2)
    {
        return NativeHeap.New<SceneGraph.Pyramid>();
    }

    internal static SceneGraph.GraphElement* RelativeScale_New(float a0, float a1, float a2)
    {
        return NativeHeap.New<SceneGraph.GraphElement>();
    }

    internal static void Scene_Delete(SceneGraph.Scene* a0)
    {
        NativeHeap.Free(a0);
    }

    internal static void Scene_Invalidate(SceneGraph.Scene* a0, SceneGraph.GraphElement* a1)
    {
    }

    internal static SceneGraph.Scene* Scene_New()
    {
        return NativeHeap.New<SceneGraph.Scene>();
    }

    internal static void Scene_PrerenderDX(SceneGraph.Scene* a0)
    {
    }

    internal static void Scene_PrerenderGL(SceneGraph.Scene* a0)
    {
    }

    internal static void Scene_RenderDX(SceneGraph.Scene* a0, void* a1)
    {
    }

    internal static void Scene_RenderGL(SceneGraph.Scene* a0)
    {
    }

    internal static SceneGraph.GraphElement* Scene_Root(SceneGraph.Scene* a0)
    {
        return NativeHeap.Member<SceneGraph.GraphElement>(a0, "Scene_Root");
    }

    internal static void Scene_SetCamera(SceneGraph.Scene* a0, SceneGraph.Camera* a1)
    {
    }

    internal static void Scene_SetDevicePtr(void* a0)
    {
    }

    internal static SceneGraph.SGLineGroup* SGLineGroup_New()
    {
        return NativeHeap.New<SceneGraph.SGLineGroup>();
    }

    internal static SceneGraph.Sphere* Sphere_New(int a0, int a1)
    {
        return NativeHeap.New<SceneGraph.Sphere>();
    }

    internal static void Texture_Delete(SceneGraph.Texture* a0)
    {
        NativeHeap.Free(a0);
    }

    internal static SceneGraph.Texture* Texture_New(byte* a0, int a1, int a2, int a3)
    {
        return NativeHeap.New<SceneGraph.Texture>();
    }

    internal static bool Camera_GetPerspective(void* a0)
    {
        return NativeHeap.Get<bool>(a0, "Perspective");
    }

    internal static SceneGraph.Pyramid* Camera_CastPyramid(SceneGraph.Camera* a0, int a1, int a2, int a3, int a4)
    {
        return NativeHeap.New<SceneGraph.Pyramid>();
    }

    internal static bool GraphElement_InVolume(SceneGraph.GraphElement* a0, SceneGraph.Pyramid* a1, bool a2)
    {
        return false;
    }

    internal static bool GraphElement_GetBackground(SceneGraph.GraphElement* a0)
    {
        return NativeHeap.Get<bool>(a0, "Background");
    }

    internal static void GraphElement_SetBackground(SceneGraph.GraphElement* a0, bool a1)
    {
        NativeHeap.Set(a0, "Background", a1);
    }

    internal static void Infill_SetShowSymbol(SceneGraph.Infill* a0, bool a1)
    {
    }

    internal static SceneGraph.GraphElement* Dot_New(GlmSharp.vec3 a0, GlmSharp.vec4 a1)
    {
        return NativeHeap.New<SceneGraph.GraphElement>();
    }
}
