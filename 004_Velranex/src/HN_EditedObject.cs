using System;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Velranex;

/// <summary>
/// A VELRANEX object shown in the main tree and edited in the main window: code, description and
/// type, the tree entries that show it, and the kernel object it is read from and saved to.
/// </summary>
public class HN_EditedObject : HN_Object, Kernel.dotnet.IClippable
{
	public HN_Manager m_pManager;

	protected IDlg_WU_ManagedAncestor m_LocalForm;

	private string m_sCode;
	private string m_sParentCode;
	private string m_sDescription;
	private VELRANEX_pt_type m_eTypeObject;
	private readonly HN_TreeNodeList m_TreeNodeList = new HN_TreeNodeList();
	private unsafe HP_VelranexPtObject* m_pKernelObject;
	// The kernel object goes through GetHPObject and SetHPObject: a derived object may keep it in a pointer of its own.
	private unsafe HP_VelranexPtObject* m_pHPObject { get { return GetHPObject(); } set { SetHPObject(value); } }
	private unsafe H_LockData* m_pLockData;
	private E_DB_ACCESS m_eAccess = E_DB_ACCESS.NO_ACCESS;
	private bool m_bDeleted;
	private int m_iSortId;

	public HN_EditedObject(string code, string parentCode, string description, VELRANEX_pt_type type, HN_Manager manager)
	{
		m_sCode = code ?? "";
		m_sParentCode = parentCode ?? "";
		m_sDescription = description ?? "";
		m_eTypeObject = type;
		m_pManager = manager;
	}

	public HN_EditedObject(string code, string description, VELRANEX_pt_type type, HN_Manager manager)
		: this(code, code, description, type, manager)
	{
	}

	public HN_EditedObject(VELRANEX_pt_type type, HN_Manager manager)
		: this("", "", type, manager)
	{
	}

	/// <summary>An object whose code, type and manager are set after it is made.</summary>
	protected HN_EditedObject()
		: this(VELRANEX_pt_type.NONE, null)
	{
	}

	#region Properties

	public virtual string Code
	{
		get { return m_sCode; }
		set { m_sCode = value ?? ""; }
	}

	public string ParentCode
	{
		get { return m_sParentCode; }
		set { m_sParentCode = value ?? ""; }
	}

	public string Description
	{
		get { return m_sDescription; }
		set { m_sDescription = value ?? ""; }
	}

	public VELRANEX_pt_type TypeObject
	{
		get { return m_eTypeObject; }
		set { m_eTypeObject = value; }
	}

	/// <summary>Part of the code before its first '/', for example "K" for "K/Main".</summary>
	public string Prefix
	{
		get
		{
			int slash = m_sCode.IndexOf('/');
			return slash < 0 ? "" : m_sCode.Substring(0, slash);
		}
	}

	public HN_TreeNodeList TreeNodeList => m_TreeNodeList;

	public virtual IDlg_WU_ManagedAncestor LocalForm => m_LocalForm;

	public bool Deleted
	{
		get { return m_bDeleted; }
		set { m_bDeleted = value; }
	}

	public bool Opened => m_eAccess != E_DB_ACCESS.NO_ACCESS;

	public int SortId
	{
		get { return m_iSortId; }
		set { m_iSortId = value; }
	}

	#endregion

	#region Kernel object

	public virtual unsafe HP_VelranexPtObject* GetHPObject()
	{
		return m_pKernelObject;
	}

	public virtual unsafe void SetHPObject(HP_VelranexPtObject* velranex)
	{
		m_pKernelObject = velranex;
	}

	public unsafe H_LockData* GetLockData()
	{
		return m_pLockData;
	}

	public unsafe void SetLockData(H_LockData* lockData)
	{
		m_pLockData = lockData;
	}

	/// <summary>
	/// Opens the kernel object of this code and type; with priviligeCheck the user's rights on it
	/// decide between writing and reading only.
	/// </summary>
	public virtual unsafe E_DB_ACCESS OpenVELRANEXObjectFromDB(bool priviligeCheck)
	{
		if (m_pHPObject == null)
		{
			m_pHPObject = Module1.VelranexObject_Open((int)m_eTypeObject, m_sCode);
		}
		if (m_pHPObject == null)
		{
			m_eAccess = E_DB_ACCESS.NO_ACCESS;
		}
		else if (priviligeCheck && ReadOnly())
		{
			m_eAccess = E_DB_ACCESS.READ_ONLY;
		}
		else
		{
			m_eAccess = E_DB_ACCESS.DB_READ_WRITE;
		}
		return m_eAccess;
	}

	public virtual unsafe void ReadPropertyFromVELRANEXObject()
	{
		if (m_pHPObject != null)
		{
			string description = Module1.VelranexObject_Description(m_pHPObject);
			if (description != null)
			{
				m_sDescription = description;
			}
		}
	}

	public virtual unsafe void WritePropertyToVELRANEXObject()
	{
		if (m_pHPObject != null)
		{
			Module1.VelranexObject_SetDescription(m_pHPObject, m_sDescription);
		}
	}

	public virtual unsafe void SaveVELRANEXObjectToDB(bool executeHSTORE)
	{
		WritePropertyToVELRANEXObject();
		if (executeHSTORE && m_pHPObject != null)
		{
			Module1.VelranexObject_Save(m_pHPObject);
		}
	}

	public void InternalSave()
	{
		SaveVELRANEXObjectToDB(true);
	}

