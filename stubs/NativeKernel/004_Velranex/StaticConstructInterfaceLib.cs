// Native-kernel stand-in (not the project's code): the static construction kernel's container of
// the articles of the permanent data, which the integrity checks ask. It holds no articles, so no
// check finds a problem.
namespace StaticConstructInterfaceLib
{
    public interface IStaticConstructArticleContainer
    {
        /// <summary>The problems the check finds: article, its id, the data concerned, its id, the error.</summary>
        string[][] Check(string check, string[] options);
    }

    internal class ArticleContainer : IStaticConstructArticleContainer
    {
        public string[][] Check(string check, string[] options)
        {
            return new string[0][];
        }
    }
}
