namespace Kernel.dotnet
{
    /// <summary>
    /// The texts of the Excel export's layout list in the UC_EXCEL translation context: their ids
    /// (_ID) and the texts shown when the context has none (S_ID).
    /// </summary>
    public static class UC_EXCEL
    {
        public const string C_ID = "UC_EXCEL";

        public static class _ID
        {
            public const int EDIT = 1;
            public const int REMOVE = 2;
            public const int DO_YOU_REALLY_WANT_TO_REMOVE_THIS_COST_AND_DISCOUNT_FROM_THE_EXCEL_FILE = 3;
            public const int QUESTION = 4;
        }

        public static class S_ID
        {
            public const string __EDIT = "__Edit";
            public const string __REMOVE = "__Remove";
            public const string __DOYOUREALLYWANTTOREMOVETHISCOSTANDDISCOUNTFROMTHEEXCELFILE = "__Do you really want to remove this cost and discount from the Excel file?";
            public const string __QUESTION = "__Question";
        }
    }
}
