// Native-kernel stand-in (not the project's code): the camera functions of the native viewer
// (HGM_Camera_*), used by COpenGL through `using static HGraphicsViewer.Global`. They set the
// view angles of the standard views and move the camera in its plane.
namespace HGraphicsViewer
{
    internal static unsafe class Global
    {
        internal static void HGM_Camera_Set_X_Y_Angles(HGM_Camera* camera, double angleX, double angleY)
        {
            camera->AngleX = angleX;
            camera->AngleY = angleY;
        }

        /// <summary>Moves the view by the given pixels: right and up for positive values.</summary>
        internal static void HGM_Camera_Move_Zplane_And_XYplane(HGM_Camera* camera, int x, int y)
        {
            camera->CenterX -= x / camera->Zoom;
            camera->CenterY -= y / camera->Zoom;
        }

        internal static void HGM_Camera_View_From_Front(HGM_Camera* camera) { HGM_Camera_Set_X_Y_Angles(camera, 0, 0); }

        internal static void HGM_Camera_View_From_Back(HGM_Camera* camera) { HGM_Camera_Set_X_Y_Angles(camera, 0, 180); }

        internal static void HGM_Camera_View_From_Top(HGM_Camera* camera) { HGM_Camera_Set_X_Y_Angles(camera, 90, 0); }

        internal static void HGM_Camera_View_From_Bottom(HGM_Camera* camera) { HGM_Camera_Set_X_Y_Angles(camera, -90, 0); }

        internal static void HGM_Camera_View_From_Left(HGM_Camera* camera) { HGM_Camera_Set_X_Y_Angles(camera, 0, 90); }

        internal static void HGM_Camera_View_From_Right(HGM_Camera* camera) { HGM_Camera_Set_X_Y_Angles(camera, 0, -90); }
    }
}
