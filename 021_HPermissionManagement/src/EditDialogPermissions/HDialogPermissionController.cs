/*
 * Turns a live dialog into a permission editor: while an edit mode is active, each click on a
 * control flips that control's Enabled or Visible flag in a per-control view model, and the view
 * model's change event recolors the control and refreshes the disabled and hidden lists. For a
 * Windows Forms form, the controller first strips every existing handler by reflection, then walks
 * the control tree breadth-first, creating one view model per supported control and wiring its
 * click and recolor handlers. For an activator host, it asks the host for its control list, keeps
 * the view models in a plain list, and forwards each flag change to the host by id. Saved
 * permissions passed to either constructor seed each view model by key, and ControlsPermission
 * hands back only the entries that are hidden or disabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using EvnoroComponents;

using System.Windows;
using System.Windows.Forms;
using System.Reflection;

using DevComponents.DotNetBar;
using DevComponents.Editors;
using DevComponents.DotNetBar.Layout;

using HPermissionManagement.Base;
using HPermissionManagement.EditPermission;
using System.Drawing;
using System.Diagnostics;

namespace HPermissionManagement.EditDialogPermissions
{
  /// <summary>
  /// Runs in exactly one of two sources, fixed by the constructor used: WindowsForms fills
  /// PermissionViewModelMap and sets Form, while MFC fills ActivControlsPermission and sets
  /// ActivatorForm. Every list property switches on SourceMode to choose which collection it reads.
  /// </summary>
  public class HDialogPermissionController : ViewModelBase
  {
    #region < Private members >

    /// <summary>
    /// The caller's edit-permission view model; both constructors store it here.
    /// </summary>
    private HPermissionManagement.EditPermission.HPermissionViewModel permissionVieModel;

    /// <summary>
    /// Windows Forms mode only: one view model per bound control, keyed by the control instance.
    /// Tab pages and tab items are keyed by placeholder controls that carry only the tab's name, so
    /// tab clicks are matched by Name rather than by instance.
    /// </summary>
    private Dictionary<Control, HControlPermissionViewModel> PermissionViewModelMap = 
      new Dictionary<Control,HControlPermissionViewModel>();

    /// <summary>
    /// MFC mode only: view models for the host's controls, looked up by Key with List.Find, which
    /// returns the first entry when a key appears more than once.
    /// </summary>
    private List<HControlPermissionViewModel> ActivControlsPermission =
      new List<HControlPermissionViewModel>();

    #endregion

    #region < Constructors >
    
    /// <summary>
    /// Windows Forms setup. The form may run its own edit-mode initialization between two handler
    /// sweeps, and binding must come last, because RemoveAllEventHandlers also nulls every private
    /// delegate field and would drop the click and recolor handlers that binding attaches.
    /// </summary>
    public HDialogPermissionController(Form form, 
      HPermissionManagement.EditPermission.HPermissionViewModel permissionVieModel, 
      List<HControlPermission> permissions)
    {
      this.permissionVieModel = permissionVieModel;
      this.Form = form;
      // Starting in None means clicks change nothing until ToggleShowHideMode or
      // ToggleEnableDisableMode is called.
      this.Mode = PermissionUpdateMode.None;
      this.SourceMode = PermissionSourceMode.WindowsForms;

      this.RemoveAllEventHandlers();

      // Only forms that implement HIPermission get this call; any handlers it attaches are cleared
      // by the next sweep.
      if (this.Form is HIPermission)
        ((HIPermission)this.Form).InitializeEditPermissionMode();

      this.RemoveAllEventHandlers();
      this.BindControlsToPermissions(permissions);
    }

    /// <summary>
    /// MFC setup. No reflection sweep is done here, because the host reports clicks through its own
    /// ControlClick event and applies changes through DisableEnableControl and ShowHideControl.
    /// </summary>
    public HDialogPermissionController(HIActivator form,
      HPermissionManagement.EditPermission.HPermissionViewModel permissionVieModel,
      List<HControlPermission> permissions)
    {
      this.permissionVieModel = permissionVieModel;
      this.ActivatorForm = form;
      this.Mode = PermissionUpdateMode.None;
      this.SourceMode = PermissionSourceMode.MFC;
      // The subscription is in place before population, though clicks only act once Mode leaves
      // None.
      this.ActivatorForm.ControlClick += 
        new HPermissionManagement.ControlClickedHandler(ActivatorForm_ControlClick);

      // Builds the view models from the host's control list and pushes saved restrictions to the
      // host.
      this.Populate_ActivatorPermissions(permissions);
    }
    
    #endregion

    #region < Properties >

    /// <summary>
    /// Null in MFC mode; RemoveAllEventHandlers and BindControlsToPermissions both start their walk
    /// from it, so only the Windows Forms constructor may call them.
    /// </summary>
    private Form Form { get; set; }

    private PermissionSourceMode SourceMode { get; set; }

    private HIActivator ActivatorForm { get; set; }

    #endregion

    #region < Methods >

    /// <summary>
    /// Walks the control tree breadth-first from Form. For each control, it removes every entry in
    /// the component's event list, then sets every non-public delegate field on the control's type
    /// and on each base type to null, so the form keeps no behavior of its own while permissions
    /// are edited. The Controls collections are only read, never changed, so the queue stays valid.
    /// </summary>
    private void RemoveAllEventHandlers()
    {
      Queue<Control> controlQueue = new Queue<Control>();

      controlQueue.Enqueue(Form);
      while (controlQueue.Count > 0)
      {
        // Children are queued before handlers are removed, so every nested control is visited once
        // whatever its type.
        var control = controlQueue.Dequeue();

        // Add children to queue
        foreach (Control childCtrl in control.Controls)
          controlQueue.Enqueue(childCtrl);

        if (control is ButtonX)
        {
          var buttonX = (DevComponents.DotNetBar.ButtonX)control;
          buttonX.SubItems.Clear();
        }        

        // --- Remove from event handlers
        EventHandlerList listEventDelegates;
        // Relies on the non-public Events property and on EventHandlerList keeping a linked list
        // in fields named head, next, handler and key (.NET Framework) or _head, _next, _handler and
        // _key (Mono). With any other layout, GetProperty or GetField returns null and this throws.
        listEventDelegates = (EventHandlerList)control.GetType().GetProperty("Events",
            BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control, null);

        //Remove Event Handlers
        for (Object obj =
            (listEventDelegates.GetType().GetField("head",
            BindingFlags.NonPublic | BindingFlags.Instance) ?? listEventDelegates.GetType().GetField("_head", BindingFlags.NonPublic | BindingFlags.Instance)).GetValue(listEventDelegates);
            obj != null;
            obj = (obj.GetType().GetField("next",
            BindingFlags.NonPublic | BindingFlags.Instance) ?? obj.GetType().GetField("_next", BindingFlags.NonPublic | BindingFlags.Instance)).GetValue(obj))
        {
          Delegate tempHandler = (Delegate)(obj.GetType().GetField("handler",
              BindingFlags.NonPublic | BindingFlags.Instance) ?? obj.GetType().GetField("_handler", BindingFlags.NonPublic | BindingFlags.Instance)).GetValue(obj);
          Object key = (obj.GetType().GetField("key",
                BindingFlags.NonPublic | BindingFlags.Instance) ?? obj.GetType().GetField("_key", BindingFlags.NonPublic | BindingFlags.Instance)).GetValue(obj);
          // Nodes with no handler or key have nothing to unsubscribe and are skipped.
          if (tempHandler != null && key != null)
          {
            listEventDelegates.RemoveHandler(key, tempHandler);
            // One trace line is written per removed delegate, naming its target object and method.
            System.Diagnostics.Trace.WriteLine("Removed handler from " +
              tempHandler.Target + " (" + tempHandler.Method.ToString() + ")");
          }
        }

        // --- Remove field event handlers
        var listFieldEventDelegates = new List<FieldInfo>();
        // GetFields with NonPublic and Instance does not return private fields declared on base
        // classes, so the loop climbs BaseType until null and collects each level separately.
        Type objtype = control.GetType();
        while (objtype != null)
        {
          listFieldEventDelegates.AddRange(objtype.GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
            .Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)));
          objtype = objtype.BaseType;
        }

        foreach (var fi in listFieldEventDelegates)
        {
          // Every private delegate-typed field is cleared, not only event backing fields, so
          // callbacks a control keeps in fields are dropped as well.
          fi.SetValue(control, null);
        }

      }
    }

    /// <summary>
    /// Decides what a click on a control does: None ignores it, EnableDisable flips Enabled, and
    /// ShowHide flips Visible. Only one mode is active at a time.
    /// </summary>
    public PermissionUpdateMode Mode { get; set; }

    /// <summary>
    /// Toggling the active mode turns it off, and toggling from any other mode switches straight to
    /// this one. For example, EnableDisable becomes ShowHide on the first call and None on the
    /// second.
    /// </summary>
    public void ToggleShowHideMode()
    {
      if (this.Mode == PermissionUpdateMode.ShowHide)
        this.Mode = PermissionUpdateMode.None;
      else
        this.Mode = PermissionUpdateMode.ShowHide;
    }

    public void ToggleEnableDisableMode()
    {
      if (this.Mode == PermissionUpdateMode.EnableDisable)
        this.Mode = PermissionUpdateMode.None;
      else
        this.Mode = PermissionUpdateMode.EnableDisable;
    }    

    /// <summary>
    /// Returns the underlying permission objects of every entry that is hidden or disabled. Fully
    /// allowed controls are left out, so an empty list means no restrictions. For example, if three
    /// controls are bound and one is hidden and one is disabled, the list has two entries.
    /// </summary>
    public List<HControlPermission> ControlsPermission
    {
      get
      {
        if (SourceMode == PermissionSourceMode.WindowsForms)
          return (from p in this.PermissionViewModelMap.Values
                 where !p.Visible || !p.Enabled
                 select p.Permission).ToList();
        else
          return (from p in ActivControlsPermission
                 where !p.Visible || !p.Enabled
                 select p.Permission).ToList();
      }
    }

    /// <summary>
    /// Handles a click reported by the host in MFC mode. A control id not seen before gets a new
    /// view model on its first click, and later clicks on the same id find that entry. One flag is
    /// then flipped, the other is forced back to true, and the host is told to apply the change.
    /// </summary>
    private void ActivatorForm_ControlClick(string id, string name)
    {
      if (Mode != PermissionUpdateMode.None)
      {
        var perm = ActivControlsPermission.Find(p => p.Key == id);
        if (perm == null)
        {
          // The view model is built from the id alone, because the host supplied nothing else for
          // this control.
          perm = new HControlPermissionViewModel(new HControlPermission(id.ToString(), true, true));
          // DisabledControls and HiddenControls are recomputed on every read, so listeners are
          // told to re-read them whenever any flag on this entry changes.
          perm.PropertyChanged += (s, e) =>
          {
            OnPropertyChanged("DisabledControls");
            OnPropertyChanged("HiddenControls");
          };

          ActivControlsPermission.Add(perm);
        }

        if (Mode == PermissionUpdateMode.EnableDisable)
        {
          // Find returns the same instance that perm holds, so these writes change perm itself.
          // Forcing Visible to true means an entry ends up either disabled or hidden in this mode,
          // not both.
          ActivControlsPermission.Find(p => p.Key == id).Enabled = !perm.Enabled;
          ActivControlsPermission.Find(p => p.Key == id).Visible = true;
          this.ActivatorForm.DisableEnableControl(id, !perm.Enabled);
        }
        else if (Mode == PermissionUpdateMode.ShowHide)
        {
          // The mirror case: flips Visible and forces Enabled back to true.
          ActivControlsPermission.Find(p => p.Key == id).Visible = !perm.Visible;
          ActivControlsPermission.Find(p => p.Key == id).Enabled = true;

          this.ActivatorForm.ShowHideControl(id, !perm.Visible);
        }
      }
    }

    /// <summary>
    /// Flips the flag chosen by Mode on the clicked control's view model. The dictionary indexer
    /// throws if the control is not mapped. Every handler wired in BindControlsToPermissions passes
    /// a control that addPermissionViewModel registered just before. Unlike the MFC path, the other
    /// flag is left as it is, so a control here can be both hidden and disabled.
    /// </summary>
    private void controlClicked(Control control)
    {
      if (Mode == PermissionUpdateMode.EnableDisable)
      {
        // Recoloring is done by the view model's PropertyChanged handlers that were attached
        // during binding, not by this method.
        PermissionViewModelMap[control].Enabled = !PermissionViewModelMap[control].Enabled;
      }
      else if (Mode == PermissionUpdateMode.ShowHide)
      {
        PermissionViewModelMap[control].Visible = !PermissionViewModelMap[control].Visible;
      }
    }

    /// <summary>
    /// Wraps a Windows Forms control in a view model, seeded from the saved permission whose key
    /// matches HControlPermission.GetKey(control); if none matches, a permission is built from the
    /// control itself. The view model is put in the map only if the control is not already mapped;
    /// otherwise the existing entry stays and the new view model is just returned. Either way,
    /// listeners are told to re-read the disabled and hidden lists.
    /// </summary>
    private HControlPermissionViewModel addPermissionViewModel(Control control,
      List<HControlPermission> permissions)
    {
      HControlPermission perm = null;
              
      // A null list is allowed and means no saved state, so every control starts from a permission
      // built from the control.
      if (permissions != null)
      {
        // List.Find returns the first match, so duplicate saved keys resolve to the earliest
        // entry.
        perm = permissions.Find(p => p.Key == HControlPermission.GetKey(control) );
      }

      if (perm == null)
      {
        perm = new HControlPermission(control);
      }

      HControlPermissionViewModel viewModel = new HControlPermissionViewModel(perm);

      viewModel.PropertyChanged += (s, e) =>
      {
        OnPropertyChanged("DisabledControls");
        OnPropertyChanged("HiddenControls");
      };
      HControlPermissionViewModel preControl = null;
      // TryGetValue leaves preControl null when the control is not mapped yet.
      PermissionViewModelMap.TryGetValue(control, out preControl);
      if (preControl == null)
      {
        PermissionViewModelMap.Add(control, viewModel);
        OnPropertyChanged("DisabledControls");
        OnPropertyChanged("HiddenControls");
      }
      if (!PermissionViewModelMap.ContainsKey(control))
      {
        PermissionViewModelMap.Add(control, viewModel);
      }
      OnPropertyChanged("DisabledControls");
      OnPropertyChanged("HiddenControls");
      return viewModel;
    }

    /// <summary>
    /// The MFC counterpart: a saved permission with the same key is reused, so its flags carry
    /// over, and the host's current Name is copied onto it. The entry is appended with no duplicate
    /// check, so a host that lists the same key twice gets two entries.
    /// </summary>
    private HControlPermissionViewModel addPermissionViewModel(HControlPermission perm,
      List<HControlPermission> permissions)
    {
      HControlPermission oldPerm = null;
      HControlPermissionViewModel viewModel = null;

      if (permissions != null)
        oldPerm = permissions.Find(p => p.Key == perm.Key);

      if (oldPerm == null)
        oldPerm = perm;
      else
        oldPerm.Name = perm.Name;

      viewModel = new HControlPermissionViewModel(oldPerm);
      viewModel.PropertyChanged += (s, e) =>
      {
        OnPropertyChanged("DisabledControls");
        OnPropertyChanged("HiddenControls");
      };

      this.ActivControlsPermission.Add(viewModel);

      OnPropertyChanged("DisabledControls");
      OnPropertyChanged("HiddenControls");

      return viewModel;
    }

    /// <summary>
    /// Built fresh on each read, so it is a snapshot. Windows Forms entries are sorted by Key and
    /// MFC entries by Name. For example, entries with keys b, a and c, of which only a and c are
    /// disabled, come back as a, c.
    /// </summary>
    public List<HControlPermissionViewModel> DisabledControls
    {
      get
      {
        if (SourceMode == PermissionSourceMode.WindowsForms)
          return (from p in this.PermissionViewModelMap.Values
                  where !p.Enabled
                  orderby p.Key
                  select p).ToList();
        else
          return (from p in ActivControlsPermission
                  where !p.Enabled
                  orderby p.Name
                  select p).ToList();
      }
    }

    /// <summary>
    /// Same snapshot rules as DisabledControls, filtered on Visible instead.
    /// </summary>
    public List<HControlPermissionViewModel> HiddenControls
    {
      get
      {
        if (SourceMode == PermissionSourceMode.WindowsForms)
          return (from p in this.PermissionViewModelMap.Values
                  where !p.Visible
                  orderby p.Key
                  select p).ToList();
        else
          return (from p in ActivControlsPermission
                  where !p.Visible
                  orderby p.Name
                  select p).ToList();
      }
    }

    /// <summary>
    /// Walks Form's control tree breadth-first and, for each supported type, registers a view
    /// model, hooks the control's click (MouseDown for tree views) to controlClicked, and attaches
    /// a recolor handler. The recolor handlers share one scheme: hidden turns the control Tomato
    /// whatever Enabled is, visible but disabled turns it Khaki, and visible and enabled restores
    /// the control's normal color. Within each else-if chain only the first matching type is used,
    /// so a type must be listed before any type it derives from.
    /// </summary>
    private void BindControlsToPermissions(List<HControlPermission> permissions)
    {
      Queue<Control> controlQueue = new Queue<Control>();
      controlQueue.Enqueue(Form);

      while (controlQueue.Count > 0)
      {
        var control = controlQueue.Dequeue();

        // Add children to queue
        foreach (Control childCtrl in control.Controls)
          controlQueue.Enqueue(childCtrl);

        #region < EvnoroComponent Controls >
        
        // --- EvnoroComponents.VelranexTreeView
        if (control is VelranexTreeView)
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var treeView = (VelranexTreeView)control;

          // Tree views take MouseDown rather than Click as their trigger.
          treeView.MouseDown += (s, e) =>
          {
            controlClicked(treeView);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
            // Worked case: Visible true and Enabled false gives Khaki; Visible false gives Tomato
            // even when Enabled is true.
            treeView.BackColor = viewModel.Visible ? (viewModel.Enabled ? 
              System.Drawing.Color.FromArgb(251, 252, 248) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
          };
        }        

        // --- System.Windows.Forms.TreeView
        else if (control is System.Windows.Forms.TreeView)
        {          
          var viewModel = addPermissionViewModel(control, permissions);
          var treeView = (System.Windows.Forms.TreeView)control;  

          treeView.MouseDown += (s, e) =>
          {
            controlClicked(treeView);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
            treeView.BackColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(251, 252, 248) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
          };
        }

        #endregion

        #region < DotNetBar Controls >

        // --- DevComponents.DotNetBar.PanelEx
        if (control is DevComponents.DotNetBar.PanelEx)
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var panel = (DevComponents.DotNetBar.PanelEx)control;

          panel.Click += (s, e) =>
          {
            controlClicked(panel);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
            // PanelEx paints a gradient, so both ends are set; a restricted panel gets one flat
            // color at both ends.
            panel.Style.BackColor1.Color = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(251, 252, 248) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
            panel.Style.BackColor2.Color = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(200, 208, 216) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
          };
        }

        // --- System.Windows.Forms.Panel
        if (control is System.Windows.Forms.Panel && !(control is System.Windows.Forms.TabPage))
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var panel = (System.Windows.Forms.Panel)control;

          panel.Click += (s, e) =>
          {
            controlClicked(panel);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
            panel.BackColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(251, 252, 248) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
            panel.BackColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(200, 208, 216) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
          };
        }

        // --- EvnoroComponents.VelranexButton
        if (control is EvnoroComponents.VelranexButton)
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var button = (EvnoroComponents.VelranexButton)control;

          button.Click += (s, e) =>
          {
            controlClicked(button);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
            // The Primary color table is used only when the button is both visible and enabled;
            // any restriction switches to the table with a background, so BackColor can show Khaki
            // or Tomato.
            button.ColorTable = viewModel.Visible && viewModel.Enabled ?
              eButtonColor.Primary : eButtonColor.Office2007WithBackground;

            button.BackColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.Transparent : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
          };
        }
        // --- DevComponents.DotNetBar.ButtonX
        else if (control is DevComponents.DotNetBar.ButtonX)
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var button = (DevComponents.DotNetBar.ButtonX)control;

          button.Click += (s, e) =>
          {
            controlClicked(button);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
            button.ColorTable = viewModel.Visible && viewModel.Enabled ?
              eButtonColor.Primary : eButtonColor.Office2007WithBackground;

            button.BackColor = viewModel.Visible ? (viewModel.Enabled ? 
              System.Drawing.Color.Transparent : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;            
          };
        }
        // --- System.Windows.Forms.Button
        else if (control is System.Windows.Forms.Button)
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var button = (System.Windows.Forms.Button)control;

          button.Click += (s, e) =>
          {
            controlClicked(button);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
            button.BackColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.Transparent : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
          };
        }

        // --- DevComponents.DotNetBar.Controls.TextBoxX
        else if (control is DevComponents.DotNetBar.Controls.TextBoxX)
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var textBox = (DevComponents.DotNetBar.Controls.TextBoxX)control;

          // Disabled Windows Forms controls do not raise mouse events, so the text box is enabled
          // here so that it can still be clicked while editing.
          textBox.Enabled = true;

          textBox.Click += (s, e) =>
          {
            controlClicked(textBox);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
            textBox.BackColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(251, 252, 248) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
            textBox.Border.BackColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(251, 252, 248) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
          };
        }
        // --- EvnoroComponents.VelranexTextBox
        else if (control is EvnoroComponents.VelranexTextBox)
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var textBox = (EvnoroComponents.VelranexTextBox)control;
                                  
          textBox.Enabled = true;

          textBox.Click += (s, e) =>
          {
            controlClicked(textBox);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
            textBox.BackColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(251, 252, 248) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
            textBox.Border.BackColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(251, 252, 248) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
          };
        }
        // --- EvnoroComponents.VelranexNumericTextBox
        else if (control is EvnoroComponents.VelranexNumericTextBox)
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var textBox = (EvnoroComponents.VelranexNumericTextBox)control;

          textBox.Click += (s, e) =>
          {
            controlClicked(textBox);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
            textBox.BackColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(251, 252, 248) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
            textBox.Border.BackColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(251, 252, 248) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
          };
        }
        // --- System.Windows.Forms.TextBox
        else if (control is System.Windows.Forms.TextBox)
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var textBox = (System.Windows.Forms.TextBox)control;

          textBox.Enabled = true;         

          textBox.Click += (s, e) =>
          {
            controlClicked(textBox);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
            textBox.BackColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(251, 252, 248) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
          };
        }

        // --- EvnoroComponents.VelranexLabel
        else if (control is EvnoroComponents.VelranexLabel)
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var label = (EvnoroComponents.VelranexLabel)control;

          label.Click += (s, e) =>
          {
            controlClicked(label);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
            label.ForeColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(67, 67, 67) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
          };
        }
        // --- DevComponents.DotNetBar.LabelX
        else if (control is DevComponents.DotNetBar.LabelX)
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var label = (DevComponents.DotNetBar.LabelX)control;

          label.Click += (s, e) =>
          {
            controlClicked(label);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
            label.ForeColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(67, 67, 67) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
          };
        }
        // --- System.Windows.Forms.Label
        else if (control is System.Windows.Forms.Label)
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var label = (System.Windows.Forms.Label)control;

          label.Click += (s, e) =>
          {
            controlClicked(label);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
            label.ForeColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(67, 67, 67) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
          };
        }        

        // --- EvnoroComponents.VelranexCheckBox
        else if (control is EvnoroComponents.VelranexCheckBox)
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var checkBox = (EvnoroComponents.VelranexCheckBox)control;

          // CheckedChanging is cancellable, so here the check state never changes in the first
          // place.
          checkBox.CheckedChanging += (s, e) =>
          {
            // --- This prevents the checkbox from being checked by users
            e.Cancel = true;
          };

          checkBox.Click += (s, e) =>
          {
            controlClicked(checkBox);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
            // This checkbox shows its state through TextColor rather than BackColor.
            checkBox.TextColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(67, 67, 67) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
          };
        }
        // --- DevComponents.DotNetBar.CheckBoxX
        else if (control is DevComponents.DotNetBar.Controls.CheckBoxX)
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var checkBox = (DevComponents.DotNetBar.Controls.CheckBoxX)control;

          checkBox.CheckedChanging += (s, e) =>
          {
            // --- This prevents the checkbox from being checked by users
            e.Cancel = true;
          };

          checkBox.Click += (s, e) =>
          {
            controlClicked(checkBox);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
            checkBox.TextColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(67, 67, 67) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
          };
        }
        // --- System.Windows.Forms.CheckBox
        else if (control is System.Windows.Forms.CheckBox)
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var checkBox = (System.Windows.Forms.CheckBox)control;

          // The plain CheckBox has no cancellable event, so the change is undone inside the
          // handler. The reset raises CheckedChanged once more, which the reverting flag ignores.
          bool reverting = false;
          checkBox.CheckedChanged += (s, e) =>
          {
            if (reverting) return;
            reverting = true;
            checkBox.Checked = !checkBox.Checked;
            reverting = false;
          };

          checkBox.Click += (s, e) =>
          {
            controlClicked(checkBox);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
            checkBox.ForeColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(67, 67, 67) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
          };
        }        

        // --- EvnoroComponents.VelranexDateTimePicker
        else if (control is EvnoroComponents.VelranexDateTimePicker)
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var dateTimePicker = (EvnoroComponents.VelranexDateTimePicker)control;

          dateTimePicker.Click += (s, e) =>
          {
            controlClicked(dateTimePicker);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
            dateTimePicker.BackgroundStyle.BackColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(251, 252, 248) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
            dateTimePicker.BackgroundStyle.BackColor2 = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(200, 208, 216) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
          };
        }
        // --- EvnoroComponents.VelranexCustomDateTimePicker
        else if (control is EvnoroComponents.VelranexCustomDateTimePicker)
        {
          // No recolor handler is attached, so flag changes on this picker are recorded without
          // any change on screen.
          var viewModel = addPermissionViewModel(control, permissions);
          var dateTimePicker = (EvnoroComponents.VelranexCustomDateTimePicker)control;

          dateTimePicker.Click += (s, e) =>
          {
            controlClicked(dateTimePicker);
          };
        }

        // --- EvnoroComponents.VelranexRadioButton
        else if (control is EvnoroComponents.VelranexRadioButton)
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var radioButton = (EvnoroComponents.VelranexRadioButton)control;

          radioButton.CheckedChanging += (s, e) =>
          {
            // --- This prevents the radio button from being checked by users
            e.Cancel = true;
          };

          radioButton.Click += (s, e) =>
          {
            controlClicked(radioButton);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
            radioButton.TextColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(67, 67, 67) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
          };
        }
        // --- System.Windows.Forms.RadioButton
        else if (control is System.Windows.Forms.RadioButton)
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var radioButton = (System.Windows.Forms.RadioButton)control;

          // Same undo guard as the CheckBox case. A click that sets Checked to true raises
          // CheckedChanged; the handler sets the flag, puts Checked back to false, and the nested
          // CheckedChanged returns early because the flag is still set.
          bool reverting = false;
          radioButton.CheckedChanged += (s, e) =>
          {
            if (reverting) return;
            reverting = true;
            radioButton.Checked = !radioButton.Checked;
            reverting = false;
          };

          radioButton.Click += (s, e) =>
          {
            controlClicked(radioButton);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
            radioButton.ForeColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(67, 67, 67) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
          };
        }

        // --- EvnoroComponents.VelranexComboBox
        else if (control is EvnoroComponents.VelranexComboBox)
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var comboBox = (EvnoroComponents.VelranexComboBox)control;

          comboBox.Click += (s, e) =>
          {
            controlClicked(comboBox);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
            // Unlike the other input controls, the combo box receives the dark grey used elsewhere
            // for label text, and it receives it as its back color.
            comboBox.BackColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(67, 67, 67) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
          };
        }

        // --- EvnoroComponents.VelranexGroupBoxV2
        else if (control is EvnoroComponents.VelranexGroupBoxV2)
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var groupBox = (EvnoroComponents.VelranexGroupBoxV2)control;

          groupBox.Click += (s, e) =>
          {
            controlClicked(groupBox);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
            groupBox.Style.BackColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(251, 252, 248) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
            groupBox.Style.BackColor2 = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(200, 208, 216) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
          };
        }
        // --- DevComponents.DotNetBar.Controls.GroupPanel
        else if (control is DevComponents.DotNetBar.Controls.GroupPanel)
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var groupBox = (DevComponents.DotNetBar.Controls.GroupPanel)control;

          groupBox.Click += (s, e) =>
          {
            controlClicked(groupBox);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
            groupBox.Style.BackColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(251, 252, 248) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
            groupBox.Style.BackColor2 = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(200, 208, 216) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
          };
        }
        // --- System.Windows.Forms.GroupBox
        else if (control is System.Windows.Forms.GroupBox)
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var groupBox = (System.Windows.Forms.GroupBox)control;

          groupBox.Click += (s, e) =>
          {
            controlClicked(groupBox);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
            groupBox.BackColor = viewModel.Visible ? (viewModel.Enabled ?
              System.Drawing.Color.FromArgb(251, 252, 248) : System.Drawing.Color.Khaki) : System.Drawing.Color.Tomato;
          };
        }

        // --- DevComponents.DotNetBar.Controls.DataGridViewX
        else if (control is DevComponents.DotNetBar.Controls.DataGridViewX)
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var dataGrid = (DevComponents.DotNetBar.Controls.DataGridViewX)control;

          // The handler is attached through the base Control reference, and the empty
          // PropertyChanged handler below means grids are never recolored.
          control.Click += (s, e) =>
          {
            controlClicked(control);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
          };
        }
        // --- System.Windows.Forms.DataGridView
        else if (control is System.Windows.Forms.DataGridView)
        {
          var viewModel = addPermissionViewModel(control, permissions);
          var dataGrid = (System.Windows.Forms.DataGridView)control;

          control.Click += (s, e) =>
          {
            controlClicked(control);
          };

          viewModel.PropertyChanged += (s, e) =>
          {
          };
        }

        // --- DevComponents.DotNetBar.TabControl
        else if(control is DevComponents.DotNetBar.TabControl)
        {
          // Tab items are not controls, so each gets a placeholder Control named after the tab to
          // act as its map key. The tab's own Click goes to tab_Click, which finds the entry by
          // name. The TabControl itself gets no view model.
          foreach (DevComponents.DotNetBar.TabItem tab in ((DevComponents.DotNetBar.TabControl)control).Tabs)
          {
            var treeView = new Control();
            treeView.Name = tab.Name;
            var viewModel = addPermissionViewModel(treeView, permissions);


            tab.Click += new EventHandler(tab_Click);
          }
        }
        // --- System.Windows.Forms.TabControl
        else if (control is System.Windows.Forms.TabControl)
        {
          // Same placeholder scheme for Windows Forms tab pages. The pages are also visited by the
          // walk as children, but the Panel branch skips them.
          foreach (System.Windows.Forms.TabPage tab in ((System.Windows.Forms.TabControl)control).TabPages)
          {
            var treeView = new Control();
            treeView.Name = tab.Name;

            var viewModel = addPermissionViewModel(treeView, permissions);

            tab.Click += new EventHandler(tab_Click);
          }
        }
        #endregion

      }

      // Refresh is called only after every handler is in place, so anything it raises reaches the
      // recolor handlers attached above.
      foreach (HControlPermissionViewModel p in this.PermissionViewModelMap.Values)
      {
        p.Refresh();
      }
    }

    /// <summary>
    /// Shared click handler for both tab kinds. A DotNetBar TabItem sender gives its name directly;
    /// any other sender is cast to Control, which throws for a sender that is neither. The entry is
    /// then found by name because the map keys are placeholders.
    /// </summary>
    void tab_Click(object sender, EventArgs e)
    {
      var tabItem = sender as DevComponents.DotNetBar.TabItem;
      var tabName = tabItem != null ? tabItem.Name : ((Control)sender).Name;

      // If several map entries share the tab's name, the first one enumerated is the one toggled.
      var selected = (from p in PermissionViewModelMap
                      where p.Key.Name == tabName
                      select p).ToList();

      if (selected.Count > 0)
      {
        var button = selected.ElementAt(0);

        if (Mode == PermissionUpdateMode.EnableDisable)
        {
          button.Value.Enabled = !button.Value.Enabled;
        }
        else if (Mode == PermissionUpdateMode.ShowHide)
        {
          button.Value.Visible = !button.Value.Visible;
        }
      }
    }

    /// <summary>
    /// Same toggle as tab_Click, except that the tab item arrives as an argument instead of as the
    /// sender.
    /// </summary>
    private void tabs_Click(object sender, DevComponents.DotNetBar.TabItem tab)
    {
      var selected = (from p in PermissionViewModelMap
                      where p.Key.Name == tab.Name
                      select p).ToList();

      if (selected.Count > 0)
      {
        var button = selected.ElementAt(0);

        if (Mode == PermissionUpdateMode.EnableDisable)
        {
          button.Value.Enabled = !button.Value.Enabled;
        }
        else if (Mode == PermissionUpdateMode.ShowHide)
        {
          button.Value.Visible = !button.Value.Visible;
        }
      }
    }

    /// <summary>
    /// Creates a view model for each control the host reports and attaches a handler that pushes
    /// restrictions to the host. That handler only acts on flags that are false, so changing a flag
    /// back to true reaches the host only through ActivatorForm_ControlClick.
    /// </summary>
    private void Populate_ActivatorPermissions(List<HControlPermission> permissions)
    {
      List<HControlPermission> controls = this.ActivatorForm.GetControlsList();

      foreach (HControlPermission control in controls)
      {
        var viewModel = addPermissionViewModel(control, permissions);
        // The key is captured once, so the handler keeps addressing the same host control even if
        // the permission's other fields change later.
        var key = viewModel.Key;

        viewModel.PropertyChanged += (s, e) =>
        {
          // The host methods take the negated flag. For example, Enabled false calls
          // DisableEnableControl(key, true), and Visible false calls ShowHideControl(key, true).
          if (!viewModel.Enabled)
            this.ActivatorForm.DisableEnableControl(key, !viewModel.Enabled);

          if (!viewModel.Visible)
            this.ActivatorForm.ShowHideControl(key, !viewModel.Visible);
        };

        

      }

      // Refresh runs after every push handler is attached, so anything it raises goes through the
      // handler above to the host.
      foreach (HControlPermissionViewModel p in this.ActivControlsPermission)
      {
        p.Refresh();
      }

      
    }    
    
    #endregion

  }
}
