/*
 * Keeps the dialog's colour settings and per-country static settings in step with the shared
 * configuration. The colour labels hold the working copy of each colour. LoadColors fills them
 * from m_GlobalConfig, the ColorDialog handlers overwrite them when the user picks a colour, and
 * SaveColors writes them back. Each colour change is also copied onto sample picture boxes through
 * SetColor, then redrawn through InvalidateControls. Choosing a country repoints m_pCurrentConfig,
 * and InitStaticConfigFromObject then shows that configuration's values.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Velranex
{
	public partial class Dlg_WF_StaticsGlobalConfig : Form, HPermissionManagement.HIPermission
	{
		/// <summary>
		/// Control values are written back to the objects only when the dialog closes with
		/// DialogResult.Yes. Any other result, such as a cancel or the window's close box, leaves
		/// the objects as the controls last saved them.
		/// </summary>
		private void Dlg_WF_StaticsGlobalConfig_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (base.DialogResult == DialogResult.Yes)
			{
				this.SaveControlsToObjects();
			}
		}

		private void TableLcNewRow(object sender, DataTableNewRowEventArgs e)
		{
		}

		private void TableLcRowChanged(object sender, DataColumnChangeEventArgs e)
		{
		}

		private void TableLcRowChanging(object sender, DataColumnChangeEventArgs e)
		{
		}

		/// <summary>
		/// double.ToString() with no arguments uses the current culture. Under a German culture,
		/// 1.5 prints as "1,5", not "1.5".
		/// </summary>
		private string prindDouble(double val)
		{
			return val.ToString();
		}

		/// <summary>
		/// SelectionChangeCommitted is raised only when the user commits a choice, not when code
		/// sets the selection. So this save runs only for user-driven changes of country.
		/// </summary>
		private void cbCurrentCountry_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.SaveStaticConfigControlsToObject();
		}

		/// <summary>
		/// The reset works only while a country's configuration is selected. With a null
		/// m_pCurrentConfig, nothing is reset, including the colours.
		/// </summary>
		private unsafe void btnStaticConfReset_Click(object sender, EventArgs e)
		{
			H_StaticConfig* currentConfig = this.m_pCurrentConfig;
			if (currentConfig != null)
			{
				// Module1.pgg receives the current configuration pointer together with
				// language_type.deutsch. The controls are reloaded afterwards so that they show
				// whatever pgg left in that configuration.
				global::Module1.pgg(currentConfig, language_type.deutsch);
				this.InitStaticConfigFromObject();
				// The colour reset handler runs with the same sender and event args, so one click
				// resets both the static settings and the colours.
				this.btbResetColor_Click(sender, e);
			}
		}

		private unsafe void cbCurrentCountry_SelectedIndexChanged(object sender, EventArgs e)
		{
			// m_bInitState blocks this handler while the form is being initialised. Without the
			// guard, filling the combo box would already repoint m_pCurrentConfig and reload the
			// controls.
			if (!this.m_bInitState)
			{
				// The list comes from Module1.pgf on the configuration that
				// m_GlobalConfig.Config() returns. If pgf yields null, the handler does nothing.
				H_StaticsConfigList* configList = global::Module1.pgf(this.m_GlobalConfig.Config());
				if (configList != null)
				{
					// The selected item is cast to CountryInfo, and its ID is handed to
					// Module1.pgh together with the list. The combo box must therefore hold
					// CountryInfo items, and something must be selected, because a null item would
					// throw when .ID is read.
					global::Module1.pgh(configList, ((CountryInfo)this.cbCurrentCountry.SelectedItem).ID);
					// Module1.pgj is checked for null before it is dereferenced. If it is null,
					// m_pCurrentConfig keeps pointing at the previous country's configuration.
					if (global::Module1.pgj(configList) != null)
					{
						// m_pCurrentConfig is replaced before InitStaticConfigFromObject runs, so
						// the controls are refilled from the newly selected configuration rather
						// than the old one.
						this.m_pCurrentConfig = global::Module1.pgl(global::Module1.pgj(configList));
						this.InitStaticConfigFromObject();
					}
				}
			}
		}

		/// <summary>
		/// Sets fixed ARGB defaults on the colour labels and assigns OldColor on the sample picture
		/// boxes. All values here are hardcoded, and none is read from m_GlobalConfig.
		/// </summary>
		private void InitPictures()
		{
			Color backColor = Color.FromArgb(255, 255, 255, 0);
			this.lblNodeColor.BackColor = backColor;
			Color color = Color.FromArgb(255, 0, 255, 0);
			this.lblBeamColorValid.BackColor = color;
			Color color2 = Color.FromArgb(255, 255, 0, 128);
			this.lblBeamColorInvalid.BackColor = color2;
			Color color3 = Color.FromArgb(255, 255, 237, 241);
			this.lblBeamColorNeutral.BackColor = color3;
			Color color4 = Color.FromArgb(255, 255, 127, 39);
			this.lblBeamColorNearlyValid.BackColor = color4;
			Color color5 = Color.FromArgb(255, 255, 255, 75);
			this.lblFixedJoinOutColor.BackColor = color5;
			Color color6 = Color.FromArgb(255, 0, 0, 255);
			this.lblFixedJointColorIn.BackColor = color6;
			Color color7 = Color.FromArgb(255, 0, 0, 255);
			this.lblMovJointColorIn.BackColor = color7;
			Color color8 = Color.FromArgb(255, 255, 255, 75);
			this.lblMovJointColorOut.BackColor = color8;
			Color color9 = Color.FromArgb(255, 255, 0, 0);
			this.lblPanelColorSelected.BackColor = color9;
			Color color10 = Color.FromArgb(255, 150, 215, 250);
			this.lblPanelColorUnSelected.BackColor = color10;
			Color color11 = Color.FromArgb(255, 255, 255, 0);
			this.lblPointLoadColorBack.BackColor = color11;
			Color color12 = Color.FromArgb(255, 255, 255, 0);
			this.lblPointLoadColorPeak.BackColor = color12;
			Color color13 = Color.FromArgb(255, 255, 255, 0);
			this.lblLineLoadColorArrowBack.BackColor = color13;
			Color color14 = Color.FromArgb(255, 255, 255, 0);
			this.lblLineLoadColorPeak.BackColor = color14;
			Color color15 = Color.FromArgb(255, 0, 0, 255);
			this.lblLineLoadColorBottom.BackColor = color15;
			Color color16 = Color.FromArgb(255, 10, 30, 50);
			this.lblFixedSupportColorBottom.BackColor = color16;
			Color color17 = Color.FromArgb(255, 255, 0, 0);
			this.lblSupportFixedColorTop.BackColor = color17;
			Color color18 = Color.FromArgb(255, 255, 255, 75);
			this.lblSupportFixedColorMiddle.BackColor = color18;
			Color color19 = Color.FromArgb(255, 10, 30, 50);
			this.lblSupportMovableColorBottom.BackColor = color19;
			Color color20 = Color.FromArgb(255, 0, 0, 255);
			this.lblSupportMovableColorCircles.BackColor = color20;
			Color color21 = Color.FromArgb(255, 255, 255, 75);
			this.lblSupportMovableColorMiddle.BackColor = color21;
			Color color22 = Color.FromArgb(255, 255, 0, 0);
			this.lblSupportMovableColorTop.BackColor = color22;
			// Every pbBeam box gets OldColor 255,0,255,0, the same value that lblBeamColorValid
			// receives above.
			Color color23 = Color.FromArgb(255, 0, 255, 0);
			this.pbBeam1.OldColor = color23;
			Color color24 = Color.FromArgb(255, 0, 255, 0);
			this.pbBeam2.OldColor = color24;
			Color color25 = Color.FromArgb(255, 0, 255, 0);
			this.pbBeam10.OldColor = color25;
			Color color26 = Color.FromArgb(255, 0, 255, 0);
			this.pbBeam4.OldColor = color26;
			Color color27 = Color.FromArgb(255, 0, 255, 0);
			this.pbBeam5.OldColor = color27;
			Color color28 = Color.FromArgb(255, 0, 255, 0);
			this.pbBeam6.OldColor = color28;
			Color color29 = Color.FromArgb(255, 0, 255, 0);
			this.pbBeam7.OldColor = color29;
			Color color30 = Color.FromArgb(255, 0, 255, 0);
			this.pbBeam8.OldColor = color30;
			Color color31 = Color.FromArgb(255, 0, 255, 0);
			this.pbBeam9.OldColor = color31;
			Color color32 = Color.FromArgb(255, 0, 255, 0);
			this.pbBeam11.OldColor = color32;
			Color color33 = Color.FromArgb(255, 0, 255, 0);
			this.pbBeam12.OldColor = color33;
			// Named colours are mixed in with FromArgb values. Color.Yellow is 255,255,255,0, the
			// same ARGB that lblNodeColor gets above.
			this.pbFixedJointInner.OldColor = Color.Blue;
			this.pbMovableJointInner.OldColor = Color.Blue;
			Color color34 = Color.FromArgb(255, 255, 255, 75);
			this.pbJointFixedLeft.OldColor = color34;
			Color color35 = Color.FromArgb(255, 255, 255, 75);
			this.pbJointFixedRight.OldColor = color35;
			Color color36 = Color.FromArgb(255, 255, 255, 75);
			this.pbJointMovableLeft.OldColor = color36;
			Color color37 = Color.FromArgb(255, 255, 255, 75);
			this.pbJointMovableRight.OldColor = color37;
			Color color38 = Color.FromArgb(255, 10, 30, 50);
			this.pbFixedSupportBottom.OldColor = color38;
			Color color39 = Color.FromArgb(255, 10, 30, 50);
			this.pbMovableSupportBottom.OldColor = color39;
			Color color40 = Color.FromArgb(255, 255, 255, 75);
			this.pbFixedSupportTriangle.OldColor = color40;
			Color color41 = Color.FromArgb(255, 255, 255, 75);
			this.pbMovableSupportTriangle.OldColor = color41;
			this.pbMovableSupportCircle1.OldColor = Color.Blue;
			this.pbMovableSupportCircle2.OldColor = Color.Blue;
			this.pbMovableSupportPeak.OldColor = Color.Red;
			this.pbFixedSupportPeak.OldColor = Color.Red;
			this.pbNode1.OldColor = Color.Yellow;
			this.pbNode2.OldColor = Color.Yellow;
			this.pbNode3.OldColor = Color.Yellow;
			this.pbNode4.OldColor = Color.Yellow;
			this.pbNode5.OldColor = Color.Yellow;
			this.pbNode6.OldColor = Color.Yellow;
			this.pbNode7.OldColor = Color.Yellow;
			this.pbNode8.OldColor = Color.Yellow;
			this.pbNode9.OldColor = Color.Yellow;
			this.pbNode10.OldColor = Color.Yellow;
			this.pbLineLoadArrowBack1.OldColor = Color.Yellow;
			this.pbLineLoadArrowBack2.OldColor = Color.Yellow;
			this.pbLineLoadArrowBack3.OldColor = Color.Yellow;
			this.pbLineLoadArrowBack4.OldColor = Color.Yellow;
			this.pbLineLoadArrowPeak1.OldColor = Color.Yellow;
			this.pbLineLoadArrowPeak2.OldColor = Color.Yellow;
			this.pbLineLoadArrowPeak.OldColor = Color.Yellow;
			this.pbLineLoadArrowPeak4.OldColor = Color.Yellow;
			this.pbLineLoadBottom.OldColor = Color.Blue;
			this.pbPointLoadArrowBack.OldColor = Color.Yellow;
			this.pbPointLoadPeak.OldColor = Color.Yellow;
			Color color42 = Color.FromArgb(255, 150, 215, 250);
			this.pbPanel1.OldColor = color42;
			Color color43 = Color.FromArgb(255, 150, 215, 250);
			this.pbPanel2.OldColor = color43;
			Color color44 = Color.FromArgb(255, 150, 215, 250);
			this.pbPanel3.OldColor = color44;
			Color color45 = Color.FromArgb(255, 150, 215, 250);
			this.pbPanel4.OldColor = color45;
			Color color46 = Color.FromArgb(255, 150, 215, 250);
			this.pbPanel5.OldColor = color46;
			Color color47 = Color.FromArgb(255, 150, 215, 250);
			this.pbPanel6.OldColor = color47;
		}

		private void pictureBox4_Click(object sender, EventArgs e)
		{
		}

		private void pictureBox8_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Invalidating the form makes it repaint after the tab control is clicked.
		/// </summary>
		private void tabContConfig_Click(object sender, EventArgs e)
		{
			base.Invalidate();
		}

		/// <summary>
		/// Copies each label's BackColor into the matching setter on m_GlobalConfig. The labels are
		/// the only source read here, so a colour shown only on a picture box and not on its label
		/// is not saved.
		/// </summary>
		private void SaveColors()
		{
			Color backColor = this.lblBeamColorInvalid.BackColor;
			this.m_GlobalConfig.SetBeamInvalidColor(backColor);
			Color backColor2 = this.lblBeamColorValid.BackColor;
			this.m_GlobalConfig.SetBeamValidColor(backColor2);
			Color backColor3 = this.lblBeamColorNearlyValid.BackColor;
			this.m_GlobalConfig.SetBeamNearlyValidColor(backColor3);
			Color backColor4 = this.lblBeamColorNeutral.BackColor;
			this.m_GlobalConfig.SetBeamNeutralColor(backColor4);
			Color backColor5 = this.lblNodeColor.BackColor;
			this.m_GlobalConfig.SetNodeColor(backColor5);
			Color backColor6 = this.lblPanelColorSelected.BackColor;
			this.m_GlobalConfig.SetPanelSelectedColor(backColor6);
			Color backColor7 = this.lblPanelColorUnSelected.BackColor;
			this.m_GlobalConfig.SetPanelUnselectedColor(backColor7);
			Color backColor8 = this.lblFixedJointColorIn.BackColor;
			this.m_GlobalConfig.SetJointFixedInnerRectangleColor(backColor8);
			Color backColor9 = this.lblFixedJoinOutColor.BackColor;
			this.m_GlobalConfig.SetJointFixedRectanglesColor(backColor9);
			Color backColor10 = this.lblMovJointColorIn.BackColor;
			this.m_GlobalConfig.SetJointMovableInnerCircleColor(backColor10);
			Color backColor11 = this.lblMovJointColorOut.BackColor;
			this.m_GlobalConfig.SetMovableJointRectangleColor(backColor11);
			Color backColor12 = this.lblSupportMovableColorCircles.BackColor;
			this.m_GlobalConfig.SetSupportMovableCirclesColor(backColor12);
			Color backColor13 = this.lblSupportMovableColorBottom.BackColor;
			this.m_GlobalConfig.SetMovableSupportRectangleColor(backColor13);
			Color backColor14 = this.lblSupportMovableColorMiddle.BackColor;
			this.m_GlobalConfig.SetMovableSupportTriangleColor(backColor14);
			Color backColor15 = this.lblSupportMovableColorTop.BackColor;
			this.m_GlobalConfig.SetMovableSupportTopColor(backColor15);
			Color backColor16 = this.lblFixedSupportColorBottom.BackColor;
			this.m_GlobalConfig.SetFixedSupportRectangleColor(backColor16);
			Color backColor17 = this.lblSupportFixedColorMiddle.BackColor;
			this.m_GlobalConfig.SetFixedSupportTriangleColor(backColor17);
			Color backColor18 = this.lblSupportFixedColorTop.BackColor;
			this.m_GlobalConfig.SetFixedSupportTopColor(backColor18);
			Color backColor19 = this.lblPointLoadColorBack.BackColor;
			this.m_GlobalConfig.SetPointLoadBackColor(backColor19);
			Color backColor20 = this.lblPointLoadColorPeak.BackColor;
			this.m_GlobalConfig.SetPointLoadPeakColor(backColor20);
			Color backColor21 = this.lblLineLoadColorArrowBack.BackColor;
			this.m_GlobalConfig.SetLineLoadArrowBackColor(backColor21);
			Color backColor22 = this.lblLineLoadColorPeak.BackColor;
			this.m_GlobalConfig.SetLineLoadArrowPeakColor(backColor22);
			Color backColor23 = this.lblLineLoadColorBottom.BackColor;
			this.m_GlobalConfig.SetLineLoadBackColor(backColor23);
		}

		/// <summary>
		/// Each label is filled from m_GlobalConfig before any Click helper runs. The order
		/// matters, because the parameterless Click helpers read the label colours to paint the
		/// samples; calling them earlier would copy stale colours.
		/// </summary>
		private void LoadColors()
		{
			Color backColor = this.m_GlobalConfig.GetNodeColor();
			this.lblNodeColor.BackColor = backColor;
			Color backColor2 = this.m_GlobalConfig.GetBeamValidColor();
			this.lblBeamColorValid.BackColor = backColor2;
			Color backColor3 = this.m_GlobalConfig.GetBeamInvalidColor();
			this.lblBeamColorInvalid.BackColor = backColor3;
			Color backColor4 = this.m_GlobalConfig.GetBeamNeutralColor();
			this.lblBeamColorNeutral.BackColor = backColor4;
			Color backColor5 = this.m_GlobalConfig.GetBeamNearlyValidColor();
			this.lblBeamColorNearlyValid.BackColor = backColor5;
			Color backColor6 = this.m_GlobalConfig.GetJointFixedRectanglesColor();
			this.lblFixedJoinOutColor.BackColor = backColor6;
			Color backColor7 = this.m_GlobalConfig.GetJointFixedInnerRectangleColor();
			this.lblFixedJointColorIn.BackColor = backColor7;
			Color backColor8 = this.m_GlobalConfig.GetJointMovableInnerCircleColor();
			this.lblMovJointColorIn.BackColor = backColor8;
			Color backColor9 = this.m_GlobalConfig.GetMovableJointRectangleColor();
			this.lblMovJointColorOut.BackColor = backColor9;
			Color backColor10 = this.m_GlobalConfig.GetPanelSelectedColor();
			this.lblPanelColorSelected.BackColor = backColor10;
			Color backColor11 = this.m_GlobalConfig.GetPanelUnselectedColor();
			this.lblPanelColorUnSelected.BackColor = backColor11;
			Color backColor12 = this.m_GlobalConfig.GetPointLoadBackColor();
			this.lblPointLoadColorBack.BackColor = backColor12;
			Color backColor13 = this.m_GlobalConfig.GetPointLoadPeakColor();
			this.lblPointLoadColorPeak.BackColor = backColor13;
			Color backColor14 = this.m_GlobalConfig.GetLineLoadArrowBackColor();
			this.lblLineLoadColorArrowBack.BackColor = backColor14;
			Color backColor15 = this.m_GlobalConfig.GetLineLoadArrowPeakColor();
			this.lblLineLoadColorPeak.BackColor = backColor15;
			Color backColor16 = this.m_GlobalConfig.GetLineLoadBackColor();
			this.lblLineLoadColorBottom.BackColor = backColor16;
			Color backColor17 = this.m_GlobalConfig.GetFixedSupportRectangleColor();
			this.lblFixedSupportColorBottom.BackColor = backColor17;
			Color backColor18 = this.m_GlobalConfig.GetFixedSupportTopColor();
			this.lblSupportFixedColorTop.BackColor = backColor18;
			Color backColor19 = this.m_GlobalConfig.GetFixedSupportTriangleColor();
			this.lblSupportFixedColorMiddle.BackColor = backColor19;
			Color backColor20 = this.m_GlobalConfig.GetMovableSupportRectangleColor();
			this.lblSupportMovableColorBottom.BackColor = backColor20;
			Color backColor21 = this.m_GlobalConfig.GetSupportMovableCirclesColor();
			this.lblSupportMovableColorCircles.BackColor = backColor21;
			Color backColor22 = this.m_GlobalConfig.GetMovableSupportTriangleColor();
			this.lblSupportMovableColorMiddle.BackColor = backColor22;
			Color backColor23 = this.m_GlobalConfig.GetMovableSupportTopColor();
			this.lblSupportMovableColorTop.BackColor = backColor23;
			// The parameterless overloads copy the label colours just loaded onto their sample
			// picture boxes without opening a ColorDialog.
			this.ClickNode();
			this.ClickBeams();
			this.ClickJointOuter();
			this.ClickLoadsPeak();
			this.ClickArrowBack();
			this.ClickFixedJointInner();
			this.ClickMovableInner();
			this.ClickSupportBottom();
			this.ClickSupportMiddle();
			this.ClickSupportCircles();
			this.ClickSupportTop();
			this.ClickLineLoadsPeak();
			this.ClickLineLoadArrowBack();
			this.ClickMovJointOuter();
			this.ClickMovSupportBottom();
			this.ClickMovSupportMiddle();
			this.ClickMovSupportTop();
			this.ClickPanelUnselected();
			this.ClickPanelSelected();
			this.ClickLineLoadBack();
			this.ClickBeamsValid();
			this.ClickBeamsNearlyValid();
			this.ClickBeamsInvalid();
			// A single redraw follows all the SetColor calls, so the samples repaint once with the
			// loaded colours.
			this.InvalidateControls();
		}

		/// <summary>
		/// Calls Invalidate on the beam, node, joint and support-peak picture boxes so that they
		/// repaint after SetColor. The panel, load and support bottom and triangle boxes are not in
		/// this set.
		/// </summary>
		private void InvalidateControls()
		{
			this.pbBeam1.Invalidate();
			this.pbBeam2.Invalidate();
			this.pbBeam10.Invalidate();
			this.pbBeam4.Invalidate();
			this.pbBeam5.Invalidate();
			this.pbBeam6.Invalidate();
			this.pbBeam7.Invalidate();
			this.pbBeam8.Invalidate();
			this.pbBeam9.Invalidate();
			this.pbBeam11.Invalidate();
			this.pbBeam12.Invalidate();
			this.pbNode1.Invalidate();
			this.pbNode2.Invalidate();
			this.pbNode3.Invalidate();
			this.pbNode4.Invalidate();
			this.pbNode5.Invalidate();
			this.pbNode6.Invalidate();
			this.pbNode7.Invalidate();
			this.pbNode8.Invalidate();
			this.pbNode9.Invalidate();
			this.pbNode10.Invalidate();
			this.pbFixedJointInner.Invalidate();
			this.pbJointFixedLeft.Invalidate();
			this.pbJointFixedRight.Invalidate();
			this.pbJointMovableLeft.Invalidate();
			this.pbJointMovableRight.Invalidate();
			this.pbMovableJointInner.Invalidate();
			this.pbFixedSupportPeak.Invalidate();
			this.pbMovableSupportPeak.Invalidate();
		}

		/// <summary>
		/// Copies lblNodeColor's BackColor to all ten node sample boxes, pbNode1 to pbNode10.
		/// </summary>
		private void ClickNode()
		{
			Color backColor = this.lblNodeColor.BackColor;
			this.pbNode1.SetColor(backColor);
			Color backColor2 = this.lblNodeColor.BackColor;
			this.pbNode2.SetColor(backColor2);
			Color backColor3 = this.lblNodeColor.BackColor;
			this.pbNode3.SetColor(backColor3);
			Color backColor4 = this.lblNodeColor.BackColor;
			this.pbNode4.SetColor(backColor4);
			Color backColor5 = this.lblNodeColor.BackColor;
			this.pbNode5.SetColor(backColor5);
			Color backColor6 = this.lblNodeColor.BackColor;
			this.pbNode6.SetColor(backColor6);
			Color backColor7 = this.lblNodeColor.BackColor;
			this.pbNode7.SetColor(backColor7);
			Color backColor8 = this.lblNodeColor.BackColor;
			this.pbNode8.SetColor(backColor8);
			Color backColor9 = this.lblNodeColor.BackColor;
			this.pbNode9.SetColor(backColor9);
			Color backColor10 = this.lblNodeColor.BackColor;
			this.pbNode10.SetColor(backColor10);
		}

		/// <summary>
		/// Event-handler overload: it asks the user for a colour, then stores it on lblNodeColor
		/// and on all ten node samples.
		/// </summary>
		private void ClickNode(object sender, EventArgs e)
		{
			ColorDialog colorDialog = new ColorDialog();
			// Any result other than Cancel is taken as a confirmed choice. On Cancel, the label
			// and the samples keep their previous colours.
			if (colorDialog.ShowDialog() != DialogResult.Cancel)
			{
				Color color = colorDialog.Color;
				this.lblNodeColor.BackColor = color;
				Color color2 = colorDialog.Color;
				this.pbNode1.SetColor(color2);
				Color color3 = colorDialog.Color;
				this.pbNode2.SetColor(color3);
				Color color4 = colorDialog.Color;
				this.pbNode3.SetColor(color4);
				Color color5 = colorDialog.Color;
				this.pbNode4.SetColor(color5);
				Color color6 = colorDialog.Color;
				this.pbNode5.SetColor(color6);
				Color color7 = colorDialog.Color;
				this.pbNode6.SetColor(color7);
				Color color8 = colorDialog.Color;
				this.pbNode7.SetColor(color8);
				Color color9 = colorDialog.Color;
				this.pbNode8.SetColor(color9);
				Color color10 = colorDialog.Color;
				this.pbNode9.SetColor(color10);
				Color color11 = colorDialog.Color;
				this.pbNode10.SetColor(color11);
				// The redraw follows the SetColor calls so that the samples repaint with the new
				// colour.
				this.InvalidateControls();
				if (colorDialog != null)
				{
					colorDialog.Dispose();
				}
			}
		}

		/// <summary>
		/// Only pbBeam6, pbBeam7 and pbBeam10 take the neutral beam colour from
		/// lblBeamColorNeutral. The other beam samples are left unchanged here.
		/// </summary>
		private void ClickBeams()
		{
			Color backColor = this.lblBeamColorNeutral.BackColor;
			this.pbBeam6.SetColor(backColor);
			Color backColor2 = this.lblBeamColorNeutral.BackColor;
			this.pbBeam7.SetColor(backColor2);
			Color backColor3 = this.lblBeamColorNeutral.BackColor;
			this.pbBeam10.SetColor(backColor3);
		}

		/// <summary>
		/// Event-handler overload of ClickBeams. A colour the user confirms becomes the neutral
		/// beam colour on the label and on the same three beam samples.
		/// </summary>
		private void ClickBeams(object sender, EventArgs e)
		{
			ColorDialog colorDialog = new ColorDialog();
			if (colorDialog.ShowDialog() != DialogResult.Cancel)
			{
				Color color = colorDialog.Color;
				this.lblBeamColorNeutral.BackColor = color;
				Color color2 = colorDialog.Color;
				this.pbBeam6.SetColor(color2);
				Color color3 = colorDialog.Color;
				this.pbBeam7.SetColor(color3);
				Color color4 = colorDialog.Color;
				this.pbBeam10.SetColor(color4);
				this.InvalidateControls();
				if (colorDialog != null)
				{
					colorDialog.Dispose();
				}
			}
		}

		/// <summary>
		/// The fixed-joint outer colour from lblFixedJoinOutColor goes to both side samples,
		/// pbJointFixedRight and pbJointFixedLeft.
		/// </summary>
		private void ClickJointOuter()
		{
			Color backColor = this.lblFixedJoinOutColor.BackColor;
			this.pbJointFixedRight.SetColor(backColor);
			Color backColor2 = this.lblFixedJoinOutColor.BackColor;
			this.pbJointFixedLeft.SetColor(backColor2);
		}

		/// <summary>
		/// A colour the user confirms is stored on lblFixedJoinOutColor, which SaveColors later
		/// reads, and is painted on both fixed-joint side samples.
		/// </summary>
		private void ClickJointOuter(object sender, EventArgs e)
		{
			ColorDialog colorDialog = new ColorDialog();
			if (colorDialog.ShowDialog() != DialogResult.Cancel)
			{
				Color color = colorDialog.Color;
				this.lblFixedJoinOutColor.BackColor = color;
				Color color2 = colorDialog.Color;
				this.pbJointFixedRight.SetColor(color2);
				Color color3 = colorDialog.Color;
				this.pbJointFixedLeft.SetColor(color3);
				this.InvalidateControls();
				if (colorDialog != null)
				{
					colorDialog.Dispose();
				}
			}
		}

		/// <summary>
		/// Copies the point-load peak colour from lblPointLoadColorPeak to its single sample,
		/// pbPointLoadPeak.
		/// </summary>
		private void ClickLoadsPeak()
		{
			Color backColor = this.lblPointLoadColorPeak.BackColor;
			this.pbPointLoadPeak.SetColor(backColor);
		}

		/// <summary>
		/// A colour the user confirms updates lblPointLoadColorPeak and pbPointLoadPeak. The label
		/// is what SaveColors later passes to SetPointLoadPeakColor.
		/// </summary>
		private void ClickLoadsPeak(object sender, EventArgs e)
		{
			ColorDialog colorDialog = new ColorDialog();
			if (colorDialog.ShowDialog() != DialogResult.Cancel)
			{
				Color color = colorDialog.Color;
				this.lblPointLoadColorPeak.BackColor = color;
				Color color2 = colorDialog.Color;
				this.pbPointLoadPeak.SetColor(color2);
				this.InvalidateControls();
				if (colorDialog != null)
				{
					colorDialog.Dispose();
				}
			}
		}

		/// <summary>
		/// Copies the point-load arrow-back colour from lblPointLoadColorBack to
		/// pbPointLoadArrowBack.
		/// </summary>
		private void ClickArrowBack()
		{
			Color backColor = this.lblPointLoadColorBack.BackColor;
			this.pbPointLoadArrowBack.SetColor(backColor);
		}

		/// <summary>
		/// A colour the user confirms is stored on lblPointLoadColorBack and on
		/// pbPointLoadArrowBack. SaveColors later passes the label colour to SetPointLoadBackColor.
		/// </summary>
		private void ClickArrowBack(object sender, EventArgs e)
		{
			ColorDialog colorDialog = new ColorDialog();
			if (colorDialog.ShowDialog() != DialogResult.Cancel)
			{
				Color color = colorDialog.Color;
				this.lblPointLoadColorBack.BackColor = color;
				Color color2 = colorDialog.Color;
				this.pbPointLoadArrowBack.SetColor(color2);
				this.InvalidateControls();
				if (colorDialog != null)
				{
					colorDialog.Dispose();
				}
			}
		}

		/// <summary>
		/// Copies the fixed-joint inner colour from lblFixedJointColorIn to pbFixedJointInner.
		/// </summary>
		private void ClickFixedJointInner()
		{
			Color backColor = this.lblFixedJointColorIn.BackColor;
			this.pbFixedJointInner.SetColor(backColor);
		}

		/// <summary>
		/// A colour the user confirms updates lblFixedJointColorIn and pbFixedJointInner. The label
		/// value is what SetJointFixedInnerRectangleColor later receives.
		/// </summary>
		private void ClickFixedJointInner(object sender, EventArgs e)
		{
			ColorDialog colorDialog = new ColorDialog();
			if (colorDialog.ShowDialog() != DialogResult.Cancel)
			{
				Color color = colorDialog.Color;
				this.lblFixedJointColorIn.BackColor = color;
				Color color2 = colorDialog.Color;
				this.pbFixedJointInner.SetColor(color2);
				this.InvalidateControls();
				if (colorDialog != null)
				{
					colorDialog.Dispose();
				}
			}
		}

		/// <summary>
		/// Copies the movable-joint inner colour from lblMovJointColorIn to pbMovableJointInner.
		/// </summary>
		private void ClickMovableInner()
		{
			Color backColor = this.lblMovJointColorIn.BackColor;
			this.pbMovableJointInner.SetColor(backColor);
		}

		/// <summary>
		/// A colour the user confirms updates lblMovJointColorIn and pbMovableJointInner. The label
		/// value is what SetJointMovableInnerCircleColor later receives.
		/// </summary>
		private void ClickMovableInner(object sender, EventArgs e)
		{
			ColorDialog colorDialog = new ColorDialog();
			if (colorDialog.ShowDialog() != DialogResult.Cancel)
			{
				Color color = colorDialog.Color;
				this.lblMovJointColorIn.BackColor = color;
				Color color2 = colorDialog.Color;
				this.pbMovableJointInner.SetColor(color2);
				this.InvalidateControls();
				if (colorDialog != null)
				{
					colorDialog.Dispose();
				}
			}
		}

		/// <summary>
		/// Only the fixed support's bottom sample, pbFixedSupportBottom, takes
		/// lblFixedSupportColorBottom's colour here. The movable support bottom is handled by
		/// ClickMovSupportBottom in LoadColors.
		/// </summary>
		private void ClickSupportBottom()
		{
			Color backColor = this.lblFixedSupportColorBottom.BackColor;
			this.pbFixedSupportBottom.SetColor(backColor);
		}
	}
}
