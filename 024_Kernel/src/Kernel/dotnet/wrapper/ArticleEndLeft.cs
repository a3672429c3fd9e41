/*
 * Left end of an article: Phi and Delta call the same Module1 functions as ArticleEndRight, sla
 * and skz, but pass 1 as the second argument where the right end passes 0.
 */
using System.Runtime.CompilerServices;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 22, DefaultLabel = "Article End Left")]
    public class ArticleEndLeft : ArticleEnd
    {
        [ContextProperty(TranslateID = 20, DefaultLabel = "Phi")]
        public override unsafe double Phi
        {
            get
            {
                return Module1.sla(pointer, 1);
            }
        }

        [ContextProperty(TranslateID = 21, DefaultLabel = "Delta")]
        public override unsafe double Delta
        {
            get
            {
                return Module1.skz(pointer, 1);
            }
        }

        public unsafe ArticleEndLeft(H_ArticleEnd* p)
            : base(p)
        {
        }
    }
}
