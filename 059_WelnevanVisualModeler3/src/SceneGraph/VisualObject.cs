/*
 * A group node that also carries its own appearance and transform and can write itself to H3D. The
 * constructors fall through to one internal constructor, which substitutes defaults for a null
 * appearance or transform, makes this node the appearance's owner and binds the transform. Cloning
 * duplicates appearance and transform through the context and binds again. Serialization builds a
 * proxy holding the child proxies and, depending on two flags, the transform and appearance
 * proxies.
 */
using System.IO;
using Welnevan.H3D;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph.Utils;
using Welnevan.MathF.Transformations;

namespace Welnevan.VisualModeler3.SceneGraph
{
	public class VisualObject : VisualGroup, IHasAppearance, IHasTransform3D
	{
		private Transform3D _transform;

		public InternalNodeAppearance Appearance { get; protected set; }
		AppearanceBase IHasAppearance.Appearance { get { return Appearance; } }
		/// <summary>
		/// Does nothing. Every non-cloning constructor sets Appearance, and cloning sets it in
		/// CopyDataIntoClone.
		/// </summary>
		void IHasAppearance.InitAppearanceOnNeed()
		{ }

		public Transform3D Transform
		{
			get { return _transform; }
			// Every assignment invalidates transformations, even when the same instance is
			// assigned again.
			set { _transform = value; Invalidate(SceneFlags.Transformations); }
		}

		public VisualObject(bool bigGroup = false)
			: this(new IdentityTransform3D(), bigGroup)	{ }

		public VisualObject(Transform3D transform,bool bigGroup = false)
			: this(transform, new InternalNodeAppearance(), bigGroup) { }

        internal VisualObject(Transform3D transform, InternalNodeAppearance appearance, bool bigGroup)
            : base(bigGroup)
		{
			// Appearance is set and owned before Transform is assigned through its invalidating
			// setter, and BindTransform runs only once the transform is in place.
			Appearance = appearance ?? new InternalNodeAppearance();
			Appearance.Owner = this;
			Transform = transform ?? new IdentityTransform3D();
			NodeUtilsInternal.BindTransform(this);
		}

        /// <summary>
        /// Unlike the other guarded constructors in the scene graph, this one ignores its flag.
        /// Appearance and Transform stay null until CopyDataIntoClone sets them.
        /// </summary>
        protected VisualObject(bool bigGroup, bool areYouSureThatYouAreCloning) : base(bigGroup)
        { }

		protected override VisualNode CreateClone()
		{ return new VisualObject(_bigGroup, true); }

		protected override void CopyDataIntoClone(DuplicationContext context, VisualNode clone)
		{
			base.CopyDataIntoClone(context, clone);
			var instance = (VisualObject) clone;
			instance.Appearance = context.Duplicate(Appearance);
			// The assignment goes through the setter, so the clone is invalidated for
			// transformations, and binding then repeats the constructor's last step.
			instance.Transform = context.Duplicate(Transform);
			NodeUtilsInternal.BindTransform(instance);
		}

		protected override VisualNodeProxy ToProxy(H3DSerializationContextBase context)
		{
			// The general serialization path always includes both appearance and transform.
			return ToProxy(context, true, true);
		}

		/// <summary>
		/// A part that is switched off is stored as null in the proxy.
		/// </summary>
		private VisualObjectProxy ToProxy(H3DSerializationContextBase context, bool serializeAppearance, bool serializeTransform)
		{
			return new VisualObjectProxy
			{
				BigGroup = _bigGroup,
				Transform = serializeTransform ? context.ToProxy<Transform3DProxy>(Transform) : null,
				Appearance = serializeAppearance ? context.ToProxy<InternalNodeAppearanceProxy>(Appearance) : null,
				Children = CollectChildProxies(context),
			};
		}

		/// <summary>
		/// serializes this visual with all holding information as a H3D file
		/// </summary>
		/// <param name="fileName">full path with filename, recommended: .visual extension</param>
		/// <param name="textureCache">textureCache to use for indexing images</param>
		/// <param name="serializeAppearance">indicates whether appearances (including translation info) should be serialized</param>
		/// <param name="serializeTransform">indicates whether transformations (including translation info) should be serialized</param>
		public void SerializeH3D(string fileName, TextureCache textureCache,
			bool serializeAppearance = true, bool serializeTransform = false)
		{
			// FileMode.Create overwrites any existing file at that path.
			using (var fs = new FileStream(fileName, FileMode.Create))
				SerializeH3D(fs, textureCache, serializeAppearance, serializeTransform);
		}

		/// <summary>
		/// Unlike the general ToProxy override, this overload omits the transform unless
		/// serializeTransform is true.
		/// </summary>
		public void SerializeH3D(Stream stream, TextureCache textureCache, 
			bool serializeAppearance = true, bool serializeTransform = false)
		{
			var context = new H3DSerializationContext(textureCache);
			var proxy = ToProxy(context, serializeAppearance, serializeTransform);
			context.Serialize(proxy, stream);
		}
	}
}
