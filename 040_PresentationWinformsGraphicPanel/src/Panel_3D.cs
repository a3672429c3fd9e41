/*
 * Provides a WinForms panel that hosts a drawing context, which the GraphicsAPI property picks as
 * plain, OpenGL or Direct3D. Each paint runs the context's MakeCurrent, then the Render handlers,
 * then SwapBuffers, and background erasing is skipped outside the designer. Resize events are
 * debounced by a 500 ms one-shot timer before the context rebuilds its buffers. Mouse events, and
 * keys passed to KeyHandle, go to the Tools list from last to first, and the panel is invalidated
 * whenever a tool returns true. AntiAliasing is stored for later contexts and pushed at once to a
 * loaded OpenGL or Direct3D one.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using SharpDX.DXGI;

namespace Presentation.Winforms.GraphicPanel
{
    [ComVisible(true)]
    public class RenderEventArgs
    {
        public static readonly EventArgs Empty;

        /// <summary>
        /// The context the panel is painting with, for handlers to draw through.
        /// </summary>
        public Context Context { get; private set; }

        public RenderEventArgs(Context context)
        {
            Context = context;
        }
    }
    public class Panel_3D : Panel
    {
        private AALevel mAntiAliasing;
        private GraphicsAPI mGraphicsAPI;
        /// <summary>
        /// Set only by the GraphicsAPI setter at run time; null until an API is first chosen.
        /// </summary>
        public Context Context { get; private set; }

        public event RenderEventHandler Render;
        /// <summary>
        /// Input handlers; later entries are asked first.
        /// </summary>
        public List<Tool> Tools { get; private set; } = new List<Tool>();

        public Panel_3D()
        {
            // The timer comes from its field initializer, disabled, and only OnResize starts it.
            resizeTimer.Tick += new EventHandler(resizeTimer_Tick);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            // Keeps the context's clear color in step with BackColor; a new context gets the color
            // from the GraphicsAPI setter.
            if (Context != null)
                Context.BackgroundColor = BackColor;
        }
        [Description("Graphics API"), Category("Graphics"), DefaultValue(GraphicsAPI.None)]
        public GraphicsAPI GraphicsAPI
        {
            get { return mGraphicsAPI; }
            set
            {
                if (mGraphicsAPI != value)
                {
                    // In the designer no native context is created; only the stored value changes.
                    // Nor is one where the Windows graphics libraries (user32, gdi32, opengl32,
                    // d3d11) are not there, as under Mono on Linux: the panel then draws nothing.
                    if (!DesignMode && Environment.OSVersion.Platform == PlatformID.Win32NT)
                    {
                        switch (value)
                        {
                            case GraphicsAPI.None:
                                // Reading Handle creates the window handle if there is none yet,
                                // so the context binds to a real window.
                                Context = new Context(Handle, Width, Height);
                                break;

                            case GraphicsAPI.OpenGL:
                                // The context takes the current AntiAliasing value, so a level set
                                // before GraphicsAPI is used when the context is created.
                                Context = new GlContext(Handle, Width, Height, mAntiAliasing);
                                break;

                            case GraphicsAPI.DirectX:
                                Context = new DxContext(Handle, Width, Height, mAntiAliasing);
                                break;
                        }

                        Context.BackgroundColor = BackColor;
                        if (Context.IsLoaded)
                        {
                            // Runs once so a loaded context clears to the background color
                            // straight away.
                            Context.MakeCurrent();
                        }
                    }

                    // Stored even when no context was made, so the property reads back what was
                    // set.
                    mGraphicsAPI = value;
                }
            }
        }

        [Description("The level of antialiasing"), Category("Graphics"), DefaultValue(AALevel.x8)]
        public AALevel AntiAliasing
        {
            get { return mAntiAliasing; }
            set
            {
                // Stored first so a context created later still gets this level.
                mAntiAliasing = value;
                // A context that did not load has no buffers to rebuild.
                if (Context is GlContext && Context.IsLoaded)
                {
                    ((GlContext)Context).MSAA = value;
                }
                if (Context is DxContext && Context.IsLoaded)
                {
                    ((DxContext)Context).MSAA = value;
                }
            }
        }

        /// <summary>
        /// It hides Control.Dispose instead of overriding it, so it runs only through a
        /// Panel_3D-typed reference; the context is released before the control.
        /// </summary>
        public new void Dispose()
        {
            Context?.Dispose();
            base.Dispose();
        }

        #region Override
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Nothing is drawn unless a Render handler exists and the context loaded; the order
            // is clear, user drawing, then present.
            if (!DesignMode && Render != null && Context != null && Context.IsLoaded)
            {
                Context.MakeCurrent();

                // A new args object is made for each frame and carries the current context.
                Render(this, new RenderEventArgs(Context));

                Context.SwapBuffers();
            }
        }
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Outside the designer the background is not erased, so WinForms does not fill the
            // panel with BackColor over the rendered frame between paints.
            if (DesignMode)
            {
                base.OnPaintBackground(e);
            }
        }
        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            if (Context != null)
            {
                // Setting IsEnabled starts the timer and Stop then Start restart its 500 ms
                // interval, so a burst of resize events ends in one context resize 500 ms after
                // the last.
                resizeTimer.IsEnabled = true;
                resizeTimer.Stop();
                resizeTimer.Start();
            }
        }
        private System.Windows.Threading.DispatcherTimer resizeTimer =
            new System.Windows.Threading.DispatcherTimer { Interval = new TimeSpan(0, 0, 0, 0, 500), IsEnabled = false };

        void resizeTimer_Tick(object sender, EventArgs e)
        {
            // One-shot: the timer disables itself, then the context takes the panel's size and the
            // panel repaints.
            resizeTimer.IsEnabled = false;
            if (Context != null && Context.IsLoaded)
            {
                Context.Resize(this);
                Invalidate();
            }
        }
        public void ForceContextResize()
        {
            // The same work as a tick but done at once; it also cancels any pending timed resize.
            resizeTimer.IsEnabled = false;
            if (Context != null && Context.IsLoaded)
            {
                Context.Resize(this);
                Invalidate();
            }
        }
        /// <summary>
        /// False also when the panel has no context (no API selected, or none made outside
        /// Windows).
        /// </summary>
        public bool isAPILoaded
        {
            get
            {
                return Context != null && Context.IsLoaded;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Runs backwards from the last tool, and each tool sees the event whatever earlier
            // tools returned. A tool may remove itself from Tools during its call without the rest
            // being skipped.
            for (int i = Tools.Count - 1; i >= 0; i--)
            {
                if (Tools[i].OnMouseUp(this, e))
                    Invalidate();
            }
            base.OnMouseUp(e);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Takes input focus on any press, before the tools see the event.
            Focus();

            for (int i = Tools.Count - 1; i >= 0; i--)
            {
                if (Tools[i].OnMouseDown(this, e))
                    Invalidate();
            }
            base.OnMouseDown(e);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            for (int i = Tools.Count - 1; i >= 0; i--)
            {
                if (Tools[i].OnMouseMove(this, e))
                    Invalidate();
            }

            base.OnMouseMove(e);
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            for (int i = Tools.Count - 1; i >= 0; i--)
            {
                if (Tools[i].OnMouseClick(this, e))
                    Invalidate();
            }
            base.OnMouseClick(e);
        }
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            for (int i = Tools.Count - 1; i >= 0; i--)
            {
                if (Tools[i].OnMouseDoubleClick(this, e))
                    Invalidate();
            }
            base.OnMouseDoubleClick(e);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            for (int i = Tools.Count - 1; i >= 0; i--)
            {
                if (Tools[i].OnMouseLeave(this, e))
                    Invalidate();
            }
            base.OnMouseLeave(e);
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            for (int i = Tools.Count - 1; i >= 0; i--)
            {
                if (Tools[i].OnMouseEnter(this, e))
                    Invalidate();
            }
            base.OnMouseEnter(e);
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            for (int i = Tools.Count - 1; i >= 0; i--)
            {
                if (Tools[i].OnMouseWheel(this, e))
                    Invalidate();
            }
            base.OnMouseWheel(e);
        }
        #endregion
        #region Leyboard Event
        /// <summary>
        /// Not wired to a keyboard event here; a caller passes the key, and tools are asked in the
        /// same reverse order as for mouse events.
        /// </summary>
        public void KeyHandle(Keys e)
        {
            for (int i = Tools.Count - 1; i >= 0; i--)
            {
                if (Tools[i].OnKeyPress(this, e))
                    Invalidate();
            }
        }
        #endregion
    }
}
