/*
 * Shows one shared three-button dialog and maps its result: the Rename button (OK) gives Rename,
 * Overwrite (Yes) gives Overwrite, and any other result gives Cancel.
 */
using System;
using System.Windows.Forms;

namespace Welnevan.ProductConfigurator.Assembling.Forms {
  
  public partial class MessagePrompt : Form {
    public enum Result {
      Rename,
      Overwrite,
      Cancel,
    };

    /// <summary>
    /// Created lazily and reused, so each Show overwrites the message and caption of the same
    /// instance.
    /// </summary>
    private static MessagePrompt _instance;

    private static MessagePrompt Instance {
      get {
        if(_instance == null) {
          _instance = new MessagePrompt();
        }
        return _instance;
      }
    }

    public String Message {
      get {
        return lblText.Text;
      }
      set {
        lblText.Text = value;
      }
    }

    public MessagePrompt() {
      InitializeComponent();
    }

    public static Result Show(string text, string caption ) {
      Instance.Message = text;
      Instance.Text = caption;
      switch(Instance.ShowDialog()) {
        case DialogResult.OK:
          return Result.Rename;
        case DialogResult.Yes:
          return Result.Overwrite;
        default:
          return Result.Cancel;
        }
    }
    
  }
}
