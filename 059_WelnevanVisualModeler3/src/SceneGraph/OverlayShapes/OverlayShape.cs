using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Appearance;
namespace Welnevan.VisualModeler3.SceneGraph.OverlayShapes
{
	/// <summary>
	/// This object is just an overlay.
	/// </summary>
	public abstract class OverlayShape : LeafNode, IHasAppearance
	{

		/// <summary>
		/// Gets the pen.
		/// </summary>
		/// <value>The pen.</value>
		public OverlayPen OverlayPen { get; protected set; }

		/// <summary>
		/// Gets the path style.
		/// </summary>
		/// <value>The path style.</value>
		public DrawMode DrawMode { get; protected set; }


		public LeafNodeAppearance Appearance { get; private set; }

		AppearanceBase IHasAppearance.Appearance
		{
			get { return Appearance; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OverlayShape" /> class.
		/// </summary>
		/// <param name="overlayPen">The pen.</param>
		/// <param name="pathStyle">The path style.</param>
		/// <param name="material">The material.</param>
		protected OverlayShape(OverlayPen overlayPen, DrawMode pathStyle, IVisualMaterial material)
		{
			OverlayPen = overlayPen;
			DrawMode = pathStyle;
			
			// Overlays need exactly one message pipe; InitAppearanceOnNeed uses the same count.
			Appearance = new LeafNodeAppearance(this, 1);
			Appearance.BindMaterials(material);
		}

		/// <summary>
		/// Used only by clone constructors; Appearance stays null until CopyDataIntoClone
		/// duplicates it from the source.
		/// </summary>
		protected OverlayShape()
		{ }

		public void InitAppearanceOnNeed()
		{
			// Throws if called on an instance whose Appearance was never assigned.
			Appearance.Init(1);
		}

		protected override SceneFlags ModifiedFlagsOnConstruction
		{
			get
			{
				return SceneFlags.Appearance;
			}
		}

		protected override void CopyDataIntoClone(DuplicationContext context, VisualNode clone)
		{
			base.CopyDataIntoClone(context, clone);

			((OverlayShape)clone).Appearance = context.Duplicate(Appearance);
		}
	}
}
