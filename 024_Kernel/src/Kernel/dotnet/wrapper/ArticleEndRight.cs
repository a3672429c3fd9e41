/*
 * Right end of an article: Phi reads Module1.sla and Delta reads Module1.skz with second argument
 * 0, the only value that separates it from ArticleEndLeft's 1.
 */
using System.Runtime.CompilerServices;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 23, DefaultLabel = "Article End Right")]
    public class ArticleEndRight : ArticleEnd
    {
        [ContextProperty(TranslateID = 20, DefaultLabel = "Phi")]
        public override unsafe double Phi
        {
            get
            {
                return Module1.sla(pointer, 0);
            }
        }

        [ContextProperty(TranslateID = 21, DefaultLabel = "Delta")]
        public override unsafe double Delta
        {
            get
            {
                return Module1.skz(pointer, 0);
            }
        }

        public unsafe ArticleEndRight(H_ArticleEnd* p)
            : base(p)
        {
        }
    }
}
