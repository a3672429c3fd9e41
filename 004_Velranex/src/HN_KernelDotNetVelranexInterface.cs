using Kernel.dotnet;

/// <summary>The interface the kernel's report generator calls back into the program through.</summary>
public class HN_KernelDotNetVelranexInterface : HN_IKernelDotNetVelranexInterface
{
	public static void Init()
	{
		initializeInterface(new HN_KernelDotNetVelranexInterface());
	}
}
