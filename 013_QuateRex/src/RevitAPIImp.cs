/*
 * Callback object for the duplex service client; Reentrant concurrency allows callbacks during an
 * outgoing call, and UpdateConstruction ignores both IDs.
 */
using System.Windows.Forms;
using System.ServiceModel;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using QuateRex.MireVan;

namespace QuateRex 
{
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Reentrant)]
    class RevitAPIImp : IHBSAPICallback
    {
        public void UpdateConstruction(string revitElementId, string constructionId)
        {
        }
    }
}
