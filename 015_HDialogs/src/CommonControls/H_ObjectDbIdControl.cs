/*
 * Declares a callback type that receives a database id model.
 */
using HDialogsControllers;

using HDialogsDataModels;

using System.Windows.Forms;

namespace HDialogs.CommonControls
{
	public delegate void ObjectDbId(IHN_DbIdModel currentId);

}
