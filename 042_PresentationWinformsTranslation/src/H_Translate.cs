using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using System.Windows.Forms;
using System;

namespace Presentation.Winforms.Translation
{
    /// <summary>
    /// This class is a wrapper around Translation and manage all Translation for textBox of a form.
    /// This class will manage all the translation of your form, if you want to use the translation functionnality
    /// </summary>
    public class H_Translate
    {
        /// <summary>
        /// Dictionary name given at construction. Every call below passes it on, or the engine
        /// receives it through Begin.
        /// </summary>
        public String LanguageText { get; private set; }

        /// <summary>
        /// The dictionary is only stored here; nothing is opened until Begin is called.
        /// </summary>
        public H_Translate(string dictionary)
        {
            LanguageText = dictionary;
        }

        /// <summary>
        /// SessionBegin.
        /// </summary>
        public void Begin()
        {
            // Every member of this class goes through the static
            // Translation.syrotecTranslationInterface. If that field was never assigned, each call
            // throws NullReferenceException.
            Translation.syrotecTranslationInterface.Begin(LanguageText);
        }

        /// <summary>
        /// Session end.
        /// </summary>
        public void End()
        {
            Translation.syrotecTranslationInterface.End();
        }

        /// <summary>
        /// Translate with values.
        /// </summary>
        /// <param name="pLanguageText"></param>
        /// <param name="pcode"></param>
        /// <param name="pdefault"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public String TranslateMessageWithValues(String pLanguageText, int pcode, String pdefault, params String[] values)
        {
            // Placeholders in the translated text are numbered from 1, so the first entry of
            // values fills placeholder 1. The engine's base implementation does this conversion.
            return Translation.syrotecTranslationInterface.TranslateMessageWithValues(pLanguageText, pcode, pdefault, values);
        }

        /// <summary>
        /// Translate message.
        /// </summary>
        /// <param name="pLanguageText"></param>
        /// <param name="pcode"></param>
        /// <param name="pdefault"></param>
        /// <returns></returns>
        public String TranslateMessage(String pLanguageText, int pcode, String pdefault)
        {
            // pdefault is what the engine is given to use when the code has no entry. The base
            // engine returns an empty string instead.
            return Translation.syrotecTranslationInterface.TranslateMessage(pLanguageText, pcode, pdefault);
        }

        /// <summary>
        /// Translate expandable panel.
        /// </summary>
        public String TranslateComponent(ExpandablePanel pcomp, int pcode)
        {
            // The overload is chosen at compile time from the static type of the argument. A
            // control held in a Control variable goes to the Control overload, not the typed one.
            return Translation.syrotecTranslationInterface.TranslateComponent(pcomp, pcode);
        }

        /// <summary>
        /// Translate button.
        /// </summary>
        public String TranslateComponent(ButtonItem pbutton, int pcode)
        {
            return Translation.syrotecTranslationInterface.TranslateComponent(pbutton, pcode);
        }

        /// <summary>
        /// Translate checkbox.
        /// </summary>
        public String TranslateComponent(CheckBoxItem pcheckbox, int pcode)
        {
            return Translation.syrotecTranslationInterface.TranslateComponent(pcheckbox, pcode);
        }

        /// <summary>
        /// Translate column title.
        /// </summary>
        public String TranslateComponent(DataGridViewColumn pdata, int pcode)
        {
            return Translation.syrotecTranslationInterface.TranslateComponent(pdata, pcode);
        }

        /// <summary>
        /// Translate slectable group box.
        /// </summary>
        public String TranslateComponent(GroupBox pbox, int pcode)
        {
            return Translation.syrotecTranslationInterface.TranslateComponent(pbox, pcode);
        }

        /// <summary>
        /// Translate VelranexCheckbox.
        /// </summary>
        public String TranslateComponent(EvnoroComponents.VelranexCheckBox pbox, int pcode)
        {
            return Translation.syrotecTranslationInterface.TranslateComponent(pbox, pcode);
        }

