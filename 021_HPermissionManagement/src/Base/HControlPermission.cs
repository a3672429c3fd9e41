/*
 * Records whether a named Windows Forms control should be enabled and visible. Key is the
 * control's Name; FindControl locates it again inside a form by walking the control tree
 * breadth-first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace HPermissionManagement.Base
{
    [Serializable]
    public class HControlPermission
    {
        public HControlPermission(string key, bool enabled, bool visible)
        {
            Key = key;
            // With this constructor the display name defaults to the key.
            Name = key;
            Enabled = enabled;
            Visible = visible;
        }
        public HControlPermission(string name, string key, bool enabled, bool visible)
        {
            Key = key;
            Name = name;
            Enabled = enabled;
            Visible = visible;
        }
        /// <summary>
        /// Starts with the control fully enabled and visible; a control without a Name gets an
        /// empty key.
        /// </summary>
        public HControlPermission(Control control)
        {
            Key = GetKey(control);
            Name = GetKey(control);
            Enabled = true;
            Visible = true;
        }
       
        public string Key { get; private set; }

        public bool Enabled { get; set; }

        public bool Visible { get; set; }

        public string Name { get; set; }

        public Control FindControl(Form form)
        {
            if (String.IsNullOrEmpty(Key))
            {
                // An empty key could match any unnamed control, so it is rejected here.
                throw new Exception();
            }

            Queue<Control> queue = new Queue<Control>();
            queue.Enqueue(form);
            while (queue.Count > 0)
            {
                Control control = queue.Dequeue();
                foreach (Control innerControl in control.Controls)
                {
                    queue.Enqueue(innerControl);
                }
                // Children are queued before the name test, and the form itself is tested first,
                // so the match nearest the top of the tree wins.
                if (control.Name == Key)
                {
                    return control;
                }
            }
            return null;
        }

        /// <summary>
        /// Turns a null Name into an empty string.
        /// </summary>
        public static string GetKey(Control control)
        {
            if (String.IsNullOrEmpty(control.Name))
            {
                return "";
            }
            return control.Name;
        }

        /// <summary>
        /// Enabled and Visible are ignored.
        /// </summary>
        public override bool Equals(object other)
        {
            HControlPermission o = other as HControlPermission;
            if (o == null)
            {
                return false;
            }
            return (Key == o.Key && Name == o.Name);
        }

        public override int GetHashCode()
        {
            return (Key.GetHashCode() + Name.GetHashCode());
        }

        public override string ToString()
        {
            return (Name + " [" + Key + "]");
        }
    }
}
