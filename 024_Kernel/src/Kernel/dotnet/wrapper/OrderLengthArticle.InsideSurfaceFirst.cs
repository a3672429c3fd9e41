namespace Kernel.dotnet.wrapper
{
    public partial class OrderLengthArticle
    {
        /// <summary>
        /// True when the article's inside surface is ordered first.
        /// </summary>
        public unsafe bool IsInsideSurfaceFirst
        {
            get
            {
                return Module1.OrderLengthArticle_IsInsideSurfaceFirst((H_OrderLengthArticle*)this.pointer);
            }
        }
    }
}
