using System;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;

namespace Presentation.Winforms.Translation
{
    /// <summary>
    /// Base with no-op defaults. A real implementation is expected to subclass it and be assigned
    /// to Instance.
    /// </summary>
    public class LanguageItemListWrapper
    {
        /// <summary>
        /// Static and never assigned in these files. Until something sets it, reading it yields
        /// null.
        /// </summary>
        public static LanguageItemListWrapper Instance;

        public LanguageItemListWrapper()
        {
        }

        public virtual void SetTextInCurrentLanguage(string text, bool aIsCodeK)
        {
        }

        public virtual string GetTextInCurrentLanguage(bool aIsCodeK)
        {
            // The default returns an empty string whatever aIsCodeK is.
            return "";
        }

        public virtual bool EditLanguageItemList()
        {
            // false means no edit was made.
            return false;
        }

        public virtual LanguageItemListWrapper CreateNewLanguageItemList()
        {
            // Callers of the base class get null and must check for it.
            return null;
        }

        public virtual void CopyFrom(LanguageItemListWrapper languageItemList)
        {
        }
    }

    /// <summary>
    /// Default engine: every method is a no-op or returns an empty string. The real behaviour comes
    /// from a subclass assigned to syrotecTranslationInterface.
    /// </summary>
    public class Translation
    {
        /// <summary>
        /// Single shared engine used by every H_Translate instance. Replacing it affects all open
        /// forms.
        /// </summary>
        public static Translation syrotecTranslationInterface;
        public static Translation amadeusTranslationInterface { get => syrotecTranslationInterface; set => syrotecTranslationInterface = value; }

        /// <summary>
        /// SessionBegin.
        /// </summary>
        public virtual void Begin(string dictionary)
        {
        }

        /// <summary>
        /// Session end.
        /// </summary>
        public virtual void End()
        {
        }

        /// <summary>
        /// Translate the message.
        /// </summary>
        /// <param name="pcode"></param>
        /// <param name="pdefault"></param>
        /// <returns></returns>
        public virtual String TranslateMessage(Int32 pcode, String pdefault)
        {
            // The base class ignores pdefault and returns an empty string, so screens show no text
            // until a real engine is installed.
            return "";
        }

        /// <summary>
        /// Translate the message with a language dictionnaire.
        /// </summary>
        /// <param name="pLanguageText"></param>
        /// <param name="pcode"></param>
        /// <param name="pdefault"></param>
        /// <returns></returns>
        public virtual String TranslateMessage(String pLanguageText, Int32 pcode, String pdefault)
        {
            return "";
        }

        /// <summary>
        /// Translate the message with a language dictionnaire and value to replace.
        /// </summary>
        /// <param name="pLanguageText"></param>
        /// <param name="pcode"></param>
        /// <param name="pdefault"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public virtual String TranslateMessageWithValues(String pLanguageText, Int32 pcode, String pdefault, params String[] values)
        {
            // Uses the virtual three-argument TranslateMessage, so an overriding engine's
            // translation is the text that gets formatted.
            String translatedDefault = TranslateMessage(pLanguageText, pcode, pdefault);
            // Matches @( followed by exactly one character and then ). "@(1)" matches, but "@(10)"
            // does not and is left as literal text. This limits messages to placeholders 1 through
            // 9.
            String pattern = @"@\((.)\)";
            // Turns the match into a composite-format item. "@(2)" becomes "{2}".
            String replacement = @"{$1}";

            System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex(pattern);
            // Any other { or } already in the translated text stays unescaped. string.Format then
            // throws FormatException on it.
            String translatedDefaultFormated = rgx.Replace(translatedDefault, replacement);

            // One extra slot so placeholder numbers start at 1. With values ["A","B"], the array
            // is ["","A","B"], so "{1}" becomes "A". A null values array throws
            // NullReferenceException here.
            String[] valuesFormated = new string[values.Length + 1];
            // Slot 0 is filled with an empty string, so a stray "{0}" prints nothing instead of
            // throwing.
            valuesFormated[0] = "";
            Int32 i = 1;
            foreach (String value in values)
            {
                valuesFormated[i++] = value;
            }

            // Throws FormatException if a placeholder number exceeds values.Length, or if it is
            // not a digit. "@(x)" becomes "{x}", which is invalid. Extra values are ignored.
            return string.Format(translatedDefaultFormated, valuesFormated);
        }

        /// <summary>
        /// Colore map implementation
        /// </summary>
        /// <param name="acontrol"></param>
        public virtual void InitControlColor(Control.ControlCollection acontrol)
        {
        }

        /// <summary>
        /// Translate expandable panel.
        /// </summary>
        public virtual String TranslateComponent(ExpandablePanel pcomp, Int32 pcode)
        {
            // The base class returns an empty string for every component overload and does not
            // touch the component.
            return "";
        }

        /// <summary>
        /// Translate button.
        /// </summary>
        public virtual String TranslateComponent(ButtonItem pbutton, Int32 pcode)
        {
            return "";
        }

        /// <summary>
        /// Translate checkbox.
        /// </summary>
        public virtual String TranslateComponent(CheckBoxItem pcheckbox, Int32 pcode)
        {
            return "";
        }

