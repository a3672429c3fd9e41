/// <summary>
/// Type of a VELRANEX object: the job-tree levels and the permanent data kinds. The files name the
/// same kind under several spellings (E_PT_GROUP, PT_GROUP, VELRANEX_pt_type_Group, ...); those
/// names share one value.
/// </summary>
public enum VELRANEX_pt_type
{
    NONE = 0,
    PT_EMPTY = NONE,
    VELRANEX_pt_Unused = NONE,

    // Levels of a job's lettering tree; TrNode_CleanUp treats every class up to PT_LETTERING as a
    // lettering level.
    PT_NUMBER_JI = 1,
    PT_ZONE = 2,
    PT_LETTERING = 3,

    // Groups and the job structure.
    E_PT_GROUP = 10,
    PT_GROUP = E_PT_GROUP,
    PT_CAA_GROUP = E_PT_GROUP,
    VELRANEX_pt_group = E_PT_GROUP,
    VELRANEX_pt_type_Group = E_PT_GROUP,
    groupType = E_PT_GROUP,
    CO_GROUP_DEFINITION = E_PT_GROUP,
    E_PT_JOB = 11,
    PT_JOB = E_PT_JOB,
    PT_JOB_ID = E_PT_JOB,
    ptt_Job = E_PT_JOB,
    CPT_cjob = E_PT_JOB,
    VELRANEX_pt_type_Job = E_PT_JOB,
    E_PT_JOBPHASE = 12,
    PT_PHASE = E_PT_JOBPHASE,
    ptt_TemplateGroup = E_PT_JOBPHASE,
    VELRANEX_pt_type_MompontFrozenItem = E_PT_JOBPHASE,
    E_PT_JOBITEM = 13,
    PT_ARTICLE = E_PT_JOBITEM,
    PT_ITEM = E_PT_JOBITEM,
    ptt_MaterialGroup = E_PT_JOBITEM,
    VELRANEX_pt_type_Item = E_PT_JOBITEM,
    VELRANEX_pt_type_MompontFrozenOtherItem = E_PT_JOBITEM,
    VELRANEX_pt_type_OtherItem = 14,
    E_PT_ORDER = 15,
    pt_ORDLIST = 16,
    pt_Action = 17,

    // Permanent data kinds.
    PT_CONSTRUCTION_ID = 20,
    VELRANEX_PT_CONSTRUCTION = PT_CONSTRUCTION_ID,
    PT_MELTPROFIL_ID = 21,
    VELRANEX_ARTICLE_LENGTH = PT_MELTPROFIL_ID,
    PT_ACC_ARTICLE_ID = 22,
    VELRANEX_ARTICLE_PIECE = PT_ACC_ARTICLE_ID,
    TYPE_PC_ARTICLE_DATACODE = PT_ACC_ARTICLE_ID,
    PT_PRO_LENGTH_ID = 23,
    PT_INFILL_TYPE_MACRO_ID = 24,
    PT_INFILL_TYPE_ID = 25,
    PT_EDGE_TYPE_MACRO_ID = 26,
    PT_EDGE_TYPE_ID = 27,
    PT_GLAZ_BEAD_STYLE_ID = 28,
    PT_GLAZ_BEAD_STYLE_MACRO_ID = 29,
    PT_CAA_MATERIAL = 30,
    PT_CAA_SECTION = 31,
    VELRANEX_SUPPLIER_COMPANY = 32,
    VELRANEX_SUPPLIER_GLASS = 33,
    VELRANEX_pt_surface_finish = 34,
    VELRANEX_pt_LocalSourcers = 35,
    VELRANEX_pt_ServiceLayer = 36,
    VELRANEX_pt_EnergyImport = 37,
    VELRANEX_pt_EnergyImportW = 38,
    VELRANEX_pt_FillingGasType = 39,
    WUDato_permanenteByID = 40,
    E_PT_ROLE = 41,
}
