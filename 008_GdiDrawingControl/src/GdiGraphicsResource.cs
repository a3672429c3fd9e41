/*
 * Keeps GDI-side versions of the pens and brushes for five drawing states: basic, selected,
 * hovering, grouped and not selectable. Each state has both a native GDI handle and a
 * System.Drawing object, rebuilt from the abstract pens and brushes held by the base class.
 * OnPenChanged and OnBrushChanged first free the old handles and objects, then create new ones
 * through Visual2GdiConverter. Set and Copy duplicate a resource so that the new instance holds
 * its own handles and cloned objects. Dispose runs once, called directly or from the finalizer,
 * and frees pens, brushes and bitmap textures, guarded by mDisposed.
 */
using System;
using VisualDrawing;
using VisualDrawing.Graphics;

namespace GdiDrawingControl;

public class GdiGraphicsResource : VisualGraphicsResource
{
    #region Variables


    // GDI Objects
    private IntPtr mHBasicPen;
    private IntPtr mHSelectedPen;
    private IntPtr mHHoveringPen;
    private IntPtr mHGroupedPen;
    private IntPtr mHNotSelectablePen;

    /// <summary>
    /// Native pen handles (above) and brush handles, one per state, are created in OnPenChanged and
    /// OnBrushChanged and released with Gdi.DeleteObject; a zero value is skipped on release.
    /// </summary>
    private IntPtr mHBasicBrush;
    private IntPtr mHSelectedBrush;
    private IntPtr mHHoveringBrush;
    private IntPtr mHGroupedBrush;
    private IntPtr mHNotSelectableBrush;

    /// <summary>
    /// Images produced when a brush with Bitmap fill style is converted; they are only assigned for
    /// that style and are held here so DisposeBrushTextures can release them.
    /// </summary>
    private System.Drawing.Image mBasicBrushTexture;
    private System.Drawing.Image mSelectedBrushTexture;
    private System.Drawing.Image mHoveringBrushTexture;
    private System.Drawing.Image mGroupedBrushTexture;
    private System.Drawing.Image mNotSelectableBrushTexture;

    /// <summary>
    /// Set by the first Dispose call, so later calls and the finalizer return without freeing
    /// anything twice.
    /// </summary>
    private bool mDisposed;


    #endregion


    #region Properties


    /// <summary>
    /// Every pen handle getter returns IntPtr.Zero while the base class has no basic pen, even for
    /// the other states, because all five handles are only created when mVBasicPen exists.
    /// </summary>
    public IntPtr HBasicPen
    {
        get => mVBasicPen == null ? IntPtr.Zero : mHBasicPen;
    }

    public IntPtr HSelectedPen
    {
        get => mVBasicPen == null ? IntPtr.Zero : mHSelectedPen;
    }

    public IntPtr HHoveringPen
    {
        get => mVBasicPen == null ? IntPtr.Zero : mHHoveringPen;
    }

    public IntPtr HGroupedPen
    {
        get => mVBasicPen == null ? IntPtr.Zero : mHGroupedPen;
    }

    public IntPtr HNotSelectablePen
    {
        get => mVBasicPen == null ? IntPtr.Zero : mHNotSelectablePen;
    }

    /// <summary>
    /// Brush handles follow the same rule, all gated on mVBasicBrush rather than on their own
    /// abstract brush.
    /// </summary>
    public IntPtr HBasicBrush
    {
        get => mVBasicBrush == null ? IntPtr.Zero : mHBasicBrush;
    }

    public IntPtr HHoveringBrush
    {
        get => mVBasicBrush == null ? IntPtr.Zero : mHHoveringBrush;
    }

    public IntPtr HSelectedBrush
    {
        get => mVBasicBrush == null ? IntPtr.Zero : mHSelectedBrush;
    }

    public IntPtr HGroupedBrush
    {
        get => mVBasicBrush == null ? IntPtr.Zero : mHGroupedBrush;
    }

    public IntPtr HNotSelectableBrush
    {
        get => mVBasicBrush == null ? IntPtr.Zero : mHNotSelectableBrush;
    }

    /// <summary>
    /// The managed pens are replaced in OnPenChanged and cloned in Set; they stay null until one of
    /// those runs with a basic pen present.
    /// </summary>
    public System.Drawing.Pen BasicPen
    {
        get;
        private set;
    }

    public System.Drawing.Pen SelectedPen
    {
        get;
        private set;
    }

    public System.Drawing.Pen HoveringPen
    {
        get;
        private set;
    }

    public System.Drawing.Pen GroupedPen
    {
        get;
        private set;
    }

    public System.Drawing.Pen NotSelectablePen
    {
        get;
        private set;
    }

    /// <summary>
    /// For Bitmap-style brushes, the managed brush is created together with an image kept in the
    /// matching texture field.
    /// </summary>
    public System.Drawing.Brush BasicBrush
    {
        get;
        private set;
    }

    public System.Drawing.Brush SelectedBrush
    {
        get;
        private set;
    }

    public System.Drawing.Brush HoveringBrush
    {
        get;
        private set;
    }

