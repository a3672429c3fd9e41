/// <summary>An error of the kernel: its code and the text shown for it.</summary>
public class SCT_ERR
{
	public const int ERR_NONE = 0;
	public const int ERR_NO_PERMANETDATA = 1;

	public SCT_ERR(int code)
	{
		Code = code;
	}

	public int Code { get; }

	/// <summary>The message of the error in the program's language.</summary>
	public string Message
	{
		get
		{
			using (HN_Translation tr = new HN_Translation("HN_ERRORS"))
			{
				switch (Code)
				{
					case ERR_NO_PERMANETDATA:
						return tr.TransStatic(ERR_NO_PERMANETDATA, "__No permanent data is loaded.");
					default:
						return tr.TransStatic(Code, "__Error " + Code);
				}
			}
		}
	}
}
