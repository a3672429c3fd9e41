/*
 * Groups parts by article type for the article types tree, keeping the parts of each type in input
 * order.
 */
using System.Collections.Generic;

namespace Velranex
{
    public partial class HN_PartsListPresenter
    {
        /// <summary>Sorts the parts into one container per article type, in the order the types first occur.</summary>
        private HN_PL_PartsTypesContainer CreatePartsListWithArticleTypes(List<HN_PL_Part> parts)
        {
            HN_PL_PartsTypesContainer typesContainer = new HN_PL_PartsTypesContainer();
            Dictionary<string, HN_PL_PartTypeContainer> byType = new Dictionary<string, HN_PL_PartTypeContainer>();
            foreach (HN_PL_Part part in parts)
            {
                // Null is treated as "", so parts with a null or an empty article type share one
                // container: types A, null, A, "" give container A with the first and third parts
                // and container "" with the second and fourth.
                string type = part.ArticleType ?? "";
                if (!byType.TryGetValue(type, out HN_PL_PartTypeContainer container))
                {
                    container = new HN_PL_PartTypeContainer { ArticleType = type };
                    byType.Add(type, container);
                    typesContainer.Containers.Add(container);
                }
                container.GetParts().Add(part);
            }
            return typesContainer;
        }
    }
}
