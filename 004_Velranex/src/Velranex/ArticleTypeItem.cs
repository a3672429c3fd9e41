/*
 * Pairs an article type number with a description; ToString returns only the description, so any
 * display of the item as text shows it, while callers read the number through ArticleTypeNumber.
 */
using System;

namespace Velranex
{
  public class ArticleTypeItem : IDisposable
  {
    private Int32 m_iArticleTypeNumber;
    private String m_sDescription;

    public ArticleTypeItem(Int32 iArticleTypeNumber,
                            String sDescription)
    {
      m_iArticleTypeNumber = iArticleTypeNumber;
      m_sDescription = sDescription;
    }

    public Int32 ArticleTypeNumber()
    {
      return m_iArticleTypeNumber;
    }

    public override string ToString()
    {
      return m_sDescription;
    }

    #region IDispose

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(bool disposing)
    {
    }


    /// <summary>
    /// Dispose(bool) is empty, so disposing frees nothing unless a subclass overrides it.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion
  }
}