    public System.Drawing.Brush GroupedBrush
    {
        get;
        private set;
    }

    public System.Drawing.Brush NotSelectableBrush
    {
        get;
        private set;
    }


    #endregion


    #region Initialization


    /// <summary>
    /// Draws a fresh id from IdProvider and chains to the id constructor.
    /// </summary>
    public GdiGraphicsResource() : this(IdProvider.Provider.NewGuid())
    {
    }

    public GdiGraphicsResource(Guid pId) : base(pId)
    {
    }

    /// <summary>
    /// base.Set makes new GDI handles (OnPenChanged/OnBrushChanged) from the copied abstract pens
    /// and brushes, so this instance and pRsc each own their own native handles. The
    /// System.Drawing pens and brushes are cloned, so each instance owns its own copies.
    /// </summary>
    public void Set(GdiGraphicsResource pRsc)
    {
        // Runs first so the null checks below see this instance's state after the base copy; pRsc
        // must already have its System.Drawing pens and brushes, or Clone is called on null.
        base.Set(pRsc);

        if (mVBasicPen != null)
        {
            BasicPen = (System.Drawing.Pen)pRsc.BasicPen.Clone();
            SelectedPen = (System.Drawing.Pen)pRsc.SelectedPen.Clone();
            HoveringPen = (System.Drawing.Pen)pRsc.HoveringPen.Clone();
            GroupedPen = (System.Drawing.Pen)pRsc.GroupedPen.Clone();
            NotSelectablePen = (System.Drawing.Pen)pRsc.NotSelectablePen.Clone();
        }

        if (mVBasicBrush != null)
        {
            BasicBrush = (System.Drawing.Brush)pRsc.BasicBrush.Clone();
            SelectedBrush = (System.Drawing.Brush)pRsc.SelectedBrush.Clone();
            HoveringBrush = (System.Drawing.Brush)pRsc.HoveringBrush.Clone();
            GroupedBrush = (System.Drawing.Brush)pRsc.GroupedBrush.Clone();
            NotSelectableBrush = (System.Drawing.Brush)pRsc.NotSelectableBrush.Clone();
        }
    }

    /// <summary>
    /// Gives the copy a new id, so it matches this resource's settings but not its identity.
    /// </summary>
    public GdiGraphicsResource Copy()
    {
        GdiGraphicsResource lCopy = new(IdProvider.Provider.NewGuid());
        lCopy.Set(this);
        return lCopy;
    }

    /// <summary>
    /// Returns the typed Copy, so callers holding the base type also get a GdiGraphicsResource.
    /// </summary>
    public override VisualGraphicsResource Clone()
    { return Copy(); }


    #endregion


    #region Change notifications


    /// <summary>
    /// Rebuilds only when a basic pen exists; old handles and pens are freed first, so each rebuild
    /// replaces rather than adds to the previous allocation.
    /// </summary>
    public override void OnPenChanged()
    {
        if (mVBasicPen != null)
        {
            DisposePens();
            mHBasicPen = Visual2GdiConverter.CreateGdiPen(mVBasicPen);
            mHSelectedPen = Visual2GdiConverter.CreateGdiPen(mVSelectedPen);
            mHHoveringPen = Visual2GdiConverter.CreateGdiPen(mVHoveringPen);
            mHGroupedPen = Visual2GdiConverter.CreateGdiPen(mVGroupedPen);
            mHNotSelectablePen = Visual2GdiConverter.CreateGdiPen(mVNotSelectablePen);

            // Both forms are kept: the native handles and the System.Drawing pens, the latter used
            // for example by GdiVisualLine.DrawImpl through BasicPen.
            BasicPen = Visual2GdiConverter.Convert(mVBasicPen);
            SelectedPen = Visual2GdiConverter.Convert(mVSelectedPen);
            HoveringPen = Visual2GdiConverter.Convert(mVHoveringPen);
            GroupedPen = Visual2GdiConverter.Convert(mVGroupedPen);
            NotSelectablePen = Visual2GdiConverter.Convert(mVNotSelectablePen);
        }
    }

