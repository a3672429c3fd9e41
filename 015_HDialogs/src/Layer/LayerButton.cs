using System;
using DevComponents.DotNetBar;
using Kernel.dotnet;

namespace Layer
{
    /// <summary>
    /// The layer tool's ribbon button. Its popup lists the bound scene's layers (choosing one
    /// raises LayerChange), and offers to recolour the chosen layer (ChangLayerColor), to add a
    /// layer (LayerAdded) and to remove one (LayerRemove); the host does the change in the scene.
    /// </summary>
    public class LayerButton : ButtonItem
    {
        private readonly ComboBoxItem _layers;
        private readonly ItemContainer _actions;

        public event Action<HN_Layer> ChangLayerColor;
        public event Action<HN_Layer> LayerChange;
        public event EventHandler LayerAdded;
        public event EventHandler LayerRemove;

        public LayerButton()
        {
            _layers = new ComboBoxItem { Name = "cbLayers" };
            _layers.ComboBoxEx.DisplayMember = nameof(HN_Layer.Name);
            _layers.SelectedIndexChanged += (s, e) =>
            {
                if (_layers.SelectedItem is HN_Layer layer)
                    LayerChange?.Invoke(layer);
            };
            _actions = new ItemContainer { Name = "icLayerActions" };
            var color = new ButtonItem { Name = "biLayerColor", Text = "_Color..." };
            color.Click += (s, e) =>
            {
                if (_layers.SelectedItem is HN_Layer layer)
                    ChangLayerColor?.Invoke(layer);
            };
            var add = new ButtonItem { Name = "biAddLayer", Text = "_Add layer" };
            add.Click += (s, e) => LayerAdded?.Invoke(this, EventArgs.Empty);
            var remove = new ButtonItem { Name = "biRemoveLayer", Text = "_Remove layer" };
            remove.Click += (s, e) => LayerRemove?.Invoke(this, EventArgs.Empty);
            _actions.SubItems.Add(color);
            _actions.SubItems.Add(add);
            _actions.SubItems.Add(remove);
            SubItems.Add(_layers);
            SubItems.Add(_actions);
        }

        /// <summary>
        /// Closing the popup after a click is left to the host, which keeps it open while the
        /// cursor stays over it.
        /// </summary>
        public bool AutoCollapseOnClick { get; set; }

        /// <summary>
        /// Lists the layers of the scene, its current one chosen.
        /// </summary>
        public void BindData(HN_Scene scene)
        {
            _layers.Items.Clear();
            if (scene == null)
                return;
            foreach (var layer in scene._layerList)
                _layers.Items.Add(layer);
            _layers.SelectedItem = scene.GetLayer();
        }
    }
}
