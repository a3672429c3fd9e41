/*
 * Handles the drawing form's UI events: dropping picker items onto the scene, snap toggles,
 * clipboard buttons, the property grid, layer changes, and the ribbon popups. Most handlers pass
 * the request to `_presenter` or the viewer's plugin manager and then call `RefreshScene` so the
 * viewer redraws. Several ribbon popups (snap tools, layer, hatch, fillet, aluminium sheet) start
 * a 200 ms `System.Timers.Timer` when they open. Its `Elapsed` handler runs on a worker thread, so
 * it marshals onto the UI thread with `Invoke` and closes the popup once the cursor leaves a
 * rectangle around the button. The property grid shows only the `HN_Property` objects whose name
 * matches the entry picked in `selectedTypes`, and that list is rebuilt by `SetProperty`.
 */
using DevComponents.AdvTree;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using HDrawingGeneratorContainer;
using Layer;
using HDialogsControllers;
using HDialogsDataModels;
using HGraphicsViewer;
using HClipboard;
using HDialogs.CommonControls;
using HDialogs.Hatch;
using HDialogs.AluminiumSheet;
using DevComponents.DotNetBar.Controls;
using ScenePlugins;
using System.Timers;
using Timer = System.Timers.Timer;

namespace HDialogs
{
    public partial class GraphicsForm : UserControl, IHN_DrawingGeneratorView
    {
        private void GraphicsViewer_DragDrop(object sender, DragEventArgs e)
        {
            // The sender is the viewer that received the drop, and its `PointToClient` turns the
            // event's screen coordinates into client coordinates.
            var c = (HGraphicsViewerControl)sender;
            // `GetData` yields null when the dragged data holds no item of this type, so a drawing
            // item is tried first and an additional item second.
            var di = (HN_DrawingPickerItem) e.Data.GetData(typeof (HN_DrawingPickerItem));
            if (di != null)
            {
                var mousePos = new Point(e.X, e.Y);
                mousePos = c.PointToClient(mousePos);
                // Client pixels are converted into scene coordinates, so the inserted item lands
                // under the cursor whatever the current zoom or pan.
                var pos = hGraphicsViewerControl.ConvertMouseToPosOnScene(mousePos);
                _presenter.InsertDataType(di, new PointF(pos.X, pos.Y));
            }
            else
            {
                var ai = (HN_AdditionalPickerItem) e.Data.GetData(typeof (HN_AdditionalPickerItem));
                if (ai != null)
                {
                    var mousePos = new Point(e.X, e.Y);
                    mousePos = c.PointToClient(mousePos);
                    var pos = hGraphicsViewerControl.ConvertMouseToPosOnScene(mousePos);
                    _presenter.InsertAdditionalType(ai, new PointF(pos.X, pos.Y));
                }
            }
            // Textures are reloaded and the scene redrawn after every drop, even when neither item
            // type was present.
            LoadTextures();
            hGraphicsViewerControl.RefreshScene();
        }

        private void biShowPoints_CheckedChanged(object sender, EventArgs e)
        {
            // The presenter changes snap point visibility, but the viewer only shows the change
            // after the explicit refresh.
            _presenter.CallShowHideSnapPoints(biShowPoints.Checked);
            hGraphicsViewerControl.RefreshScene();
        }

        private void biShowLines_CheckedChanged(object sender, EventArgs e)
        {
            _presenter.CallShowHideSnapLines(biShowLines.Checked);
            hGraphicsViewerControl.RefreshScene();
        }

        private void biDistanceModeStrip_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            // Starts a new 200 ms polling timer each time the popup opens, and
            // `biDistanceModeStrip_PopupClose` stops it.
            _distanceModeMenuTimer = new Timer(200);
            _distanceModeMenuTimer.Elapsed += DimensionStripMenuUpdate;
            _distanceModeMenuTimer.Start();
        }

        private void DimensionStripMenuUpdate(object sender, ElapsedEventArgs e)
        {
        }

