/// <summary>
/// Wraps a native calculation-item pointer, which may be null, and reads or writes its fields
/// through Module1 helpers. CalcVar resolves the item's stored ID against whatever CalcVarList the
/// caller assigned.
/// </summary>
public class HN_CalculationItem : HN_Object
{
    private HN_SelectItemList calcVarList;

    private unsafe H_CalculationItem* m_pCalcItem;

    public unsafe HN_CalculationItem(H_CalculationItem* ACalcItem)
    {
        m_pCalcItem = ACalcItem;
    }

    /// <summary>
    /// Starts without a native item, so Digit reports its default of 2 until Init or CalcItem
    /// supplies a pointer.
    /// </summary>
    public unsafe HN_CalculationItem()
    {
        m_pCalcItem = null;
    }

    public unsafe void Init(H_CalculationItem* ACalcItem)
    {
        m_pCalcItem = ACalcItem;
    }

    public unsafe H_CalculationItem* CalcItem
    {
        get
        {
            return m_pCalcItem;
        }

        set
        {
            m_pCalcItem = value;
        }
    }

    public HN_SelectItemList CalcVarList
    {
        get
        {
            return calcVarList;
        }

        set
        {
            calcVarList = value;
        }
    }

    public unsafe HN_SelectItem CalcVar
    {
        get
        {
            HN_SelectItemList list;
            string id = Velranex.Module1.Char_To_String(Module1.mks(Module1.mkr(m_pCalcItem)));
            HN_SelectItem item = null;
            list = calcVarList;
            // With no list assigned, CalcVar is null whatever ID the native item holds.
            if (list != null)
            {
                item = list.get_ItemByID(id);
            }

            return item;
        }
    }

    public unsafe int Digit
    {
        get
        {
            H_CalculationItem* calcItem = m_pCalcItem;
            if (calcItem != null)
            {
                return *Module1.mkn(calcItem);
            }

            // This default applies when no native item is attached, and the setter then discards
            // the value.
            return 2;
        }

        set
        {
            H_CalculationItem* calcItem = m_pCalcItem;
            if (calcItem != null)
            {
                *Module1.mkn(calcItem) = value;
            }
        }
    }
}
