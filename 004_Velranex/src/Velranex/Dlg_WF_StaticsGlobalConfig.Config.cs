using System.Windows.Forms;

namespace Velranex
{
	public partial class Dlg_WF_StaticsGlobalConfig
	{
		/// <summary>
		/// Opens the dialog on the statics settings it edits: the countries of their list (the
		/// current one, or the first, chosen), the load case types and the colours kept.
		/// </summary>
		public unsafe Dlg_WF_StaticsGlobalConfig(HN_StaticsGlobalConfig config) : this()
		{
			m_GlobalConfig = config;
			m_bInitState = true;
			Translate();
			InitLoadCaseTypes();
			InitPictures();
			if (!config.GetNodeColor().IsEmpty)
			{
				LoadColors();
			}
			H_StaticsConfigList* countries = global::Module1.pgf(config.Config());
			H_StaticsConfigItem* current = global::Module1.pgj(countries);
			int selected = 0;
			foreach (System.IntPtr item in global::Module1.StaticsConfigList_Items(countries))
			{
				if ((H_StaticsConfigItem*)item == current)
				{
					selected = cbCurrentCountry.Items.Count;
				}
				cbCurrentCountry.Items.Add(new CountryInfo(global::Module1.StaticsConfigItem_Id((H_StaticsConfigItem*)item), global::Module1.StaticsConfigItem_Name((H_StaticsConfigItem*)item)));
			}
			m_bInitState = false;
			if (cbCurrentCountry.Items.Count > 0)
			{
				cbCurrentCountry.SelectedIndex = selected;
			}
		}

		/// <summary>The controls that show a value of the country's settings; the kernel keeps each under the control's name.</summary>
		private Control[] StaticConfigControls()
		{
			return new Control[]
			{
				cbStaticsEnabled, cbStaticsUseLength, cbStaticsUseThermalVerification, txtMinRatio, txtMaxRatio,
				txtStaticConfWindLoad, txtStaticConfSnowLoad, txtStaticConfBarrierLoad, rbStaticConfigVertical, rbStaticConfigNonVertical, rbisPin, rbisRigid,
				txtStaticConfLimitDeflectMullionAbsolute, txtStaticConfLimitDeflectMullionRelative, txtStaticLength1,
				txtStaticConfLimitDeflectTransomAbsolute, txtStaticConfLimitDeflectTransomRelative, txtStaticLength2,
				txtStaticsGlassAbsolute, txtStaticConfLimitDeflectGlassRelative, txtStaticLength3,
				rbStaticConfGlazingPosAbsolute, txtStaticConfGlazingPosAbsolute, rbStaticConfGlazingPosRelative, txtStaticConfGlazingPosRelative, txtStaticLength4,
				velranexLabelAluT6, txtEmodule1, txtThermalExpansion1, txtResistance1, txtDensity1, textBoxXPoisson1,
				velranexLabelFloatGlass, txtEModule2, txtThermalExpansion2, txtResistance2, txtDensity2, textBoxXPoisson2,
				velranexLabelTemperedGlass, txtEModule3, txtThermalExpansion3, txtResistance3, txtDensity3, textBoxXPoisson3,
				cssLabelArgon, txtEModule4, txtThermalExpansion4, txtResistance4, txtDensity4, textBoxXPoisson4,
				velranexNumericTextBoxLoadIncrementNumber, velranexNumericTextBoxToleranceDisp, velranexNumericTextBoxTotalResidualForces,
				velranexRadioButtonMeshElementSize, velranexNumericTextBoxMeshSize, velranexRadioButtonMeshElementsNo, velranexNumericTextBoxMesNoElements, velranexNumericTextBoxPressure,
			};
		}

		/// <summary>Shows the current country's settings: its values and its load cases.</summary>
		private unsafe void InitStaticConfigFromObject()
		{
			if (m_pCurrentConfig == null)
			{
				return;
			}
			foreach (Control control in StaticConfigControls())
			{
				string value = global::Module1.StaticConfig_Value_get(m_pCurrentConfig, control.Name) ?? "";
				if (control is CheckBox check)
				{
					check.Checked = value == "1";
				}
				else if (control is RadioButton radio)
				{
					radio.Checked = value == "1";
				}
				else
				{
					control.Text = value;
				}
			}
			dataTableLcConf.Rows.Clear();
			foreach (object[] loadCase in global::Module1.StaticConfig_LoadCases_get(m_pCurrentConfig))
			{
				dataTableLcConf.Rows.Add(loadCase);
			}
		}

		/// <summary>Writes the values and the load cases shown back to the current country's settings.</summary>
		private unsafe void SaveStaticConfigControlsToObject()
		{
			if (m_pCurrentConfig == null)
			{
				return;
			}
			foreach (Control control in StaticConfigControls())
			{
				string value = control is CheckBox check ? (check.Checked ? "1" : "0")
					: control is RadioButton radio ? (radio.Checked ? "1" : "0")
					: control.Text;
				global::Module1.StaticConfig_Value_set(m_pCurrentConfig, control.Name, value);
			}
			global::Module1.StaticConfig_LoadCases_set(m_pCurrentConfig, dataTableLcConf.Rows);
		}

		/// <summary>The dialog closed with OK: the country's settings and the colours are kept.</summary>
		private void SaveControlsToObjects()
		{
			SaveStaticConfigControlsToObject();
			if (m_GlobalConfig != null)
			{
				SaveColors();
			}
		}
	}
}
