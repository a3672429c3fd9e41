/*
 * Shows additional articles in a list box and turns mouse input into drag-drop and events: a
 * single left press on an item starts a copy drag carrying that entry, a double click raises
 * EditItem for the selected article, and each selection change raises SelectionChanged with the
 * selected article, or null when none is selected. The owner fills the list with
 * SetItemListForAdditional and sets or clears the selection with SetCurrentAdditionalArticle and
 * ReleaseScene.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using HDialogsDataModels;

namespace HDialogs.CommonControls
{
    /// <summary>
    /// The additional articles of the drawing generator: an article is dragged onto the drawing
    /// (the drop carries its HN_AdditionalPickerItem), a double click asks to edit it.
    /// </summary>
    public class Dlg_WU_AdditionalArticlesPicker : UserControl
    {
        private readonly ListBox lbArticles;

        public event Action<HN_AdditionalPickerItem> EditItem;
        public event Action<HN_AdditionalPickerItem> SelectionChanged;

        public Dlg_WU_AdditionalArticlesPicker()
        {
            lbArticles = new ListBox { Dock = DockStyle.Fill, Name = "lbArticles" };
            lbArticles.MouseDown += (s, e) =>
            {
                int index = lbArticles.IndexFromPoint(e.Location);
                // IndexFromPoint returns -1 over empty space below the items, so no drag starts
                // there, and the second press of a double click has Clicks equal to 2, so it
                // starts no drag.
                if (e.Button == MouseButtons.Left && e.Clicks == 1 && index >= 0)
                    lbArticles.DoDragDrop(lbArticles.Items[index], DragDropEffects.Copy);
            };
            lbArticles.DoubleClick += (s, e) =>
            {
                if (lbArticles.SelectedItem is HN_AdditionalPickerItem item)
                    EditItem?.Invoke(item);
            };
            lbArticles.SelectedIndexChanged += (s, e) => SelectionChanged?.Invoke(lbArticles.SelectedItem as HN_AdditionalPickerItem);
            Controls.Add(lbArticles);
        }

        public void SetItemListForAdditional(List<HN_AdditionalPickerItem> items)
        {
            // Clearing first makes each call replace the list rather than append to it.
            lbArticles.Items.Clear();
            foreach (var item in items)
                lbArticles.Items.Add(item);
        }

        public void SetCurrentAdditionalArticle(HN_AdditionalPickerItem item)
        {
            // A change of selected index raises SelectionChanged here too, not only on user
            // clicks.
            lbArticles.SelectedItem = item;
        }

        /// <summary>
        /// Lets go of the picked article.
        /// </summary>
        public void ReleaseScene()
        {
            lbArticles.ClearSelected();
        }
    }
}