        private void biSnapTools_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            // No close handler for this popup appears here, so `SnapToolsPopupUpdate` stops this
            // timer itself whenever it closes the popup.
            _snapToolMenuTimer = new Timer(200);
            _snapToolMenuTimer.Elapsed += SnapToolsPopupUpdate;
            _snapToolMenuTimer.Start();
        }

        private void hGraphicsViewerControl_Leave(object sender, EventArgs e)
        {
            // Deactivating and then reactivating the sketch plugin cycles it through both states
            // when focus leaves the viewer, before the plugin manager restores the enabled
            // plugins.
            if (_sketchPlugin != null)
            {
                _sketchPlugin.SetActive(false);
                _sketchPlugin.SetActive(true);
            }
            hGraphicsViewerControl.PluginManager.RestorePluginsEnabled();
        }

        private void SnapToolsPopupUpdate(object sender, ElapsedEventArgs e)
        {
            // `Elapsed` fires on a thread-pool thread, so all popup and control access is
            // marshalled to the UI thread.
            Invoke((MethodInvoker)delegate
            {
                // Stops polling once the form no longer has a window handle.
                if (!IsHandleCreated)
                {
                    _snapToolMenuTimer.Stop();
                    return;
                }

                // When `ApplicationIsActivated` reports false, the popup closes and polling stops,
                // but the checks below still run.
                if (!ApplicationIsActivated())
                {
                    biSnapTools.ClosePopup();
                    _snapToolMenuTimer.Stop();
                }

                if (biSnapTools.PopupControl == null)
                {
                    biSnapTools.ClosePopup();
                    _snapToolMenuTimer.Stop();
                    return;
                }

                // Cursor position is measured in the popup's client coordinates, so a negative Y
                // means the cursor is above the popup, over the button itself.
                var onPopupClientPoint = biSnapTools.PopupControl.PointToClient(Cursor.Position);
                if (onPopupClientPoint.Y < 0)
                {
                    // Above the popup only the vertical distance counts. For example, with a
                    // button 22 high, Y = -10 keeps the popup open and Y = -30 closes it.
                    if (-onPopupClientPoint.Y > biSnapTools.Size.Height)
                    {
                        biSnapTools.ClosePopup();
                        _snapToolMenuTimer.Stop();
                    }
                }
                else if (onPopupClientPoint.X < 0 || onPopupClientPoint.X > biSnapTools.PopupControl.Width || onPopupClientPoint.Y > biSnapTools.PopupControl.Height)
                {
                    biSnapTools.ClosePopup();
                    _snapToolMenuTimer.Stop();
                }
            });
        }

        private void biDistanceModeStrip_PopupClose(object sender, EventArgs e)
        {
            _distanceModeMenuTimer.Stop();
        }

        private void biCopy_Click(object sender, EventArgs e)
        {
            // When the page tree has focus, Copy copies whole pages; otherwise it copies the
            // object selected in the scene.
            if (atPages.Focused)
            {
                CopyMultiplePages();
            }
            else
            {
                CopySelectedObject();
            }
        }

        private void biPaste_Click(object sender, EventArgs e)
        {
            // The lambda is handed to `PasteMultiplePages`. Inside it, clipboard data stored under
            // the drawing-information key is pasted as tabs, and any other content goes through
            // `PasteObject`.
            PasteMultiplePages(() =>
            {
                if (Clipboard.ContainsData(HN_ClipboardDrawingInformation.GetKey()))
                {
                    _presenter.PasteTabsFromClipboard(Clipboard.GetData(HN_ClipboardDrawingInformation.GetKey()) as HN_ClipboardDrawingInformation);
                }
                else
                {
                    PasteObject();
                    hGraphicsViewerControl.RefreshScene();
                }
            });
        }

        private void biCut_Click(object sender, EventArgs e)
        {
            // Cut copies before it removes, so the clipboard holds the object by the time it
            // leaves the scene.
            CopySelectedObject();
            RemoveSelectedObject();
            hGraphicsViewerControl.RefreshScene();
        }

        private void biSelectionMode_Click(object sender, EventArgs e)
        {
            hGraphicsViewerControl.PluginManager.RestorePluginsEnabled();
        }

        private void RefreshPropertyGrid()
        {
            // A negative index means no type is selected, so the grid is emptied.
            if (selectedTypes.SelectedIndex < 0)
            {
                propertyGrid.SelectedObject = null;
                return;
            }

            // Keeps every property whose name equals the selected entry. Assigning them together
            // as `SelectedObjects` lets the `PropertyGrid` edit them as one multi-selection
            // showing their shared properties.
            var selectedPropertyName = (string)selectedTypes.Items[selectedTypes.SelectedIndex];
            var newProperties = new List<HN_Property>();

            foreach (var p in _allProperties)
            {
                if (p.GetPropertyName() == selectedPropertyName)
                {
                    newProperties.Add(p);
                }
            }

            propertyGrid.SelectedObjects = newProperties.ToArray();
            Utils.PropertyGridHelper.AutoSizeSplitter(propertyGrid);
        }

        private void selectedTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (selectedTypes.SelectedIndex < 0)
            {
                propertyGrid.SelectedObject = null;
                return;
            }

            RefreshPropertyGrid();
        }

        /// <summary>
        /// Replaces the properties shown for the current selection and keeps the `selectedTypes`
        /// list in step with their names.
        /// </summary>
        public void SetProperty(List<HN_Property> properties)
        {
            // Detaches the change handler from the objects the grid currently shows, so they no
            // longer reload textures after being replaced.
            foreach (var selectedObject in propertyGrid.SelectedObjects)
            {
                var property = (HN_Property)selectedObject;
                property.PropertyChanged -= Property_PropertyChanged;
            }
            
            // A null list clears the stored properties, the grid and every type entry.
            if (properties == null)
            {
                _allProperties.Clear();
                propertyGrid.SelectedObject = null;
                selectedTypes.Items.Clear();
                return;
            }
            _allProperties = properties;
            foreach (var p in properties)
            {
                // Each distinct name appears only once in the combo list, while every property is
                // subscribed.
                if (!selectedTypes.Items.Contains(p.GetPropertyName()))
                {
                    selectedTypes.Items.Add(p.GetPropertyName());
                }
                p.PropertyChanged += Property_PropertyChanged;
            }

            // Names left over from the previous selection that no current property uses are
            // collected first and then removed, so the `Items` collection is not changed while it
            // is being enumerated.
            var typesToRemove = new List<string>();
            //remove unused types
            foreach (string typeName in selectedTypes.Items)
            {
                if (!_allProperties.Exists(x => x.GetPropertyName() == typeName))
                {
                    typesToRemove.Add(typeName);
                }
            }

            foreach (string type in typesToRemove)
            {
                selectedTypes.Items.Remove(type);
            }

            //select last added scene if selected index is already None or last scene
            if (selectedTypes.SelectedIndex == selectedTypes.Items.Count - 1)
            {
                RefreshPropertyGrid();
            }
            else
            {
                // Setting a different index raises `selectedTypes_SelectedIndexChanged`, which
                // calls `RefreshPropertyGrid`. For example, with items ["View","Line"] and index 0
                // selected, the index becomes 1 and the grid shows the "Line" properties.
                selectedTypes.SelectedIndex = selectedTypes.Items.Count - 1;
            }
        }

        public void DisableScene()
        {
            hGraphicsViewerControl.Enabled = false;
        }

        private void Property_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var property = sender as HN_Property;
            if (property == null)
            {
                return;
            }
            // Only changes on "View" properties are handled, and only the listed members trigger
            // `LoadTextures`. Any other property name is ignored.
            if (property.GetPropertyName() == "View")
            {
                switch (e.PropertyName)
                {
                    case "Name":
                    case "Scale":
                    case "WithScale":
                    case "ShowNodeId":
                    case "ShowInfillId":
                    case "ShowEdgeId":
                    case "TopTextHeight":
                    case "BottomTextHeight":
                    case "DimensionTextHeight":
                    case "ShowElevation":
                    case "ShowOpeningWidth":
                    case "ShowTotalOpeningWidth":
                    case "ShowHandleHeight":
                        LoadTextures();
                        break;
                }
            }
        }

        private void BiLayer_ChangLayerColor(HN_Layer layer)
        {
            // The layer popup is closed before the modal color dialog opens. The layer's color
            // changes only when the dialog returns OK.
            biLayer.ClosePopup();
            using (ColorDialog colorDlg = new ColorDialog())
            {
                if (colorDlg.ShowDialog() == DialogResult.OK)
                {
                    layer.Color = colorDlg.Color;
                }
            }
        }

        private void biLayer_LayerChange(HN_Layer obj)
        {
            // The selected tab's `Tag` must hold an `HN_DrawingGeneratorScene`, so a tab must be
            // selected when the layer changes.
            var drawingScene = (HN_DrawingGeneratorScene)mainTabStrip.SelectedTab.Tag;
            drawingScene.GetManageScene().SetLayer(obj);
            hGraphicsViewerControl.RefreshScene();
        }

        private void biLayer_LayerAdded(object sender, EventArgs e)
        {
            hGraphicsViewerControl.RefreshScene();
            var ds = (HN_DrawingGeneratorScene) mainTabStrip.SelectedTab.Tag;
            tsslMessage.Text = "Changed by Custom Event";
            // After a layer is added in the UI, the presenter adds to the native side any of the
            // scene's layers that are not there yet.
            _presenter.AppendMissingLayersToNative(ds);
        }

        private void biLayer_LayerRemove(object sender, EventArgs e)
        {
            hGraphicsViewerControl.RefreshScene();
            var ds = (HN_DrawingGeneratorScene)mainTabStrip.SelectedTab.Tag;
            tsslMessage.Text = "Changed by Custom Event";
            _presenter.RemoveLayersFromNative(ds);
            // The grid is refreshed so that property values which may depend on the removed layers
            // are read again.
            propertyGrid.Refresh();
        }

        private void biLayer_TextChanged(object sender, EventArgs e)
        {

        }

        private void biLayer_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            // Same 200 ms polling scheme as the other popups, and `biLayer_PopupClose` stops it.
            _layerButtonTimer = new Timer(200);
            _layerButtonTimer.Elapsed += LayerStripMenuUpdate;
            _layerButtonTimer.Start();
        }

        private void LayerStripMenuUpdate(object sender, ElapsedEventArgs e)
        {
            // When the application is not active, the popup is closed, and the position check
            // below still runs.
            if (!ApplicationIsActivated())
                biLayer.Invoke((MethodInvoker)delegate { biLayer.ClosePopup(); });

            biLayer.Invoke((MethodInvoker)delegate
            {
                //horrible hardcode
                var onRibbonBarPosition = rbModes.PointToClient(Cursor.Position);
                var expandedHeight = 30;

                var ribbonBarBeginnigY = 0;
                var ribbonBarBeginnigX = biSnapMode.Size.Width + biSelectionMode.Size.Width;

                // Reads `SubItems[0]` and `SubItems[1]`, so the layer button needs at least two
                // sub-items.
                var layerRibbonBarEndsY = biLayer.Size.Height + biLayer.SubItems[0].Size.Height + biLayer.SubItems[1].Size.Height + expandedHeight;
                var layerRibbonBarEndsX = ribbonBarBeginnigX + biLayer.PopupWidth + expandedHeight;
                if (onRibbonBarPosition.X < ribbonBarBeginnigX || onRibbonBarPosition.X > layerRibbonBarEndsX ||
                    onRibbonBarPosition.Y > layerRibbonBarEndsY || onRibbonBarPosition.Y < ribbonBarBeginnigY)
                {
                    biLayer.ClosePopup();                 
                }
            });
        }

        private void biLayer_PopupClose(object sender, EventArgs e)
        {
            _layerButtonTimer.Stop();
        }

        private void biHatchMode_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            _hatchButtonTimer = new Timer(200);
            _hatchButtonTimer.Elapsed += HatchStripMenuUpdate;
            _hatchButtonTimer.Start();
        }

        private void HatchStripMenuUpdate(object sender, ElapsedEventArgs e)
        {
            if (!ApplicationIsActivated())
                biHatchMode.Invoke((MethodInvoker)delegate { biHatchMode.ClosePopup(); });
            
            biHatchMode.Invoke((MethodInvoker)delegate
            {
                // The cursor is checked in `rbDraw` coordinates. X begins after the line button
                // and Y begins below the polyline button's height.
                var onRibbonbarPosition = rbDraw.PointToClient(Cursor.Position);

                var ribbonBarBeginningX = biDrawLine.Size.Width;
                var ribbonBarBeginningY = biDrawPolyline.Size.Height;
                var expandedWidth = 70;

                var hatchRibbonWidthEnds = ribbonBarBeginningX + biHatchMode.PopupWidth;
                // The lower bound is the button height plus the popup height plus a 70 px margin.
                var hatchHeightEnds = biHatchMode.Size.Height + biHatchMode.PopupHeight() + expandedWidth;

                if (onRibbonbarPosition.X < ribbonBarBeginningX || onRibbonbarPosition.X > hatchRibbonWidthEnds
                    || onRibbonbarPosition.Y > hatchHeightEnds || onRibbonbarPosition.Y < ribbonBarBeginningY)
                {
                    biHatchMode.ClosePopup();
                }
            });
        }

        private void biHatchMode_PopupClose(object sender, EventArgs e)
        {
            _hatchButtonTimer.Stop();
        }
        private void biFillet_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            _filletButtonTimer = new Timer(200);
            _filletButtonTimer.Elapsed += FilletStripMenuUpdate;
            _filletButtonTimer.Start();
        }

        private void FilletStripMenuUpdate(object sender, ElapsedEventArgs e)
        {
            if (!ApplicationIsActivated())
                biFillet.Invoke((MethodInvoker)delegate { biFillet.ClosePopup(); });

            biFillet.Invoke((MethodInvoker)delegate
            {
                // Same check as the hatch popup, except Y starts below both the polyline and hatch
                // buttons. The X range is only the fillet button's width, and the margin is 30.
                var onRibbonbarPosition = rbDraw.PointToClient(Cursor.Position);

                var ribbonBarBeginningX = biDrawLine.Size.Width;
                var ribbonBarBeginningY = biDrawPolyline.Size.Height + biHatchMode.Size.Height;
                var expandedWidth = 30;

                var hatchRibbonWidthEnds = ribbonBarBeginningX + biFillet.Size.Width;
                var hatchHeightEnds = biFillet.Size.Height + biFillet.PopupHeight() + expandedWidth;

                if (onRibbonbarPosition.X < ribbonBarBeginningX || onRibbonbarPosition.X > hatchRibbonWidthEnds
                    || onRibbonbarPosition.Y > hatchHeightEnds || onRibbonbarPosition.Y < ribbonBarBeginningY)
                {
                    biFillet.ClosePopup();
                }
            });
        }

        private void biFillet_PopupClose(object sender, EventArgs e)
        {
            _filletButtonTimer.Stop();
        }
        private void biAluminiumSheet_Click(object sender, EventArgs e)
        {
            // Thickness and radius are copied from the ribbon control into the plugin before the
            // plugin is toggled, so a newly activated plugin works with the current values.
            _aluminiumSheetPlugin.SetThickness(biAluminiumSheet.GetThickness());
            _aluminiumSheetPlugin.setRadius(biAluminiumSheet.GetRadius());
            this.ActivateOrDeactivatePlugin(_aluminiumSheetPlugin);
        }

        private void biAluminiumSheet_PopupClose(object sender, EventArgs e)
        {
            _AluSheetButtonTimer.Stop();
        }

        private void AluminiumSheetMenuUpdate(object sender, ElapsedEventArgs e)
        {
            if (!ApplicationIsActivated())
                biAluminiumSheet.Invoke((MethodInvoker)delegate { biAluminiumSheet.ClosePopup(); });

            biAluminiumSheet.Invoke((MethodInvoker)delegate
            {
                // The rectangle in `rbModes` coordinates starts after the snap and selection
                // buttons. A 50 px margin is added on both the right and bottom edges, and the top
                // edge is 0.
                var onRibbonByPosition = rbModes.PointToClient(Cursor.Position);

                var ribbonBarX = biSnapMode.Size.Width + biSelectionMode.Size.Width;
                var offset = 50;
                
                var ribbonBarEndY =  biAluminiumSheet.Size.Height + biAluminiumSheet.PopupHeight() + offset;
                var ribbonBarEndX = ribbonBarX + biAluminiumSheet.Size.Width + offset;

                if (onRibbonByPosition.X < ribbonBarX || onRibbonByPosition.X > ribbonBarEndX || 
                    onRibbonByPosition.Y > ribbonBarEndY || onRibbonByPosition.Y < 0)
                {
                    biAluminiumSheet.ClosePopup();
                }
            });
        }

        private void biAluminiumSheet_PopupOpen(object sender, DevComponents.DotNetBar.PopupOpenEventArgs e)
        {
            // The timer started here is stopped in `biAluminiumSheet_PopupClose`.
            _AluSheetButtonTimer = new Timer(200);
            _AluSheetButtonTimer.Elapsed += AluminiumSheetMenuUpdate;
            _AluSheetButtonTimer.Start();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // `components` is disposed only on an explicit `Dispose` call, never from the
            // finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
