using System.Globalization;

namespace Velranex
{
    /// <summary>
    /// The prefixes that lists and combo boxes of permanent data offer (fabricator, partner, user),
    /// read from the kernel's configuration, and the number parsing the dialogs share.
    /// </summary>
    partial class Module1
    {
        /// <summary>The fabricator prefixes a permanent data list offers, with a "-" entry first when asked.</summary>
        internal static void PopulateWithFabricatorPrefixForPermanentData(HN_SelectItemList list, bool bWithMinusItem)
        {
            list.AddPrefixes(global::Module1.Prefix_Fabricator(), bWithMinusItem);
        }

        internal static void PopulateWithUserPrefix(HN_SelectItemList list)
        {
            list.AddPrefixes(global::Module1.Prefix_User(), false);
        }

        internal static void PopulateWithPartnerPrefixForLayer(HN_SelectItemList list)
        {
            list.AddPrefixes(global::Module1.Prefix_Partner(), false);
        }

        internal static void PopulateWithPartnerPrefixForPermanentData(HN_SelectItemList list, VELRANEX_pt_type type)
        {
            list.AddPrefixes(global::Module1.Prefix_PartnerForType((int)type), false);
        }

        /// <summary>The fabricators' descriptions for the kind; only the customer's own when asked.</summary>
        internal static void PopulateWithFabricatorDescription(HN_SelectItemList list, VELRANEX_pt_type type, bool bOnlyCustomerData)
        {
            list.AddPrefixes(global::Module1.Fabricator_Descriptions((int)type, bOnlyCustomerData), false);
        }

        /// <summary>The fabricator prefix of the first article the handler holds, long or short.</summary>
        internal static unsafe string FirstArticleFabricatorPrefix(H_VelranexObjectHandler* handler, bool bLongPrefix)
        {
            return global::Module1.ObjectHandler_FirstArticlePrefix(handler, bLongPrefix, false) ?? "";
        }

        internal static unsafe string FirstArticlePartnerPrefix(H_VelranexObjectHandler* handler)
        {
            return global::Module1.ObjectHandler_FirstArticlePrefix(handler, false, true) ?? "";
        }

        /// <summary>Parses a number written with a point or the culture's separator; false when it is none.</summary>
        internal static unsafe bool StringToDouble(string text, double* value)
        {
            string normalized = (text ?? "").Trim().Replace(",", ".");
            if (double.TryParse(normalized, NumberStyles.Float, CultureInfo.InvariantCulture, out double result))
            {
                *value = result;
                return true;
            }
            return false;
        }
    }
}
