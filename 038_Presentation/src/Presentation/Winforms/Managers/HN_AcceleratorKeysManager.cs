/*
 * Keeps, per control, one accelerator per kind, and runs its action when the control's KeyDown
 * reports its exact keys while it is enabled. Registering a control's first accelerator hooks its
 * KeyDown once; every accelerator starts disabled, so EnableAccelerator must follow
 * AddNewAccelerator before keys act. ValidateKeyData answers across all controls, and Dispose
 * unhooks every control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Presentation.Winforms.Managers
{
    /// <summary>
    /// The keyboard shortcuts of controls: per control, one accelerator of each kind with its keys
    /// and its action. While an accelerator is enabled, its keys pressed in the control run the
    /// action.
    /// </summary>
    public class HN_AcceleratorKeysManager : IDisposable
    {
        private class Accelerator
        {
            public Keys Keys;
            public Action Action;
            public bool Enabled;
        }

        /// <summary>
        /// Outer key is the control, inner key the kind, so a control holds at most one accelerator
        /// of each kind.
        /// </summary>
        private readonly Dictionary<Control, Dictionary<HN_Accelerators, Accelerator>> _accelerators = new Dictionary<Control, Dictionary<HN_Accelerators, Accelerator>>();

        /// <summary>Registers the accelerator, disabled, replacing the control's one of that kind.</summary>
        public void AddNewAccelerator(Control control, HN_Accelerators kind, Keys keys, Action action)
        {
            Dictionary<HN_Accelerators, Accelerator> byKind;
            if (!_accelerators.TryGetValue(control, out byKind))
            {
                byKind = new Dictionary<HN_Accelerators, Accelerator>();
                _accelerators.Add(control, byKind);
                // Hooked only when the control gets its first entry, so later kinds never add a
                // second handler.
                control.KeyDown += OnKeyDown;
            }
            // The new entry has Enabled false, so replacing an enabled accelerator also disables
            // it.
            byKind[kind] = new Accelerator { Keys = keys, Action = action };
        }

        public void EnableAccelerator(Control control, HN_Accelerators kind)
        {
            SetEnabled(control, kind, true);
        }

        public void DisableAccelerator(Control control, HN_Accelerators kind)
        {
            SetEnabled(control, kind, false);
        }

        /// <summary>True when the keys are those of an enabled accelerator.</summary>
        public bool ValidateKeyData(Keys keyData)
        {
            // Looks at every control's accelerators, not one control's.
            return _accelerators.Values.Any(byKind => byKind.Values.Any(a => a.Enabled && a.Keys == keyData));
        }

        private void SetEnabled(Control control, HN_Accelerators kind, bool enabled)
        {
            Dictionary<HN_Accelerators, Accelerator> byKind;
            Accelerator accelerator;
            // An unknown control or kind is ignored without error.
            if (_accelerators.TryGetValue(control, out byKind) && byKind.TryGetValue(kind, out accelerator))
            {
                accelerator.Enabled = enabled;
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            Dictionary<HN_Accelerators, Accelerator> byKind;
            if (!_accelerators.TryGetValue((Control)sender, out byKind))
            {
                return;
            }
            // KeyData includes modifiers: Keys.S | Keys.Control matches only Ctrl+S, not a plain
            // S.
            Accelerator accelerator = byKind.Values.FirstOrDefault(a => a.Enabled && a.Keys == e.KeyData);
            if (accelerator != null)
            {
                e.Handled = true;
                accelerator.Action();
            }
        }

        public void Dispose()
        {
            // After Dispose the manager is empty; a later AddNewAccelerator hooks the control
            // again.
            foreach (Control control in _accelerators.Keys)
            {
                control.KeyDown -= OnKeyDown;
            }
            _accelerators.Clear();
        }
    }
}
