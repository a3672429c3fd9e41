/*
 * Sets up rendering for a GraphicsControl: a fixed background, a three-light rig, an offscreen
 * renderer and a visual scene built over all of its renderers. Update commits scene changes and
 * repaints, refreshing shadows first if asked. UseTransparency switches between a global alpha
 * modifier inherited by the subtree and objects keeping their own appearance, for the subtree a
 * subclass exposes through TryGetProfiledWorldInternalAppearance.
 */
using System;
using System.Linq;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.Presentation.UI;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Appearance.Modifiers;
using Welnevan.VisualModeler3.Utils;
using Welnevan.Math;
using Welnevan.VisualModeler3.Primitives;
using RenviRen.Common.Forms;

namespace RenviRen.Common
{
    public class VisualizationBase
    {
        private readonly GraphicsControl _control;


        public Face Ground { get; protected set; }

        public VisualScene Scene { get; }

        public IRenderer Renderer
        {
            get
            {
                return _control.Renderer;
            }
        }


        public SafeOffscreenRenderer OffscreenRenderer { get; }

        static readonly IAppearanceModifier AlphaModifier = new AlphaModifier(1f);

        /// <summary>
        /// RGB 245, 245, 220 scaled to 0..1, e.g. 245/255 ≈ 0.961.
        /// </summary>
        protected static readonly Vect3F ColorBeige = new Vect3F(245, 245, 220) / 255.0f;


        public VisualizationBase(GraphicsControl control, Welnevan.ProductModeling.ILibrary library, GraphicsSettings settings)
        {
            _control = control;

            _control.Renderer.RenderingSettings.VerboseRenderingLog = settings.DebugLog;

            // Must follow the _control assignment, because InitRenderingSettings reads Renderer,
            // which goes through _control.
            InitRenderingSettings(_control.Renderer.RenderingSettings);

            this.OffscreenRenderer = new SafeOffscreenRenderer(_control, settings);

            // The offscreen renderer has to exist first, since the scene is built over all of its
            // renderers.
            this.Scene = new VisualScene(library, OffscreenRenderer.AllRenderers);
        }


        public void Update(bool updateShadows = false)
        {
            // Shadow invalidation, then the scene commit, then the control invalidation, in that
            // order, so the repaint sees the committed changes.
            if (updateShadows) _control.Renderer.InvalidateShadows();

            Scene.CommitChanges();

            _control.Invalidate();
        }


        public static void InitShadowSettings(GraphicsControl control)
        {
            control.ShadowSettings.GaussFilterSizeMeasuringMode = GaussFilterSizeMeasuringMode.FarClipPlane;
            control.ShadowSettings.GaussFilterSize = 10.0f;
        }


        protected void InitRenderingSettings(RenderingSettings rs)
        {
            rs.BackgroundColor = new Vect4F(ColorBeige, 1.0f);
            rs.LightingEnabled = true;
            rs.AmbientLightColor = new Vect3F(0.4f);
            // Shadows are turned on only if the device reports that it can render them.
            rs.ShadowEnabled = Renderer.Device.GraphicsCapabilities.CanRenderShadows;
            rs.DirectionalLight0.Enabled = true;
            rs.DirectionalLight0.DiffuseColor = new Vect3F(0.4f);
            rs.DirectionalLight0.SpecularColor = new Vect3F(0.2f);


            var lat = BaseMath.Deg2Rad(SunSettings.DefaultAzimuthAngle);
            var incl = BaseMath.Deg2Rad(SunSettings.DefaultInclinationAngle);

            var cosL = (float)System.Math.Cos(lat);
            var sinL = (float)System.Math.Sin(lat);
            var cosI = (float)System.Math.Cos(incl);
            var sinI = (float)System.Math.Sin(incl);

            // Converts the sun angles to a unit vector pointing toward the sun; an inclination of
            // 90° gives (0, 0, 1).
            var lightVect = new Vect3F(cosI * cosL, cosI * sinL, sinI);

            // Negated because the light travels from the sun toward the scene, so the 90° case
            // gives (0, 0, -1).
            rs.DirectionalLight0.Direction = -lightVect;


            // Two fill lights with no specular part, shining from roughly opposite directions.
            rs.DirectionalLight1.Enabled = true;
            rs.DirectionalLight1.DiffuseColor = new Vect3F(0.3f);
            rs.DirectionalLight1.SpecularColor = new Vect3F(0.0f);
            rs.DirectionalLight1.Direction = new Vect3F(-0.5f, -0.4f, -0.4f);

            rs.DirectionalLight2.Enabled = true;
            rs.DirectionalLight2.DiffuseColor = new Vect3F(0.3f);
            rs.DirectionalLight2.SpecularColor = new Vect3F(0.0f);
            rs.DirectionalLight2.Direction = new Vect3F(0.4f, 0.5f, 0.4f);

        }


        public void UseTransparency(bool value = true)
        {
            VisualNode profileWorld;
            var internalAppearance = TryGetProfiledWorldInternalAppearance(out profileWorld);
            // The base implementation returns null, so this method does nothing unless a subclass
            // supplies the appearance.
            if (internalAppearance == null) return;

            internalAppearance.InheritParentGlobalModifiers = !value;
            SetModifiersInheritanceForSubtree(profileWorld, !value);

            // Turning transparency off registers AlphaModifier, built with alpha 1, and lets the
            // subtree inherit it; turning it on removes the modifier and stops inheritance.
            if (!value)
            {
                internalAppearance.RegisterGlobalModifier(AlphaModifier);
            }
            else
            {
                internalAppearance.UnregisterGlobalModifier(AlphaModifier);
            }

            // Commits the change and repaints.
            Update();
        }


        protected virtual InternalNodeAppearance TryGetProfiledWorldInternalAppearance(out VisualNode profileWorld)
        {
            profileWorld = null;
            return null;
        }


        private static void SetModifiersInheritanceForSubtree(VisualNode node, bool value)
        {
            foreach (var node2 in node.AllNodesInSubtree().OfType<VisualObject>())
            {
                node2.Appearance.InheritParentGlobalModifiers = value;
            }
        }
    }
}
