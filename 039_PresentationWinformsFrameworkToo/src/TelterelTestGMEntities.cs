using Welnevan.GridManager;

namespace Presentation.Winforms.Framework.Tools {
    /// <summary>
    /// The grid entities of the division editor's test tool: a user entity that no grid object of
    /// the division editor has, so a hover filter set to it highlights nothing else.
    /// </summary>
    public static class TelterelTestGMEntities {
        public const GMEntities TelterelTest = GMEntities.UserEntity4;
    }
}
