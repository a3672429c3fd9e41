using System.Collections.Generic;

namespace Kernel.dotnet.WebServices
{
    /// <summary>
    /// The stock web service of the supplier (SAP): whether the articles of order list parts are
    /// available. The customer is known by the company address and the customer number of the
    /// user configuration.
    /// </summary>
    public unsafe class HN_SapStock
    {
        private readonly List<string> _orderPointers = new List<string>();
        private bool _fromSumList;

        /// <summary>True when the user configuration holds the company address and customer number the service needs.</summary>
        public static bool AreCustomerInformationsValid()
        {
            return Module1.SapStock_CustomerValid();
        }

        /// <summary>Asked from the sum list: the answers are keyed by the parts' addresses.</summary>
        public void SetExecutedFromSumList(bool fromSumList)
        {
            _fromSumList = fromSumList;
        }

        /// <summary>The order list parts (their addresses as text) to ask about.</summary>
        public void FillParameters(List<string> orderPointers)
        {
            _orderPointers.Clear();
            _orderPointers.AddRange(orderPointers);
        }

        /// <summary>
        /// Asks the service; the answer as lists of equal length by name: "OrderPtr" (the part)
        /// and "ErrorCode" (its availability code). Null when the service cannot be reached.
        /// </summary>
        public Dictionary<string, List<string>> GetAvailabilitiesOf()
        {
            return Module1.SapStock_Availabilities(_orderPointers, _fromSumList);
        }
    }
}
