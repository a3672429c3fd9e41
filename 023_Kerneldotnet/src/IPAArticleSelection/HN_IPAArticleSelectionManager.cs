using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Kernel.dotnet.IPAArticleSelection
{
    /// <summary>
    /// The customer's piece articles a job item may use: the articles of the permanent data with
    /// their types, which of them are selected, and the type the list is filtered by.
    /// </summary>
    public unsafe class HN_IPAArticleSelectionManager
    {
        private readonly string _customerId;

        /// <summary>
        /// The articles of the customer with the id, selected as the customer's configuration
        /// says.
        /// </summary>
        public HN_IPAArticleSelectionManager(string customerId)
        {
            _customerId = customerId;
            HashSet<string> selected = new HashSet<string>(Module1.IPA_SelectedArticles(customerId));
            CustomerArticles = Module1.IPA_Articles()
                .Select(a => new HN_IPAArticleSelectionItem(a.Key, a.Value.Key, a.Value.Value) { Selected = selected.Contains(a.Key) })
                .ToList();
            CustomerArticleType = Module1.IPA_ArticleType(customerId);
        }

        public List<HN_IPAArticleSelectionItem> CustomerArticles { get; private set; }

        /// <summary>
        /// The types the list can be filtered by: every type of the articles, after the translated
        /// "All types".
        /// </summary>
        public List<string> CustomerArticlesTypes
        {
            get
            {
                List<string> types = new List<string> { HN_Localization.Translate("IPA", 27, "__All types") };
                types.AddRange(CustomerArticles.Select(a => a.ArticleTypeStr).Distinct().OrderBy(t => t));
                return types;
            }
        }

        /// <summary>The type the list was last filtered by.</summary>
        public string CustomerArticleType { get; set; }

        /// <summary>
        /// Stores the selected articles in the customer's configuration.
        /// </summary>
        public void WritePropertyToVELRANEXObject()
        {
            Module1.IPA_SetSelectedArticles(_customerId, CustomerArticles.Where(a => a.Selected).Select(a => a.ArticleId).ToList());
        }

        /// <summary>
        /// A PNG picture of the article of the size, or null; gives its id, name and type.
        /// </summary>
        public MemoryStream GetArticleImage(string id, double width, double height, ref string articleId, ref string articleName, ref string articleType)
        {
            HN_IPAArticleSelectionItem article = CustomerArticles.FirstOrDefault(a => a.ArticleId == id);
            if (article == null)
                return null;
            articleId = article.ArticleId;
            articleName = article.ArticleName;
            articleType = article.ArticleTypeStr;
            byte[] png = Module1.IPA_ArticleImage(id, (int)width, (int)height);
            return png == null ? null : new MemoryStream(png);
        }
    }

    /// <summary>
    /// A piece article of the selection list.
    /// </summary>
    public class HN_IPAArticleSelectionItem : HN_PropertyNotifier
    {
        private bool _selected;

        public HN_IPAArticleSelectionItem(string articleId, string articleName, string articleTypeStr)
        {
            ArticleId = articleId;
            ArticleName = articleName;
            ArticleTypeStr = articleTypeStr;
        }

        public string ArticleId { get; private set; }

        public string ArticleName { get; private set; }

        /// <summary>The article's type, as the user's language names it.</summary>
        public string ArticleTypeStr { get; private set; }

        public bool Selected
        {
            get { return _selected; }
            set { Set(ref _selected, value); }
        }
    }
}
