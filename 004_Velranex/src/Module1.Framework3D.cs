internal partial class Module1
{
    /// <summary>
    /// Gives back one use of the shared builder: above zero, Counter only drops by one; at zero the
    /// builder is released and the field cleared, so the next create builds anew. Always returns 1.
    /// </summary>
    internal static int Release3DFrameworkInstance()
    {
        if (Kernel.dotnet.Framework.FrameworkBuilder.builder != null)
        {
            int counter = Kernel.dotnet.Framework.FrameworkBuilder.builder.Counter;
            if (counter > 0)
            {
                Kernel.dotnet.Framework.FrameworkBuilder.builder.Counter = counter - 1;
            }
            else
            {
                Kernel.dotnet.Framework.FrameworkBuilder.builder.Release();
                Kernel.dotnet.Framework.FrameworkBuilder.builder = null;
            }
        }
        return 1;
    }

    /// <summary>
    /// A builder that already exists only has its Counter raised, which Release3DFrameworkInstance
    /// counts down; otherwise a new builder is made.
    /// </summary>
    internal static int Create3DFrameworkInstance()
    {
        if (Kernel.dotnet.Framework.FrameworkBuilder.builder != null)
        {
            Kernel.dotnet.Framework.FrameworkBuilder builder = Kernel.dotnet.Framework.FrameworkBuilder.builder;
            builder.Counter++;
        }
        else
        {
            Kernel.dotnet.Framework.FrameworkBuilder.builder = new Kernel.dotnet.Framework.FrameworkBuilder();
        }
        return 1;
    }
}
