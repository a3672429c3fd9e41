using System;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation;

namespace Welnevan.VisualModeler3.SceneGraph
{
    /// <summary>
    ///     A text with transformation and material.
    /// </summary>
    public class Label : LeafNode, IHasTransform2D, IHasAppearance
    {
        /// <summary>
        /// Default font.
        /// </summary>
        public const string DefaultFont = "Arial12";
        /// <summary>
        ///     Gets the transform.
        /// </summary>
        public Translation2D Transform { get; private set; }

        /// <summary>
        ///     Gets the text.
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        ///     Gets the font identifier.
        /// </summary>
        public string FontId { get; private set; }

        /// <summary>
        ///     Can change its size?
        /// </summary>
        public bool IsScalable { get; private set; }

        /// <summary>
        ///     Gets the positioning origo.
        /// </summary>
        public PositioningOrigo PositioningOrigo { get; private set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="Label" /> class.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="fontId">The font identifier.</param>
        /// <param name="positioningOrigo">The positioning origo.</param>
        /// <param name="materialParameter">The material parameter.</param>
        /// <param name="isScalable">if set to <c>true</c> [is scalable].</param>
        /// <param name="translation">The translation.</param>
        public Label(string text, string fontId = DefaultFont,
            PositioningOrigo positioningOrigo = PositioningOrigo.Center, IVisualMaterial materialParameter = null,
            bool isScalable = false, Translation2D translation = null)
        {
            // A null material falls back to black so the appearance always has something bound.
            materialParameter = materialParameter ?? Materials.Black;

            IsScalable = isScalable;
            // The transform must exist before BindTransform subscribes to its Changed event.
            Transform = translation ?? new Translation2D();
            this.BindTransform();

            FontId = fontId;
            Text = text;
            PositioningOrigo = positioningOrigo;

            // Appearance is created with a single material slot, which BindMaterials then fills.
            Appearance = new LeafNodeAppearance(this);
            Appearance.Init(1);

            Appearance.BindMaterials(materialParameter);
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="Label" /> class.
        /// </summary>
        /// <param name="areYouSureThatYouAreCloning">if set to <c>true</c> [are you sure that you are cloning].</param>
        protected Label(bool areYouSureThatYouAreCloning)
        {
            // Only the clone path may create an uninitialized instance; the properties stay unset
            // until CopyDataIntoClone runs.
            if (!areYouSureThatYouAreCloning)
            {
                throw new InvalidOperationException();
            }
        }

        public void BindMaterialParameter(IVisualMaterial materialParameter)
        {
            Appearance.BindMaterials(materialParameter);
        }

        /// <summary>
        ///     A set of flags that represents information modified during construction.
        /// </summary>
        protected override SceneFlags ModifiedFlagsOnConstruction
        {
            get { return SceneFlags.Appearance; }
        }

        /// <summary>
        ///     Creates the clone.
        /// </summary>
        /// <returns></returns>
        protected override VisualNode CreateClone()
        {
            return new Label(true);
        }

        /// <summary>
        ///     Copies the data into clone.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="clone">The clone.</param>
        protected override void CopyDataIntoClone(DuplicationContext context, VisualNode clone)
        {
            base.CopyDataIntoClone(context, clone);

            var cloneLabel = (Label) clone;

            cloneLabel.Text = Text;
            cloneLabel.FontId = FontId;
            cloneLabel.PositioningOrigo = PositioningOrigo;
            // Appearance and transform go through the duplication context, so the clone gets its
            // own instances. Text and font values are shared.
            cloneLabel.Appearance = context.Duplicate(Appearance);
            // The duplicated transform is passed to BindTransform, so its Changed event
            // invalidates the clone.
            cloneLabel.Transform = context.Duplicate(Transform);
            cloneLabel.BindTransform();
            cloneLabel.IsScalable = IsScalable;
        }

        /// <summary>
        ///     Gets the transform.
        /// </summary>
        /// <value>
        ///     The transform.
        /// </value>
        Transform2D IHasTransform2D.Transform
        {
            get { return Transform; }
        }

        /// <summary>
        ///     Gets the appearance.
        /// </summary>
        /// <value>
        ///     The appearance.
        /// </value>
        AppearanceBase IHasAppearance.Appearance
        {
            get { return Appearance; }
        }

        public LeafNodeAppearance Appearance { get; private set; }

        /// <summary>
        /// Explicit interface implementation with an empty body; the internal InitAppearanceOnNeed
        /// below is a separate member.
        /// </summary>
        void IHasAppearance.InitAppearanceOnNeed()
        {
        }

        /// <summary>
        ///     Accepts the specified visitor.
        /// </summary>
        /// <param name="visitor">A visitor.</param>
        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitLabel(this);
        }

        /// <summary>
        /// Re-initializes the single material slot used by the constructor.
        /// </summary>
        internal void InitAppearanceOnNeed()
        {
            Appearance.Init(1);
        }
    }
}
