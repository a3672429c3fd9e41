/*
 * Handles ribbon and menu actions on the report editor: aligning table cells, typing a column
 * width, switching view mode and zoom, showing rulers, the status bar and the context help panel,
 * toggling variable names and deleting selected fields. It also declares the enums that name
 * ribbon buttons, and the symbol texts. Handlers that act on the selection read it from the form's
 * FieldManager, so they depend on that snapshot being current. Cell alignment and column width
 * work directly on the text control's table cells and columns, moving the selection and then
 * putting it back where needed.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Linq.Expressions;

using Kernel.dotnet;
using Kernel.dotnet.ReportGenerator;
using System.Xml.Schema;
using System.Runtime.ExceptionServices;
using System.Security;
using static System.Windows.Forms.QueryContinueDragEventArgs;
using System.Windows.Automation.Text;
using System.Deployment.Internal;
using TXTextControl;
using DevComponents.DotNetBar;
using Presentation.Winforms.ReportGenerator.EditObjects;
using HorizontalAlignment = TXTextControl.HorizontalAlignment;
using VerticalAlignment = TXTextControl.VerticalAlignment;

namespace Presentation.Winforms.ReportGenerator
{
    public partial class MainForm : Office2007RibbonForm
    {
        public partial class EventManager
        {
            /// <summary>
            /// Names the border buttons; the set covers single sides, groups of sides and None.
            /// </summary>
            public enum BorderButton
            {
                Left,
                Top,
                Right,
                Bottom,
                Outside,
                All,
                InsideHor,
                InsideVert,
                Inside,
                None
            };

            public enum BreakType
            {
                NextLine,
                Column,
                Page,
                SectionNextPage,
                SectionContinuous
            };

            /// <summary>
            /// Names the ordered-list gallery entries; the values are uint and start at zero in
            /// declaration order.
            /// </summary>
            public enum OrderedListGalleryButton : uint
            {
                _123,
                ABC,
                abc,
                I_II_III,
                i_ii_iii
            };

            public enum StructuredListGalleryButton : uint
            {
                _123,
                ABC,
                abc,
                I_II_III,
                i_ii_iii
            };

            /// <summary>
            /// Each member is the index of its text in SymbolButtonText, so both must keep the same
            /// order and count, currently 20 entries. Adding a symbol means adding it in both
            /// places at the same position.
            /// </summary>
            public enum SymbolButtonTextIndex
            {
                TM,
                SzLig,
                Euro,
                Pound,
                Yen,
                Copyright,
                Registered,
                PlusMinus,
                Inequal,
                Lte,
                Gte,
                Division,
                Multiplication,
                Infinity,
                Micro,
                Alpha,
                Pi,
                Omega,
                Sigma,
                Smiling
            };

            /// <summary>
            /// Indexed by SymbolButtonTextIndex; the declared size of 20 must match the number of
            /// initializers.
            /// </summary>
            public static string[] SymbolButtonText = new string[20] 
            {
                "™", "ß", "€", "£", "¥",
                "©", "®", "±", "≠", "≤",
                "≥", "÷", "×", "∞", "µ",
                "α", "π", "Ω", "∑", "☺"
            };

            public enum UnorderedListGalleryButton : uint
            {
                Bullet,
                Dash,
                Asterisk,
                Diamond,
                Arrow,
                None
            };

            /// <summary>
            /// The values are used as image indexes for the expand/collapse control, so Collapse
            /// must stay 0 and Expand 1 to match that control's images.
            /// </summary>
            private enum eIconExpandCollapse
            {
                Collapse = 0,
                Expand = 1
            };

            /// <summary>
            /// Each of these align handlers first unchecks the align buttons and then applies a
            /// fixed vertical and horizontal alignment pair to the selected cells.
            /// </summary>
            public void OnMiddleLeftButtonClick()
            {
                _mainForm.UnCheckAlignButtons();
                HandleTableCellAlign(VerticalAlignment.Middle, HorizontalAlignment.Left);
            }

            public void OnMiddleCenterButtonClick()
            {
                _mainForm.UnCheckAlignButtons();
                HandleTableCellAlign(VerticalAlignment.Middle, HorizontalAlignment.Center);
            }

            public void OnMiddleRightButtonClick()
            {
                _mainForm.UnCheckAlignButtons();
                HandleTableCellAlign(VerticalAlignment.Middle, HorizontalAlignment.Right);
            }

            public void OnMiddleJustifiedButtonClick()
            {
                _mainForm.UnCheckAlignButtons();
                HandleTableCellAlign(VerticalAlignment.Middle, HorizontalAlignment.Justify);
            }

            public void OnBottomLeftButtonClick()
            {
                _mainForm.UnCheckAlignButtons();
                HandleTableCellAlign(VerticalAlignment.Bottom, HorizontalAlignment.Left);
            }

            public void OnBottomCenterButtonClick()
            {
                _mainForm.UnCheckAlignButtons();
                HandleTableCellAlign(VerticalAlignment.Bottom, HorizontalAlignment.Center);
            }

            public void OnBottomRightButtonClick()
            {
                _mainForm.UnCheckAlignButtons();
                HandleTableCellAlign(VerticalAlignment.Bottom, HorizontalAlignment.Right);
            }

            public void OnBottomJustifiedButtonClick()
            {
                _mainForm.UnCheckAlignButtons();
                HandleTableCellAlign(VerticalAlignment.Bottom, HorizontalAlignment.Justify);
            }

            /// <summary>
            /// Finds the rectangle of cells covered by the selection and aligns each of them. The
            /// start cell is read with the selection collapsed at its start. The end cell is read
            /// by moving the caret to the last selected character. Example: a selection from row 2
            /// column 1 to row 3 column 2 aligns the four cells with rows 2..3 and columns 1..2.
            /// Without a table it does nothing.
            /// </summary>
            private void HandleTableCellAlign(VerticalAlignment vertical, HorizontalAlignment horizontal)
            {
                if (_mainForm._fieldManager.TableSelected == null)
                    return;

                // The selection is copied because it is moved while cells are visited; it is put
                // back at the end.
                Selection curSelection = new Selection(_mainForm._textControl.Selection.Start, _mainForm._textControl.Selection.Length);
                _mainForm._textControl.Selection.Length = 0;
                int rowStart = _mainForm._fieldManager.TableSelected.Cells.GetItem().Row;
                int colStart = _mainForm._fieldManager.TableSelected.Cells.GetItem().Column;
                int rowEnd = rowStart;
                int colEnd = colStart;
                // With an empty selection the rectangle is only the cell at the caret.
                if (curSelection.Length > 0)
                {
                    _mainForm._textControl.Selection.Start = curSelection.Start + curSelection.Length - 1;
                    rowEnd = _mainForm._fieldManager.TableSelected.Cells.GetItem().Row;
                    colEnd = _mainForm._fieldManager.TableSelected.Cells.GetItem().Column;
                    _mainForm._textControl.Selection.Length = 0;
                }
                // Vertical alignment is a cell property, but horizontal alignment is a paragraph
                // property, so the caret is placed in each cell before the paragraph alignment is
                // set.
                foreach (TableCell cell in _mainForm._fieldManager.TableSelected.Cells)
                {
                    if (cell.Row >= rowStart && cell.Row <= rowEnd && cell.Column <= colEnd && cell.Column >= colStart)
                    {
                        cell.CellFormat.VerticalAlignment = vertical;
                        _mainForm._textControl.Selection.Start = cell.Start - 1;
                        _mainForm._textControl.Selection.ParagraphFormat.Alignment = horizontal;
                    }
                }
                _mainForm._textControl.Selection = curSelection;
                _mainForm.SetDocumentModified(true);
            }

            /// <summary>
            /// Only the Return key applies a typed width. Enter resizes against the right neighbor
            /// and Shift+Enter against the left one. Width moved to or from the neighbor keeps the
            /// table's total width unchanged.
            /// </summary>
            public void evColumnWidthChanged(KeyEventArgs e)
            {
                if(e.KeyCode == Keys.Return)
                {
                    if (_mainForm._fieldManager.TableSelected == null) // if no table is selected then the code can't run
                        return;
                    
                    TableColumn columnSelected = _mainForm._fieldManager.TableSelected.Columns.GetItem();
                    int countTableColumns = _mainForm._fieldManager.TableSelected.Columns.Count;
                    int columnIndex = columnSelected.Column;
                    string value = _mainForm._tbSizeColumn.Text;

                    // check if it's in the first or last column, which is outside of the table is not supported, and if there is anything to do
                    if (!((e.Shift && columnIndex == 1) || (!e.Shift && columnIndex == countTableColumns)) && !string.IsNullOrEmpty(value))
                    {
                        // Commas become points so that "2,5 cm" parses as 2.5 under the invariant
                        // culture.
                        value = cleanTextBoxValue(value);
                        string unit = string.Empty;

                        // Captures a number and an optional unit of cm or mm after one space, in
                        // any letter case. No unit leaves unit empty, and the value is then taken
                        // as centimeters.
                        Regex regex = new Regex(@"^([0-9]*\.?[0-9]*)(?: (cm|mm))?", RegexOptions.IgnoreCase);
                        
                        Match match = regex.Match(value); // check if value matches regex, e.g. "1 cm"
                        value = match.Groups[1].Value;
                        if (match.Groups.Count > 1) // also get unit, e.g. "1 cm"
                            unit = match.Groups[2].Value;

                        if (regex.IsMatch(value))
                        {
                            // lets calculate the twips, every value needs to be calculated cause every country has it's own number format, which is unsupported by ".Parse"
                            double valueAsDouble = 0;
                            // Fails when the number group is empty. Example: "cm" alone gives an
                            // empty group, and nothing is changed.
                            if (double.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out valueAsDouble)) // otherwise the value is not valid, it's not a number
                            {
                                // convert mm to cm
                                if (unit.ToLower().Equals("mm"))
                                    valueAsDouble = valueAsDouble / 10;

                                // Example: "2,5 cm" gives 2.5 / 2.54 * 1440 = 1417.3, rounded to
                                // 1417 twips. "15 mm" becomes 1.5 cm and gives 850 twips.
                                int sizeTwips = (int)Math.Round(cmInTwips(valueAsDouble));
                                if (sizeTwips >= defaultMinValueSizeColumnTwips) // check if size is not below the minimum size for a column
                                {
                                    int otherColumnIndex = e.Shift ? columnIndex - 1 : columnIndex + 1;
                                    TableColumn otherColumn = _mainForm._fieldManager.TableSelected.Columns.GetItem(otherColumnIndex);
                                    
                                    // Positive when the column shrinks and negative when it grows.
                                    // Example: width 2000 set to 1417 gives 583, which the
                                    // neighbor receives.
                                    int changeInTwips = columnSelected.Width - sizeTwips;
                                    
                                    // check if other column is becoming smaller than the minimum size, it's checked here cause of shift + enter
                                    if (otherColumn.Width + changeInTwips < defaultMinValueSizeColumnTwips)
                                    {
                                        changeInTwips = otherColumn.Width - defaultMinValueSizeColumnTwips;
                                        otherColumn.Width = defaultMinValueSizeColumnTwips;
                                        columnSelected.Width += changeInTwips;
                                    }
                                    else
                                    {
                                        otherColumn.Width += changeInTwips;
                                        columnSelected.Width = sizeTwips;
                                    }
                                }
                            }
                        }
                    }
                    
                    // Reached on every Return while a table is selected, whether or not a width
                    // was applied, so the size box is refreshed from the table.
                    _mainForm.UpdateValueSizeColumn();
                }
            }

            private string cleanTextBoxValue(string value)
            {
                if (value.Contains(",")) 
                    value = value.Replace(",", ".");
                
                return value;
            }

            /// <summary>
            /// Example: 1 cm is 1 / 2.54 * 1440 = 566.9 twips.
            /// </summary>
            private double cmInTwips(double cm)
            {
                // 1 inch = 1440 twips = 2.54 cm
                return cm / 2.54 * 1440;
            }

            /// <summary>
            /// Sets page layout view, flips this button's check and always unchecks the draft
            /// button.
            /// </summary>
            public void OnPageLayoutButtonClick()
            {
                _mainForm._textControl.ViewMode = ViewMode.PageLayout;
                _mainForm._pageLayoutButton.Checked = !_mainForm._pageLayoutButton.Checked;
                _mainForm._draftButton.Checked = false;
            }

            /// <summary>
            /// Sets draft view, flips this button's check and always unchecks the page layout
            /// button.
            /// </summary>
            public void OnDraftButtonClick()
            {
                _mainForm._textControl.ViewMode = ViewMode.Draft;
                _mainForm._draftButton.Checked = !_mainForm._draftButton.Checked;
                _mainForm._pageLayoutButton.Checked = false;
            }

            /// <summary>
            /// The zoom handlers set a fixed zoom factor in percent.
            /// </summary>
            public void OnZoom25ButtonClick()
            {
                _mainForm._textControl.ZoomFactor = 25;
            }

            public void OnZoom50ButtonClick()
            {
                _mainForm._textControl.ZoomFactor = 50;
            }

            public void OnZoom75ButtonClick()
            {
                _mainForm._textControl.ZoomFactor = 75;
            }

            public void OnZoom100ButtonClick()
            {
                _mainForm._textControl.ZoomFactor = 100;
            }

            public void OnZoom150ButtonClick()
            {
                _mainForm._textControl.ZoomFactor = 150;
            }

            public void OnZoom200ButtonClick()
            {
                _mainForm._textControl.ZoomFactor = 200;
            }

            public void OnZoom300ButtonClick()
            {
                _mainForm._textControl.ZoomFactor = 300;
            }

            /// <summary>
            /// The dialog starts from the current zoom and writes the new value back through the
            /// ref argument. The zoom is only changed when the dialog returns true.
            /// </summary>
            public void OnCustomZoomButtonClick()
            {
                int value = _mainForm._textControl.ZoomFactor;

                if (ZoomForm.ShowDialog(ref value, _mainForm))
                    _mainForm._textControl.ZoomFactor = value;
            }

            /// <summary>
            /// Each of these three handlers makes the bar's visibility follow its check box.
            /// </summary>
            public void OnHorizontalRulerCheckBoxClick()
            {
                _mainForm._horizontalRulerBar.Visible = _mainForm._horizontalRulerCheckBox.Checked;
            }

            public void OnVerticalRulerCheckBoxClick()
            {
                _mainForm._verticalRulerBar.Visible = _mainForm._verticalRulerCheckBox.Checked;
            }

            public void OnStatusBarCheckBoxClick()
            {
                _mainForm._statusBar.Visible = _mainForm._statusBarCheckBox.Checked;
            }

            internal void ShowOrHideContextNavigation(bool show)
            {
                if (show)
                    ShowContextTree();
                else
                    HideContextTree();
            }

            /// <summary>
            /// The icon and tooltip show the action the button performs next, so a hidden panel
            /// shows Expand and an open-help tooltip. The tooltip text comes from Loc.Translate.
            /// </summary>
            public void HideContextTree()
            {
                _mainForm._expandCollapseContextTree.ImageIndex = (int)eIconExpandCollapse.Expand;
                _mainForm._toolTip.SetToolTip(_mainForm._expandCollapseContextTree, _mainForm.Loc.Translate(339, "__Open Context Help"));
                _mainForm.scMain.Panel2Collapsed = true;
            }

            /// <summary>
            /// Shows the second panel of scMain and sets the icon and tooltip to the collapse
            /// action.
            /// </summary>
            public void ShowContextTree()
            {
                _mainForm._expandCollapseContextTree.ImageIndex = (int)eIconExpandCollapse.Collapse;
                _mainForm._toolTip.SetToolTip(_mainForm._expandCollapseContextTree, _mainForm.Loc.Translate(340, "__Hide Context Help"));
                _mainForm.scMain.Panel2Collapsed = false;
            }

            /// <summary>
            /// Flips the variable-names flag and keeps the button's check in step with it.
            /// </summary>
            public void OnTextFieldShowVariableNames()
            {
                _showVariableNames = !_showVariableNames;
                _mainForm._btnShowVariableNames.Checked = _showVariableNames;
            }

            public void OnDeleteTextFieldToolStripMenuItemClick()
            {
                _mainForm.DeleteTextField(_mainForm._fieldManager.TextFieldSelected);
            }

            /// <summary>
            /// Image parameters are deleted as image fields and every other parameter type as a
            /// text field. The field is cast with as, so a field of another type arrives as null.
            /// Nothing happens when no parameter is selected.
            /// </summary>
            public void OnDeleteParameterToolStripMenuItemClick()
            {
                if (_mainForm._fieldManager.ParameterFieldSelected != null && _mainForm._fieldManager.ParameterFieldSelected.Parameter.Type == Kernel.dotnet.ReportGenerator.Parameter.eParameterType.IMAGE)
                    _mainForm.DeleteImageField(_mainForm._fieldManager.ParameterFieldSelected.Field as TXTextControl.Image);
                else if (_mainForm._fieldManager.ParameterFieldSelected != null)
                    _mainForm.DeleteTextField(_mainForm._fieldManager.ParameterFieldSelected.Field as TXTextControl.TextField);
            }

            public void OnDeleteImageFieldToolStripMenuItemClick()
            {
                _mainForm.DeleteImageField(_mainForm._fieldManager.ImageFieldSelected);
            }

            /// <summary>
            /// Asks the form to select, in its tree view, the node for the current field.
            /// </summary>
            public void OnSelectInTreeToolStripMenuItemClick()
            {
                _mainForm.SelectNodeInTreeView();
            }
        }
    }
}
