using Welnevan.VisualModeler3.Presentation.Platform;

using ContentManager = Microsoft.Xna.Framework.Content.ContentManager;
using GraphicsProfile = Microsoft.Xna.Framework.Graphics.GraphicsProfile;

namespace Welnevan.VisualModeler3.Presentation.Xna
{
	class RSContentManager : ContentManager
	{
		private RendererDevice RendererDevice { get{ return (RendererDevice)ServiceProvider;}}

		public RSContentManager(RendererDevice serviceProvider)
			:base(serviceProvider)
		{
		}

		/// <summary>
		/// Assets are looked up per graphics profile, e.g. asset "Font" on a HiDef device becomes
		/// "Welnevan.VisualModeler3.Presentation.Xna.Resources.Font_HiDef.xnb". Each asset therefore
		/// needs one embedded build per supported profile.
		/// </summary>
		protected override System.IO.Stream OpenStream(string assetName)
		{
			string xnaProfile  = RendererDevice.GraphicsDevice.GraphicsProfile.ToString();
			string resourceName = string.Format("{0}.{1}_{2}.xnb", "Welnevan.VisualModeler3.Presentation.Xna.Resources", assetName, xnaProfile);

			// Returns null when no resource of that name is embedded in this assembly.
			return GetType().Assembly.GetManifestResourceStream(resourceName);
		}
	}
}
