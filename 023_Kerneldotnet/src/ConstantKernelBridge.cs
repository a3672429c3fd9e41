/*
 * Holds shared string keys for summary-list fields and an enum of result types, all as static or
 * nested members of one class. Callers reach them as ConstantKernelBridge.CS_SUMLIST_... and
 * ConstantKernelBridge.CsResultType without an instance. The string values, not the field names,
 * are the text that gets compared. Many English-named fields carry German or abbreviated values,
 * so a match must use the value exactly as written, including case and umlauts. The fields are
 * public static and neither readonly nor const, so any code can reassign one, and every later
 * reader then sees the new value.
 */
namespace Kernel.dotnet {
#region ConstantKernel
	public class ConstantKernelBridge {
    #region ConstantsDefinition
    /// <summary>
    /// The constructor sets nothing, because the class has no instance state; an instance gives no
    /// access beyond what the type name already reaches.
    /// </summary>
    public ConstantKernelBridge()
    {}

		#region SummaryListConstant
		/// <summary>
		/// Values in this first group are English and close to their field names, such as
		/// OrderListPointer and the ...Sum totals; SUMLIST_DEFAULT is the only upper-case value
		/// among them.
		/// </summary>
		public static string CS_SUMLIST_ORDER_LIST_POINTER = "OrderListPointer";
		public static string CS_SUMLIST_DEFAULT_CATEGORY = "SUMLIST_DEFAULT";
		public static string CS_SUMLIST_NAME = "Name";
		public static string CS_SUMLIST_DESCRIPTION = "Description";
		/// <summary>
		/// GPreisSum is a different key from GPreis, the value of CS_SUMLIST_TOTAL_PRICE, because
		/// keys are matched by their whole text.
		/// </summary>
		public static string CS_SUMLIST_GPREIS_SUM = "GPreisSum";
		public static string CS_SUMLIST_PIECE_SUM = "PieceSum";
		public static string CS_SUMLIST_WEIGHT_SUM = "WeightSum";
		public static string CS_SUMLIST_SURFACE1_SUM = "Surface1Sum";
		public static string CS_SUMLIST_SURFACE2_SUM = "Surface2Sum";
		public static string CS_SUMLIST_CUTTING_LOSS_KG_SUM = "CuttingLossKgSum";
		public static string CS_SUMLIST_SURFACE1_CUTTING_LOSS_KG_SUM = "Surface1CuttingLossKgSum";
		public static string CS_SUMLIST_SURFACE2_CUTTING_LOSS_KG_SUM = "Surface2CuttingLossKgSum";
		public static string CS_SUMLIST_CUTTING_LOSS_PERCENT_SUM = "CuttingLossPercentSum";
		public static string CS_SUMLIST_SURFACE1_CUTTING_LOSS_PERCENT_SUM = "Surface1CuttingLossPercentSum";
		public static string CS_SUMLIST_SURFACE2_CUTTING_LOSS_PERCENT_SUM = "Surface2CuttingLossPercentSum";
		public static string CS_SUMLIST_RESULT_TYPE = "ResultType";
		public static string CS_SUMLIST_ARTICLE_TYPE = "ArticleType";
		public static string CS_SUMLIST_CALCULATION_VARIABLE = "CalculationVariable";
		public static string CS_SUMLIST_SPECIFICITY = "Specificity";
        /// <summary>
        /// From here on, values are often not the field name in English: CS_SUMLIST_ARTICLE_NUMBER
        /// holds ArtNr and CS_SUMLIST_TOTAL_SURFACE holds Abw1. Check the value, not the name, when
        /// matching data against these keys.
        /// </summary>
        public static string CS_SUMLIST_ARTICLE_NUMBER = "ArtNr";
        public static string CS_SUMLIST_LENGTH = "Länge";
        public static string CS_SUMLIST_SURFACE = "Obfl";
        public static string CS_SUMLIST_OPTIMIZATION_CRITERIA = "OptiKriterium";
        public static string CS_SUMLIST_PIECE = "Stück";
        public static string CS_SUMLIST_VORRAT = "Vorrat";
        public static string CS_SUMLIST_CUTTING_LOSS = "Verschnitt";
        public static string CS_SUMLIST_TOTAL_SURFACE = "Abw1";
        public static string CS_SUMLIST_MECHANICAL_SURFACE = "Abw2";
        /// <summary>
        /// CS_SUMLIST_DESCRIPTION and CS_SUMLIST_DESCRIPTION2 hold different values, Description
        /// and Bez, so they name different keys despite their similar names.
        /// </summary>
        public static string CS_SUMLIST_DESCRIPTION2 = "Bez";
        public static string CS_SUMLIST_SUPPLIER = "Lieferant";
        public static string CS_SUMLIST_SURFACE_FINISH_ORDER_CODE = "ObflBestellcode";
        public static string CS_SUMLIST_SURFACE_FINISH_DESCRIPTION = "ObflBeschreibung";
        public static string CS_SUMLIST_SURFACE_FINISH_ID = "ObflId";
        public static string CS_SUMLIST_TOTAL_PRICE = "GPreis";
        public static string CS_SUMLIST_PRICE = "Preis";
        public static string CS_SUMLIST_TOTAL_SURFACE_PRICE = "PreisObflGes";
        public static string CS_SUMLIST_MECHANICAL_SURFACE_PRICE = "PreisObflMech";
        public static string CS_SUMLIST_VE_PRICE = "PreisVE";
        public static string CS_SUMLIST_REST_LENGTH = "RestLänge";
        public static string CS_SUMLIST_REST_PRICE = "RestPreis";
        public static string CS_SUMLIST_VE = "VE";
        public static string CS_SUMLIST_LENGTH_M3 = "Länge_M3";
        public static string CS_SUMLIST_NUMBER_VE = "AnzVE";
        public static string CS_SUMLIST_TOTAL_LENGTH = "GLänge";
        public static string CS_SUMLIST_PIECE_LENGTH = "PieceLength";
        public static string CS_SUMLIST_PRICE_ML = "PriceML";
        public static string CS_SUMLIST_PIECE_PRICE = "PiecePrice";
        public static string CS_SUMLIST_WEIGHT = "Weight";
        public static string CS_SUMLIST_SUPPLIER_ARTICLE_NUMBER = "LiefArtNr";
        public static string CS_SUMLIST_SURFACE_FINISH_DESCRIPTION2 = "ObflBeshchreibung";
        public static string CS_SUMLIST_FORM = "Formblatt";
        public static string CS_SUMLIST_LETTER = "Brief";
        /// <summary>
        /// The two job-number pairs differ only by a hyphen, LV-Nr and EDV-Nr against LVNr and
        /// EDVNr, so both spellings exist as separate keys.
        /// </summary>
        public static string CS_SUMLIST_JOB_NUMBER = "LV-Nr";
        public static string CS_SUMLIST_JOB_ITEM_NUMBER = "EDV-Nr";
        public static string CS_SUMLIST_JOB_NUMBER2 = "LVNr";
        public static string CS_SUMLIST_JOB_ITEM_NUMBER2 = "EDVNr";
        public static string CS_SUMLIST_WIDTH_HEIGHT = "BreiteHöhe";
        public static string CS_SUMLIST_WIDTH = "Breite";
        public static string CS_SUMLIST_HEIGHT = "Höhe";
        public static string CS_SUMLIST_RECTANGLE_AREA = "RFläche";
        public static string CS_SUMLIST_RECTANGLE_PERIMETER = "RUmfang";
        public static string CS_SUMLIST_Z_NUMBER = "ZNr";
        public static string CS_SUMLIST_CONSTRUCTION = "Aufbau";
        public static string CS_SUMLIST_CONSTRUCTION_MM = "Aufbau_mm";
        public static string CS_SUMLIST_AREA = "Fläche";
        public static string CS_SUMLIST_DESCRIPTION30 = "Kurztext30";
        public static string CS_SUMLIST_DESCRIPTION40 = "Kurztext40";
        public static string CS_SUMLIST_DESCRIPTION50 = "Kurztext50";
        public static string CS_SUMLIST_PERIMETER = "Umfang";
        public static string CS_SUMLIST_PSI = "Psi";
        public static string CS_SUMLIST_UG = "Ug";
        public static string CS_SUMLIST_PSI_ORIGIN = "Psi_Herkunft";
        public static string CS_SUMLIST_TI = "TI";
        public static string CS_SUMLIST_TL = "Tl";
        public static string CS_SUMLIST_G = "g";
        public static string CS_SUMLIST_ALPHA_PS = "AlphaPs";
        public static string CS_SUMLIST_ALPHA_PS_ORIGIN = "AlphaPs_Origin";
        public static string CS_SUMLIST_POSITION = "Lage";
        public static string CS_SUMLIST_CROSS_SECTION_DRAWING = "CrossSectionDrawing";
        public static string CS_SUMLIST_PIECE_ARTICLE_IMAGE = "PieceArticleImage";
        public static string CS_SUMLIST_GLASS_WEIGHT = "GlassWeight";
        public static string CS_SUMLIST_AVAILABILITY = "Availability";
        public static string CS_SUMLIST_KG_CUTTING_LOSS = "KgCuttingLoss";
        public static string CS_SUMLIST_TOTAL_SURFACE_CUTTING_LOSS = "TotalSurfaceCuttingLoss";
        public static string CS_SUMLIST_MECHANICAL_SURFACE_CUTTING_LOSS = "MechanicalSurfaceCuttingLoss";
        public static string CS_SUMLIST_WEIGHT_UNIT = "WeightUnit";
        public static string CS_SUMLIST_COLOR = "Farbe";
        public static string CS_SUMLIST_QUANTITY = "GAnz";
        public static string CS_SUMLIST_WEIGHT_M2 = "WeightM2";
        public static string CS_SUMLIST_DRAWCS_1 = "DrawCS_1";
        public static string CS_SUMLIST_PAINTED_FACES = "PaintedFaces";
        public static string CS_SUMLIST_SAP_ARTICLE_ID = "SAPArticleId";
        public static string CS_SUMLIST_SAP_ORDER_UNIT = "SAPOrderUnit";
        public static string CS_SUMLIST_SAP_BRAND_ID = "SAPBrandId";
        public static string CS_SUMLIST_SAP_IS_CONFIGURABLE = "SAPIsConfigurable";
        public static string CS_SUMLIST_SAP_IS_A_SHEET_METAL = "SAPIsASheetMetal";
        public static string CS_SUMLIST_SAP_NUMBER_OF_PAINTED = "SAPNumberOfPainted";
        public static string CS_SUMLIST_ADDITIONAL_INFORMATION_PANE_DRAWING = "AdditionalInformationPaneDrawing";
        public static string CS_SUMLIST_IRREGULAR_SHAPED_GLASS_TEXT = "IrregularShapedGlassText";
        /// <summary>
        /// The RGB_EXT and RGB_INT fields hold SurfaceFinishColorA and SurfaceFinishColorB; only
        /// those values identify the keys.
        /// </summary>
        public static string CS_SUMLIST_RGB_EXT = "SurfaceFinishColorA";
        public static string CS_SUMLIST_RGB_INT = "SurfaceFinishColorB";
        public static string CS_SUMLIST_WEIGHT_PRICE_PER_KG_ML = "WeightPricePerKg";
        public static string CS_SUMLIST_BAR_WEIGHT_PER_ML = "BarWeightPerML";
        public static string CS_SUMLIST_ALU_BAR_WEIGHT_PER_ML = "AluBarWeightPerML";
        public static string CS_SUMLIST_IS_FOR_ALUMINIUM_WEIGHT = "ForAluWeigth";
        public static string CS_SUMLIST_SAW_REST_LENGTH = "SawRestLength";
        /// <summary>
        /// These four keys pair a gross and a non-gross value for the mechanical and the total
        /// variant. The two total fields are named PRICE_K_SURF, yet their values end in Tot.
        /// </summary>
        public static string CS_SUMLIST_PRICE_K_SURF_MECH_GROSS = "PriceKSurfMechGross";
        public static string CS_SUMLIST_PRICE_K_SURF_MECH = "PriceKSurfMech";
        public static string CS_SUMLIST_PRICE_K_SURF_GROSS = "PriceKSurfTotGross";
        public static string CS_SUMLIST_PRICE_K_SURF = "PriceKSurfTot";
        /// <summary>
        /// CalculationVariableFull starts with the value of CS_SUMLIST_CALCULATION_VARIABLE, so a
        /// prefix test would match both; compare whole values.
        /// </summary>
        public static string CS_SUMLIST_CALCULATION_VARIABLE_FULL = "CalculationVariableFull";
        #endregion
	#region Enums
	/// <summary>
	/// The enum is nested in ConstantKernelBridge, so outside code names it
	/// ConstantKernelBridge.CsResultType. Every member has an explicit value from 0 to 12 with no
	/// gaps. Code that stores or casts these as integers depends on those numbers, so give any new
	/// member its own unused explicit value rather than shifting existing ones.
	/// </summary>
	public enum CsResultType
	{
		/// <summary>
		/// CS_RT_All is 0, which is also what an unassigned field of this enum type holds.
		/// </summary>
		CS_RT_All = 0,
		CS_RT_Profile = 1,
		CS_RT_LengthAcc = 2,
		CS_RT_AddLengthArt = 3,
		CS_RT_PieceAcc = 4,
		CS_RT_Fitting = 5,
		CS_RT_AddPieceArt = 6,
		CS_RT_Frame = 7,
		CS_RT_Pane = 8,
		CS_RT_ConstArt = 9,
		CS_RT_PieceProfile = 10,
		CS_RT_SurfaceFinish = 11,
		/// <summary>
		/// CS_RT_Batch is the highest value at 12. Casting an int outside 0 to 12 still compiles
		/// and yields an unnamed value, so range checks are left to the caller.
		/// </summary>
		CS_RT_Batch = 12
	}
	#endregion
    #endregion
    }
#endregion
}
