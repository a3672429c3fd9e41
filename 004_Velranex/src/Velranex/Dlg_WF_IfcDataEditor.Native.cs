namespace Velranex
{
    public partial class Dlg_WF_IfcDataEditor
    {
        /// <summary>The variable lists belong to the caller: the dialog only lets go of them.</summary>
        private unsafe void ReleaseNativeResources()
        {
            m_referenceList = null;
            m_resultList = null;
        }
    }
}
