/*
 * Keeps a list of orders that can be searched by code, sorted and filtered by group restrictions.
 * Search and the indexer read the inherited fList directly. SortList orders it with
 * H_ReverserClass_ListOrder_Dll, which ranks orders by their own and parent identifiers through
 * NativeHelpers. BlockAccessToGroups drops and disposes orders held by restricted groups of the
 * list's object type.
 */
using System;
using System.Collections;
using HPermissionManagement.Base.Identification;
using HPermissionManagement.DataContext.Repositories;

public class HN_OrderList : HN_List
{
	public HN_OrderList(HN_Manager aManager) : base(VELRANEX_pt_type.pt_ORDLIST,aManager)
	{
	}//--------------------------

	/// <summary>
	/// Both branches run the base Dispose in a finally, so it still runs if the list-specific
	/// cleanup throws; only the managed path clears the list.
	/// </summary>
	protected override void Dispose(bool disposing)
	{ 
		if (disposing)
		{
			try
			{
				destruction_ORDLIST();
			}
			finally
			{
				base.Dispose(true);
			}
		}
		else
		{
			try
			{
				destruction_ORDLIST_REFERENCING_THE_OBJECT_BEING_FINALIZED();
			}
			finally
			{
				base.Dispose(false);
			}
		}
	}//---------------------------------------

	private void destruction_ORDLIST()
	{
		Clear(true);
	}//------------------------

	private void destruction_ORDLIST_REFERENCING_THE_OBJECT_BEING_FINALIZED()
	{
	}//------------------------

	public HN_Order this[int value]
	{
		get{return (HN_Order)fList[value];}
	}//--------------------------

	/// <summary>
	/// Scans from the start and stops at the first order whose code String.Compare reports as
	/// equal, so a later duplicate code is never returned; null comes back for an empty list or no
	/// match.
	/// </summary>
	public override HN_EditedObject Search(String sCode)
	{
	HN_EditedObject	rc=null;

		bool				gefunden=false;

		int ii=0;
		while (ii < Count)
		{
		HN_EditedObject	ptd = (HN_EditedObject)fList[ii];
		
			String strCode = ptd.Code;
			if (String.Compare(sCode,strCode) == 0)
			{
				gefunden=true;
				rc = ptd;
			}
			
			ii++;
			
			if (gefunden) break;
		}

		return rc;
	}//--------------------------

	public void SortList()
	{
		IComparer icomp;
		icomp = new H_ReverserClass_ListOrder_Dll();
		fList.Sort(icomp);
	}//--------------------------------

	public override void BlockAccess()
    {
	    base.BlockAccess();
    }//----------------------

	public override void BlockAccessToGroups()
	{
	int i,j;
	HN_Order oo;
	   
		HN_GroupList GroupList = HN_GroupList.GetContent(Manager, TypeObject);

		// Walking from the end keeps the indexes of orders not yet visited valid after
		// fList.Remove shrinks the list.
		for (i = Count - 1; i >= 0; i--)
		{
			oo = (HN_Order) fList[i];
			if (oo != null)
			{
				for (j = GroupList.Count - 1; j >= 0; j--)
				{
					HN_Group g = GroupList[j];
					// An order is removed when a group that holds it is restricted.
					if (HPermissionManagement.Base.HPermissionRepository.Default.HasGroupRestriction((int) TypeObject, g.Code) == true && g.Contains(oo, false))
					{
						fList.Remove(oo);
						oo.Dispose();
						// Once an order is removed and disposed, it is not tested against the
						// remaining groups.
						break;
					}
				}
			}
		}
	}//------------------------------------------------------

};//class

/// <summary>
/// Orders that are null, or whose IdCodeP, its database id or its ltr value is null or zero, sort
/// after all others, and two such orders compare equal. A parent id counts only when present and
/// non-empty. With both parents, ocp on the parents decides unless it returns 1, in which case the
/// own ids decide. With one parent, that parent is compared with the other order's own id, and a 1
/// returns 1 when X has the parent and -1 when Y has it. The final ocp value maps 0 to -1, 2 to 1
/// and anything else to 0.
/// </summary>
public class H_ReverserClass_ListOrder_Dll : IComparer  {
    public virtual unsafe int Compare(Object x, Object y) 
	{
		HN_Order	IX = (HN_Order)x;
		HN_Order	IY = (HN_Order)y;

		
		bool ix = true;
		bool iy = true;

		bool SParentX = true;		
		bool SParentY = true;		

		if ((IX == null) || (IX.IdCodeP() == null) || (IX.IdCodeP().GetDbId() == null) || (NativeHelpers.ltr(IX.IdCodeP().GetDbId()) == 0)) ix=false;
		if ((IY == null) || (IY.IdCodeP() == null) || (IY.IdCodeP().GetDbId() == null) || (NativeHelpers.ltr(IY.IdCodeP().GetDbId()) == 0)) iy=false;

		if (ix == false)
		{
			if (iy == false) 
				return(0);
			if (iy == true) 
				return(1);
		}
		
		if (ix == true)
		{
			if (iy == false) 
				return(-1);
		}

		if ((IX.ParentIdCodeP() == null) || (IX.ParentIdCodeP().GetDbId() == null) || (NativeHelpers.ltr(IX.ParentIdCodeP().GetDbId()) == 0)) SParentX=false;
		if ((IY.ParentIdCodeP() == null) || (IY.ParentIdCodeP().GetDbId() == null) || (NativeHelpers.ltr(IY.ParentIdCodeP().GetDbId()) == 0)) SParentY=false;

		int ii;
		if (SParentX == true)
		{
			if (SParentY == true)
			{
				if ((int)NativeHelpers.ocp(IX.ParentIdCodeP().GetDbId(),IY.ParentIdCodeP().GetDbId()) == 1)	
					ii = (int)NativeHelpers.ocp(IX.IdCodeP().GetDbId(),IY.IdCodeP().GetDbId());
				else
					ii = (int)NativeHelpers.ocp(IX.ParentIdCodeP().GetDbId(),IY.ParentIdCodeP().GetDbId());
			}
			else
			{
				ii = (int)NativeHelpers.ocp(IX.ParentIdCodeP().GetDbId(),IY.IdCodeP().GetDbId());
				if (ii == 1) 
					return(1);
			}
		}
		else if (SParentY == true)
		{
			ii = (int)NativeHelpers.ocp(IX.IdCodeP().GetDbId(),IY.ParentIdCodeP().GetDbId());
			if (ii == 1)
				return(-1);
		}
		else
			ii =(int) NativeHelpers.ocp(IX.IdCodeP().GetDbId(),IY.IdCodeP().GetDbId());

		if (ii == 0)
			return(-1);
		if (ii == 2)
			return(1);

		return(0);
	}
}//class
