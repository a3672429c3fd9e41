using Kernel.dotnet;
using Kernel.dotnet.ReportGenerator;
using Presentation.Winforms.ReportGenerator;

/// <summary>The interface the kernel's report generator calls back into the program through.</summary>
public class HN_KernelDotNetVelranexInterface : HN_IKernelDotNetVelranexInterface
{
	public static void Init()
	{
		initializeInterface(new HN_KernelDotNetVelranexInterface());
	}

	/// <summary>
	/// Edits the kernel's data of a WYSIWYG report in the report template editor, which saves into
	/// it; a report without a starting location starts from the one the user chooses. True when
	/// the editor closed with the report saved.
	/// </summary>
	public bool EditWYSIWYGReport(WYSIWYGDataPtr report, string title, bool isNew)
	{
		if (report.GetStartingLocation().Length == 0)
		{
			StartingLocation location = StartingLocationSelector.ShowForm(new TextStructure((byte[])null, null, null, new M_Error()));
			if (location == null)
			{
				return false;
			}
			report.SetStartingLocation(location.Name);
		}
		using (MainForm editor = new MainForm(report, title))
		{
			return editor.EditReport(isNew);
		}
	}
}
