/*
 * Empty subclass of context_node_base whose static _Needs_Context flag starts false.
 */
using msclr.interop;
using System.Xml.Serialization;
using System.Xml.Serialization.Advanced;

namespace msclr.interop
{
	internal class ContextNodeMarker : context_node_base
	{
		public ContextNodeMarker()
		{
		}

		public static bool _Needs_Context = false;
	}
}
