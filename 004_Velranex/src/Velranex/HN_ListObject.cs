/*
 * Holds a list entry's code, description and type, plus an optional order, article-list dialog and
 * created flag that callers set through the properties after construction. The three-argument
 * constructor fills the text fields and type, and the parameterless one starts with empty strings
 * and an unset type. Dispose frees nothing.
 */
using System;

namespace Velranex
{
  /// <summary>
  /// Summary description for HN_ListObject.
  /// </summary>
  public class HN_ListObject : IDisposable
  {
    private String m_sCode;
    private String m_sDescription;
    private VELRANEX_pt_type m_iType;
    private HN_Order m_rOrder;
    private Dlg_WU_OrderArticleList m_rDlgArticleList;
    private Boolean m_bCreated;

    public HN_ListObject(String rCode, 
                          String rDescription, 
                          VELRANEX_pt_type eType)
    {
      m_sCode = rCode;
      m_sDescription = rDescription;
      m_iType = eType;
      // Setting these to null matches the field defaults; the links are attached later through the
      // Order and DlgArticleList properties.
      m_rOrder = null;
      m_rDlgArticleList = null;
      m_bCreated = false;
    }

    public HN_ListObject()
    {
      m_sCode = String.Empty;
      m_sDescription = String.Empty;
      // The cast accepts -1 even if VELRANEX_pt_type defines no such member, so it marks an unset type.
      // Order and DlgArticleList stay null as field defaults.
      m_iType = (VELRANEX_pt_type)(-1);
      m_bCreated = false;
    }

    #region Properties

    public String Code 
    {
      get { return m_sCode; }
      set { m_sCode = value; }
    }

    public String Description 
    {
      get { return m_sDescription; }
      set { m_sDescription = value; }
    }

    public VELRANEX_pt_type Type
    {
      get { return m_iType; }
      set { m_iType = value; }
    }
    
    public HN_Order Order
    {
      get { return m_rOrder; }
      set { m_rOrder = value; }
    }

    public Dlg_WU_OrderArticleList DlgArticleList
    {
      get { return m_rDlgArticleList; }
      set { m_rDlgArticleList = value; } 
    }

    /// <summary>
    /// Both constructors start this at false, and only the setter changes it.
    /// </summary>
    public Boolean Created
    {
      get { return m_bCreated; }
      set { m_bCreated = value; } 
    }
    #endregion

    /// <summary>
    /// A space joins code and description, so "A1" and "Bolt" give "A1 Bolt"; a null part
    /// concatenates as empty, giving " Bolt".
    /// </summary>
    public override string ToString()
    {
      return m_sCode + " " + m_sDescription;
    }

    #region IDispose

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(bool disposing)
    {
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  
    #endregion
  }
}