    public override void OnBrushChanged()
    {
        if (mVBasicBrush != null)
        {
            DisposeBrushes();
            mHBasicBrush = Visual2GdiConverter.CreateGdiBrush(mVBasicBrush);
            mHSelectedBrush = Visual2GdiConverter.CreateGdiBrush(mVSelectedBrush);
            mHHoveringBrush = Visual2GdiConverter.CreateGdiBrush(mVHoveringBrush);
            mHGroupedBrush = Visual2GdiConverter.CreateGdiBrush(mVGroupedBrush);
            mHNotSelectableBrush = Visual2GdiConverter.CreateGdiBrush(mVNotSelectableBrush);

            // Bitmap fill styles use the Convert overload that also yields the texture image,
            // written straight into the texture field; other styles use the plain overload and
            // leave that field unchanged.
            BasicBrush = mVBasicBrush.Style == VisualBrush.FillStyles.Bitmap
                ? Visual2GdiConverter.Convert(mVBasicBrush, out mBasicBrushTexture)
                : Visual2GdiConverter.Convert(mVBasicBrush);
            SelectedBrush = mVSelectedBrush.Style == VisualBrush.FillStyles.Bitmap
                ? Visual2GdiConverter.Convert(mVSelectedBrush, out mSelectedBrushTexture)
                : Visual2GdiConverter.Convert(mVSelectedBrush);
            HoveringBrush = mVHoveringBrush.Style == VisualBrush.FillStyles.Bitmap
                ? Visual2GdiConverter.Convert(mVHoveringBrush, out mHoveringBrushTexture)
                : Visual2GdiConverter.Convert(mVHoveringBrush);
            GroupedBrush = mVGroupedBrush.Style == VisualBrush.FillStyles.Bitmap
                ? Visual2GdiConverter.Convert(mVGroupedBrush, out mGroupedBrushTexture)
                : Visual2GdiConverter.Convert(mVGroupedBrush);
            NotSelectableBrush = mVNotSelectableBrush.Style == VisualBrush.FillStyles.Bitmap
                ? Visual2GdiConverter.Convert(mVNotSelectableBrush, out mNotSelectableBrushTexture)
                : Visual2GdiConverter.Convert(mVNotSelectableBrush);
        }
    }

    /// <summary>
    /// This class keeps no GDI font objects, so there is nothing to rebuild.
    /// </summary>
    public override void OnFontChanged()
    {
    }


    #endregion


    #region Disposal


    /// <summary>
    /// The flag is set before any work, so a repeated call returns at once; pens, brushes and
    /// textures are freed before the base class cleans up.
    /// </summary>
    public override void Dispose()
    {
        if (mDisposed) { return; }

        mDisposed = true;
        DisposePens();
        DisposeBrushes();
        DisposeBrushTextures();

        base.Dispose();
    }

    /// <summary>
    /// Deletes each non-zero native handle and disposes each managed pen, but only when a basic pen
    /// exists, the same condition under which OnPenChanged created them.
    /// </summary>
    public void DisposePens()
    {
        if (mVBasicPen != null)
        {
            if (mHBasicPen != IntPtr.Zero)
            { Gdi.DeleteObject(mHBasicPen); }
            if (mHSelectedPen != IntPtr.Zero)
            { Gdi.DeleteObject(mHSelectedPen); }
            if (mHHoveringPen != IntPtr.Zero)
            { Gdi.DeleteObject(mHHoveringPen); }
            if (mHGroupedPen != IntPtr.Zero)
            { Gdi.DeleteObject(mHGroupedPen); }
            if (mHNotSelectablePen != IntPtr.Zero)
            { Gdi.DeleteObject(mHNotSelectablePen); }

            BasicPen?.Dispose();
            SelectedPen?.Dispose();
            HoveringPen?.Dispose();
            GroupedPen?.Dispose();
            NotSelectablePen?.Dispose();
        }
    }

    /// <summary>
    /// Brush counterpart of DisposePens; bitmap textures are left alone here and are released by
    /// DisposeBrushTextures, which Dispose calls.
    /// </summary>
    public void DisposeBrushes()
    {
        if (mVBasicBrush != null)
        {
            if (mHBasicBrush != IntPtr.Zero)
            { Gdi.DeleteObject(mHBasicBrush); }
            if (mHSelectedBrush != IntPtr.Zero)
            { Gdi.DeleteObject(mHSelectedBrush); }
            if (mHHoveringBrush != IntPtr.Zero)
            { Gdi.DeleteObject(mHHoveringBrush); }
            if (mHGroupedBrush != IntPtr.Zero)
            { Gdi.DeleteObject(mHGroupedBrush); }
            if (mHNotSelectableBrush != IntPtr.Zero)
            { Gdi.DeleteObject(mHNotSelectableBrush); }

            BasicBrush?.Dispose();
            SelectedBrush?.Dispose();
            HoveringBrush?.Dispose();
            GroupedBrush?.Dispose();
            NotSelectableBrush?.Dispose();
        }
    }

    /// <summary>
    /// Disposes each existing texture image and nulls its field, so a second call finds nothing to
    /// dispose.
    /// </summary>
    public void DisposeBrushTextures()
    {
        if (mBasicBrushTexture != null)
        {
            mBasicBrushTexture.Dispose();
            mBasicBrushTexture = null;
        }

        if (mSelectedBrushTexture != null)
        {
            mSelectedBrushTexture.Dispose();
            mSelectedBrushTexture = null;
        }

        if (mHoveringBrushTexture != null)
        {
            mHoveringBrushTexture.Dispose();
            mHoveringBrushTexture = null;
        }

        if (mGroupedBrushTexture != null)
        {
            mGroupedBrushTexture.Dispose();
            mGroupedBrushTexture = null;
        }

        if (mNotSelectableBrushTexture != null)
        {
            mNotSelectableBrushTexture.Dispose();
            mNotSelectableBrushTexture = null;
        }
    }

    /// <summary>
    /// Runs the same cleanup when Dispose was never called, so native handles are released when the
    /// object is collected.
    /// </summary>
    ~GdiGraphicsResource()
    { if (!mDisposed) Dispose(); }


    #endregion
}
