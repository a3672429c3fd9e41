using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RenviRen.App;
using RenviRen.Common;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Presentation;

namespace Velranex.Tests.RenviRenApp
{
    /// <summary>
    /// RenviRen as its Program starts it: the preferences beside the program, Initialize, the main
    /// window shown.
    /// </summary>
    internal sealed class ShownRenviRen : IDisposable
    {
        public RenviRenApplication App { get; }
        public MainForm Form { get; }

        public ShownRenviRen(RenviRenApplication app = null)
        {
            App = app ?? new RenviRenApplication();
            string dir = Path.GetDirectoryName(typeof(RenviRenApplication).Assembly.Location);
            App.FrameworkPreferences = new FrameworkPreferences(Path.Combine(dir, "FrameworkPreferences.xml"));
            App.Initialize();
            Form = new MainForm(App);
            Form.Show();
        }

        /// <summary>
        /// Places a block of the parametric blocks' library through the block manager.
        /// </summary>
        public void PlaceBlock(string id = "PB001")
        {
            App.BlockManager.PlaceBuildingBlock(id);
        }

        /// <summary>
        /// Points the 3-D view's camera and renders once, which sets the viewport picking uses.
        /// </summary>
        public void LookAt(Vect3F target, Vect3F eye)
        {
            var camera = (PerspectiveCamera)App.GraphicsControl.Renderer.Camera;
            camera.LookAtPoint = target;
            camera.EyeLocation = eye;
            App.GraphicsControl.Renderer.Render();
        }

        /// <summary>
        /// A left click on the 3-D view's surface at the pixel where a world point shows.
        /// </summary>
        public void Click(Vect3F point)
        {
            At(point, MouseButtons.Left, "OnMouseDown", "OnMouseUp");
        }

        /// <summary>
        /// The pointer moved over the 3-D view's surface onto the pixel where a world point shows.
        /// </summary>
        public void Move(Vect3F point)
        {
            At(point, MouseButtons.None, "OnMouseMove");
        }

        /// <summary>
        /// The pointer moved onto a world point and clicked there (as a block chosen in the
        /// library is placed).
        /// </summary>
        public void MoveAndClick(Vect3F point)
        {
            Move(point);
            Click(point);
        }

        private void At(Vect3F point, MouseButtons button, params string[] events)
        {
            var pixel = App.GraphicsControl.Renderer.ProjectToViewport(point);
            Raise(App.GraphicsControl.ImplementingControl.AsControl(), pixel.x, pixel.y, button, events);
        }

        /// <summary>
        /// Chooses an element in the library pane: its library in the tree, then its item in the
        /// list beneath.
        /// </summary>
        public void Choose(string library, string element)
        {
            var manager = App.BlockManager.LibraryManager;
            var tree = (TreeView)manager.Controls.Find("mTreeView", true).Single();
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == library);
            var list = (ListView)manager.Controls.Find("mListView", true).Single();
            list.Items.Cast<ListViewItem>().Single(i => i.Text == element).Selected = true;
        }

        /// <summary>
        /// Raises a control's own mouse events (OnMouseMove, OnMouseDown, ...) in turn at a pixel.
        /// </summary>
        public static void Raise(Control control, double x, double y, MouseButtons button, params string[] events)
        {
            var args = new MouseEventArgs(button, 1, (int)Math.Round(x), (int)Math.Round(y), 0);
            foreach (var name in events)
                typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
        }

        /// <summary>
        /// The control of the main window with that name.
        /// </summary>
        public T Find<T>(string name) where T : Control
        {
            return (T)Form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Runs an action with the Content folder's logo beside the running program, here the test
        /// runner, where the documentation's page header takes it from.
        /// </summary>
        public static void WithLogoBesideRunner(Action action)
        {
            string icons = Path.Combine(Application.StartupPath, "Content", "RenviRenIcons");
            bool madeIcons = !Directory.Exists(icons);
            Directory.CreateDirectory(icons);
            string logo = Path.Combine(icons, "zalderex_logo.png");
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(RenviRenApplication).Assembly.Location), "Content", "RenviRenIcons", "zalderex_logo.png"), logo, true);
            try
            {
                action();
            }
            finally
            {
                File.Delete(logo);
                if (madeIcons)
                    Directory.Delete(Path.GetDirectoryName(icons), true);
            }
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
        }
    }
}
