using System;
using System.Collections.Generic;
using DevComponents.DotNetBar;
using HDialogsDataModels;

namespace HDialogs.Hatch
{
    /// <summary>
    /// The hatch tool's ribbon button: its popup shows one button per hatch pattern of the
    /// gallery (the button's Tag is its HN_HatchItem) and a button to define a new pattern.
    /// </summary>
    public class HatchButton : ButtonItem
    {
        private readonly GalleryContainer _gallery;
        private readonly ButtonItem _loadHatchButton;

        public event EventHandler OnPatternButtonClick;
        public event EventHandler OnLoadHatchButtonClick;

        public HatchButton()
        {
            _gallery = new GalleryContainer { Name = "gcHatches" };
            _loadHatchButton = new ButtonItem { Name = "biLoadHatch", Text = "_New hatch..." };
            _loadHatchButton.Click += (s, e) => OnLoadHatchButtonClick?.Invoke(s, e);
            SubItems.Add(_gallery);
            SubItems.Add(_loadHatchButton);
        }

        public void AddHatchToGallery(HN_HatchItem hatchItem)
        {
            var button = new ButtonItem { Text = hatchItem.GetDescription(), Tag = hatchItem };
            button.Click += (s, e) => OnPatternButtonClick?.Invoke(s, e);
            _gallery.SubItems.Add(button);
        }

        public void AddHatchesToGallery(List<HN_HatchItem> hatchItems)
        {
            if (hatchItems == null)
                return;
            foreach (var hatchItem in hatchItems)
                AddHatchToGallery(hatchItem);
        }

        public int PopupHeight()
        {
            return _gallery.Size.Height + _loadHatchButton.Size.Height;
        }
    }
}
