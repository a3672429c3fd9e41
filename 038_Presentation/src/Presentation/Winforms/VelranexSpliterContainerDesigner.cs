/*
 * Designer for VelranexSpliterContainer that, on initialization, lets the form designer edit its
 * inner SplitContainer and both panels under fixed names, so controls can be dropped onto those
 * panels.
 */
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace Presentation.Winforms
{
	public class VelranexSpliterContainerDesigner : ParentControlDesigner
	{
		private const string _panel1Name = "Panel1";
		private const string _panel2Name = "Panel2";
		private const string _splitContainerName = "_splitcontainer";

		public override void Initialize(System.ComponentModel.IComponent component)
		{ 
			base.Initialize(component);
			// Other controls get only the base designer behaviour.
			if (Control is VelranexSpliterContainer)
			{                
				EnableDesignMode(((VelranexSpliterContainer)Control).SplitContainer, _splitContainerName);
				EnableDesignMode(((VelranexSpliterContainer)Control).Panel1, _panel1Name); 
				EnableDesignMode(((VelranexSpliterContainer)Control).Panel2, _panel2Name); 
			}
        }
    }
}
