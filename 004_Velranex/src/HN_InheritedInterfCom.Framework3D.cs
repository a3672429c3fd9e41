using Framework3D.AmadeusInterface;

/// <summary>Installs the program as the 3-D framework's construction engine interface.</summary>
public partial class HN_InheritedInterfCom : InterfClass
{
	static partial void Install()
	{
		InterfClass.amadeusInterface = new HN_InheritedInterfCom();
	}
}
