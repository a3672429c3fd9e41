/*
 * Extends the piece-article handle with two native reads. GetDbId turns the returned UTF-16 string
 * into an H_DbIdPtr, and GetImage creates a native image, has the article fill it, and wraps it.
 */
using System;
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    public class HP_PieceArticlePtr : PieceArticleHandle
    {
        public unsafe HP_PieceArticlePtr(HP_PieceArticle* t) : base(t)
        {
        }

        public unsafe H_DbIdPtr GetDbId()
        {
            return H_DbIdPtr.Create(Marshal.PtrToStringUni((IntPtr)DllAccess.HP_PieceArticle_GetDbId((HP_Article*)this.pointer)));
        }

        public unsafe H_ImagePtr GetImage()
        {
            HP_Image* hP_Image_Ptr = DllAccess.HP_Image_Create();
            Int32 error = DllAccess.HP_PieceArticle_CreateImage((HP_PieceArticleRoot*)this.pointer, hP_Image_Ptr);
            return new H_ImagePtr(hP_Image_Ptr);
        }
    }
        
}
