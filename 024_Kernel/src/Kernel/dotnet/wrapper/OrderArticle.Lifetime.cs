namespace Kernel.dotnet.wrapper
{
    public partial class OrderArticle
    {
        public unsafe OrderArticle(H_OrderArticle* t) : base(t)
        {
        }

        /// <summary>
        /// The order article belongs to its order list; the wrapper frees nothing.
        /// </summary>
        public virtual void Release()
        {
        }
    }
}
