/*
 * Holds one matched photo as a project view: background, rendered and retouched bitmaps, a mask
 * and, for complex (3D-based) matching, paired 2D/3D points plus the matching tool's state.
 * Instances come from CreateSimpleView or CreateComplexView, which copy the given bitmaps and
 * mask, so the view owns its copies and Dispose releases the three bitmaps. The retouch pen
 * properties raise PropertyChanged, naming the property through a lambda, so bound controls
 * refresh.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization.Attributes;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.Utils.CameraMatching;
using System.Drawing;
using RenviRen.Common.ProjectViews;
using RenviRen.Common.TypeSafeBinding;

#endregion

namespace RenviRen.Common.PhotoMatch
{
	/// <summary>
	/// Both attributes send data stored under the older type name to the same legacy deserializer,
	/// each for its own version filter.
	/// </summary>
	[UseLegacyDeserializer(typeof(LegacyPhotoViewDeserializerForOldTypeName), new string[] { "?" }, OldTypeName = "Veranda2.Database.ProjectViews.PhotoView")]
	[UseLegacyDeserializer(typeof(LegacyPhotoViewDeserializerForOldTypeName), new string[] { "<=3.2.626.16153" }, OldTypeName = "Veranda2.Database.ProjectViews.PhotoView")]
	public class PhotoView : ProjectView, IDisposable, INotifyPropertyChanged
	{
		#region Constructors and Destructors

		// For deserialization only.
		protected internal PhotoView()
		{
			// Only this constructor sets NeedBitmapRender, so a deserialized view starts out
			// flagged for a bitmap render while factory-built views leave it false.
			NeedBitmapRender = true;
		}

		protected PhotoView(string name, ICamera camera)
			: base(name, camera)
		{
			// A new view starts with an empty matching state and is marked changed, so its 2D
			// image is regenerated on first use.
			State = default(ComplexCameraMatchingTool.State);
			Changed = true;
		}

		#endregion

		public event PropertyChangedEventHandler PropertyChanged;

		#region Public Properties

		/// <summary>
		/// Bool which determines if the underlying (silhouette) photo's matching method is simple or complex.
		/// Simple matching : Native Rotation
		/// <para>-----</para>
		/// Complex matching : 3D-Based matching
		/// </summary>
		public bool IsSimple { get; private set; }

		public string BackgroundFullPath { get; private set; }

		[Skip]
		public Bitmap RenderedBitmap { get; set; }

		[Skip]
		public Bitmap RetouchedBitmap { get; set; }

		public Bitmap BackgroundBitmap { get; private set; }

		public BitmapMask Mask { get; private set; }

		public ComplexCameraMatchingTool.State State { get; private set; }

		/// <summary>
		/// Bool that allows the 2D image to know if it needs to be regenerated.
		/// </summary>
		[Skip]
		public bool Changed { get; set; }

		[Skip]
		public bool NeedBitmapRender { get; set; }

		#endregion

		#region Public Methods

		public int RetouchPenSize
		{
			get { return _retouchControlPenSize; }
			set
			{
				_retouchControlPenSize = value;
				// The lambda lets BindingHelper take the property name from the expression rather
				// than from a hand-typed string.
				OnPropertyChanged(() => RetouchPenSize);
			}
		}

		public int RetouchPenAlpha
		{
			get { return _retouchControlPenAlpha; }
			set
			{
				_retouchControlPenAlpha = value;
				OnPropertyChanged(() => RetouchPenAlpha);
			}
		}

		// Both sequences are empty lists unless CreateComplexView or deserialization fills them.
		public IEnumerable<Vect2> Points2d { get { return _points2d; } }
		public IEnumerable<Vect3> Points3d { get { return _points3d; } }

		public bool IsComplex
		{
			get { return !IsSimple; }
		}

		#endregion

		#region Non-Public Methods

		public void Dispose()
		{
			// The flag makes a second Dispose call skip the bitmap releases; any bitmap left null
			// is simply passed over.
			if(!mIsDisposed)
			{
				if(BackgroundBitmap != null)
					BackgroundBitmap.Dispose();

				if(RenderedBitmap != null)
					RenderedBitmap.Dispose();

				if(RetouchedBitmap != null)
					RetouchedBitmap.Dispose();
				mIsDisposed = true;
			}
			GC.SuppressFinalize(this);
		}

		private void OnPropertyChanged(Expression<Func<object>> property)
		{
			// With no subscribers the event field is null, so raising it is skipped.
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(BindingHelper.Name(property)));
		}

		// Constructs a "simple" PhotoView from copies of the passed-in bitmaps and mask.
		public static PhotoView CreateSimpleView(string name, ICamera camera, Bitmap backgroundBitmap, Bitmap renderedBitmap, Bitmap retouchedBitmap, BitmapMask mask, string path, Action<bool> renderBitmapDelegate)
		{
			// new Bitmap(source) makes an independent copy, so the caller keeps and must still
			// dispose its own bitmaps; a null input stays null.
			return new PhotoView(name, camera)
			{
				IsSimple = true,
				BackgroundBitmap = backgroundBitmap == null ? null : new Bitmap(backgroundBitmap),
				RenderedBitmap = renderedBitmap == null ? null : new Bitmap(renderedBitmap),
				RetouchedBitmap = retouchedBitmap == null ? null : new Bitmap(retouchedBitmap),
				Mask = mask == null ? null : new BitmapMask(mask),
				BackgroundFullPath = path
			};
		}

		public static PhotoView CreateComplexView(string name, ICamera camera, Bitmap backgroundBitmap, Bitmap renderedBitmap, Bitmap retouchedBitmap, BitmapMask mask, string path, IEnumerable<Vect2> pPoints2d, IEnumerable<Vect3> pPoints3d, ComplexCameraMatchingTool.State pState, Action<bool> renderBitmapDelegate)
		{
			// The shared setup is reused, then the view is switched to complex and the point
			// sequences are copied into fresh lists; a null sequence makes the List constructor
			// throw ArgumentNullException.
			PhotoView result = CreateSimpleView(name, camera, backgroundBitmap, renderedBitmap, retouchedBitmap, mask, path, renderBitmapDelegate);
			result.IsSimple = false;
			result._points2d = new List<Vect2>(pPoints2d);
			result._points3d = new List<Vect3>(pPoints3d);
			result.State = pState;
			return result;
		}
		#endregion

		#region Private Vars

		// The Child names give the stored names of these fields, which differ from the field
		// names.
		[Child("RetouchPenSize")] public int _retouchControlPenSize;
		[Child("RetouchPenAlpha")] private int _retouchControlPenAlpha;

		[Child("Points2D")] private List<Vect2> _points2d = new List<Vect2>();
		[Child("Points3D")] private List<Vect3> _points3d = new List<Vect3>();
		protected bool mIsDisposed;
		#endregion
	}
}
