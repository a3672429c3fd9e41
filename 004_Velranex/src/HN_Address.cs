/*
 * Holds an address's name fields and a pointer to a native database type id, and builds a native
 * address from that id. Reload and RefreshName write the properties out and read them back.
 * RefreshName also sends a changed name to the manager's job list. Both disposal paths free the
 * 72-byte type-id block before calling the base Dispose.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public class HN_Address : HN_EditedObject
{
	private unsafe H_DbTypeId* m_pAddressDbTypeIdReference;

	private string m_sName;

	private string m_sNameFirstName;

	private unsafe void ReleaseOnFinalize()
	{
		global::Module1.delete(m_pAddressDbTypeIdReference, 72uL);
	}

	private unsafe void ReleaseOnDispose()
	{
		global::Module1.delete(m_pAddressDbTypeIdReference, 72uL);
	}

	public unsafe H_Address* GetAddressFromDb()
	{
		H_Address* newAddress = (H_Address*)global::Module1.@new(1656uL);
		// This stays false only if ksw throws, and then the finally block frees the 1656-byte
		// block so it does not leak.
		bool constructed = false;
		H_Address* address;
		try
		{
			if (newAddress != null)
			{
				address = global::Module1.ksw(newAddress, (H_DbId*)m_pAddressDbTypeIdReference);
				constructed = true;
			}
			else
			{
				address = null;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				global::Module1.delete(newAddress, 1656uL);
			}
		}
		global::Module1.mkm(address);
		return address;
	}

	public string Name
	{
		get
		{
			return m_sName;
		}
		set
		{
			m_sName = value;
		}
	}

	/// <summary>
	/// Fills the buffer the caller supplies from the stored id and returns that same pointer.
	/// </summary>
	public unsafe H_DbTypeId* get_DbTypeId(H_DbTypeId* result)
	{
		global::Module1.khn(result, m_pAddressDbTypeIdReference);
		return result;
	}

	public unsafe void set_DbTypeId(H_DbTypeId* dbtid)
	{
		global::Module1.khm(m_pAddressDbTypeIdReference, dbtid);
	}

	public string NameFirstName
	{
		get
		{
			return m_sNameFirstName;
		}
		set
		{
			m_sNameFirstName = value;
		}
	}

	public void Reload()
	{
		WritePropertyToVELRANEXObject();
		ReadPropertyFromVELRANEXObject();
	}

	public void RefreshName(string aCode, [MarshalAs(UnmanagedType.U1)] bool bRefreshJobRootList)
	{
		string text = m_sName;
		Code = aCode;
		WritePropertyToVELRANEXObject();
		ReadPropertyFromVELRANEXObject();
		// The manager is told only when the name has changed or was null before; for example,
		// "Smith" to "Smyth" notifies and "Smith" to "Smith" does not.
		if (m_pManager != null && bRefreshJobRootList && ((object)text == null || !(text == m_sName)))
		{
			m_pManager.RefreshCustomerNameInJobList(aCode, m_sName);
		}
	}

	[HandleProcessCorruptedStateExceptions]
	protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			// The finally block makes sure base.Dispose still runs if freeing the block throws.
			try
			{
				ReleaseOnDispose();
			}
			finally
			{
				base.Dispose(true);
			}
			return;
		}
		try
		{
			ReleaseOnFinalize();
		}
		finally
		{
			base.Dispose(false);
		}
	}
}
