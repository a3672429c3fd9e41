/*
 * Provides a side panel for photo matching that holds two sub-panels, one for simple and one for
 * complex photo match, and shows the one whose sub-phase is active inside the subPanel container.
 * It connects the photo-view selector and the retouch control to the active sub-panel, so views
 * are saved to and restored from the project view collection with the retouch pen size and alpha
 * included. The graphics camera is cloned when a sub-phase is entered and put back when it is
 * left. Derived classes supply the view collections and override the phase properties. Assign must
 * run before sub-phase events can reach this panel, and Reset removes those handlers again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Welnevan.AppFwExt.Workflow;
using Welnevan.VisualModeler3.Presentation;
using RenviRen.Common.Controls.PhotoMatch;
using RenviRen.Common.ProjectViews;

namespace RenviRen.Common.Panels.PhotoMatch
{
    public abstract class PhotoPanel : RenviRenPhasePanel
    {
        /// <summary>
        /// Set in subPhase_Entered from the state of the parent phase group and read in
        /// OnPhaseEntered, so a selector first started during loading is told not to do its normal
        /// start-up work.
        /// </summary>
        private bool _deserializing;
        /// <summary>
        /// Keyed by Phase.ToString(). Every lookup in this class builds its key from a phase the
        /// same way, so a phase whose string differs from the one used at creation has no
        /// sub-panel.
        /// </summary>
        private readonly Dictionary<string, PhotoSubPanel> _subPanels = new Dictionary<string, PhotoSubPanel>();
        /// <summary>
        /// Null means no camera is held. SaveCamera keeps the first snapshot until LoadCamera
        /// clears it.
        /// </summary>
        private PerspectiveCamera _savedCamera;
        private readonly RenviRen.Common.PhotoMatch.PhotoMatchContext _context;

        protected PhotoPanel(ContentApplication application, RenviRen.Common.PhotoMatch.PhotoMatchContext context)
            : base(application)
        {
            InitializeComponent();
            _context = context;
            CreatePhotoSubPanel<SimplePhotoMatchPanel>(SimplePhotoMatchPhase.ToString());
            CreatePhotoSubPanel<ComplexPhotoMatchPanel>(ComplexPhotoMatchPhase.ToString());
            subPanel.ControlAdded += subPanel_ControlAdded;
            photoViewSelector.Localization = _context.Localization;
            photoViewSelector.OnPhotoViewChange += photoViewSelector_OnPhotoViewChange;
            photoViewSelector.OnPhotoViewAdd += photoViewSelector_OnPhotoViewAdd;
            photoViewSelector.OnPhotoViewDelete += photoViewSelector_OnPhotoViewDelete;
            photoViewSelector.OnPhotoViewSave += photoViewSelector_OnPhotoViewSave;

            retouchControl.OnPaintModeChanged += retouchControl_OnPaintModeChanged;
            retouchControl.OnRetouchCancelled += retouchControl_OnRetouchCancelled;
            retouchControl.OnPenSizeChanged += retouchControl_OnPenSizeChanged;
            retouchControl.OnAlphaChanged += retouchControl_OnAlphaChanged;
            retouchControl.OnImageSave += retouchControl_OnImageSave;
            // This runs after InitializeComponent, which sets IsEnabled to true, so the retouch
            // control starts disabled.
            retouchControl.IsEnabled = false;

            SetLocalizedTexts();
        }

        protected abstract ProjectViewCollection ProjectViewCollection { get; }

        protected abstract ProjectViewCollection PhotoViews { get; }

        protected virtual PhaseGroup PhotoPhaseGroup
        {
            get { return null; }
        }

        protected virtual Phase SimplePhotoMatchPhase
        {
            get { return null; }
        }

        protected virtual Phase ComplexPhotoMatchPhase
        {
            get { return null; }
        }

        protected PhotoSubPanel CurrentSubPanel
        {
            // The Dictionary indexer throws KeyNotFoundException if the current phase has no
            // sub-panel.
            get { return _subPanels[PhotoPhaseGroup.CurrentPhase.ToString()]; }
        }

        /// <summary>
        /// Write-only flag that marks the current photo view as changed. It is ignored when there
        /// is no current view.
        /// </summary>
        private bool NeedToStoreCurrentViewOnPhaseLeft
        {
            set
            {
                if (PhotoViews.Current == null)
                { 
                    return;
                }
                ((Common.PhotoMatch.PhotoView)PhotoViews.Current).Changed = value;
            }
        }

        /// <summary>
        /// Reads false when there is no current photo view.
        /// </summary>
        public bool NeedRender
        {
            get
            {
                return PhotoViews.Current != null && ((Common.PhotoMatch.PhotoView)PhotoViews.Current).NeedBitmapRender;
            }
            set
            {
                if (PhotoViews.Current == null)
                {
                    return;
                }
                ((Common.PhotoMatch.PhotoView)PhotoViews.Current).NeedBitmapRender = value;
            }
        }

        #region SubPanel Management

        protected void CreatePhotoSubPanel<T>(string name) where T : PhotoSubPanel
        {
            // T must have a constructor that takes the application, the retouch control and the
            // context in this order. Otherwise Activator throws at run time.
            var subpanel = (T)Activator.CreateInstance(typeof(T), _contentApp, retouchControl, _context);
            subpanel.ShowVScrollBar = false;
            subpanel.OnFinalize += SubPanel_OnFinalize;
            subpanel.OnChangeToModel += SubPanel_OnChangeToModel;
            subpanel.OnChangeToRetouch += SubPanel_OnChangeToRetouch;
            // Dictionary.Add throws if two sub-panels are created under the same name.
            _subPanels.Add(name, subpanel);
        }

        public virtual void SetLocalizedTexts()
        {
            photoViewSelector.SetLocalizedTexts();
            retouchControl.SetLocalizedTexts(_context.Localization);
            foreach (var subPanel in _subPanels.Values)
            { 
                subPanel.SetLocalizedTexts();
            }
        }

        #endregion

        #region Phase Callbacks

        /// <summary>
        /// Each sub-phase in the group gets its sub-panel assigned and its Entered and Left events
        /// hooked. Calling this twice without Reset would run the handlers twice.
        /// </summary>
        public override void Assign(Phase phase)
        {
            base.Assign(phase);
            foreach (var subPhase in PhotoPhaseGroup.Phases)
            {
                _subPanels[subPhase.ToString()].Assign(subPhase);
                subPhase.Entered += subPhase_Entered;
                subPhase.Left += subPhase_Left;
            }
        }

        protected override void OnPhaseEntered(LocalTransitionContext pTransitionContext)
        {
            base.OnPhaseEntered(pTransitionContext);
            // The selector is started only once. During deserialization it receives false.
            if (!photoViewSelector.IsInitialized)
            { 
                photoViewSelector.Init(PhotoViews, !_deserializing);
            }
        }

        protected override void OnPhaseLeft(LocalTransitionContext pTransitionContext)
        {
            base.OnPhaseLeft(pTransitionContext);
            // Shows the ground and workplane again, because entering a sub-phase hides them.
            ShowOrHideGroundAndWorkplane(true);
        }

        protected abstract void SubPanel_OnChangeToModel();
        protected abstract void SubPanel_OnChangeToRetouch(Panel retouchPanel);

        public override void OnClosingApplication()
        {
            foreach (var subPanel in _subPanels.Values)
            { 
                subPanel.OnClosingApplication();
            }
            base.OnClosingApplication();
        }

        public override void Reset()
        {
            base.Reset();

            // Undoes what Assign did, phase by phase, then clears the selector.
            foreach (var subPhase in PhotoPhaseGroup.Phases)
            {
                subPhase.Entered -= subPhase_Entered;
                subPhase.Left -= subPhase_Left;
                _subPanels[subPhase.ToString()].Reset();
            }
            photoViewSelector.Reset();
        }
        #endregion

        #region Event Handler

        protected virtual void subPhase_Entered(LocalTransitionContext tc)
        {
            // The camera is saved before the new sub-panel is shown, and that same snapshot is
            // passed to the sub-panel.
            ShowOrHideGroundAndWorkplane(false);
            SaveCamera();
            var nextSubPanel = _subPanels[tc.To.ToString()];
            subPanel.Controls.Add(nextSubPanel);
            nextSubPanel.SaveCamera(_savedCamera);
            _deserializing = tc.PhaseGroup.ParentPhase.PhaseGroup.State == PhaseGroupState.Deserializing;
            // With no current view, or while loading, the model is shown instead of a photo.
            if (ProjectViewCollection.Current == null || _deserializing)
            {
                nextSubPanel.SwitchToModel();
                return;
            }

            // If the stored view cannot be restored, the code falls back to the model view.
            if (nextSubPanel.RestorePhotoView(ProjectViewCollection.Current as Common.PhotoMatch.PhotoView))
            {
                RestoreRetouchToolFromView(ProjectViewCollection.Current as Common.PhotoMatch.PhotoView);
            }
            else
            {
                nextSubPanel.SwitchToModel();
            }
        }

        protected abstract void ShowOrHideGroundAndWorkplane(bool show);

        protected virtual void subPhase_Left(LocalTransitionContext tc)
        {
            // True when the target is either of the two photo-match phases. In that case the
            // camera comes back here, and the LoadCamera call at the end does nothing because the
            // snapshot has already been cleared.
            var isSimplePhotoMatchPhase = _context.IsSimplePhotoMatchPhase(tc.To) || _context.IsComplexPhotoMatchPhase(tc.To);
            if (isSimplePhotoMatchPhase)
            {
                LoadCamera();
            }
            var subPanelLeft = _subPanels[tc.From.ToString()];
            subPanel.Controls.Remove(subPanelLeft);
            // When leaving photo matching altogether, the current view is saved through the
            // selector and the photo is cleared from the sub-panel that was left.
            if (!isSimplePhotoMatchPhase)
            {
                if (ProjectViewCollection.Current != null)
                {
                    photoViewSelector.SaveView();
                }
                subPanelLeft.ClearPhoto();
            }
            LoadCamera();
        }

        private void subPanel_ControlAdded(object sender, ControlEventArgs e)
        {
            // The container takes the height of the newly added sub-panel, and the separator and
            // retouch control below it are moved down to match.
            subPanel.Height = e.Control.Height;
            UpdateControlsPosition();
        }

        private void retouchControl_OnPaintModeChanged(bool obj)
        {
            SwitchToRetouch();
        }

        private void retouchControl_OnRetouchCancelled()
        {
            SwitchToMatchCamera();
        }

        private void retouchControl_OnPenSizeChanged(int size)
        {
            // Any pen change marks the view as changed so it counts as unsaved.
            NeedToStoreCurrentViewOnPhaseLeft = true;
        }

        private void retouchControl_OnAlphaChanged(int obj)
        {
            NeedToStoreCurrentViewOnPhaseLeft = true;
        }

        private void retouchControl_OnImageSave()
        {
            // The image is saved under the name currently selected in the selector.
            _subPanels[PhotoPhaseGroup.CurrentPhase.ToString()].SaveImage(photoViewSelector.SelectedViewName);
        }

        private void photoViewSelector_OnPhotoViewChange(Common.PhotoMatch.PhotoView view)
        {
            RestorePhotoView(view);
        }

        private void photoViewSelector_OnPhotoViewAdd()
        {
            _subPanels[PhotoPhaseGroup.CurrentPhase.ToString()].ResetAll();
        }

        private void photoViewSelector_OnPhotoViewDelete(string viewName)
        {
            ProjectViewCollection.DeleteView(viewName);
            // After a deletion, the view that remains selected is restored, if there is one.
            if (photoViewSelector.SelectedView == null)
            {
                return;
            }
            RestorePhotoView(photoViewSelector.SelectedView);
        }

        private void photoViewSelector_OnPhotoViewSave(string viewName)
        {
            StoreView(viewName);
        }

        private void SubPanel_OnFinalize()
        {
            // Finishing switches to retouch first, so the view the selector saves reflects the
            // retouch state.
            SwitchToRetouch();
            photoViewSelector.SaveView();
        }

        /// <summary>
        /// Restores the current view after a structure is opened, the same way subPhase_Entered
        /// does, but for the phase that is already current.
        /// </summary>
        protected virtual void Application_AfterStructureOpened()
        {
            if (ProjectViewCollection.Current == null)
            { 
                return;
            }
            var nextSubPanel = _subPanels[PhotoPhaseGroup.CurrentPhase.ToString()];
            if (!nextSubPanel.RestorePhotoView(ProjectViewCollection.Current as Common.PhotoMatch.PhotoView))
            {
                nextSubPanel.SwitchToModel();
                return;
            }
            RestoreRetouchToolFromView(ProjectViewCollection.Current as Common.PhotoMatch.PhotoView);
        }
        #endregion

        #region Private Methods

        private void SwitchToRetouch()
        {
            _subPanels[PhotoPhaseGroup.CurrentPhase.ToString()].SwitchToRetouch();
        }

        private void SwitchToMatchCamera()
        {
            _subPanels[PhotoPhaseGroup.CurrentPhase.ToString()].SwitchToMatchCamera();
        }

        #endregion

        private void StoreView(string name)
        {
            // A null or empty name stores nothing.
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            // True when no view with this name exists yet, so the snapshot is added instead of
            // replacing an existing one.
            var view = !ProjectViewCollection.ContainsView(name);
            var photoView = GetPhotoView(PhotoPhaseGroup.CurrentPhase, name);
            if (photoView == null)
            {
                return;
            }

            SetCurrentView(photoView);
            // The view has just been stored, so it no longer counts as changed.
            NeedToStoreCurrentViewOnPhaseLeft = false;

            if (view)
            {
                ProjectViewCollection.Add(photoView);
            }
            else
            {
                var currentViewName = name;
                var includeInDocu = ProjectViewCollection[currentViewName].IncludeInDocumentation;
                ProjectViewCollection[currentViewName] = photoView;
                // The documentation flag stays true only if both the old and new views had it. For
                // example, old false and new true gives false.
                ProjectViewCollection[currentViewName].IncludeInDocumentation &= includeInDocu;
            }
        }

        private Common.PhotoMatch.PhotoView GetPhotoView(Phase phase, string name)
        {
            // Yields null if the sub-panel returns no view or a view of a different type. In that
            // case StoreView stores nothing.
            var photoview = _subPanels[phase.ToString()].GetCurrentPhotoView(name) as Common.PhotoMatch.PhotoView;
            if (photoview == null)
            {
                return null;
            }
            // The stored view carries the current retouch pen settings, so restoring it brings
            // them back.
            photoview.RetouchPenSize = retouchControl.PenSize;
            photoview.RetouchPenAlpha = retouchControl.PenAlpha;
            return photoview;
        }

        private void RestorePhotoView(Common.PhotoMatch.PhotoView photoView)
        {
            CurrentSubPanel.RestorePhotoView(photoView);
            RestoreRetouchToolFromView(photoView);
        }

        private void RestoreRetouchToolFromView(Common.PhotoMatch.PhotoView view)
        {
            retouchControl.SetPhotoView(view);
            // Clears the changed mark so that just restoring a view does not mark it as unsaved.
            NeedToStoreCurrentViewOnPhaseLeft = false;
        }

        private void SaveCamera()
        {
            if (_savedCamera == null)
            {
                // A clone is stored so that later camera moves do not alter the snapshot.
                _savedCamera = ((PerspectiveCamera)_contentApp.GraphicsControl.Camera).Clone();
            }
        }

        protected void LoadCamera()
        {
            if (_savedCamera != null)
            {
                // A clone is handed out and the snapshot is dropped, so a second call does nothing
                // until SaveCamera runs again.
                _contentApp.GraphicsControl.Camera = _savedCamera.Clone();
                _savedCamera = null;
            }
        }

        private void UpdateControlsPosition()
        {
            // Gaps of five pixels. With subPanel at y 97 and height 336, its bottom is 433, so
            // panel2 goes to 438 (bottom 441) and the retouch control to 446.
            panel2.Location = new Point(0, subPanel.Bottom + 5);
            retouchControl.Location = new Point(retouchControl.Location.X, panel2.Bottom + 5);
        }

        private void SetCurrentView(Common.PhotoMatch.PhotoView view)
        {
            ProjectViewCollection.SetCurrentView(view);
            retouchControl.SetPhotoView(view);
        }

        /// <summary>
        /// Called from outside when the picture is edited. It marks the current view as changed.
        /// </summary>
        public void PictureChanged()
        {
            NeedToStoreCurrentViewOnPhaseLeft = true;
        }

        /// <summary>
        /// This reads ProjectViewCollection.Current, while NeedRender reads PhotoViews.Current.
        /// </summary>
        public void PictureRendered()
        {
            if (ProjectViewCollection.Current == null)
            {
                return;
            }
            ((Common.PhotoMatch.PhotoView)ProjectViewCollection.Current).NeedBitmapRender = true;
        }

        /// <summary>
        /// Unlike the indexer used elsewhere, this returns null when the phase has no sub-panel.
        /// </summary>
        protected PhotoSubPanel GetSubPanel(Phase phase)
        {
            PhotoSubPanel subPanel;
            _subPanels.TryGetValue(phase.ToString(), out subPanel);
            return subPanel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Container that holds only the active sub-panel. Its ControlAdded event drives the layout
        /// below it.
        /// </summary>
        private Panel subPanel;
        private Panel ruler1;
        private Panel panel2;
        private RetouchControl retouchControl;
        protected PhotoViewSelector photoViewSelector;

        /// <summary>
        /// Fixed layout from top to bottom: selector, separator, sub-panel container, separator,
        /// retouch control. UpdateControlsPosition later moves the lower separator and the retouch
        /// control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.subPanel = new System.Windows.Forms.Panel();
            this.ruler1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.retouchControl = new RenviRen.Common.Controls.PhotoMatch.RetouchControl(this.components);
            this.photoViewSelector = new RenviRen.Common.Controls.PhotoMatch.PhotoViewSelector(this.components);
            this.bgPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bgPanel
            // 
            this.bgPanel.Controls.Add(this.photoViewSelector);
            this.bgPanel.Controls.Add(this.retouchControl);
            this.bgPanel.Controls.Add(this.panel2);
            this.bgPanel.Controls.Add(this.ruler1);
            this.bgPanel.Controls.Add(this.subPanel);
            this.bgPanel.Size = new System.Drawing.Size(260, 749);
            this.bgPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.bgPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.bgPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.bgPanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.bgPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.bgPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.bgPanel.Style.GradientAngle = 90;
            // 
            // subPanel
            // 
            this.subPanel.Location = new System.Drawing.Point(3, 97);
            this.subPanel.Name = "subPanel";
            this.subPanel.Size = new System.Drawing.Size(237, 336);
            this.subPanel.TabIndex = 0;
            // 
            // ruler1
            // 
            this.ruler1.BackColor = System.Drawing.Color.Gray;
            this.ruler1.ForeColor = System.Drawing.Color.Gray;
            this.ruler1.Location = new System.Drawing.Point(3, 88);
            this.ruler1.Name = "ruler1";
            this.ruler1.Size = new System.Drawing.Size(231, 3);
            this.ruler1.TabIndex = 5;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Gray;
            this.panel2.ForeColor = System.Drawing.Color.Gray;
            this.panel2.Location = new System.Drawing.Point(2, 439);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(231, 3);
            this.panel2.TabIndex = 5;
            // 
            // retouchControl
            // 
            this.retouchControl.BackColor = System.Drawing.Color.Transparent;
            this.retouchControl.IsEnabled = true;
            this.retouchControl.Location = new System.Drawing.Point(3, 449);
            this.retouchControl.Name = "retouchControl";
            this.retouchControl.Size = new System.Drawing.Size(231, 160);
            this.retouchControl.TabIndex = 76;
            // 
            // photoViewSelector
            // 
            this.photoViewSelector.BackColor = System.Drawing.Color.Transparent;
            this.photoViewSelector.Location = new System.Drawing.Point(3, 3);
            this.photoViewSelector.Name = "photoViewSelector";
            this.photoViewSelector.Size = new System.Drawing.Size(243, 79);
            this.photoViewSelector.TabIndex = 77;
            // 
            // PhotoPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PhotoPanel";
            this.Size = new System.Drawing.Size(260, 749);
            this.bgPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
