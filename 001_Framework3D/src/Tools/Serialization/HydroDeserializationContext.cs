/*
 * Extends the base deserialization context, built from an XmlDocument, with a public method that
 * lets outside code assign its current view context.
 */
using System.Xml;
using Welnevan.Serialization;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.AppFwExt;

namespace Framework3D.Tools.Serialization
{
	/// <summary>
	/// Description of HydroDeserializationContext.
	/// </summary>
	public class HydroDeserializationContext : DeserializationContext
	{
		public HydroDeserializationContext(XmlDocument pDocument)
			: base(pDocument)
		{
		}

		public void SetCurrentViewContext(IViewContext pViewContext)
		{
			this.CurrentViewContext = pViewContext;
		}
	}
}
