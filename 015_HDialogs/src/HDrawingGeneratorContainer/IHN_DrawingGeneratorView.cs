using System;
using System.Collections.Generic;
using HDialogsDataModels;

namespace HDrawingGeneratorContainer
{
    /// <summary>
    /// The drawing generator's view as its presenter drives it: the pages (one drawing scene
    /// each), the tool states, the zoom and the properties of the selection.
    /// </summary>
    public interface IHN_DrawingGeneratorView
    {
        void SetPresenter(IHN_DrawingGeneratorPresenter presenter);
        void OpenView();
        void AddDrawing(HN_DrawingGeneratorScene scene, bool switchToNewScene);
        void AddDrawingOnIndex(HN_DrawingGeneratorScene scene, int dstIndx, bool switchToNewScene);
        void SetActiveTab(int index);
        void SetScene(IntPtr scenePointer);
        void CleanUpScene();
        void DisableScene();
        void LoadTextures();
        void OnLayoutEnd();
        void ZoomWindow();
        void ZoomAll();
        void ZoomIn();
        void ZoomOut();
        void SetProperty(List<HN_Property> properties);
        void SelectionWasChanged(bool canRemove, bool canGroup, bool canDisolveGroup, bool canRotate, bool canMirror, bool canMirrorVertically, bool canMirrorHorizontally);
        void SetRenderMode(bool mode3d);
        bool GetRenderMode();
        void SetCoordSystem(bool coordSystem);
        bool GetCoordSystem();
        void SetSnapMode(bool snapMode);
        bool GetSnapMode();
    }
}