        /// <summary>
        /// Translate VelranexButton.
        /// </summary>
        public String TranslateComponent(EvnoroComponents.VelranexButton pbutton, int pcode)
        {
            return Translation.syrotecTranslationInterface.TranslateComponent(pbutton, pcode);
        }

        /// <summary>
        /// Translate Button.
        /// </summary>
        public String TranslateComponent(Button pbutton, int pcode)
        {
            // Button derives from Control. This overload is only picked when the argument is typed
            // as Button.
            return Translation.syrotecTranslationInterface.TranslateComponent(pbutton, pcode);
        }

        /// <summary>
        /// Translate Form.
        /// </summary>
        public String TranslateComponent(Form pform, int pcode)
        {
            return Translation.syrotecTranslationInterface.TranslateComponent(pform, pcode);
        }

        /// <summary>
        /// Translate CccRadioButton.
        /// </summary>
        public String TranslateComponent(EvnoroComponents.VelranexRadioButton pbutton, int pcode)
        {
            return Translation.syrotecTranslationInterface.TranslateComponent(pbutton, pcode);
        }


        /// <summary>
        /// Translate CccPanelV2.
        /// </summary>
        public String TranslateComponent(EvnoroComponents.VelranexPanelV2 ppanel, int pcode)
        {
            return Translation.syrotecTranslationInterface.TranslateComponent(ppanel, pcode);
        }

        /// <summary>
        /// Translate TreeNode.
        /// </summary>
        public String TranslateComponent(TreeNode ptree, int pcode)
        {
            return Translation.syrotecTranslationInterface.TranslateComponent(ptree, pcode);
        }

        /// <summary>
        /// Translate CccLabel
        /// </summary>
        public String TranslateComponent(EvnoroComponents.VelranexLabel plabel, int pcode)
        {
            return Translation.syrotecTranslationInterface.TranslateComponent(plabel, pcode);
        }

        /// <summary>
        /// Translate Label
        /// </summary>
        public String TranslateComponent(Label plabel, int pcode)
        {
            // A Label typed as Control goes to the Control overload. Keep the static type if the
            // engine treats labels differently.
            return Translation.syrotecTranslationInterface.TranslateComponent(plabel, pcode);
        }

        /// <summary>
        /// Translate GroupPanel
        /// </summary>
        public String TranslateComponent(DevComponents.DotNetBar.Controls.GroupPanel pGroupPanel, int pcode)
        {
            return Translation.syrotecTranslationInterface.TranslateComponent(pGroupPanel, pcode);
        }

        /// <summary>
        /// Translate LabelX
        /// </summary>
        public String TranslateComponent(DevComponents.DotNetBar.LabelX pLabelX, int pcode)
        {
            return Translation.syrotecTranslationInterface.TranslateComponent(pLabelX, pcode);
        }

        /// <summary>
        /// Translate ListViewItem
        /// </summary>
        public String TranslateComponent(ListViewItem pListViewItem, int pcode)
        {
            return Translation.syrotecTranslationInterface.TranslateComponent(pListViewItem, pcode);
        }

        /// <summary>
        /// Translate ToolStripMenuItem
        /// </summary>
        public String TranslateComponent(ToolStripMenuItem pTsmi, int pcode)
        {
            return Translation.syrotecTranslationInterface.TranslateComponent(pTsmi, pcode);
        }

        /// <summary>
        /// Catch-all for any control without a more specific overload above. Adding a derived-type
        /// overload silently changes which engine method existing callers reach.
        /// </summary>
        public String TranslateComponent(Control pControl, int pcode)
        {
            return Translation.syrotecTranslationInterface.TranslateComponent(pControl, pcode);
        }

        public String TranslateComponent(ToolStripButton tsButton, int pcode)
        {
            return Translation.syrotecTranslationInterface.TranslateComponent(tsButton, pcode);
        }

        public String TranslateComponent(DevComponents.AdvTree.ColumnHeader pControl, int pcode)
        {
            return Translation.syrotecTranslationInterface.TranslateComponent(pControl, pcode);
        }

