/*
 * A WPF settings panel lets the user pick a title block, a frame and the corner where the title
 * block sits, and hands all storage to an IHN_TitleBlocksLogic object.
 * InitializeControlsFromUserConfig must run first: it stores that logic object, which every
 * handler uses, fills both combo lists and restores the saved choices. The browse buttons add a
 * drawing file to a list once the logic object accepts it. Pressing Delete on a hovered dropdown
 * entry removes that entry again, and both paths rebind the combo box. SaveToUserConfiguration
 * writes the current selections back through the same logic object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Presentation.Winforms.Translation;
using HDialogControllers;
using Microsoft.Win32;

namespace Presentation.WPF.UserControls
{
	/// <summary>
	/// Interaction logic for UC_TitleBlocks.xaml
	/// </summary>
	public partial class UC_TitleBlocks : UserControl
	{
		private H_Translate _translate;

		/// <summary>
		/// Each entry pairs an identifier (Item1), which the combo box displays and which is used
		/// for matching and saving, with a file name (Item2). The "-" placeholder has a null Item2.
		/// </summary>
		private List<Tuple<string, string>> titleBlocksList;
		private List<Tuple<string, string>> titleBlockFrameList;

		private IHN_TitleBlocksLogic _titleBlockLogic;
		/// <summary>
		/// Last dropdown entry the mouse moved over, set by the PreviewMouseMove handlers. The
		/// Delete key removes this entry, not the selected one.
		/// </summary>
		private ComboBoxItem titleBlockItem;
		private ComboBoxItem frameItem;

		public UC_TitleBlocks()
		{
			InitializeComponent();
		}

		public void InitializeControlsFromUserConfig(IHN_TitleBlocksLogic _logic)
		{
            _translate = new H_Translate("TITLE_BLOCKS");
            Translation(_translate);

            _titleBlockLogic = _logic;

			// Corner codes 0 to 3 map to upper-left, upper-right, bottom-left and bottom-right.
			// Any other value leaves every radio button unchecked.
			switch (_titleBlockLogic.GetTitleBlockCorner())
			{
				case 0:
					rb_leftUpperCorner.IsChecked = true;
					break;
				case 1:
					rb_rightUpperCorner.IsChecked = true;
					break;
				case 2:
					rb_bottomLeftCorner.IsChecked = true;
					break;
				case 3:
					rb_bottomRightCorner.IsChecked = true;
					break;
			}

			titleBlocksList = new List<Tuple<string, string>>();
			titleBlockFrameList = new List<Tuple<string, string>>();

			// The logic object fills the two fresh lists in place. The combo boxes are then bound
			// to these same list instances, so later edits to the fields go through them.
			_titleBlockLogic.InitializeTitleBlocksAndTitleBlocksFramesComboLists(ref titleBlocksList, ref titleBlockFrameList);

			cb_titleBlocks.ItemsSource = titleBlocksList;
            cb_titleBlocks.DisplayMemberPath = "Item1";

            cb_titleBlocksFrames.ItemsSource = titleBlockFrameList;
            cb_titleBlocksFrames.DisplayMemberPath = "Item1";

            // A "-" entry is appended to each list, which gives the user a way to choose no title
            // block or frame.
            titleBlocksList.Add(new Tuple<string, string>("-",null));
			titleBlockFrameList.Add(new Tuple<string, string>("-", null));

			// Each index lookup compares Item1 with the stored identifier string, so it needs the
			// placeholder entries to be present already.
			cb_titleBlocks.SelectedIndex = GetSelectedItemIndexTitleBlock();
			cb_titleBlocksFrames.SelectedIndex = GetSelectedItemIndexTitleBlockFrame();
        }

		/// <summary>
		/// Walks the combo items and returns the index of the first one whose Item1 equals the
		/// stored title block id. With no match it returns i - 1, the index of the last item
		/// enumerated. For example, with three items and no match it returns 2, and with no items
		/// it returns -1, which means no selection.
		/// </summary>
		private int GetSelectedItemIndexTitleBlock()
		{
			int i = 0;
			foreach (Tuple<string, string> item in cb_titleBlocks.Items)
			{
				var id = item.Item1.ToString();

                if (id == _titleBlockLogic.GetTitleBlockIdStr())
                {
                    return i;
				}

                i++;
			}

			return i - 1;
		}

		/// <summary>
		/// Same search as GetSelectedItemIndexTitleBlock, matched against the stored frame id
		/// instead.
		/// </summary>
		private int GetSelectedItemIndexTitleBlockFrame()
		{
			int i = 0;
			foreach (Tuple<string, string> item in cb_titleBlocksFrames.Items)
			{
				var id = item.Item1.ToString();

				if (id == _titleBlockLogic.GetTitleBlockFrameIdStr())
				{
					return i;
				}

				i++;
			}

			return i - 1;
		}

		private void Translation(H_Translate translate)
		{
			// Each label is looked up by its message number in the TITLE_BLOCKS group, and the
			// third argument is the English fallback text.
			lb_TitleBlock.Content = translate.TranslateMessage("TITLE_BLOCKS", 1, "Title Block");
			lb_TitleBlockFrame.Content = translate.TranslateMessage("TITLE_BLOCKS", 10, "Frame");
            lb_TitleBlockPosition.Content = translate.TranslateMessage("TITLE_BLOCKS", 3, "Title block position");
		}

		private void btn_titleBlocks_Click(object sender, RoutedEventArgs e)
		{
            var openFileDlg = new OpenFileDialog
            {
                Filter = "Dxf and Dwg files (*.dwg, *.dxf)|*.dwg; *.dxf|Dxf files (*.dxf)|*.dxf|Dwg files (*.dwg)|*.dwg"
            };
            var result = openFileDlg.ShowDialog();

			string fileName;

			if (result == true)
			{
				fileName = Path.GetFileNameWithoutExtension(openFileDlg.FileName);
				// The identifier is "K/TitleBlock_" plus the file name without extension. For
				// example, C:\a\A3.dxf becomes "K/TitleBlock_A3", so any two files with the same
				// base name collide.
				var newTuple = _titleBlockLogic.IsSupervisor() ? new Tuple<string, string>("K/TitleBlock_" + fileName, fileName) : new Tuple<string, string>("K/TitleBlock_" + fileName, fileName);

                foreach (var tuple in titleBlocksList)
                {
					if (tuple.Item1 == newTuple.Item1)
					{
						// On a duplicate, No cancels the whole add, while Yes drops the old entry
						// so the new one can take its place.
						MessageBoxResult messageBox = MessageBox.Show(newTuple.Item1 + " is already on the list. Do you want to rewrite it?", "Information", MessageBoxButton.YesNo);
						if (messageBox == MessageBoxResult.No)
						{
							return;
						}

						titleBlocksList.Remove(tuple);
						// The break is required because the list was just modified inside its own
						// foreach, and continuing the loop would throw InvalidOperationException.
						break;
					}
				}

				// The entry is only added to the list if the logic object accepts the file. The
				// true flag marks it as a title block.
				if (UpdateDrawingList(openFileDlg.FileName, newTuple.Item1, true))
				{
                    titleBlocksList.Add(newTuple);
                    UpdateDataSourceTitleBlocks(titleBlocksList);
				}
            }
        }

		public void UpdateDataSourceTitleBlocks(List<Tuple<string, string>> titleBlocksList)
		{
			// A plain List<T> raises no change notifications, so ItemsSource is cleared and
			// reassigned to make the combo box re-read the list.
			cb_titleBlocks.ItemsSource = null;
			cb_titleBlocks.ItemsSource = titleBlocksList;
			cb_titleBlocks.DisplayMemberPath = "Item1";
			// Selects the last item, which is the entry just added after an add. After a removal
			// it is simply whatever entry is now last.
			cb_titleBlocks.SelectedIndex = cb_titleBlocks.Items.Count - 1;
		}

        private void btn_titleBlocksFrame_Click(object sender, RoutedEventArgs e)
        {
            var openFileDlg = new OpenFileDialog
            {
                Filter = "Dxf and Dwg files (*.dwg, *.dxf)|*.dwg; *.dxf|Dxf files (*.dxf)|*.dxf|Dwg files (*.dwg)|*.dwg"
			};
            var result = openFileDlg.ShowDialog();

			string fileName;

			if (result == true)
			{
				fileName = Path.GetFileNameWithoutExtension(openFileDlg.FileName);

				// Frame identifiers use the "K/Frame_" prefix, so a frame and a title block from
				// the same file get distinct identifiers.
				var newTuple = _titleBlockLogic.IsSupervisor() ? new Tuple<string, string>("K/Frame_" + fileName, fileName) : new Tuple<string, string>("K/Frame_" + fileName, fileName);

				foreach (var tuple in titleBlockFrameList)
                {
					if (tuple.Item1 == newTuple.Item1)
					{
						MessageBoxResult messageBox = MessageBox.Show(newTuple.Item1 + " is already on the list. Do you want to rewrite it?", "Information", MessageBoxButton.YesNo);
						if (messageBox == MessageBoxResult.No)
						{
							return;
						}

						titleBlockFrameList.Remove(tuple);
						break;
					}
				}

				// The false flag marks the file as a frame for the logic object.
				if (UpdateDrawingList(openFileDlg.FileName, newTuple.Item1, false))
				{
					titleBlockFrameList.Add(newTuple);
                    UpdateDataSourceTitleBlocksFrames(titleBlockFrameList);
                }
			}
        }

		public void UpdateDataSourceTitleBlocksFrames(List<Tuple<string, string>> titleBlocksFramesList)
		{
			cb_titleBlocksFrames.ItemsSource = null;
			cb_titleBlocksFrames.ItemsSource = titleBlocksFramesList;
			cb_titleBlocksFrames.DisplayMemberPath = "Item1";
			cb_titleBlocksFrames.SelectedIndex = cb_titleBlocksFrames.Items.Count - 1;
		}

		public bool UpdateDrawingList(string dxfPath, string aId, bool isTitleBlock)
		{
			return _titleBlockLogic.UpdateDrawingsList(dxfPath, aId, isTitleBlock);
		}
        public bool RemoveFromDrawingList(string aId, bool isTitleBlock)
        {
            return _titleBlockLogic.RemoveFromDrawingsList(aId, isTitleBlock);
        }

        private void rb_leftUpperCorner_CheckedChanged(object sender, RoutedEventArgs e)
		{
			_titleBlockLogic.SetTitleBlockUpperLeftCorner();
		}

		private void rb_rightUpperCorner_CheckedChanged(object sender, RoutedEventArgs e)
		{
			_titleBlockLogic.SetTitleBlockUpperRightCorner();
		}

		private void rb_bottomLeftCorner_CheckedChanged(object sender, RoutedEventArgs e)
		{
			_titleBlockLogic.SetTitleBlockBottomLeftCorner();
		}

		private void rb_bottomRightCorner_CheckedChanged(object sender, RoutedEventArgs e)
		{
			_titleBlockLogic.SetTitleBlockBottomRightCorner();
		}

		public void SaveToUserConfiguration()
		{
			Tuple<string, string> selectedTB = (Tuple<string, string>)cb_titleBlocks.SelectedItem;
			Tuple<string, string> selectedFrame = (Tuple<string, string>)cb_titleBlocksFrames.SelectedItem;

			if (selectedTB != null)
			{
				// If the "-" placeholder is selected, the string "-" is stored as the id.
				_titleBlockLogic.SetTitleBlockId(selectedTB.Item1.ToString());
				// The boolean follows the same convention as UpdateDrawingList: true means title
				// block and false means frame.
				_titleBlockLogic.SaveDrawingTypeInformation(selectedTB.Item1.ToString(), true);
			}

			if (selectedFrame != null)
			{
				_titleBlockLogic.SetTitleBlockFrameId(selectedFrame.Item1.ToString());
				_titleBlockLogic.SaveDrawingTypeInformation(selectedFrame.Item1.ToString(), false);
			}
			
			// Selections are set first so that this final save persists them.
			_titleBlockLogic.SaveToUserConfiguration();
		}

        private void cb_titleBlocksFrames_RemoveFrameItem(object sender, RoutedEventArgs e)
        {
			if (frameItem == null)
			{
				return;
			}

            // The hovered ComboBoxItem's Content is the bound tuple itself.
            var confirmRemove = (Tuple<string, string>)frameItem.Content;

            if (cb_titleBlocksFrames.Items.Count == 0 || confirmRemove == null)
            {
                return;
            }

            foreach (Tuple<string, string> tuple in cb_titleBlocksFrames.Items)
            {
                // Tuple does not overload ==, so this compares references and finds the exact
                // bound instance.
                if (tuple == confirmRemove)
                {
                    // The entry stays in the list if the logic object refuses the removal.
                    if (RemoveFromDrawingList(tuple.Item1,false))
                    {
                        titleBlockFrameList.Remove(tuple);
                        UpdateDataSourceTitleBlocksFrames(titleBlockFrameList); 
                        // Returning right after Remove avoids continuing a foreach over a
                        // collection that has just changed.
                        return;
                    }
                }
            }
		}

		private void cb_titleBlocks_RemoveTitleBlockItem(object sender, RoutedEventArgs e)
		{
            if (titleBlockItem == null)
            {
                return;
            }

            var confirmRemove = (Tuple<string, string>)titleBlockItem.Content;

            if (cb_titleBlocks.Items.Count == 0 || confirmRemove == null)
            {
                return;
            }

            foreach (Tuple<string, string> tuple in cb_titleBlocks.Items)
            {
                if (tuple == confirmRemove)
                {
                    if (RemoveFromDrawingList(tuple.Item1, true))
                    {
                        titleBlocksList.Remove(tuple);
                        UpdateDataSourceTitleBlocks(titleBlocksList);
                        return;
                    }
                }
            }
        }

		private void cb_titleBlocksFrames_PreviewMouseMove(object sender, RoutedEventArgs e)
        {
            // The sender is the ComboBoxItem under the mouse, remembered so that a later Delete
            // key press knows which entry to remove.
            frameItem = sender as ComboBoxItem;
		}

		private void cb_titleBlocks_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            titleBlockItem = sender as ComboBoxItem;
        }

        private void cb_titleBlocks_OnPreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Delete is acted on only while the dropdown is open, which is when an item can be
            // hovered. The remove handler ignores its arguments, so nulls are passed.
            if (e.Key == System.Windows.Input.Key.Delete && cb_titleBlocks.IsDropDownOpen)
            {
                cb_titleBlocks_RemoveTitleBlockItem(null,null);
            }
        }

        private void cb_titleBlocksFrames_OnPreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Delete && cb_titleBlocksFrames.IsDropDownOpen)
            {
                cb_titleBlocksFrames_RemoveFrameItem(null,null);
			}
        }

        private void btn_editTitleBlocks_Click(object sender, RoutedEventArgs e)
        {
			Tuple<string, string> selectedTB = (Tuple<string, string>)cb_titleBlocks.SelectedItem;
			// Passes the identifier of the currently selected title block to the logic object for
			// editing.
			_titleBlockLogic.EditDxfInsideTitleBlock(selectedTB.Item1);
        }
    }
}
