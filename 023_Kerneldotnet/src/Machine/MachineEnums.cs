namespace Kernel.dotnet
{
    /// <summary>
    /// The kinds of machine a job's bars are made on; 0 is a machine whose kind is not set yet.
    /// </summary>
    public enum Ccl_MachineTypeEnum
    {
        KOM_UNDEFINED = 0,
        KOM_SAW = 1,
        KOM_PMC = 2
    }

    /// <summary>
    /// How a machine's output names a job item: its number, its position or both.
    /// </summary>
    public enum JOB_OUTPUT_STYLE_CONFIGURATION : byte
    {
        ITEM_NUMBER = 0,
        ITEM_POSITION = 1,
        ITEM_NUMBER_POSITION = 2
    }

    /// <summary>
    /// How a machine's output names the job: the optimisation number or the job's id.
    /// </summary>
    public enum JOB_NUMBER_OUTPUT_STYLE_CONFIGURATION : byte
    {
        OPTI_NUMBER = 0,
        ID_JOB = 1
    }

    /// <summary>
    /// Ids of the texts of the machine dialogs in the MACHINE translation context.
    /// </summary>
    public enum Ccl_MachineTranslation
    {
        __Dlg_MachineSelection = 200,
        __MachineName = 201,
        __MachineTypeId = 202,
        __Dlg_MachineForceUpdateType = 203,
        __Dlg_MachineForceUpdateType_PMC = 204,
        __Dlg_MachineForceUpdateType_Saw = 205,
        __Dlg_MachineForceUpdateType_Apply = 206,
        __Dlg_MachineForceUpdateType_Cancel = 207,
        __Dlg_MachineForceUpdateType_QuestionMark = 208
    }

    /// <summary>
    /// Ids of the texts of the CAD import dialog in the CAD_IMPORT translation context.
    /// </summary>
    public enum Ctc_CadImportTranslation
    {
        __Layers = 1
    }
}

namespace Kernel.dotnet.Machine
{
    /// <summary>
    /// File format ids with a meaning of their own.
    /// </summary>
    public static class HN_MachineRankingItemFileType
    {
        /// <summary>The PMC format that AluCam reads (its files go where AluCam takes them).</summary>
        public const int Xml_AluCam = 7;

        /// <summary>The saw format that AluCam reads.</summary>
        public const int Saw_AluCam = 106;
    }
}
