/*
 * Defines selectable items that pair a numeric ID with a description, subclasses keyed instead by
 * a string code or a material name, and an ArrayList-based list that looks items up by ID, text,
 * index or key string, sorts them and disposes them. Each item allocates a native H_DbId lazily on
 * the first GetDbId call and frees it in Dispose. When the list owns its items, Clear disposes
 * each one, so disposing the list cascades to its items. String lookups in the list go through the
 * virtual IsID, so each subclass is found by its own key.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;

/// <summary>
/// Summary description for HN_SelectItem.
/// </summary>
public class HN_SelectItem : IDisposable
{
    /// <summary>
    /// Numeric key; it stays -1 for items built by the parameterless constructor and for
    /// HN_SelectCalcVar, which passes -1 to the base.
    /// </summary>
    protected int    m_ID;
    protected string m_Descr;
    /// <summary>
    /// Native pointer created on demand by GetDbId; it is null until then and again after Dispose3
    /// deletes it.
    /// </summary>
    unsafe protected H_DbId *m_DbId;

    unsafe public HN_SelectItem( int AID, string ADescr )
    {
        m_ID = AID;
        m_Descr = ADescr;
        m_DbId = (H_DbId *)null;
    }

    unsafe public HN_SelectItem()
    {
        m_ID = -1;
        m_Descr = "";
        m_DbId = (H_DbId *)null;
    }

    /// <summary>
    /// Releases the native id through Dispose(true) and tells the GC to skip finalization; a second
    /// call does nothing because Dispose3 nulls the pointer after deleting it.
    /// </summary>
    public void Dispose()
    {
        this.Dispose(true);
        // this prevents a finalizer call for
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Resets key and text in place; a native id already allocated by GetDbId is kept.
    /// </summary>
    public void Init(int AID, string ADescr)
    {
        m_ID = AID;
        m_Descr = ADescr;
    }

    /// <summary>
    /// Virtual, um in abgeleiteten Klassen mit anderen Daten arbeiten zu koennen
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public virtual bool IsID(string ID)
    {
        // Compares the decimal text of the ID, so "7" matches ID 7 but "07" or " 7" do not.
        return (m_ID.ToString() == ID);
    }

    /// <summary>
    /// Both branches reach Dispose3, so the native id is released whether disposing is true or
    /// false.
    /// </summary>
    protected virtual void Dispose( bool disposing )
    {
        if( disposing )
        {
            Dispose2();
        }
        else
        {
            Dispose3();
        }
    }

    private void Dispose2()
    {
        Dispose3();
    }

    unsafe private void Dispose3()
    {
        // The null test plus the reset after delete keep repeated disposal from deleting the same
        // pointer twice.
        if( m_DbId != (H_DbId *)null )
        {
            H_DbId.delete( m_DbId );
            m_DbId = (H_DbId *)null;
        }
    }

    public override string ToString()
    {
        return m_Descr;
    }

    /// <summary>
    /// Equality by ID only: distinct items with ID 3 and different descriptions are equal, and the
    /// result is false whenever either side is null.
    /// </summary>
    public static bool operator == (HN_SelectItem item1, HN_SelectItem item2)
    {
        if ((object)item1 == null || (object)item2 == null)
            return false;
        else
            return item1.m_ID == item2.m_ID;
    }

    public static bool operator != (HN_SelectItem item1, HN_SelectItem item2)
    {
        // Negates ==, so it returns true whenever either side is null.
        return !(item1 == item2);
    }

    public HN_SelectItem This { get { return this; } }
    /// <summary>
    /// Goes through the virtual ToString, so subclasses show their own format, such as code plus
    /// description.
    /// </summary>
    public string DisplayString   { get { return ToString(); } }
    public string Description
    { 
        get {return this.m_Descr; }
        set {this.m_Descr=value;  }
    }
    public int ID 
    { 
        get{ return this.m_ID; }
        set{ this.m_ID = value; }
    }


    /// <summary>
    /// On the first call this allocates with The_new, constructs with New and caches the pointer;
    /// later calls return the cached one. A null from The_new leaves the field null, so the next
    /// call tries again, and if New throws the raw allocation is deleted before the exception is
    /// rethrown.
    /// </summary>
    unsafe public H_DbId *GetDbId()
    {
        if( m_DbId == (H_DbId *)null )
        {
            H_DbId *ptr, dbId;

            ptr = H_DbId.The_new();
            try
            {
                if( ptr != (H_DbId *)null )
                    dbId = H_DbId.New( ptr );
                else
                    dbId = (H_DbId *)null;
            }
            catch
            {
                H_DbId.delete( ptr );
                throw;
            }
            this.m_DbId = dbId;
        }
        return m_DbId;
    }
}

/// <summary>
/// Summary description for HN_SelectCalcVar.
/// </summary>
public class HN_SelectCalcVar : HN_SelectItem
{
    /// <summary>
    /// String key that replaces the numeric ID in IsID, ToString, equality and sorting.
    /// </summary>
    protected string m_AlphaCode;

    /// <summary>
    /// Passes ID -1 to the base, so all such items share that ID and are told apart by AlphaCode;
    /// on failure the base part is disposed before rethrowing.
    /// </summary>
    public HN_SelectCalcVar( string AlphaCode, string ADescr ) : base(-1,ADescr)
    {
        try
        {
            m_AlphaCode = AlphaCode;
        }
        catch
        {
            this.Dispose();
            throw;
        }
    }

    /// <summary>
    /// Leaves AlphaCode null, while the base constructor sets ID -1 and an empty description.
    /// </summary>
    public HN_SelectCalcVar()
    {
    }

    public override bool IsID(string ID)
    {
        // Exact, case-sensitive ordinal match on the code, unlike the case-insensitive sort
        // comparer.
        return (m_AlphaCode == ID);
    }

    public override string ToString()
    {
        // Code "A1" with description "Rate" shows as "A1, Rate".
        return m_AlphaCode + ", " + Description;
    }

    /// <summary>
    /// Compares AlphaCode; these operators are chosen only when both operands are statically typed
    /// HN_SelectCalcVar, otherwise the base ID comparison applies.
    /// </summary>
    public static bool operator == (HN_SelectCalcVar item1, HN_SelectCalcVar item2)
    {
        if ((object)item1 == null || (object)item2 == null)
            return false;
        else
            return item1.m_AlphaCode == item2.m_AlphaCode;
    }

    public static bool operator != (HN_SelectCalcVar item1, HN_SelectCalcVar item2)
    {
        return !(item1 == item2);
    }

    /// <summary>
    /// Reads and writes the same field as AlphaCode.
    /// </summary>
    public string AlphaDiscount {
                set { m_AlphaCode = value; }
                get { return m_AlphaCode; }
    }
    public string AlphaCode {
                set { m_AlphaCode = value; }
                get { return m_AlphaCode; }
    }
}

/// <summary>
/// Summary description for HN_SelectItemList.
/// </summary>
public partial class HN_SelectItemList : ArrayList,IDisposable
{
    /// <summary>
    /// When true, Clear, and therefore Dispose, disposes every item before removing it; set it
    /// false to keep the items alive after removal.
    /// </summary>
    protected bool m_bIsOwner;
    protected string m_LanguageGroupName;
    /// <summary>
    /// Native handler created on demand by GetVelranexObj; null until then.
    /// </summary>
    unsafe protected H_VelranexObjectHandler *m_pVelranexObj;

    /// <summary>
    /// Same pattern as GetDbId: allocate and construct on the first call and cache the pointer,
    /// delete the allocation if construction throws, and leave the field null for a later retry if
    /// allocation returns null.
    /// </summary>
    unsafe protected H_VelranexObjectHandler *GetVelranexObj()
    {
        if( m_pVelranexObj == (H_VelranexObjectHandler *)null )
        {
            H_VelranexObjectHandler *ptr, velranexObj;

            ptr = H_VelranexObjectHandler.The_new();
            try
            {
                if( ptr != (H_VelranexObjectHandler *)null )
                    velranexObj = H_VelranexObjectHandler.New( ptr );
                else
                    velranexObj = (H_VelranexObjectHandler *)null;
            }
            catch
            {
                H_VelranexObjectHandler.delete( ptr );
                throw;
            }
            this.m_pVelranexObj = velranexObj;
        }
        return this.m_pVelranexObj;
    }
    unsafe public HN_SelectItemList(string ALanguageGroupName)
    {
        m_bIsOwner = true;
        m_LanguageGroupName = ALanguageGroupName;
        m_pVelranexObj = (H_VelranexObjectHandler *)null;
    }

    unsafe public HN_SelectItemList()
    {
        m_bIsOwner = true;
        m_pVelranexObj = (H_VelranexObjectHandler *)null;
    }

    /// <summary>
    /// With disposing true, Clear runs first and disposes owned items; with false only Dispose3
    /// runs and the items are left untouched.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            Dispose2();
        }
        else
        {
            Dispose3();
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        // this prevents a finalizer call for
        GC.SuppressFinalize(this);
    }

    private void Dispose2()
    {
        this.Clear();
        Dispose3();
    }

    unsafe private void Dispose3()
    {
    }

    /// <summary>
    /// Appends fixed entries in the order R2000, R14, R13, R12, R2004, R2007, R2010 with IDs 1 to 4
    /// and then 8 to 10. It does not clear the list first, so a second call adds duplicates.
    /// </summary>
    public void PopulateWithDwgVersions()
    {
        HN_SelectItem item2010, item2007, item2004,
                      item2000, item14,   item13,   item12;

        item2000 = new HN_SelectItem(1,"R2000");
        this.Add(item2000);

        item14 = new HN_SelectItem(2,"R14");
        this.Add(item14);

        item13 = new HN_SelectItem(3,"R13");
        this.Add(item13);

        item12 = new HN_SelectItem(4,"R12");
        this.Add(item12);

        item2004 = new HN_SelectItem(8,"R2004");
        this.Add(item2004);

        item2007 = new HN_SelectItem(9,"R2007");
        this.Add(item2007);

        item2010 = new HN_SelectItem(10,"R2010");
        this.Add(item2010);        
    
    }

    /// <summary>
    /// Adds OEM with ID 0 and ANSI with ID 1, each labelled by tr.TransMess with message numbers 1
    /// and 2 and the English text, then disposes the translator.
    /// </summary>
    public void PopulateWithDxfTextMode()
    {
        HN_SelectItem itemANSI,itemOEM;
        HN_Translation tr = new HN_Translation("XFORMATE");

        itemOEM  = new HN_SelectItem(0,tr.TransMess( 1, "OEM")); 
        this.Add( itemOEM);
        
        itemANSI = new HN_SelectItem(1,tr.TransMess( 2, "ANSI"));
        this.Add( itemANSI);
        tr.Dispose();
    
    }

    /// <summary>
    /// Acts only on a handler already created by GetVelranexObj and never creates one.
    /// </summary>
    unsafe public void CloseLanguageGroup()
    {
        if (m_pVelranexObj != (H_VelranexObjectHandler *)null)
            m_pVelranexObj->CloseLanguageGroup();
    }


    /// <summary>
    /// Linear scan through the virtual IsID, so base items match on ID text, calc vars on AlphaCode
    /// and static materials on material name.
    /// </summary>
    public bool ContainsID( string ID )
    {
        int i;
        for (i=0; i<Count; ++i)
        {
            if (this[i].IsID(ID))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sortiert die Getojekte nach "Description"
    /// </summary>
    public virtual void SorteList()
    {
        // Sorts in place by description, ignoring case; ArrayList.Sort is not stable, so items
        // with equal descriptions may swap places.
        IComparer comparer = new HN_Comparer_SelectItemList();
        Sort(comparer);
    }

    public string TextByIndex( int aIndex)
    {
        // Any index out of range, including every index on an empty list, returns "" instead of
        // throwing.
        if ((aIndex<=Count-1) && (aIndex>=0))
            return this[aIndex].Description;
        else
            return "";
    }

    public int IDByIndex( int aIndex)
    {
        // Out of range returns 0, the same value the OEM entry carries in PopulateWithDxfTextMode.
        if ((aIndex<=Count-1) && (aIndex>=0))
            return this[aIndex].ID;
        else
            return 0;
    }

    public string TextByID(int aID)
    {
        HN_SelectItem item;
        int i;

        // The first match wins when IDs repeat; an unknown ID returns "".
        for (i=0; i<Count; ++i)
        {
            item = this[i];
            if (item.ID==aID) return item.Description;
        }
        return "";
    }

    public int IDByText(string aText)
    {
        int i;
        HN_SelectItem item;

        // Exact, case-sensitive match on the description; the first match wins and -1 is returned
        // when there is none.
        for (i=0; i<Count; ++i)
        {
            item = this[i];
            if (item.Description==aText) return item.ID;

        }
        return -1;
    }

    public int IndexByID(int aId)
    {
        // Returns the position of the first item with that ID, or -1; since calc-var items all
        // have ID -1, IndexByID(-1) finds the first of them.
        for (int i=0; i<Count; ++i)
        {
            if ((this[i]).ID == aId)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Löscht alle Elemente der ArrayList.
    /// </summary>
    public override void Clear()
    {
        // Owned items are disposed first, and base.Clear then removes all entries either way.
        if (m_bIsOwner)
        {
            HN_SelectItem item;

            for (int i=0; i<Count; ++i)
            {
                item = this[i];
                // The cast to object matters here: the overloaded != returns true when one side is
                // null, so item != null would let a null entry reach Dispose.
                if((object)item != null) item.Dispose();
            }
        } 
        base.Clear ();
    }


    public bool IsOwner
    {
        set{m_bIsOwner = value;}
        get{return m_bIsOwner;}
    }
    /// <summary>
    /// Hides the ArrayList indexer with a read-only typed getter; an element that is not an
    /// HN_SelectItem raises InvalidCastException.
    /// </summary>
    public new virtual HN_SelectItem this[ int i]
    {
        get{ return (HN_SelectItem)base[i];}
    }
    public HN_SelectItem this[ string str]
    {
        // Returns the first item whose IsID accepts the string, or null when none does.
        get
        {
            int i;
            for (i=0 ; i<this.Count ; i++)
            {
                if(this[i].IsID(str))
                {
                    return this[i];
                }
            }
            return null;
        }
    }
}

/// <summary>
/// Unterstützt das Sortieren des SelectItemList.
/// </summary>
public class HN_Comparer_SelectItemList : IComparer
{
    public virtual int Compare(object x, object y)
    {
        CaseInsensitiveComparer cic = new CaseInsensitiveComparer();
        // Ignores case using the current culture, so "alpha" sorts before "Beta"; both arguments
        // must be HN_SelectItem instances for the as-casts to yield objects.
        return cic.Compare((x as HN_SelectItem).Description, (y as HN_SelectItem).Description);
    }		
}

/// <summary>
/// Summary description for HN_SelectCalcVarList.
/// </summary>
[DefaultMemberAttribute("Item")]
public class HN_SelectCalcVarList : HN_SelectItemList
{

    /// <summary>
    /// Sortiert die Getojekte nach "AlphaCode"
    /// </summary>
    public override void SorteList()
    {
        // Sorts by AlphaCode instead of description; every element must be an HN_SelectCalcVar for
        // the comparer's casts to succeed.
        IComparer comparer = new HN_Comparer_SelectCalcVarList();
        Sort(comparer);
    }
}

/// <summary>
/// Unterstützt das Sortieren des SelectItemList.
/// </summary>
public class HN_Comparer_SelectCalcVarList : IComparer
{
    public virtual int Compare(object x, object y)
    {
        CaseInsensitiveComparer cic = new CaseInsensitiveComparer();
        // Ignores case, so "a1" and "A1" compare equal even though IsID treats them as different.
        return cic.Compare((x as HN_SelectCalcVar).AlphaCode,
                           (y as HN_SelectCalcVar).AlphaCode);
    }		
}

/// <summary>
/// Summary description for HN_SelectItemStaticMaterial.
/// </summary>
public class HN_SelectItemStaticMaterial : HN_SelectItem
{
    /// <summary>
    /// Key for IsID; the numeric ID stays -1 from the base parameterless constructor.
    /// </summary>
    protected string m_MaterialName;
    protected string m_PartialFactor;

    /// <summary>
    /// The base parameterless constructor runs first, so ID is -1 and Description is empty;
    /// ToString, IsID and equality use the two strings instead.
    /// </summary>
    public HN_SelectItemStaticMaterial(string materialName, string partialFactor)
    {
        try
        {
            m_MaterialName  = materialName;
            m_PartialFactor = partialFactor;
        }
        catch
        {
            this.Dispose();
            throw;
        }

    }

    public HN_SelectItemStaticMaterial( )
    {
        m_MaterialName = "";
        m_PartialFactor = "";
    }

    public override string ToString()
    {
        // Name "M1" with factor "2" shows as "M1, 2".
        return m_MaterialName + ", " + m_PartialFactor;
    }

    public override bool IsID(string ID)
    {
        return (m_MaterialName == ID);
    }

    public static bool operator == (HN_SelectItemStaticMaterial item1, HN_SelectItemStaticMaterial item2)
    {
        // Equal only when both name and partial factor match, whereas IsID checks the name alone.
        if (item1.m_MaterialName ==  item2.m_MaterialName && item1.m_PartialFactor == item2.m_PartialFactor)
            return true;
        else
            return false;
    }

    public static bool operator != (HN_SelectItemStaticMaterial item1, HN_SelectItemStaticMaterial item2)
    {
        return !(item1 == item2);
    }

    public string MaterialName
    {
                set { m_MaterialName = value; }
                get { return m_MaterialName; }
    }

    public string PartialFactor
    {
                set { m_PartialFactor = value; }
                get { return m_PartialFactor; }
    }
}
