/*
 * Dialog that asks for one name; Ok is enabled only while the text is not blank. With AddExtension
 * set, assigning InputName splits off the extension and shows only the base name, and reading
 * InputName appends the extension again. A caption passed to the constructor overrides the
 * localized title. On the first paint after each load, the text box is focused and its text
 * selected, so typing replaces a prefilled name.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Welnevan.ProductConfigurator.Assembling.Forms {

  public partial class InputNameForm : Form, IInputNameForm {
    private Boolean mSilent;
    private string _caption;

    public Boolean AddExtension {
      get;
      set;
    }

    private String mExtension = "";

    public virtual Object DataSource {
      get;
      set;
    }

    public virtual String DisplayMember {
      get;
      set;
    }

    public String InputName {
      get {
        if(!AddExtension){
          return tbName.Text;
        } else {
          return tbName.Text + mExtension;
        }
      }
      set {
        if(!AddExtension){
          tbName.Text = value;
        } else {
          // For example, "part.h3d" shows "part" and keeps ".h3d" in mExtension.
          mExtension = Path.GetExtension(value);
          tbName.Text = Path.GetFileNameWithoutExtension(value);
        }
        tbName.Focus();
      }
    }

    protected InputNameForm() {
      InitializeComponent();
    }

    public InputNameForm(String caption = null) {
      InitializeComponent();
      _caption = caption;
      if (!String.IsNullOrEmpty(_caption)) {
        Text = _caption;
      }
      Load += NewScriptForm_Load;

      Paint += NewScriptForm_Paint;

      AddExtension = false;
      LocalizeTexts();
    }

    protected void LocalizeTexts() {
      if (String.IsNullOrEmpty(_caption)) {
        Text = CultureData.TitleInputName;
      }
      lblName.Text = GetLabelText(CultureData.Name);
      btnOk.Text = CultureData.Ok;
      btnCancel.Text = CultureData.Cancel;
    }

    private void tbName_TextChanged(Object sender, EventArgs e) {
      // Whitespace-only text disables Ok, and with it the Enter key, because btnOk is the
      // AcceptButton.
      btnOk.Enabled = !tbName.Text.Trim().Equals(String.Empty);
    }

    private void NewScriptForm_Load(Object sender, EventArgs e) {
      mSilent = false;
    }

    private void NewScriptForm_Paint(Object sender, PaintEventArgs e) {
      if(!mSilent) {
        tbName.Focus();
        tbName.SelectAll();
        mSilent = true;

      }
    }

    protected static String GetLabelText(String text) {
      return text + ":";
    }

    public virtual DialogResult ShowDialog(IWin32Window owner, Boolean comboBoxVisible) {
      return base.ShowDialog(owner);
    }

    DialogResult IInputNameForm.ShowDialog(IWin32Window owner) {
      return base.ShowDialog(owner);
    }
  }
}