        /// <summary>
        /// Translate ColumnHeader
        /// </summary>
        public virtual String TranslateComponent(DevComponents.AdvTree.ColumnHeader columnHeader, Int32 pcode)
        {
            return "";
        }

        public virtual String TranslateComponent(ToolStripButton tsButton, Int32 pcode)
        {
            return "";
        }

        /// <summary>
        /// Translate column title.
        /// </summary>
        public virtual String TranslateComponent(DataGridViewColumn pdata, Int32 pcode)
        {
            return "";
        }

        /// <summary>
        /// Translate slectable group box.
        /// </summary>
        public virtual String TranslateComponent(GroupBox pbox, Int32 pcode)
        {
            return "";
        }

        /// <summary>
        /// Translate VelranexCheckbox.
        /// </summary>
        public virtual String TranslateComponent(EvnoroComponents.VelranexCheckBox pbox, Int32 pcode)
        {
            return "";
        }

        /// <summary>
        /// Translate VelranexButton.
        /// </summary>
        public virtual String TranslateComponent(EvnoroComponents.VelranexButton pbutton, Int32 pcode)
        {
            return "";
        }

        /// <summary>
        /// Translate Button.
        /// </summary>
        public virtual String TranslateComponent(Button pbutton, Int32 pcode)
        {
            return "";
        }

        /// <summary>
        /// Translate Form.
        /// </summary>
        public virtual String TranslateComponent(Form pform, Int32 pcode)
        {
            return "";
        }

        /// <summary>
        /// Translate VelranexRadioButton.
        /// </summary>
        public virtual String TranslateComponent(EvnoroComponents.VelranexRadioButton pbutton, Int32 pcode)
        {
            return "";
        }


        /// <summary>
        /// Translate CccPanelV2.
        /// </summary>
        public virtual String TranslateComponent(EvnoroComponents.VelranexPanelV2 ppanel, Int32 pcode)
        {
            return "";
        }

        /// <summary>
        /// Translate TreeNode.
        /// </summary>
        public virtual String TranslateComponent(TreeNode ptree, Int32 pcode)
        {
            return "";
        }

        /// <summary>
        /// Translate VelranexLabel
        /// </summary>
        public virtual String TranslateComponent(EvnoroComponents.VelranexLabel plabel, Int32 pcode)
        {
            return "";
        }

        /// <summary>
        /// Translate GroupPanel
        /// </summary>
        public virtual String TranslateComponent(DevComponents.DotNetBar.Controls.GroupPanel pGroupPanel, Int32 pcode)
        {
            return "";
        }

        /// <summary>
        /// Translate LabelX.
        /// </summary>
        public virtual String TranslateComponent(DevComponents.DotNetBar.LabelX plabelX, Int32 pcode)
        {
            return "";
        }

        /// <summary>
        /// Translate Label.
        /// </summary>
        public virtual String TranslateComponent(Label plabelX, Int32 pcode)
        {
            return "";
        }

        /// <summary>
        /// Translate ListViewItem.
        /// </summary>
        public virtual String TranslateComponent(ListViewItem pListViewItem, Int32 pcode)
        {
            return "";
        }

        /// <summary>
        /// Translate ToolStripMenuItem.
        /// </summary>
        public virtual String TranslateComponent(ToolStripMenuItem pTsmi, Int32 pcode)
        {
            return "";
        }

        /// <summary>
        /// Put the good Event handler on a form to allow user to change on the fly translation. The Base for the Event is the child control under the mouse. This search will start in the Controls collection in parameter.
        /// </summary>
        public virtual void InitEventOnTranslationControls(Control.ControlCollection aCurrentCollection, MouseEventHandler aEventC, DataGridViewCellMouseEventHandler aEventG, ExpandChangeEventHandler aEventE, string pLanguageText)
        {
        }

        /// <summary>
        /// Identify the datagridview the mouse click on, and find the Header column on this datagridView from where the user clic
        /// Propagate this event to send data to be changed on the identified header
        /// </summary>
        /// <param name="sender">(DataGridView type)</param>
        /// <param name="e"></param>
        public virtual void TranslationAncestor_MouseDownHeaderColumn(object sender, DataGridViewCellMouseEventArgs e, string pLanguageText)
        {
        }

        /// <summary>
        /// Hook for on-screen editing of a control's translation. The base class does nothing.
        /// </summary>
        public virtual void TranslationAncestor_MouseDown(object sender, MouseEventArgs e, string pLanguageText)
        {
        }

        public virtual void TranslationAncestor_ExpandedChanged(Object sender, ExpandedChangeEventArgs e, string pLanguageText)
        {
        }

        /// <summary>
        /// Counterpart of H_Translate's catch-all Control overload. It only receives controls whose
        /// static type matched no specific overload.
        /// </summary>
        public virtual string TranslateComponent(Control pControl, int pcode)
        {
            return "";
        }

        public virtual void WF_TranslationStatic(Int32 languageTextId)
        {
        }

        public virtual bool IsTranslationActivated()
        {
            // Always true by default, so callers treat translation as on unless a subclass says
            // otherwise.
            return true;
        }
    }
}