        /// <summary>
        /// Initialize the control color (use to take color from color db and give access to the color changes)
        /// </summary>
        /// <param name="acontrol"></param>
        public void InitControlColor(Control.ControlCollection acontrol)
        {
            // Colour setup is delegated to the engine as well. The base implementation does
            // nothing.
            Translation.syrotecTranslationInterface.InitControlColor(acontrol);
        }

        /// <summary>
        /// Put the good Event handler on a form to allow user to change on the fly translation. The Base for the Event is the child control under the mouse. This search will start in the Controls collection in parameter.
        /// </summary>
        /// <param name="aCurrentCollection"></param>
        public void InitEventOnTranslationControls(Control.ControlCollection aCurrentCollection)
        {
            // The three delegates wrap private methods of this instance. The engine can then
            // attach them to controls while LanguageText still reaches every event.
            MouseEventHandler eMouseEventHandler = new MouseEventHandler(TranslationAncestor_MouseDown);
            DataGridViewCellMouseEventHandler datagridViewCellMouseEventHandler = new DataGridViewCellMouseEventHandler(TranslationAncestor_MouseDownHeaderColumn);
            ExpandChangeEventHandler expandedChangeEventHandler = new ExpandChangeEventHandler(TranslationAncestor_ExpandedChanged);
            // The delegates are created again on every call. If the same collection is initialised
            // twice, the engine may subscribe the handlers twice.
            Translation.syrotecTranslationInterface.InitEventOnTranslationControls(aCurrentCollection, eMouseEventHandler, datagridViewCellMouseEventHandler, expandedChangeEventHandler, LanguageText);
        }

        /// <summary>
        /// Identify the datagridview the mouse click on, and find the Header column on this datagridView from where the user clic
        /// Propagate this event to send data to be changed on the identified header
        /// </summary>
        /// <param name="sender">(DataGridView type)</param>
        /// <param name="e"></param>
        private void TranslationAncestor_MouseDownHeaderColumn(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The instance's dictionary is appended so the engine knows which dictionary the
            // edited header text belongs to.
            Translation.syrotecTranslationInterface.TranslationAncestor_MouseDownHeaderColumn(sender, e, LanguageText);
        }

        /// <summary>
        /// Receives mouse-downs on translatable controls and forwards them with this instance's
        /// dictionary.
        /// </summary>
        private void TranslationAncestor_MouseDown(object sender, MouseEventArgs e)
        {
            Translation.syrotecTranslationInterface.TranslationAncestor_MouseDown(sender, e, LanguageText);
        }

        /// <summary>
        /// Event associate with an expandable panel (child of expandableGroup)
        /// </summary>
        public void TranslationAncestor_ExpandedChanged(Object sender, ExpandedChangeEventArgs e)
        {
            // Public, unlike the other two handlers, but it behaves the same way: it forwards with
            // LanguageText.
            Translation.syrotecTranslationInterface.TranslationAncestor_ExpandedChanged(sender, e, LanguageText);
        }

        /// <summary>
        /// Initialize the Translation engine.
        /// 
        /// This methode is a simplyfication of two methode (InitControlColor and InitEventOnTranslationControls).
        /// 
        /// REQUIREMENT : Translation function must be initialise
        /// </summary>
        /// <param name="pForm"></param>
        public void Init(Form pForm)
        {
            // Colours are set up before the translation events are attached. Both calls start from
            // the form's top-level Controls collection.
            InitControlColor(pForm.Controls);
            InitEventOnTranslationControls(pForm.Controls);
        }

        public void WF_TranslationStatic(Int32 languageTextId)
        {
            // Takes a numeric language id rather than the dictionary name, so it does not use
            // LanguageText.
            Translation.syrotecTranslationInterface.WF_TranslationStatic(languageTextId);
        }

        public bool IsTranslationActivated()
        {
            // The base engine always reports true. Only a replacement engine can return false.
            return Translation.syrotecTranslationInterface.IsTranslationActivated();
        }
    }
}
