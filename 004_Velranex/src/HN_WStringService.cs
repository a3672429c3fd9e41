/// <summary>Conversion of the kernel's texts to the program's strings.</summary>
public static class HN_WStringService
{
	/// <summary>The text as the program shows it; an absent text is empty.</summary>
	public static string fromVELRANEX(string text)
	{
		return text ?? "";
	}
}
