namespace Kernel.dotnet
{
    public partial class LengthArticleSetListBase
    {
        /// <summary>
        /// Refills the managed list from the native list, one wrapper per native article set.
        /// </summary>
        public unsafe void update()
        {
            base.Clear();
            int count = Module1.List_Count(native);
            for (int i = 0; i < count; i++)
            {
                base.Add(new HN_LengthArticleSet((H_LengthArticleSet*)Module1.List_Get(native, i)));
            }
        }
    }
}
