using System.Collections.Generic;

namespace Kernel.dotnet
{
    /// <summary>
    /// The user's mail account, other settings and fabricator prefixes, that the WPF dialogs read.
    /// </summary>
    public unsafe partial class HN_UserConfiguration
    {
        /// <summary>
        /// A copy of the user's SMTP settings (account, password, host, port, encryption).
        /// </summary>
        public HN_SmtpConfiguration GetSmtpConfiguration()
        {
            return new HN_SmtpConfiguration
            {
                EmailUser = new string(Module1.UserConfiguration_Smtp(this.pointer, 0)),
                UserPassword = new string(Module1.UserConfiguration_Smtp(this.pointer, 1)),
                Host = new string(Module1.UserConfiguration_Smtp(this.pointer, 2)),
                Port = Module1.UserConfiguration_SmtpNumber(this.pointer, 0),
                SslEncryption = Module1.UserConfiguration_SmtpNumber(this.pointer, 1)
            };
        }

        /// <summary>
        /// The user's other settings (dimensioning and the like); they stay owned by the
        /// configuration.
        /// </summary>
        public HN_OtherConfiguration GetOtherConfiguration()
        {
            return new HN_OtherConfiguration(Module1.UserConfiguration_OtherConfiguration(this.pointer));
        }

        /// <summary>
        /// The fabricator prefixes the user may give new ids (e.g. "K" for customers), in the
        /// order of the configuration.
        /// </summary>
        public List<string> GetLanguageItemFabricatorList()
        {
            return new List<string>(Module1.UserConfiguration_FabricatorPrefixes(this.pointer).Values);
        }

        /// <summary>
        /// The prefix of the fabricator type followed by the id separator ("/"), or "" for a type
        /// with no prefix.
        /// </summary>
        public string PrefixFabricatorFromTypeWithSeparator(ushort fabricatorType)
        {
            string prefix;
            return Module1.UserConfiguration_FabricatorPrefixes(this.pointer).TryGetValue(fabricatorType, out prefix) ? prefix + "/" : string.Empty;
        }
    }
}
