/*
 * Defines how the glass/panel table view and its presenter talk: the view calls the methods when
 * the user acts, and the presenter raises the events to drive the view. Since these are plain
 * events, anything raised before the view subscribes reaches no one.
 */
using System;

namespace HDialogsDataModels
{
    /// <summary>
    /// The presenter of the glass/panel table: the view forwards the user's actions to it, and it
    /// asks the view, through its events, to show, select or enable things.
    /// </summary>
    public interface IHN_GlassPanelTableController
    {
        event Action OpenView;
        event Action SetCompositionsToModel;
        event Action<bool> SetWeightControlEnable;
        event Action<IHN_GlassTableModel_Component> SelectComponent;
        event Action<bool> EnableImageModificationIcons;
        event Action<bool, bool, bool, bool> SetTotalThicknessVisibility;

        /// <summary>
        /// Takes the raw byte of an HCalculationType value, for example 3 for a door panel.
        /// </summary>
        void SwitchTypeTo(byte calculationType);
        bool RecalculateThicknessExpression(bool blockErrorMessages);
        void EvaluateGlassSummary();
        void ValidateExtendFieldByComponent(IHN_GlassTableModel_Component component);
        void ValidateExtendFieldInComposition();
        bool CompositionsSelectionsWasChangedTo(IHN_GlassTableModel_Component component);
        void CompositionsSelectionsWasChangedToCompound(IHN_GlassTableModel_Compound compound);
        void UpdateSidesColorsUsingTechnicalData();
        void UpdateSolarFactorValueFromSurfaceFinish();
        void ChangeOutsideImageFromFile(string fileName);
        void ChangeInsideImageFromFile(string fileName);
        void RotateSelectedImage90Left();
        void MirrorSelectedImage();
        void RemoveSelectedImage();
        void EditCompleteDescription();
        void EditBaseInformation();
        void UpdatePrices();
        /// <summary>
        /// The owner is a native window handle that dialogs can be parented to, as
        /// HN_GlassTableCallback does through Control.FromHandle.
        /// </summary>
        bool ApplyPrices(IntPtr owner);
        bool ChangeInclusivePrice();
        bool UpdatePriceTable(IntPtr owner);
    }
}
