/*
 * Builds a textual element id: a non-empty custom string is used as is, and otherwise the integer
 * parts are joined with dots. ToString returns the same text.
 */
using System.Linq;
using System.Text;

namespace Welnevan.Wireframe
{
    public class WireframeElementId
    {
        #region fields

        private string _customId;
        private int[] _intIds;

        #endregion

        #region props

        public string Id
        {
            get
            {
                if (!string.IsNullOrEmpty(_customId))
                {
                    return _customId;
                }

                // Example: with customId null or empty and intIds {1, 4, 2}, the result is
                // "1.4.2"; an empty intIds array gives an empty string.
                bool firstId = true;
                var sb = new StringBuilder();
                foreach (var i in _intIds)
                {
                    if (!firstId)
                    {
                        sb.Append(".");
                    }

                    sb.AppendFormat("{0}", i);
                    firstId = false;
                }

                return sb.ToString();
            }
        }
        
        #endregion

        #region ctor

        /// <summary>
        /// Leaves both fields unset; only the public constructor assigns them.
        /// </summary>
        protected WireframeElementId()
        {
        }

        public WireframeElementId(string customId, params int[] intIds)
        {
            _customId = customId;
            _intIds = intIds;
        }

        #endregion

        #region methods

        public override string ToString()
        {
            return Id;
        }

        #endregion
    }
}