	public virtual unsafe void CloseVELRANEXObject()
	{
		if (m_pHPObject != null)
		{
			Module1.VelranexObject_Close(m_pHPObject);
			m_pHPObject = null;
		}
		m_eAccess = E_DB_ACCESS.NO_ACCESS;
	}

	public virtual unsafe void DeleteDatabase()
	{
		Module1.VelranexObject_Delete((int)m_eTypeObject, m_sCode);
		m_bDeleted = true;
	}

	/// <summary>True when the kernel holds the object read-only for this user.</summary>
	public virtual unsafe bool ReadOnly()
	{
		return Module1.VelranexObject_IsReadOnly((int)m_eTypeObject, m_sCode);
	}

	/// <summary>Data delivered by the brand (code prefix "K"), not the user's own.</summary>
	public bool IsBrandData()
	{
		return Prefix == "K";
	}

	public HN_DbId IdCodeP()
	{
		return new HN_DbId(m_eTypeObject, m_sCode);
	}

	#endregion

	#region Locking

	/// <summary>Locks the object for this user; false when another user holds it.</summary>
	public unsafe bool LockDataInDatabase()
	{
		if (m_pLockData == null)
		{
			m_pLockData = Module1.LockData_Lock((int)m_eTypeObject, m_sCode);
		}
		return m_pLockData != null;
	}

	public unsafe void UnlockObject()
	{
		if (m_pLockData != null)
		{
			Module1.LockData_Unlock(m_pLockData);
			m_pLockData = null;
		}
	}

	public void ResetDate()
	{
	}

	#endregion

	#region Editing

	public virtual E_DB_ACCESS Edit()
	{
		E_DB_ACCESS access = OpenVELRANEXObjectFromDB(true);
		if (access != E_DB_ACCESS.NO_ACCESS)
		{
			ReadPropertyFromVELRANEXObject();
		}
		return access;
	}

	public virtual E_DB_ACCESS View()
	{
		E_DB_ACCESS access = OpenVELRANEXObjectFromDB(false);
		if (access != E_DB_ACCESS.NO_ACCESS)
		{
			ReadPropertyFromVELRANEXObject();
		}
		return access;
	}

	public virtual E_DB_ACCESS OpenAndReadObjectForEdit(bool viewMode)
	{
		return viewMode ? View() : Edit();
	}

	public virtual void Close()
	{
		CloseVELRANEXObject();
		UnlockObject();
	}

	public virtual int Delete()
	{
		DeleteDatabase();
		return 1;
	}

	/// <summary>Deletes the object from the tree and the database through the manager.</summary>
	public void DeleteObject()
	{
		m_pManager?.DeleteEditedObject(this);
	}

	public virtual DialogResult AskToDelete()
	{
		HN_Translation tr = m_pManager?.Translation ?? new HN_Translation("HN_MANAGER");
		return MessageBox.Show(tr.TransStatic(131, "__Delete Permanent Data"), tr.TransStatic(131, "__Delete Permanent Data"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
	}

	public virtual DialogResult AskToDeleteOne()
	{
		HN_Translation tr = m_pManager?.Translation ?? new HN_Translation("HN_MANAGER");
		return MessageBox.Show(BuildNodeText(), tr.TransStatic(131, "__Delete Permanent Data"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
	}

	public virtual bool LoadItemFromFile(bool bForReplace)
	{
		return false;
	}

	public virtual UserControl New()
	{
		return null;
	}

	public virtual void InitAndEnableLocalForm(bool enable)
	{
		if (m_LocalForm is Control control)
		{
			control.Enabled = enable;
		}
	}

	public virtual bool CheckValidityOfDialogInputData()
	{
		return true;
	}

	public virtual bool MustUseOriginalHPObject()
	{
		return false;
	}

	#endregion

	#region Display

	public virtual string NodeText()
	{
		return BuildNodeText();
	}

	private string BuildNodeText()
	{
		if (m_sDescription.Length == 0)
		{
			return m_sCode;
		}
		return m_sCode + " " + m_sDescription;
	}

	public virtual int GetImageIndex()
	{
		return m_pManager?.DlgMain == null ? 0 : m_pManager.PermanentData.IconByID(m_eTypeObject);
	}

	public virtual int GetImageIndexWithLockCheck()
	{
		return GetImageIndex();
	}

	public override string ToString()
	{
		return BuildNodeText();
	}

	#endregion

	#region Clipboard

	/// <summary>Writes the kernel object into the clipboard buffer.</summary>
	public virtual unsafe int Write(IH_MemoryWriter* mem)
	{
		global::Module1.VelranexObject_Write(mem, m_pHPObject);
		return 1;
	}

	/// <summary>Reads the kernel object back from the clipboard buffer.</summary>
	public virtual unsafe int Read(IH_MemoryReader* mem)
	{
		global::Module1.VelranexObject_Read(mem, m_pHPObject);
		return 1;
	}

	public virtual string GetTypeName()
	{
		return GetType().Name;
	}

	public virtual unsafe int BufferSize()
	{
		return global::Module1.VelranexObject_BufferSize(m_pHPObject);
	}

	public virtual int CountItemsCopy()
	{
		return 1;
	}

	public virtual void InitElement()
	{
	}

	#endregion

	/// <summary>Managed release: closes the object and its editor.</summary>
	protected void DisposeManaged()
	{
		Close();
	}

	[HandleProcessCorruptedStateExceptions]
	protected override void Dispose(bool disposing)
	{
		try
		{
			CloseVELRANEXObject();
			UnlockObject();
		}
		finally
		{
			base.Dispose(disposing);
		}
	}
}
