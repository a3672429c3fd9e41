using System.Windows.Forms;
using Kernel.dotnet;
using WindLoad;

namespace Presentation.StaticConstruction.Dialog
{
    public partial class WindLoadForm
    {
        /// <summary>The translation context of the wind module's texts.</summary>
        private const string WindLoadTextContext = "ST_WINDLD";

        /// <summary>
        /// Gives the wind module the user's language for its texts: each text of its controls is
        /// looked up among the context's texts and its translation is handed over under the
        /// control's name.
        /// </summary>
        private void TranslateWindLoad()
        {
            Translate(_DLG_WindModuleConfig);
        }

        private void Translate(System.Windows.Forms.Control parent)
        {
            foreach (System.Windows.Forms.Control control in parent.Controls)
            {
                if (!string.IsNullOrEmpty(control.Name) && !string.IsNullOrEmpty(control.Text))
                {
                    int id = HN_Localization.SearchID(WindLoadTextContext, control.Text, eLanguageCode.ENGLISH_UK);
                    if (id >= 0)
                        _DLG_WindModuleConfig.SetTranslationForTxt(control.Name, HN_Localization.Translate(WindLoadTextContext, id, control.Text), id, WindLoadTextContext);
                }
                Translate(control);
            }
        }

        /// <summary>
        /// The factor the normative snow load of the zone is multiplied by, as the wind module of
        /// the chosen country gives it for the kind of construction; NaN when it has none.
        /// </summary>
        private double EvaluateSnowFactorBasedOnSnowZone(int snowZone, int country, DisplayType displayType)
        {
            return _DLG_WindModuleConfig.GetSnowFactor(snowZone, displayType);
        }
    }
}
