/*
 * Small label control that names the current camera view. InitializeLanguage fills a map from each
 * fixed view to its translated name, and DisplayViewInformation looks the name up or hides the
 * control. InitializeLanguage must therefore run before any view other than the three hidden ones
 * is shown.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Translation = Presentation.Winforms.Translation.H_Translate;
using Framework3D.VirtualDatabase;


namespace FwkEditor3D
{
    public partial class OnScreenViewInfo : UserControl
    {
        private Dictionary<CameraDefaultView, string> translatedViewName;        

        public OnScreenViewInfo()
        {
            translatedViewName = new Dictionary<CameraDefaultView, string>();
            InitializeComponent();
        }

        public void DisplayViewInformation( CameraDefaultView viewType )
        {
            if ((viewType == CameraDefaultView.Perspective) || (viewType == CameraDefaultView.PerspectiveInversed) || (viewType == CameraDefaultView.Undefined))
            {
                lbView.Text = "";
                Visible = false;
                return;
            }
            // A view with no entry throws KeyNotFoundException here, and so does every view before
            // InitializeLanguage has run.
            lbView.Text = translatedViewName[viewType];
            Visible = true;
        }

        public void InitializeLanguage(ref Translation aTranslation, BuildingTypeEnum BuildingType)
        {
            // Recessed gables and dormers call Front and Back the external and internal views.
            // Dictionary.Add throws ArgumentException on the repeated keys if this method runs
            // twice.
            if((BuildingType == BuildingTypeEnum.RecessedGable) || (BuildingType == BuildingTypeEnum.Dormer) )
            {
                translatedViewName.Add(CameraDefaultView.Front, aTranslation.TranslateMessage("FRMW3D", 245, "External view"));
                translatedViewName.Add(CameraDefaultView.Back, aTranslation.TranslateMessage("FRMW3D", 246, "Internal view"));
            }
            else
            {
                translatedViewName.Add(CameraDefaultView.Front, aTranslation.TranslateMessage("FRMW3D", 239, "Front view"));
                translatedViewName.Add(CameraDefaultView.Back, aTranslation.TranslateMessage("FRMW3D", 240, "Back view"));
            }
            translatedViewName.Add(CameraDefaultView.Top, aTranslation.TranslateMessage("FRMW3D", 241, "Top view"));
            translatedViewName.Add(CameraDefaultView.Bottom, aTranslation.TranslateMessage("FRMW3D", 242, "Bottom view"));
            translatedViewName.Add(CameraDefaultView.Right, aTranslation.TranslateMessage("FRMW3D", 243, "Right view"));
            translatedViewName.Add(CameraDefaultView.Left, aTranslation.TranslateMessage("FRMW3D", 244, "Left view"));
        }
    }
}
