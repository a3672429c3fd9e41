/*
 * A wizard step that checks the profiles of the shared static construction model and shows the
 * verification report as RTF. The constructor only stores the controller, so InitializeWizardStep
 * must run before any member that touches controls. UpdateFromModel and UpdateToModel carry the
 * report and the success flag between this control and the model. ModelIsValid and the validate
 * button both rerun the verification through the same handler.
 */
using System;
using System.Windows.Forms;
using Kernel.StaticConstruction.FrameworkHelper;
using Presentation.StaticConstruction.Controller;

namespace Presentation.StaticConstruction.Dialog {
   public partial class StaticCalculationValidationForm : UserControl, IWizardStepForm {
      private ErrorProvider errorProvider;
      private StaticConstructionMainController _mainController;
      /// <summary>
      /// Outcome of the last verification, whether it was run here or loaded by UpdateFromModel.
      /// </summary>
      private bool _success;
      private bool _initialized;

      public StaticCalculationValidationForm(StaticConstructionMainController mainController) {
         this._mainController = mainController;
         this.HandleCreated += StaticCalculationValidationForm_HandleCreated;
      }

      void StaticCalculationValidationForm_HandleCreated(object sender, EventArgs e) {
         this.Dock = DockStyle.Fill;
      }

      public void InitializeWizardStep() {
         this.InitializeComponent();

         this.errorProvider = new ErrorProvider();
         this.errorProvider.BlinkRate = 100;

         this.rtbResults.RichTextBox.BackColor = System.Drawing.Color.White;

         this.lDesc.Hide();
         this.Translate();
         // The step stays hidden until the wizard calls SetVisible.
         this.Visible = false;
         this._initialized = true;
      }

      public bool HasBeenInitialized() {
         return _initialized;
      }

      public void SetVisible(bool visible) {
         this.Visible = visible;
      }

      private void Translate() {
         string UIKey = "STT_CSR";
         var translation = Winforms.Translation.Translation.amadeusTranslationInterface;
         translation.Begin(UIKey);
         this.btnValidate.Text = translation.TranslateMessage(0, this.btnValidate.Text);
         this.gbResult.Text = translation.TranslateMessage(1, this.gbResult.Text);
         translation.End();
      }

      public void UpdateFromModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model) {
         this.rtbResults.Rtf = model.ValidationResults;
         this._success = model.ValidationSuccess;
      }

      public void UpdateToModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model) {
         model.ValidationResults = this.rtbResults.Rtf;
         model.ValidationSuccess = this._success;
      }

      public bool ModelIsValid() {
         this.errorProvider.Clear();
         bool completelyValid = true;

         // A failed flag always returns false, even if the rerun below succeeds. That new result
         // only counts on the next call.
         if (!this._success) {
            completelyValid = false;
            this.btnValidate_Click(null, null);
         }

         return completelyValid;
      }

      public int GetValidationProgress() {
         return this.pbValidationProgress.Value;
      }

      public void SetValidationProgress(int progress) {
         // Values outside 0–100 and repeats of the stored value are ignored. For example, after 80
         // a call with 100 hides the bar without storing 100, so GetValidationProgress still
         // returns 80.
         if (progress > 100 || progress < 0 || progress == this.pbValidationProgress.Value) {
            return;
         }

         if (progress == 100) {
            this.pbValidationProgress.Visible = false;
            return;
         }

         this.pbValidationProgress.Value = progress;
         if (!this.pbValidationProgress.Visible) {
            this.pbValidationProgress.Visible = true;
         }
      }

      private void btnValidate_Click(object sender, EventArgs e) {
         // Pushes the current UI state into the model first, so the verification sees the latest
         // edits.
         this._mainController.UpdateToModel();
         var calcHelper = new StaticCalculationHelper(_mainController.Model);
         string results = string.Empty;
         // The report comes back through the ref string and replaces the box contents entirely.
         this._success = calcHelper.VerificateProfiles(ref results);

         this.rtbResults.Rtf = results;

         if (this._success) {
            // SetResultView is called, with null, only after a successful run.
            _mainController.SetResultView(null);
         }
      }

      public void ResetValues() {
         // Clears the report but leaves _success unchanged.
         this.rtbResults.ResetText();
         this.pbValidationProgress.Visible = false;
      }
   }
}
