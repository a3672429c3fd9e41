/// <summary>
/// The program's side of the 3-D framework's interface to the construction engine: Init makes it
/// the interface the framework calls. The interface itself (HN_InheritedInterfCom.Framework3D.cs)
/// is built with the 3-D framework (part 001).
/// </summary>
public partial class HN_InheritedInterfCom
{
	public static void Init()
	{
		Install();
	}

	static partial void Install();
}
