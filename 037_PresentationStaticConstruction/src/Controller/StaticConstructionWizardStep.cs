using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;

namespace Presentation.StaticConstruction.Controller
{
    /// <summary>
    /// The steps of the statics wizard, in their order: the geometry (sizes, members and
    /// supports), the parameters (loads and deflection limits) and the validation of the profiles.
    /// </summary>
    public enum StaticConstructionWizardStep
    {
        Geometry = 0,
        Parameters = 1,
        Validation = 2
    }

    public static class StaticConstructionWizardStepHelper
    {
        public const StaticConstructionWizardStep First = StaticConstructionWizardStep.Geometry;
        public const StaticConstructionWizardStep Last = StaticConstructionWizardStep.Validation;

        /// <summary>The step after the step; the last step for the last one.</summary>
        public static StaticConstructionWizardStep Next(StaticConstructionWizardStep step)
        {
            return step >= Last ? Last : step + 1;
        }

        /// <summary>The step before the step; the first step for the first one.</summary>
        public static StaticConstructionWizardStep Prev(StaticConstructionWizardStep step)
        {
            return step <= First ? First : step - 1;
        }
    }

    /// <summary>
    /// A step of the wizard: built on first show, it reads its values from the construction and
    /// writes them back, and says whether they let the wizard go on.
    /// </summary>
    public interface IWizardStepForm
    {
        void InitializeWizardStep();
        bool HasBeenInitialized();
        void SetVisible(bool visible);
        void UpdateFromModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model);
        void UpdateToModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model);
        bool ModelIsValid();
        void ResetValues();
    }

    /// <summary>
    /// A long job (the result view's calculation) that can be asked to stop.
    /// </summary>
    public interface CancelRequestHandle
    {
        bool CancelRequested { get; }
    }
}
