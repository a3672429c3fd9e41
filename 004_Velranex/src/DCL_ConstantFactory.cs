/// <summary>Constants of the kernel that the main window uses.</summary>
public static class DCL_ConstantFactory
{
	public const short LARGEST_short = short.MaxValue;

	/// <summary>First character of a lettering that the job tree steps over.</summary>
	public const char BLANK_CHAR = ' ';
}
