/*
 * Localizes the statics configuration dialog and supplies the lookup table behind its load-case
 * type grid column. Translate pulls texts by numeric key from the WU_STATICS and TOOLTIP
 * translation sets, including texts for the hidden row labels that InitLabels creates.
 * GetWindLoadTypes later copies those label texts into TableLoadCaseTypes, which InitLoadCaseTypes
 * binds to the grid column and GetLoadCaseTypeName searches. The working order is therefore
 * InitLabels, then Translate, then InitLoadCaseTypes. Without InitLabels the row labels are null
 * when Translate and GetWindLoadTypes read them. Without Translate the type names come from labels
 * that were never given any text.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using HPermissionManagement;

namespace Velranex
{
	public partial class Dlg_WF_StaticsGlobalConfig : Form, HIPermission
	{
		#region Windows.Forms Designer generated code
		/// <summary>
		/// Each control receives the text stored under its key in WU_STATICS. Several controls
		/// share a key (for example 8, 33, 67 and 91), so those captions always come out identical.
		/// </summary>
		protected void Translate()
		{
			// The translation object is disposed at the end of this method, so every lookup
			// through ht has to happen before the final Dispose call.
			HN_Translation ht = new HN_Translation("WU_STATICS");
			// The button's current caption is passed in together with the key, and the returned
			// text replaces it.
			BT_Cancel.Text = ht.TransDefButton(2, BT_Cancel.Text);
			BT_Ok.Text = ht.TransDefButton(1, BT_Ok.Text);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            ht.TransFormSM(this, 1);

            ht.TransLabelSM(lblBeamInvalid, 2);
            ht.TransLabelSM(lblBeamNearlyValid, 3);
            ht.TransLabelSM(lblBeamValid, 4);
            ht.TransLabelSM(lblBeamNeutral, 5);
            ht.TransLabelSM(lblSupportFixedMiddle, 6);
            ht.TransLabelSM(lblSupportFixedTop, 7);
            ht.TransLabelSM(lblFixedSupportBottom, 8);
            ht.TransLabelSM(lblSupportMovableBottom, 8);
            ht.TransLabelSM(lblSupportMovableCircles, 9);
            ht.TransLabelSM(lblSupportMovableMiddle, 6);
            ht.TransLabelSM(lblSupportMovableTop, 7);
            ht.TransLabelSM(lblFixedJointOut, 10);
            ht.TransLabelSM(lblFixedJointIn, 11);
            ht.TransLabelSM(lblMovJointIn, 11);
            ht.TransLabelSM(lblMovJointOut, 10);
            ht.TransLabelSM(lblPanelSelected, 12);
            ht.TransLabelSM(lblPanelUnselected, 13);
            ht.TransGroupBoxSM(gpBeams, 14);
            ht.TransGroupBoxSM(gpNodes, 15);
            ht.TransGroupBoxSM(gpLineLoad, 16);
            ht.TransGroupBoxSM(gpPointLoad, 17);
            ht.TransGroupBoxSM(gpPanels, 18);
            ht.TransGroupBoxSM(gpFixedJoint, 19);
            ht.TransGroupBoxSM(gpMovableJoint, 20);
            ht.TransGroupBoxSM(gpSupportFixed, 21);
            ht.TransGroupBoxSM(gpSupportMovable, 22);
            ht.TransCheckBoxSM(cbStaticsEnabled, 23);
            ht.TransCheckBoxSM(cbStaticsUseLength, 24);
            ht.TransLabelSM(velranexLabel3, 25);
            ht.TransGroupBoxSM(gpGeneral, 27);
            ht.TransTabPageSM(tbColorSettings, 29);
            ht.TransTabPageSM(tbCountrySettings, 30);
            ht.TransTabPageSM(tbLoadCaseConfig, 31);
            ht.TransRadioButtonSM(rbStaticConfGlazingPosAbsolute, 32);
            ht.TransLabelSM(lblMullionAbsolute, 32);
            ht.TransLabelSM(lblTransomAbsolute, 32);
            ht.TransLabelSM(lblStaticGlassAbsolute, 32);
            ht.TransLabelSM(lblTransomRelative, 33);
            ht.TransLabelSM(lblGlassRelative, 33);
            ht.TransRadioButtonSM(rbStaticConfGlazingPosRelative, 33);
            ht.TransLabelSM(lblMullionRelative, 33);
            ht.TransGroupBoxSM(gbStaticConfMullion, 34);
            ht.TransGroupBoxSM(gbStaticConfGlass, 35);
            ht.TransLabelSM(lblStaticConfWindLoad, 36);
            ht.TransLabelSM(lblStaticConfSnowLoad, 37);
            ht.TransLabelSM(lblStaticConfBarrierLoad, 38);
            ht.TransGroupBoxSM(gbStaticConfLoad, 39);
            ht.TransGroupBoxSM(gbStaticConfCalculation, 40);
            ht.TransRadioButtonSM(rbStaticConfigVertical, 41);
            ht.TransRadioButtonSM(rbStaticConfigNonVertical, 42);
            ht.TransGroupBoxSM(gbStaticConfGlazing, 43);
            ht.TransGroupBoxSM(gbStaticConfLimitDeflect, 44);
            ht.TransTextBoxSM(txtStaticLength1, 45);
            ht.TransTextBoxSM(txtStaticLength2, 45);
            ht.TransTextBoxSM(txtStaticLength3, 45);
            ht.TransTextBoxSM(txtStaticLength4, 45);
            ht.TransLabelSM(velranexLabel4, 91);
            ht.TransLabelSM(velranexLabel5, 91);
            ht.TransLabelSM(velranexLabel6, 91);
            ht.TransLabelSM(velranexLabel8, 91);
            ht.TransLabelSM(lblDefaultValues, 46);
            ht.TransLabelSM(lblStaticUnit1, 47);
            ht.TransLabelSM(lblStaticUnit2, 47);
            ht.TransLabelSM(lblStaticUnit3, 47);
            ht.TransLabelSM(lblStaticGlassAbsoluteUnit, 47);
            ht.TransRadioButtonSM(rbisRigid, 48);
            ht.TransRadioButtonSM(rbisPin, 49);
            ht.TransGroupBoxSM(gbMullionJoint, 50);
            ht.TransLabelSM(lblNode, 51);
            ht.TransLabelSM(lblPointLoadPeak, 52);
            ht.TransLabelSM(lblPointLoadBack, 53);
            ht.TransLabelSM(lblLineLoadPeak, 54);
            ht.TransLabelSM(lblLineLoadArrowBack, 55);
            ht.TransLabelSM(lblLineLoadBack, 56);
            ht.TransLabelSM(lblResetColor, 46);
            ht.TransLabelSM(velranexLabelUltimateLimitState, 58);
            ht.TransGroupBoxSM(gbStaticConfTransom, 63);
            ht.TransGroupBoxSM(gpCountry, 64);
            ht.TransGroupBoxSM(gpResetVal, 65);
            ht.TransGroupBoxSM(gpMaterial4, 66);
            ht.TransLabelSM(cssLabelMpa4_1, 67);
            ht.TransLabelSM(cssLabelMPs4_2, 67);
            ht.TransLabelSM(cssLabelTemperature5, 68);
            ht.TransLabelSM(cssLabelLoad5, 69);
            ht.TransLabelSM(cssLabelPoisson3, 70);
            ht.TransLabelSM(cssLabelName4, 71);
            ht.TransLabelSM(cssLabelEModule3, 72);
            ht.TransLabelSM(cssLabelThermExpansion3, 73);
            ht.TransLabelSM(cssLabelResistance3, 74);
            ht.TransLabelSM(cssLabelDensity3, 75);
            ht.TransGroupBoxSM(gpMaterial3, 76);
            ht.TransLabelSM(cssLabelMPa3_1, 67);
            ht.TransLabelSM(cssLabelTemperature3, 68);
            ht.TransLabelSM(cssLabelMPa3_2, 67);
            ht.TransLabelSM(cssLabelLoad1, 69);
            ht.TransLabelSM(cssLabelMPa3, 67);
            ht.TransLabelSM(cssLabelLoad2, 69);
            ht.TransLabelSM(cssLabelPoisson, 70);
            ht.TransLabelSM(cssLabelName, 71);
            ht.TransLabelSM(cssLabelEModule, 72);
            ht.TransLabelSM(cssLabelThermExpansion, 73);
            ht.TransLabelSM(cssLabelResistance, 74);
            ht.TransLabelSM(cssLabelDensity, 75);
            ht.TransGroupBoxSM(cssGroupPanelMaterial2, 77);
            ht.TransLabelSM(cssLabelMPs2_1, 67);
            ht.TransLabelSM(cssLabelTemperature2, 68);
            ht.TransLabelSM(cssLabelMPs2_2, 67);
            ht.TransLabelSM(cssLabelLoad3, 69);
            ht.TransLabelSM(cssLabelPoisson2, 70);
            ht.TransLabelSM(cssLabelName2, 71);
            ht.TransLabelSM(cssLabelEModule5, 72);
            ht.TransLabelSM(cssLabelThermExpansion5, 73);
            ht.TransLabelSM(cssLabelResistance5, 74);
            ht.TransLabelSM(cssLabelDensity5, 75);
            ht.TransGroupBoxSM(gpMaterial1, 78);
            ht.TransLabelSM(cssLabelMPs1_1, 67);
            ht.TransLabelSM(cssLabelTemperature4, 68);
            ht.TransLabelSM(cssLabelMPs1_2, 67);
            ht.TransLabelSM(cssLabelLoad4, 69);
            ht.TransLabelSM(cssLabelPoisson4, 70);
            ht.TransLabelSM(cssLabelName3, 71);
            ht.TransLabelSM(cssLabelEModule4, 72);
            ht.TransLabelSM(cssLabelThermExpansion4, 73);
            ht.TransLabelSM(cssLabelResistance4, 74);
            ht.TransLabelSM(cssLabelDensity4, 75);
            ht.TransTabPageSM(tbMaterial, 79);
            ht.TransGroupBoxSM(groupPanelGlassConfig, 80);
            ht.TransLabelSM(labelXmm, 81);
            ht.TransRadioButtonSM(velranexRadioButtonMeshElementSize, 82);
            ht.TransLabelSM(labelXMeshDefinition, 83);
            ht.TransLabelSM(labelXLoadIncrementNumber, 85);
            ht.TransLabelSM(labelXToleranceDisplacements, 86);
            ht.TransLabelSM(labelXToleranceResidual, 87);
            ht.TransTabPageSM(tabItemGlassStaticConf, 88);
            ht.TransLabelSM(cssLabelPressure1, 89);
            ht.TransLabelSM(velranexLabel7, 93);
            ht.TransLabelSM(velranexLabel2, 94);
            ht.TransLabelSM(velranexLabel1, 95);
            // These row labels are never shown by this code. They are translated only so that
            // GetWindLoadTypes can copy their Text into TableLoadCaseTypes, and they must already
            // exist from InitLabels or these calls fail on null.
            ht.TransLabelSM(velranexRowLabelDead, 99);
            ht.TransLabelSM(velranexRowLabelWind, 100);
            ht.TransLabelSM(velranexRowLabelSnow, 101);
            ht.TransLabelSM(velranexRowLabelClimatic, 102);
            ht.TransLabelSM(velranexRowLabelSelfWeight1, 103);
            ht.TransLabelSM(velranexRowLabelWindLoadDefault, 104);
            ht.TransLabelSM(velranexRowLabelClimaticLoad, 105);
            ht.TransRadioButtonSM(velranexRadioButtonMeshElementsNo, 106);
            {
                // Grid column headers are not labels, so a throwaway Label receives each
                // translation and its Text is copied into one header straight away. The
                // call-then-read order matters because the next call overwrites the same Text.
                Label textLabel = new Label();
                ht.TransLabelSM(textLabel, 109);
                this.uLSPERMDataGridViewTextBoxColumn.HeaderText = textLabel.Text;
                ht.TransLabelSM(textLabel, 110);
                this.uLSVARDataGridViewTextBoxColumn.HeaderText = textLabel.Text;
                ht.TransLabelSM(textLabel, 111);
                this.sLSPERMDataGridViewTextBoxColumn.HeaderText = textLabel.Text;
                ht.TransLabelSM(textLabel, 112);
                this.sLSVARDataGridViewTextBoxColumn.HeaderText = textLabel.Text;
                ht.TransLabelSM(textLabel, 113);
                this.uLSDataGridViewTextBoxColumn.HeaderText = textLabel.Text;
                ht.TransLabelSM(textLabel, 114);
                this.sLSDataGridViewTextBoxColumn.HeaderText = textLabel.Text;
                ht.TransLabelSM(textLabel, 115);
                this.lCTYPEDataGridViewTextBoxColumn.HeaderText = textLabel.Text;
                ht.TransLabelSM(textLabel, 116);
                this.lCNAMEDataGridViewTextBoxColumn.HeaderText = textLabel.Text;
            }
            ht.TransLabelSM(lblMinMaxRatio, 117);
            ht.TransCheckBoxSM(cbStaticsUseThermalVerification, 118);

            // Tooltips come from the separate TOOLTIP set. All three reset buttons get message
            // 1179, with the double-underscore string passed alongside the key.
            HN_Translation controlTip = new HN_Translation("TOOLTIP");
            if (controlTip != null)
            {
                this.toolTip1.SetToolTip(this.buttonLoadDefaults, controlTip.TransMess(1179, "__Load default values"));
                this.toolTip1.SetToolTip(this.btnStaticConfReset, controlTip.TransMess(1179, "__Load default values"));
                this.toolTip1.SetToolTip(this.btbResetColor, controlTip.TransMess(1179, "__Load default values"));
                // The tooltip set is disposed as soon as its three lookups are done, independently
                // of ht.
                controlTip.Dispose();
            }
            ht.Dispose();
		}

		/// <summary>
		/// Binds the load-case type column so its cells store LCT_ID and display LCT_NAME. Because
		/// it calls GetWindLoadTypes, each call appends another five rows to the shared table.
		/// </summary>
		protected void InitLoadCaseTypes()
		{
            lCTYPEDataGridViewTextBoxColumn.DataSource = GetWindLoadTypes();
            lCTYPEDataGridViewTextBoxColumn.ValueMember = "LCT_ID";
            lCTYPEDataGridViewTextBoxColumn.DisplayMember = "LCT_NAME";
		}

		/// <summary>
		/// Linear search of TableLoadCaseTypes that compares each LCT_ID, as text, with Id and
		/// returns the first matching LCT_NAME, or an empty string when nothing matches. For
		/// example, after GetWindLoadTypes has run, Id "3" returns the wind label's text, while
		/// "03" or " 3" find nothing because the comparison is exact string equality.
		/// </summary>
		protected string GetLoadCaseTypeName(string Id)
		{
			string name = "";
			for(int i = 0; i < dataSetLC.Tables["TableLoadCaseTypes"].Rows.Count; i++)
			{
				// If the table holds duplicate IDs, the break keeps the name from the earliest
				// row.
				if(dataSetLC.Tables["TableLoadCaseTypes"].Rows[i]["LCT_ID"].ToString() == Id)
				{
					name = dataSetLC.Tables["TableLoadCaseTypes"].Rows[i]["LCT_NAME"].ToString();
					break;
				}
			}
			return name;
		}

        /// <summary>
        /// Appends five rows to TableLoadCaseTypes with IDs 1, 3, 4, 5 and 0, each named from a
        /// hidden row label. It returns the same table object, so the grid column and
        /// GetLoadCaseTypeName see the same rows. No check for existing rows is made, so a second
        /// call adds the five IDs again.
        /// </summary>
        protected DataTable GetWindLoadTypes()
        {
            DataRow rowDead;
            rowDead = dataSetLC.Tables["TableLoadCaseTypes"].NewRow();
            rowDead["LCT_ID"] = 1;
            // Names are read at call time, so Translate must have run first for the type names to
            // carry translated text.
            rowDead["LCT_NAME"] = velranexRowLabelDead.Text;
            dataSetLC.Tables["TableLoadCaseTypes"].Rows.Add(rowDead);

            DataRow rowWind;
            rowWind = dataSetLC.Tables["TableLoadCaseTypes"].NewRow();
            rowWind["LCT_ID"] = 3;
            rowWind["LCT_NAME"] = velranexRowLabelWind.Text;
            dataSetLC.Tables["TableLoadCaseTypes"].Rows.Add(rowWind);

            DataRow rowSnow;
            rowSnow = dataSetLC.Tables["TableLoadCaseTypes"].NewRow();
            rowSnow["LCT_ID"] = 4;
            rowSnow["LCT_NAME"] = velranexRowLabelSnow.Text;
            dataSetLC.Tables["TableLoadCaseTypes"].Rows.Add(rowSnow);

            DataRow rowClimatic;
            rowClimatic = dataSetLC.Tables["TableLoadCaseTypes"].NewRow();
            rowClimatic["LCT_ID"] = Convert.ToInt32(5);
            rowClimatic["LCT_NAME"] = velranexRowLabelClimatic.Text;
            dataSetLC.Tables["TableLoadCaseTypes"].Rows.Add(rowClimatic);

            DataRow rowSelfWeight;
            rowSelfWeight = dataSetLC.Tables["TableLoadCaseTypes"].NewRow();
            // ID 0 is added last, so in table order the self-weight type comes after the other
            // four even though its ID is the lowest.
            rowSelfWeight["LCT_ID"] = Convert.ToInt32(0);
            rowSelfWeight["LCT_NAME"] = velranexRowLabelSelfWeight1.Text;
            dataSetLC.Tables["TableLoadCaseTypes"].Rows.Add(rowSelfWeight);

            return dataSetLC.Tables["TableLoadCaseTypes"];
        }

        /// <summary>
        /// Only constructs the seven row labels and adds none of them to a control collection. They
        /// serve as text holders for Translate and GetWindLoadTypes and must be created before
        /// either of those runs.
        /// </summary>
        private void InitLabels()
        {
            this.velranexRowLabelDead = new System.Windows.Forms.Label();
            this.velranexRowLabelWind = new System.Windows.Forms.Label();
            this.velranexRowLabelSnow = new System.Windows.Forms.Label();
            this.velranexRowLabelClimatic = new System.Windows.Forms.Label();
            this.velranexRowLabelSelfWeight1 = new System.Windows.Forms.Label();
            this.velranexRowLabelWindLoadDefault = new System.Windows.Forms.Label();
            this.velranexRowLabelClimaticLoad = new System.Windows.Forms.Label();
        }
		#endregion
		/// <summary>
		/// Empty body: calling it changes no setting.
		/// </summary>
		private void LoadDefaultSettings()
		{
		}

        /// <summary>
        /// Virtual with an empty body, so on this class the call has no effect and aEnabled is
        /// ignored. A derived form can override it.
        /// </summary>
        public virtual void EnabledDisabledControls(bool aEnabled)
        {
        }
	}
}
