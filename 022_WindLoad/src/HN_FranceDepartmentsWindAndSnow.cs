/*
 * Fills the inherited m_departments collection with a fixed table of French departments, each
 * holding a list of canton entries that carry small numbers. Each region block follows the same
 * steps. It builds one parent HN_Department with a "DEPARTMENT_" key, attaches children with
 * "CANTON_" keys through repeated AddDistricts calls, then appends the parent to m_departments.
 * One local variable d is reused for every block, so a block's m_departments.Add must run before
 * the next block reassigns d, or that department is never listed. Children come in two shapes: two
 * numbers after the strings, or those two numbers plus a trailing pair. In every trailing pair the
 * first value is not larger than the second.
 */
namespace WindLoad
{
    /// <summary>
    /// Adds no fields or state of its own. Its whole content is the FillData override, which
    /// supplies the table that the inherited m_departments collection holds.
    /// </summary>
    class HN_FranceDepartmentsWindAndSnow:HN_FranceDepartments
    {
        /// <summary>
        /// Has an empty body. The base class's parameterless constructor still runs first by C#
        /// rules, so any setup in HN_FranceDepartments happens before this body.
        /// </summary>
        public HN_FranceDepartmentsWindAndSnow()  
        {
        }

        /// <summary>
        /// Only appends: it never clears or inspects m_departments. Departments are added in the
        /// order written: 01 to 19, then 2A and 2B, then 21 to 95. Within a department, cantons are
        /// added in written order, not id order. Most canton ids combine the department number with
        /// a running index. Ain (1) starts at 10001, Aisne (2) at 20001 and Aude (11) at 11001, so
        /// one-digit departments use ten-thousands and two-digit ones use thousands.
        /// </summary>
        protected override void FillData()
        {
            {
                #region 01 Ain
                // Every department entry passes 0 where cantons pass their first small number, and
                // 0 again where a second is given. This keeps parents numerically distinct from
                // their children, whose first number is always at least 1.
                HN_Department d = new HN_Department(1, "__01 Ain", "DEPARTMENT_01AIN", 0, 0);
                // Ain's first fifteen cantons (10001 to 10015) all use the seven-argument form
                // with 2 and 2 followed by a pair. Here that pair is 184 and 211, a gap of 27.
                d.AddDistricts(new HN_Department(10001, "__Bâgé-le-Châtel", "CANTON_BEGE-LE-CHATEL", 2, 2, 184, 211));
                d.AddDistricts(new HN_Department(10002, "__Chalamont", "CANTON_CHALAMONT", 2, 2, 269, 330));
                d.AddDistricts(new HN_Department(10003, "__Châtillon-sur-Chalaronne", "CANTON_CHATILLON-SUR-CHALARONNE", 2, 2, 215, 274));
                // Coligny's pair runs from 199 to 575. At 376, this is the widest gap among Ain's
                // cantons, against 7 for Pont-de-Veyle (172 to 179).
                d.AddDistricts(new HN_Department(10004, "__Coligny", "CANTON_COLIGNY", 2, 2, 199, 575));
                d.AddDistricts(new HN_Department(10005, "__Meximieux", "CANTON_MEXIMIEUX", 2, 2, 206, 310));
                d.AddDistricts(new HN_Department(10006, "__Miribel", "CANTON_MIRIBEL", 2, 2, 168, 314));
                d.AddDistricts(new HN_Department(10007, "__Montluel", "CANTON_Montluel", 2, 2, 192, 312));
                d.AddDistricts(new HN_Department(10008, "__Montrevel-en-Bresse", "CANTON_MONTREVEL-EN-BRESSE", 2, 2, 192, 220));
                d.AddDistricts(new HN_Department(10009, "__Pont-de-Vaux", "CANTON_PONT-DE-VAUX", 2, 2, 169, 204));
                d.AddDistricts(new HN_Department(10010, "__Pont-de-Veyle", "CANTON_PONT-DE-VEYLE", 2, 2, 172, 179));
                d.AddDistricts(new HN_Department(10011, "__Saint-Trivier-de-Courtes", "CANTON_SAINT-TRIVIERS-DE-COURTES", 2, 2, 184, 218));
                d.AddDistricts(new HN_Department(10012, "__Saint-Trivier-sur-Moignans", "CANTON_SAINT-TRIVIERS-SUR-MOIGNANS", 2, 2, 230, 289));
                d.AddDistricts(new HN_Department(10013, "__Thoissey", "CANTON_THOISSEY", 2, 2, 168, 178));
                d.AddDistricts(new HN_Department(10014, "__Trévoux", "CANTON_TREVOUX", 2, 2, 167, 256));
                d.AddDistricts(new HN_Department(10015, "__Villars-les-Dombes", "CANTON_VILLARS-LES-DOMBES", 2, 2, 263, 295));
                // The entry shape changes here: these five cantons drop the trailing pair and use
                // 1 and 2 instead of 2 and 2. Their ids jump to 10017 through 10021 because 10016
                // belongs to the catch-all entry added at the end of the block.
                d.AddDistricts(new HN_Department(10017, "__Bourg-en-Bresse (tous cantons)", "CANTON_BOURG-EN-BRESSE", 1, 2));
                d.AddDistricts(new HN_Department(10018, "__Péronnas", "CANTON_PERONNAS", 1, 2));
                d.AddDistricts(new HN_Department(10019, "__Pont-d'Ain", "CANTON_PONT-D-AIN", 1, 2));
                d.AddDistricts(new HN_Department(10020, "__Reyrieux", "CANTON_REYRIEUX", 1, 2));
                d.AddDistricts(new HN_Department(10021, "__Viriat", "CANTON_VIRIAT", 1, 2));
                // The "Tous les autres cantons" (all other cantons) entry comes last, although its
                // id 10016 is lower than the five entries just above it. Its second number is 6,
                // against 2 for every named Ain canton.
                d.AddDistricts(new HN_Department(10016, "__Tous les autres cantons", "CANTON_TOUS LES AUTRES CANTONS", 1, 6));
                // Appending the parent only after all its AddDistricts calls keeps each block
                // self-contained. If this line were dropped, the built Ain entry would be lost
                // when the next block reassigns d.
                m_departments.Add(d);
                #endregion //01 Ain
                #region 02 Aisne
                // Aisne lists three named cantons and then a catch-all. The named ones are
                // numbered from 20002 upward.
                d = new HN_Department(2, "__02 Aisne", "DEPARTMENT_02 AISNE", 0, 0);
                d.AddDistricts(new HN_Department(20002, "__Aubenton", "CANTON_AUBENTON", 2, 5));
                d.AddDistricts(new HN_Department(20003, "__la Capelle", "CANTON_LA_CAPELLE", 2, 5));
                d.AddDistricts(new HN_Department(20004, "__Hirson", "CANTON_HIRSON", 2, 5));
                // This catch-all is labelled "Tous les cantons" even though named cantons precede
                // it. It carries 2 and 1, against 2 and 5 for Aubenton, la Capelle and Hirson, and
                // has the lowest id of the block (20001) despite being added last.
                d.AddDistricts(new HN_Department(20001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //02 Aisne
                #region 03 Allier
                // Allier has a single child covering the whole department, with 2 and 2. Many
                // departments below use this one-row shape, which has no named cantons and no
                // pair.
                d = new HN_Department(3, "__03 Allier", "DEPARTMENT_03 ALLIER", 0, 0);
                d.AddDistricts(new HN_Department(30001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 2));
                m_departments.Add(d);
                #endregion //03 Allier
                #region 04 Alpes-de-Haute-Provence
                // All eight named cantons (40001 to 40008) here share 1 and 5 and carry pairs in
                // the hundreds to low thousands. The catch-all closes the block with the highest
                // id.
                d = new HN_Department(4, "__04 Alpes-de-Haute-Provence", "DEPARTMENT_04ALPES-DE-HAUTE-PROVENCE", 0, 0);
                // Annot's pair is 599 to 1638. Every pair in this block starts above 400 and ends
                // above 1500, much higher than Ain's pairs, which all stay under 600.
                d.AddDistricts(new HN_Department(40001, "__Annot", "CANTON_ANNOT", 1, 5, 599, 1638));
                d.AddDistricts(new HN_Department(40002, "__Barcelonnette", "CANTON_BARCELONETTE", 1, 5, 1115, 2680));
                d.AddDistricts(new HN_Department(40003, "__Colmars", "CANTON_COLMARS", 1, 5, 1178, 2742));
                d.AddDistricts(new HN_Department(40004, "__Entrevaux", "CANTON_ENTREVAUX", 1, 5, 414, 1541));
                d.AddDistricts(new HN_Department(40005, "__Javie (la)", "CANTON_JAVIE (LA)", 1, 5, 752, 2186));
                d.AddDistricts(new HN_Department(40006, "__Lauzet-Ubaye (le)", "CANTON_LAUZET-UBAYE (LE)", 1, 5, 771, 2500));
                d.AddDistricts(new HN_Department(40007, "__Saint-André-les-Alpes", "CANTON_SAINT-ANDRE-LES-ALPES", 1, 5, 880, 1784));
                d.AddDistricts(new HN_Department(40008, "__Seyne", "CANTON_SEYNE", 1, 5, 1079, 2720));
                // The catch-all raises the first number from the named cantons' 1 to 2 but keeps
                // the second at 5.
                d.AddDistricts(new HN_Department(40009, "__Tous les autres cantons", "CANTON_TOUS LES AUTRES CANTONS", 2, 5));
                m_departments.Add(d);
                #endregion //04 Alpes-de-Haute-Provence
                #region 05 Hautes-Alpes
                // Nine named cantons (50001 to 50009) share 2 and 5 with a trailing pair. The
                // catch-all that follows flips the first number the other way from
                // Alpes-de-Haute-Provence.
                d = new HN_Department(5, "__05 Hautes-Alpes", "DEPARTMENT_05HAUTES-ALPES", 0, 0);
                // Aspres-sur-Buëch's pair, 727 to 2063, spans 1336. Tallard has the smallest gap
                // in this block, 570 to 1121, which is 551.
                d.AddDistricts(new HN_Department(50001, "__Aspres-sur-Buëch", "CANTON_ASPRES-SUR-BUECH", 2, 5, 727, 2063));
                d.AddDistricts(new HN_Department(50002, "__Barcillonnette", "CANTON_BARCILLONNETTE", 2, 5, 691, 1560));
                d.AddDistricts(new HN_Department(50003, "__Laragne-Montéglin", "CANTON_LARAGNE-MONTEGLIN", 2, 5, 544, 1240));
                d.AddDistricts(new HN_Department(50004, "__Orpierre", "CANTON_ORPIERRE", 2, 5, 619, 1323));
                d.AddDistricts(new HN_Department(50005, "__Ribiers", "CANTON_RIBIERS", 2, 5, 464, 1480));
                d.AddDistricts(new HN_Department(50006, "__Rosans", "CANTON_ROSANS", 2, 5, 532, 1563));
                d.AddDistricts(new HN_Department(50007, "__Serres", "CANTON_SERRES", 2, 5, 633, 1431));
                d.AddDistricts(new HN_Department(50008, "__Tallard", "CANTON_TALLARD", 2, 5, 570, 1121));
                d.AddDistricts(new HN_Department(50009, "__Veynes", "CANTON_VEYNES", 2, 5, 771, 1815));
                // This catch-all drops the first number to 1 while named Hautes-Alpes cantons use
                // 2, the mirror of the block above where named cantons use 1 and the catch-all 2.
                d.AddDistricts(new HN_Department(50010, "__Tous les autres cantons", "CANTON_TOUS LES AUTRES CANTONS", 1, 5));
                m_departments.Add(d);
                #endregion //05 Hautes-Alpes
                #region 06 Alpes-Maritimes
                // Alpes-Maritimes mixes both shapes. Six cantons with 1, 5 and a pair come first,
                // then five with 2 and 5 and no pair, then a catch-all with 2 and 2.
                d = new HN_Department(6, "__06 Alpes-Maritimes", "DEPARTMENT_06ALPES-MARITIMES", 0, 0);
                d.AddDistricts(new HN_Department(60001, "__Guillaumes", "CANTON_Guillaumes", 1, 5, 679, 2582));
                d.AddDistricts(new HN_Department(60002, "__Puget-Théniers", "CANTON_PUGET-THENIERS", 1, 5, 353, 1436));
                d.AddDistricts(new HN_Department(60003, "__Saint-Étienne-de-Tinée", "CANTON_SAINT-ETIENNE-DE-TINEE", 1, 5, 949, 3027));
                // Saint-Martin-Vésubie's pair ends at 3120, the largest pair value anywhere in
                // this table. The smallest upper value is 3, at Aigues-Mortes in the Gard.
                d.AddDistricts(new HN_Department(60004, "__Saint-Martin-Vésubie", "CANTON_SAINT-MARTIN-VESUBIE", 1, 5, 715, 3120));
                d.AddDistricts(new HN_Department(60005, "__Saint-Sauveur-sur-Tinée", "CANTON_SAINT-SAUVEUR-SUR-TINEE", 1, 5, 432, 2708));
                d.AddDistricts(new HN_Department(60006, "__Villars-sur-Var", "CANTON_VILLARS-SUR-VAR", 1, 5, 239, 1803));
                // From this entry on, the block uses the five-argument form. Breil-sur-Roya
                // through Tende all share 2 and 5.
                d.AddDistricts(new HN_Department(60007, "__Breil-sur-Roya", "CANTON_BREIL-SUR-ROYA", 2, 5));
                d.AddDistricts(new HN_Department(60008, "__Lantosque", "CANTON_LANTOSQUE", 2, 5));
                d.AddDistricts(new HN_Department(60009, "__Roquebillière", "CANTON_ROQUEBILLIERE", 2, 5));
                d.AddDistricts(new HN_Department(60010, "__Sospel", "CANTON_SOSPEL", 2, 5));
                d.AddDistricts(new HN_Department(60011, "__Tende", "CANTON_TENDE", 2, 5));
                // The catch-all's 2 and 2 differ from every named Alpes-Maritimes canton, since
                // those all have 5 as their second number.
                d.AddDistricts(new HN_Department(60007, "__Tous les autres cantons", "CANTON_TOUS LES AUTRES CANTONS", 2, 2));
                m_departments.Add(d);
                #endregion //06 Alpes-Maritimes
                #region 07 ARDÈCHE
                // Ardèche is a one-row department with 2 and 6. Drôme and Territoire de Belfort
                // use the same combination.
                d = new HN_Department(7, "__07 Ardèche", "DEPARTMENT_07 ARDÈCHE", 0, 0);
                d.AddDistricts(new HN_Department(70001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 6));
                m_departments.Add(d);
                #endregion //07 ARDÈCHE
                #region 08 ARDENNES
                // Ardennes lists fourteen named cantons, Asfeld through Vouziers. All share 2 and
                // 1 with no pair.
                d = new HN_Department(8, "__08 Ardennes", "DEPARTMENT_08 ARDENNES", 0, 0);
                // Named Ardennes ids run from 80001 to 80014 in alphabetical order of the labels.
                d.AddDistricts(new HN_Department(80001, "__Asfeld", "CANTON_ASFELD", 2, 1));
                d.AddDistricts(new HN_Department(80002, "__Attigny", "CANTON_ATTIGNY", 2, 1));
                d.AddDistricts(new HN_Department(80003, "__Buzancy", "CANTON_BUZANCY", 2, 1));
                d.AddDistricts(new HN_Department(80004, "__Château-Porcien", "CANTON_CHATEAU_PORCIEN", 2, 1));
                d.AddDistricts(new HN_Department(80005, "__Chaumont-Porcien", "CANTON_CHAUMONT-PORCIEN", 2, 1));
                d.AddDistricts(new HN_Department(80006, "__Chesne (le)", "CANTON_CHESNE_LE", 2, 1));
                d.AddDistricts(new HN_Department(80007, "__Grandpré", "CANTON_GRANDPRE", 2, 1));
                d.AddDistricts(new HN_Department(80008, "__Juniville", "CANTON_JUNIVILLE", 2, 1));
                d.AddDistricts(new HN_Department(80009, "__Machault", "CANTON_MACHAULT", 2, 1));
                d.AddDistricts(new HN_Department(80010, "__Monthois", "CANTON_MONTHOIS", 2, 1));
                d.AddDistricts(new HN_Department(80011, "__Novion-Porcien", "CANTON_NOVION_PORCIEN", 2, 1));
                d.AddDistricts(new HN_Department(80012, "__Rethel", "CANTON_RETHEL", 2, 1));
                d.AddDistricts(new HN_Department(80013, "__Tourteron", "CANTON_TOURTERON", 2, 1));
                d.AddDistricts(new HN_Department(80014, "__Vouziers", "CANTON_VOUZIERS", 2, 1));
                // The catch-all here uses 2 and 5, so the named cantons (second number 1) are the
                // exception, reversing Aisne's pattern where the named cantons carry 5.
                d.AddDistricts(new HN_Department(80001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 5));
                m_departments.Add(d);
                #endregion //08 ARDENNES
                #region 09 ARIÈGE
                // Ariège lists five named cantons (90002 to 90006) sharing 2 and 6, followed by a
                // catch-all.
                d = new HN_Department(9, "__09 Ariège", "DEPARTMENT_09 ARIÈGE", 0, 0);
                d.AddDistricts(new HN_Department(90002, "__Ax-les-Thermes", "CANTON_AX_LES_THERMES", 2, 6));
                d.AddDistricts(new HN_Department(90003, "__Cabannes (Les)", "CANTON_CABANNES_LES", 2, 6));
                d.AddDistricts(new HN_Department(90004, "__Lavelanet", "CANTON_LAVELANET", 2, 6));
                d.AddDistricts(new HN_Department(90005, "__Mirepoix", "CANTON_MIREPOIX", 2, 6));
                d.AddDistricts(new HN_Department(90006, "__Quérigut", "CANTON_QUERIGUT", 2, 6));
                // The catch-all carries 2 and 2 and has the lowest id, 90001, matching the layout
                // of Aisne.
                d.AddDistricts(new HN_Department(90001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 2));
                m_departments.Add(d);
                #endregion //09 ARIÈGE
                #region 10 AUBE
                // A single 2 and 1 row covers Aube, the most common one-row combination in the
                // table.
                d = new HN_Department(10, "__10 Aube", "DEPARTMENT_10 AUBE", 0, 0);
                d.AddDistricts(new HN_Department(10001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //10 AUBE
                #region 11 AUDE
                // Aude is one of the departments built with only one number after the key, 0,
                // where most departments pass 0 twice.
                d = new HN_Department(11, "__11 Aude", "DEPARTMENT_11AUDE", 0);
                // Aude's thirteen named cantons all carry 2 and a pair, but their second number
                // varies. Alaigne, Alzonne, Carcassonne, Chalabre, Limoux, Mas-Cabardès, Montréal
                // and Saissac have 7. Belpech, Castelnaudary, Conques-sur-Orbiel, Fanjeaux and
                // Salles-sur-l’Hers have 6.
                d.AddDistricts(new HN_Department(11001, "__Alaigne", "CANTON_ALAIGNE", 2, 7, 244, 444));
                d.AddDistricts(new HN_Department(11002, "__Alzonne", "CANTON_ALZONNES", 2, 7, 108, 242));
                // Belpech is the first entry with 6 as its second number. Its pair, 228 to 371,
                // sits inside the same range band as its neighbours with 7.
                d.AddDistricts(new HN_Department(11003, "__Belpech", "CANTON_BELPECH", 2, 6, 228, 371));
                d.AddDistricts(new HN_Department(11004, "__Carcassonne (tous cantons)", "CANTON_CARCASSONNE (TOUS CANTONS)", 2, 7, 81, 250));
                d.AddDistricts(new HN_Department(11005, "__Castelnaudary (tous cantons)", "CANTON_CASTELNAUDARY (TOUS CANTONS)", 2, 6, 145, 215));
                d.AddDistricts(new HN_Department(11006, "__Chalabre", "CANTON_CHALABRE", 2, 7, 357, 646));
                d.AddDistricts(new HN_Department(11007, "__Conques-sur-Orbiel", "CANTON_CONQUES-SUR-ORBIEL", 2, 6, 101, 286));
                d.AddDistricts(new HN_Department(11008, "__Fanjeaux", "CANTON_FANJEAUX", 2, 6, 155, 395));
                d.AddDistricts(new HN_Department(11009, "__Limoux", "CANTON_LIMOUX", 2, 7, 156, 740));
                d.AddDistricts(new HN_Department(11010, "__Mas-Cabardès", "CANTON_MAS-CABARDES", 2, 7, 286, 945));
                d.AddDistricts(new HN_Department(11011, "__Montréal", "CANTON_MONTREAL", 2, 7, 117, 443));
                d.AddDistricts(new HN_Department(11012, "__Saissac", "CANTON_SAISSAC", 2, 7, 166, 742));
                d.AddDistricts(new HN_Department(11013, "__Salles-sur-l’Hers", "CANTON_SALLES-SUR-L’HERS", 2, 6, 205, 335));
                // The catch-all uses 3 and 7. Besides Aude, only the Pyrénées-Orientales catch-all
                // has 7 as its second number.
                d.AddDistricts(new HN_Department(11014, "__Tous les autres cantons", "CANTON_TOUS LES AUTRES CANTONS", 3, 7));
                m_departments.Add(d);
                #endregion //11 AUDE
                #region 12 AVEYRON
                // Aveyron is a one-row department with 2 and 2, like Allier, Loire, Haute-Loire,
                // Lozère, Puy-de-Dôme, Pyrénées-Atlantiques and Rhône.
                d = new HN_Department(12, "__12 Aveyron", "DEPARTMENT_12 AVEYRON", 0, 0);
                d.AddDistricts(new HN_Department(12001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 2));
                m_departments.Add(d);
                #endregion //12 AVEYRON
                #region 13 BOUCHES-DU-RHÔNE
                // Bouches-du-Rhône's single row uses 3 and 2, a first number of 3 with no named
                // cantons.
                d = new HN_Department(13, "__13 Bouches-du-Rhône", "DEPARTMENT_13 BOUCHES-DU-RHÔNE", 0, 0);
                d.AddDistricts(new HN_Department(13001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 3, 2));
                m_departments.Add(d);
                #endregion //13 BOUCHES-DU-RHÔNE
                #region 14 CALVADOS
                // Calvados is a one-row department with 2 and 1.
                d = new HN_Department(14, "__14 Calvados", "DEPARTMENT_14 CALVADOS", 0, 0);
                d.AddDistricts(new HN_Department(14001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //14 CALVADOS
                #region 15 CANTAL
                // Cantal also passes a single 0 after its key, like Aude.
                d = new HN_Department(15, "__15 Cantal", "DEPARTMENT_15CANTAL", 0);
                // Eight named cantons (15001 to 15008) share 2 and 2 and carry pairs. Allanche
                // runs from 784 to 1295.
                d.AddDistricts(new HN_Department(15001, "__Allanche", "CANTON_ALLANCHE", 2, 2, 784, 1295));
                d.AddDistricts(new HN_Department(15002, "__Chaudes-Aigues", "CANTON_CHAUDES-AIGUES", 2, 2, 637, 1280));
                d.AddDistricts(new HN_Department(15003, "__Condat", "CANTON_CONDAT", 2, 2, 672, 1266));
                d.AddDistricts(new HN_Department(15004, "__Massiac", "CANTON_MASSIAC", 2, 2, 511, 1005));
                d.AddDistricts(new HN_Department(15005, "__Murat", "CANTON_MURAT", 2, 2, 868, 1163));
                d.AddDistricts(new HN_Department(15006, "__Pierrefort", "CANTON_PIERREFORT", 2, 2, 730, 1115));
                d.AddDistricts(new HN_Department(15007, "__Ruynes-en-Margeride", "CANTON_RUYNES-EN-MARGERIDE", 2, 2, 724, 1371));
                d.AddDistricts(new HN_Department(15008, "__Saint-Flour (tous cantons)", "CANTON_SAINT-FLOUR (TOUS CANTONS)", 2, 2, 757, 1040));
                // The catch-all keeps the second number 2 but lowers the first to 1.
                d.AddDistricts(new HN_Department(14009, "__Tous les autres cantons", "CANTON_TOUS LES AUTRES CANTONS", 1, 2));
                m_departments.Add(d);
                #endregion //15 CANTAL
                #region 16 Charente
                // Charente is a one-row department with 1 and 2, the combination also used by
                // Corrèze, Creuse, Dordogne, Gers, Lot, Lot-et-Garonne, Tarn-et-Garonne and
                // Haute-Vienne.
                d = new HN_Department(16, "__16 Charente", "DEPARTMENT_16 CHARENTE", 0, 0);
                d.AddDistricts(new HN_Department(16001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 1, 2));
                m_departments.Add(d);
                #endregion //16 Charente
                #region 17 CHARENTE-MARITIME
                // Charente-Maritime has twenty-one named cantons with pairs in three groups. Three
                // have 1 and 2, eighteen have 2 and 2, and a catch-all has 3 and 2.
                d = new HN_Department(17, "__17 Charente-Maritime", "DEPARTMENT_17CHARENTE-MARITIME", 0, 0);
                // Montendre, Montguyon and Montlieu-la-Garde alone carry 1 as their first number
                // in this block.
                d.AddDistricts(new HN_Department(17001, "__Montendre", "CANTON_MONTENDRE", 1, 2, 44, 120));
                d.AddDistricts(new HN_Department(17002, "__Montguyon", "CANTON_MONTGUYON", 1, 2, 30, 121));
                d.AddDistricts(new HN_Department(17003, "__Montlieu-la-Garde", "CANTON_MONTLIEU-LA-GARDE", 1, 2, 52, 147));
                // From Archiac (17004) to Tonnay-Boutonne (17021), eighteen cantons share 2 and 2,
                // each with its own pair.
                d.AddDistricts(new HN_Department(17004, "__Archiac", "CANTON_ARCHIAC", 2, 2, 48, 116));
                d.AddDistricts(new HN_Department(17005, "__Aulnay", "CANTON_AULNAY", 2, 2, 32, 107));
                d.AddDistricts(new HN_Department(17006, "__Burie", "CANTON_BURIE", 2, 2, 19, 103));
                d.AddDistricts(new HN_Department(17007, "__Cozes", "CANTON_COZES", 2, 2, 10, 59));
                d.AddDistricts(new HN_Department(17008, "__Gémozac", "CANTON_GEMOZAC", 2, 2, 17, 48));
                d.AddDistricts(new HN_Department(17009, "__Jonzac", "CANTON_JONZAC", 2, 2, 26, 87));
                d.AddDistricts(new HN_Department(17010, "__Loulay", "CANTON_LOULAY", 2, 2, 41, 92));
                d.AddDistricts(new HN_Department(17011, "__Matha", "CANTON_MATHA", 2, 2, 23, 68));
                d.AddDistricts(new HN_Department(17012, "__Mirambeau", "CANTON_MIRAMBEAU", 2, 2, 9, 108));
                d.AddDistricts(new HN_Department(17013, "__Pons", "CANTON_PONS", 2, 2, 8, 63));
                d.AddDistricts(new HN_Department(17014, "__Saintes (tous cantons)", "CANTON_SAINTES (TOUS CANTONS)", 2, 2, 2, 81));
                d.AddDistricts(new HN_Department(17015, "__Saint-Genis-de-Saintonge", "CANTON_SAINT-GENIS-DE-SAINTONGE", 2, 2, 20, 51));
                d.AddDistricts(new HN_Department(17016, "__Saint-Hilaire-de-Villefranche", "CANTON_SAINT-HILAIRE-DE-VILLEFRANCHE", 2, 2, 22, 95));
                d.AddDistricts(new HN_Department(17017, "__Saint-Jean-d’Angély", "CANTON_SAINT-JEAN-DANGELY", 2, 2, 8, 76));
                d.AddDistricts(new HN_Department(17018, "__Saint-Porchaire", "CANTON_SAINT-PORCHAIRE", 2, 2, 7, 54));
                // A pair's first value can be 0, as in Saint-Savinien's 0 to 68 and Saujon's 0 to
                // 20.
                d.AddDistricts(new HN_Department(17019, "__Saint-Savinien", "CANTON_SAINT-SAVINIEN", 2, 2, 0, 68));
                d.AddDistricts(new HN_Department(17020, "__Saujon", "CANTON_SAUJON", 2, 2, 0, 20));
                d.AddDistricts(new HN_Department(17021, "__Tonnay-Boutonne", "CANTON_TONNAY-BOUTONN", 2, 2, 2, 46));
                // The catch-all raises the first number to 3 while keeping 2, so every canton not
                // listed above differs from all the listed ones.
                d.AddDistricts(new HN_Department(17022, "__Tous les autres cantons", "CANTON_TOUS LES AUTRES CANTONS", 3, 2));
                m_departments.Add(d);
                #endregion //17 CHARENTE-MARITIME
                #region 18 CHER
                // Cher is a one-row department with 2 and 1.
                d = new HN_Department(18, "__18 Cher", "DEPARTMENT_18 CHER", 0, 0);
                d.AddDistricts(new HN_Department(18001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //18 CHER
                #region 19 CORRÈZE
                // Corrèze's department id is 191 and its single row is 19101. The plain id 19 goes
                // to Corse-du-Sud in the next block.
                d = new HN_Department(191, "__19 Corrèze", "DEPARTMENT_19 CORRÈZE", 0, 0);
                d.AddDistricts(new HN_Department(19101, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 1, 2));
                m_departments.Add(d);
                #endregion //19 CORRÈZE
                #region 2A CORSE-DU-SUD
                // Corse-du-Sud takes department id 19 and Haute-Corse takes 20. Their labels keep
                // "2A" and "2B".
                d = new HN_Department(19, "__2A Corse-du-Sud", "DEPARTMENT_2ACORSE-DU-SUD", 0, 0);
                // The first number 4 appears only in the two Corsican departments. Here the five
                // named cantons carry 4 and 2 with pairs starting at 0 or above.
                d.AddDistricts(new HN_Department(19001, "__Bonifacio", "CANTON_BONIFACIO", 4, 2, 0, 340));
                d.AddDistricts(new HN_Department(19002, "__Figari", "CANTON_FIGARI", 4, 2, 0, 1366));
                d.AddDistricts(new HN_Department(19003, "__Levie", "CANTON_LEVIE", 4, 2, 152, 1366));
                d.AddDistricts(new HN_Department(19004, "__Porto-Vecchio", "CANTON_PORTO-VECCHIO", 4, 2, 0, 1316));
                d.AddDistricts(new HN_Department(19005, "__Serra-di-Scopamène", "CANTON_SERRA-DI-SCOPAMENE", 4, 2, 320, 1627));
                // The catch-all drops the first number from 4 to 3.
                d.AddDistricts(new HN_Department(19006, "__Tous les autres cantons", "CANTON_TOUS LES AUTRES CANTONS", 3, 2));
                m_departments.Add(d);
                #endregion //2A CORSE-DU-SUD
                #region 2B HAUTE-CORSE
                // In Haute-Corse the order is reversed from Corse-du-Sud. Four named cantons carry
                // 3 and 2 with pairs, and the catch-all carries 4 and 2.
                d = new HN_Department(20, "__2B Haute-Corse", "DEPARTMENT_2BHAUTE-CORSE", 0, 0);
                d.AddDistricts(new HN_Department(20001, "__Belgodère", "CANTON_BELGODERE", 3, 2, 0, 811));
                d.AddDistricts(new HN_Department(20002, "__Calenzana", "CANTON_CALENZANA", 3, 2, 0, 2144));
                d.AddDistricts(new HN_Department(20003, "__Calvi", "CANTON_CALVI", 3, 2, 0, 700));
                d.AddDistricts(new HN_Department(20004, "__Île-Rousse (l’)", "CANTON_ILE-ROUSSE (L)", 3, 2, 0, 151));
                // A first number of 4 applies here to every canton not named above, while the
                // named coastal list uses 3.
                d.AddDistricts(new HN_Department(20005, "__Tous les autres cantons", "CANTON_TOUS LES AUTRES CANTONS", 4, 2));
                m_departments.Add(d);
                #endregion //2B HAUTE-CORSE
                #region 21 CÔTE-D’OR
                // Côte-d’Or lists thirteen named cantons (21001 to 21013), all with 1, 1 and a
                // pair.
                d = new HN_Department(21, "__21 Côte-d’Or", "DEPARTMENT_21COTE-DOR", 0, 0);
                // Auxonne's pair is 181 to 211. Pairs in this block start between 179 and 429.
                d.AddDistricts(new HN_Department(21001, "__Auxonne", "CANTON_AUXONNE", 1, 1, 181, 211));
                d.AddDistricts(new HN_Department(21002, "__Chenôve", "CANTON_CHENÔVE", 1, 1, 238, 392));
                d.AddDistricts(new HN_Department(21003, "__Dijon (tous cantons)", "CANTON_DIJON (TOUS CANTONS)", 1, 1, 220, 410));
                d.AddDistricts(new HN_Department(21004, "__Fontaine-Française", "CANTON_FONTAINE-FRANÇAISE", 1, 1, 215, 287));
                d.AddDistricts(new HN_Department(21005, "__Fontaine-les-Dijon", "CANTON_FoNTAINE-LES-DIJON", 1, 1, 250, 337));
                d.AddDistricts(new HN_Department(21006, "__Genlis", "CANTON_Genlis", 1, 1, 193, 205));
                d.AddDistricts(new HN_Department(21007, "__Grancey-le-Château-Neuvelle", "CANTON_GRANCEY-LE-CHÂTEAU-NEUVELLE", 1, 1, 309, 493));
                d.AddDistricts(new HN_Department(21008, "__Is-sur-Tille", "CANTON_IS-SUR-TILLE", 1, 1, 262, 408));
                d.AddDistricts(new HN_Department(21009, "__Mirebeau-sur-Bèze", "CANTON_MIREBEAU-SUR-BÈZE", 1, 1, 193, 250));
                d.AddDistricts(new HN_Department(21010, "__Pontailler-sur-Saône", "CANTON_PONTAILLER-SUR-SAÔNE", 1, 1, 182, 226));
                // Saint-Jean-de-Losne's pair, 179 to 182, spans only 3. Aigues-Mortes (0 to 3) is
                // the only other pair in the table with a gap that small.
                d.AddDistricts(new HN_Department(21011, "__Saint-Jean-de-Losne", "CANTON_SAINT-JEAN-DE-LOSNE", 1, 1, 179, 182));
                d.AddDistricts(new HN_Department(21012, "__Saint-Seine-l’Abbaye", "CANTON_SAINT-SEINE-L’ABBAYE", 1, 1, 429, 570));
                d.AddDistricts(new HN_Department(21013, "__Selongey", "CANTON_SELONGEY", 1, 1, 278, 464));
                // The catch-all raises the first number to 2 and keeps 1.
                d.AddDistricts(new HN_Department(21014, "__Tous les autres cantons", "CANTON_TOUS LES AUTRES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //21 CÔTE-D’OR
                #region 22 CÔTES-D'ARMOR
                // Côtes-d'Armor is a one-row department with 3 and 1, like Morbihan and Vendée.
                d = new HN_Department(22, "__22 Côtes-d'Armor", "DEPARTMENT_22 CÔTES-D'ARMOR", 0, 0);
                d.AddDistricts(new HN_Department(22001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 3, 1));
                m_departments.Add(d);
                #endregion //22 CÔTES-D'ARMOR
                #region 23 CREUSE
                // Creuse is a one-row department with 1 and 2.
                d = new HN_Department(23, "__23 Creuse", "DEPARTMENT_23 CREUSE", 0, 0);
                d.AddDistricts(new HN_Department(23001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 1, 2));
                m_departments.Add(d);
                #endregion //23 CREUSE
                #region 24 DORDOGNE
                // Dordogne matches Creuse, with a single row of 1 and 2.
                d = new HN_Department(24, "__24 Dordogne", "DEPARTMENT_24 DORDOGNE", 0, 0);
                d.AddDistricts(new HN_Department(24001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 1, 2));
                m_departments.Add(d);
                #endregion //24 DORDOGNE
                #region 25 Doubs
                // Doubs has the most varied layout in the table. It starts with eleven cantons
                // with pairs, then four with 2 and 3, then three with 2 and 8, and ends with a
                // catch-all.
                d = new HN_Department(25, "__25 Doubs", "DEPARTMENT_25DOUBS", 0, 0);
                // Audincourt through Valentigney (25001 to 25011) carry pairs, and most of them
                // have 5 as their second number.
                d.AddDistricts(new HN_Department(25001, "__Audincourt", "CANTON_AUDINCOURT", 2, 5, 314, 417));
                d.AddDistricts(new HN_Department(25002, "__Clerval", "CANTON_CLERVAL", 2, 5, 274, 550));
                d.AddDistricts(new HN_Department(25003, "__Etupes", "CANTON_ETUPES", 2, 5, 319, 406));
                d.AddDistricts(new HN_Department(25004, "__Hérimoncourt", "CANTON_HÉRIMONCOURT", 2, 5, 350, 578));
                d.AddDistricts(new HN_Department(25005, "__Isle-sur-le-Doubs (l’)", "CANTON_ISLE-SUR-LE-DOUBS (L’)", 2, 5, 285, 500));
                // Maîche, Montbéliard and Saint-Hippolyte break the run of 5s with 8 while still
                // carrying a pair. Maîche's pair, 729 to 981, is the highest in Doubs.
                d.AddDistricts(new HN_Department(25006, "__Maîche", "CANTON_Maîche", 2, 8, 729, 981));
                d.AddDistricts(new HN_Department(25007, "__Montbéliard (tous cantons)", "CANTON_MONTBÉLIARD (TOUS CANTONS)", 2, 8, 311, 454));
                d.AddDistricts(new HN_Department(25008, "__Pont-de-Roide", "CANTON_PONT-DE-ROIDE", 2, 5, 344, 817));
                d.AddDistricts(new HN_Department(25009, "__Saint-Hippolyte", "CANTON_SAINT-HIPPOLYTE", 2, 8, 360, 760));
                d.AddDistricts(new HN_Department(25010, "__Sochaux", "CANTON_SOCHAUX", 2, 5, 317, 398));
                d.AddDistricts(new HN_Department(25011, "__Valentigney", "CANTON_VALENTIGNEY", 2, 5, 317, 440));
                // Ids skip from 25011 to 25013 because 25012 belongs to the catch-all at the end.
                // Audeux to Marchaux use 2 and 3 with no pair.
                d.AddDistricts(new HN_Department(25013, "__Audeux", "CANTON_AUDEUX", 2, 3));
                d.AddDistricts(new HN_Department(25014, "__Besançon (tous cantons)", "CANTON_BESANCON_TOUS_CANTONS", 2, 3));
                d.AddDistricts(new HN_Department(25015, "__Boussières", "CANTON_BOUSSIERES", 2, 3));
                d.AddDistricts(new HN_Department(25016, "__Marchaux", "CANTON_MARCHAUX", 2, 3));
                // Morteau, Pierrefontaine-les-Varans and Russey (le) carry 8 as their second
                // number without a pair.
                d.AddDistricts(new HN_Department(25017, "__Morteau", "CANTON_MORTEAU", 2, 8));
                d.AddDistricts(new HN_Department(25018, "__Pierrefontaine-les-Varans", "CANTON_PIERREFONTAINE_LES_VARANS", 2, 8));
                d.AddDistricts(new HN_Department(25019, "__Russey (le)", "CANTON_RUSSEY_LE", 2, 8));
                // The catch-all's 2 and 5 match the majority of the cantons with pairs above.
                d.AddDistricts(new HN_Department(25012, "__Tous les autres cantons", "CANTON_TOUS LES AUTRES CANTONS", 2, 5));
                m_departments.Add(d);
                #endregion //25 Doubs
                #region 26 DRÔME
                // Drôme is a one-row department with 2 and 6.
                d = new HN_Department(26, "__26 Drôme", "DEPARTMENT_26 DRÔME", 0, 0);
                d.AddDistricts(new HN_Department(26001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 6));
                m_departments.Add(d);
                #endregion //26 DRÔME
                #region 27 EURE
                // Eure is a one-row department with 2 and 1.
                d = new HN_Department(27, "__27 Eure", "DEPARTMENT_27 EURE", 0, 0);
                d.AddDistricts(new HN_Department(27001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //27 EURE
                #region 28 EURE-ET-LOIR
                // Eure-et-Loir matches Eure with a single row of 2 and 1.
                d = new HN_Department(28, "__28 Eure-et-Loir", "DEPARTMENT_28 EURE-ET-LOIR", 0, 0);
                d.AddDistricts(new HN_Department(28001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //28 EURE-ET-LOIR
                #region 29 FINISTÈRE
                // Finistère is likewise a single row with 2 and 1.
                d = new HN_Department(29, "__29 Finistère", "DEPARTMENT_29 FINISTÈRE", 0, 0);
                d.AddDistricts(new HN_Department(29001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //29 FINISTÈRE
                #region 30 GARD
                // Gard lists twelve named cantons, all with 3, 4 and a pair, followed by a
                // catch-all.
                d = new HN_Department(30, "__30 Gard", "DEPARTMENT_30GARD", 0, 0);
                // Aigues-Mortes's pair, 0 to 3, holds the smallest upper value in the table.
                d.AddDistricts(new HN_Department(30001, "__Aigues-Mortes", "CANTON_AIGUES-MORTES", 3, 4, 0, 3));
                d.AddDistricts(new HN_Department(30002, "__Aimargues", "CANTON_AIMARGUES", 3, 4, 3, 13));
                d.AddDistricts(new HN_Department(30003, "__Aramon", "CANTON_ARAMON", 3, 4, 7, 155));
                d.AddDistricts(new HN_Department(30004, "__Beaucaire", "CANTON_BEAUCAIRE", 3, 4, 1, 156));
                d.AddDistricts(new HN_Department(30005, "__Bouillargues", "CANTON_BOUILLARGUES", 3, 4, 27, 84));
                d.AddDistricts(new HN_Department(30006, "__Saint-Gilles", "CANTON_SAINT-GILLES", 3, 4, 0, 116));
                d.AddDistricts(new HN_Department(30007, "__Marguerittes", "CANTON_MARGUERITTES", 3, 4, 41, 197));
                d.AddDistricts(new HN_Department(30008, "__Nîmes (tous cantons)", "CANTON_NÎMES (TOUS CANTONS)", 3, 4, 21, 215));
                // Quissac is written between 30008 and 30009 but carries id 30013, so written
                // order and id order differ here.
                d.AddDistricts(new HN_Department(30013, "__Quissac", "CANTON_QUISSAC", 3, 4, 60, 472));
                d.AddDistricts(new HN_Department(30009, "__Saint-Mamert-du-Gard", "CANTON_SAINT-MAMERT-DU-GARD", 3, 4, 98, 214));
                d.AddDistricts(new HN_Department(30010, "__Sommières", "CANTON_SOMMIÈRES", 3, 4, 19, 106));
                d.AddDistricts(new HN_Department(30011, "__Vauvert", "CANTON_VAUVERT", 3, 4, 0, 97));
                // The catch-all lowers the first number to 2, keeping 4. Its id is 30012, one
                // below Quissac's.
                d.AddDistricts(new HN_Department(30012, "__Tous les autres cantons", "CANTON_TOUS LES AUTRES CANTONS", 2, 4));
                m_departments.Add(d);
                #endregion //30 GARD
                #region 31 Haute-Garonne
                // Haute-Garonne lists eight named cantons with pairs, followed by a catch-all.
                d = new HN_Department(31, "__31 Haute-Garonne", "DEPARTMENT_31HAUTE-GARONNE", 0, 0);
                d.AddDistricts(new HN_Department(31001, "__Auterive", "CANTON_AUTERIVE", 2, 2, 165, 292));
                d.AddDistricts(new HN_Department(31002, "__Caraman", "CANTON_CARAMAN", 2, 2, 175, 294));
                d.AddDistricts(new HN_Department(31003, "__Cintegabelle", "CANTON_CINTEGABELLE", 2, 2, 185, 302));
                d.AddDistricts(new HN_Department(31004, "__Lanta", "CANTON_LANTA", 2, 2, 159, 275));
                d.AddDistricts(new HN_Department(31005, "__Montgiscard", "CANTON_MONTGISCARD", 2, 2, 153, 274));
                d.AddDistricts(new HN_Department(31006, "__Nailloux", "CANTON_NAILLOUX", 2, 2, 190, 292));
                // Revel is the only named canton here with 6 as its second number. The other seven
                // use 2.
                d.AddDistricts(new HN_Department(31007, "__Revel", "CANTON_REVEL", 2, 6, 179, 381));
                d.AddDistricts(new HN_Department(31008, "__Villefranche-de-Lauragais", "CANTON_VILLEFRANCHE-DE-LAURAGAIS", 2, 2, 168, 256));
                // The catch-all's 1 and 2 differ from the named cantons' 2 and 2 in the first
                // number only.
                d.AddDistricts(new HN_Department(31009, "__Tous les autres cantons", "CANTON_TOUS LES AUTRES CANTONS", 1, 2));
                m_departments.Add(d);
                #endregion //31 Haute-Garonne
                #region 32 GERS
                // Gers is a one-row department with 1 and 2.
                d = new HN_Department(32, "__32 Gers", "DEPARTMENT_32 GERS", 0, 0);
                d.AddDistricts(new HN_Department(32001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 1, 2));
                m_departments.Add(d);
                #endregion //32 GERS
                #region 33 GIRONDE
                // Gironde lists five named cantons with 2, 2 and pairs, followed by a catch-all.
                d = new HN_Department(33, "__33 Gironde", "DEPARTMENT_33GIRONDE", 0, 0);
                d.AddDistricts(new HN_Department(32001, "__Castelnau-de-Médoc", "CANTON_Castelnau-de-Médoc", 2, 2, 14, 47));
                d.AddDistricts(new HN_Department(32002, "__Lesparre-Médoc", "CANTON_Lesparre-Médoc", 2, 2, 7, 34));
                // Pauillac carries id 32006 but is written third, and the catch-all takes 32005.
                d.AddDistricts(new HN_Department(32006, "__Pauillac", "CANTON_Pauillac", 2, 2, 0, 29));
                d.AddDistricts(new HN_Department(32003, "__Saint-Laurent-Médoc", "CANTON_Saint-Laurent-Médoc", 2, 2, 4, 41));
                d.AddDistricts(new HN_Department(32004, "__Saint-Vivien-de-Médoc", "CANTON_Saint-Vivien-de-Médoc", 2, 2, 0, 12));
                // The catch-all uses 1 and 2, the same combination as the one-row Gers block
                // above.
                d.AddDistricts(new HN_Department(32005, "__Tous les autres cantons", "CANTON_TOUS LES AUTRES CANTONS", 1, 2));
                m_departments.Add(d);
                #endregion //33 GIRONDE
                #region 34 Hérault
                // Hérault lists five named cantons that share 3 and 6.
                d = new HN_Department(34, "__34 Hérault", "DEPARTMENT_34 HÉRAULT", 0, 0);
                d.AddDistricts(new HN_Department(34001, "__Béziers (tous cantons)", "CANTON_BEZIERS_TOUS_CANTONS", 3, 6));
                d.AddDistricts(new HN_Department(34001, "__Capestang", "CANTON_CAPESTANG", 3, 6));
                d.AddDistricts(new HN_Department(34001, "__Olonzac", "CANTON_OLONZAC", 3, 6));
                d.AddDistricts(new HN_Department(34001, "__Saint-Chinian", "CANTON_SAINT_CHINIAN", 3, 6));
                d.AddDistricts(new HN_Department(34001, "__Saint-Pons-de-Thomières", "CANTON_SAINT_PONS_DE_THOMIERES", 3, 6));
                // The catch-all keeps the first number 3 but uses 4 as its second.
                d.AddDistricts(new HN_Department(34001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 3, 4));
                m_departments.Add(d);
                #endregion //34 Hérault
                #region 35 ILLE-ET-VILAINE
                // Ille-et-Vilaine is a one-row department with 2 and 1.
                d = new HN_Department(35, "__35 Ille-et-Vilaine", "DEPARTMENT_35 ILLE-ET-VILAINE", 0, 0);
                d.AddDistricts(new HN_Department(35001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //35 ILLE-ET-VILAINE
                #region 36 INDRE
                // Indre is a one-row department with 2 and 1.
                d = new HN_Department(36, "__36 Indre", "DEPARTMENT_36 INDRE", 0, 0);
                d.AddDistricts(new HN_Department(36001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //36 INDRE
                #region 37 INDRE-ET-LOIRE
                // Indre-et-Loire is a one-row department with 2 and 1.
                d = new HN_Department(37, "__37 Indre-et-Loire", "DEPARTMENT_37 INDRE-ET-LOIRE", 0, 0);
                d.AddDistricts(new HN_Department(37001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //37 INDRE-ET-LOIRE
                #region 38 ISERE
                // Isère lists three named cantons with 2, 6 and pairs, followed by a catch-all.
                d = new HN_Department(38, "__38 Isere", "DEPARTMENT_38ISERE", 0, 0);
                d.AddDistricts(new HN_Department(38001, "__Beaurepaire", "CANTON_BEAUREPAIRE", 2, 6, 225, 315));
                d.AddDistricts(new HN_Department(38002, "__Heyrieux", "CANTON_HEYRIEUX", 2, 6, 259, 381));
                d.AddDistricts(new HN_Department(38003, "__Saint-Jean-de-Bournay", "CANTON_SAINT-JEAN-DE-BOURNAY", 2, 6, 345, 511));
                // The catch-all lowers the first number to 1 and keeps 6.
                d.AddDistricts(new HN_Department(38004, "__Tous les autres cantons", "CANTON_TOUS LES AUTRES CANTONS", 1, 6));
                m_departments.Add(d);
                #endregion //38 ISERE
                #region 39 JURA
                // Jura lists eight named cantons (39002 to 39009), all with 1 and 3 and no pair.
                d = new HN_Department(39, "__39 Jura", "DEPARTMENT_39 JURA", 0, 0);
                d.AddDistricts(new HN_Department(39002, "__Chaussin", "CANTON_CHAUSSIN", 1, 3));
                d.AddDistricts(new HN_Department(39003, "__Chemin", "CANTON_CHEMIN", 1, 3));
                d.AddDistricts(new HN_Department(39004, "__Dampierre", "CANTON_DAMPIERRE", 1, 3));
                d.AddDistricts(new HN_Department(39005, "__Dole (tous cantons)", "CANTON_DOLE_TOUS_CANTONS", 1, 3));
                d.AddDistricts(new HN_Department(39006, "__Gendrey", "CANTON_GENDREY", 1, 3));
                d.AddDistricts(new HN_Department(39007, "__Montbarrey", "CANTON_MONTBARREY", 1, 3));
                d.AddDistricts(new HN_Department(39008, "__Montmirey-le-Château", "CANTON_MONTMIREY_LE_CHATEAU", 1, 3));
                d.AddDistricts(new HN_Department(39009, "__Rochefort-sur-Nenon", "CANTON_ROCHEFORT_SUR_NENON", 1, 3));
                // The catch-all has id 39001 and uses 1 and 5, so only its second number differs
                // from the listed cantons.
                d.AddDistricts(new HN_Department(39001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 1, 5));
                m_departments.Add(d);
                #endregion //39 JURA
                #region 40 Landes
                // Landes lists eleven named cantons (40001 to 40011), all with 2, 2 and a pair.
                d = new HN_Department(40, "__40 Landes", "DEPARTMENT_40LANDES", 0, 0);
                // Amou's pair runs from 31 to 147. Landes pairs stay low, and
                // Saint-Martin-de-Seignanx and Soustons start at 0.
                d.AddDistricts(new HN_Department(40001, "__Amou", "CANTON_AMOU", 2, 2, 31, 147));
                d.AddDistricts(new HN_Department(40002, "__Castets", "CANTON_CASTETS", 2, 2, 23, 86));
                d.AddDistricts(new HN_Department(40003, "__Dax (tous cantons)", "CANTON_DAX (TOUS CANTONS)", 2, 2, 2, 46));
                d.AddDistricts(new HN_Department(40004, "__Montfort-en-Chalosse", "CANTON_MONTFORT-EN-CHALOSSE", 2, 2, 26, 108));
                d.AddDistricts(new HN_Department(40005, "__Mugron", "CANTON_MUGRON", 2, 2, 14, 111));
                d.AddDistricts(new HN_Department(40006, "__Peyrehorade", "CANTON_PEYREHORADE", 2, 2, 2, 140));
                d.AddDistricts(new HN_Department(40007, "__Pouillon", "CANTON_POUILLON", 2, 2, 18, 121));
                d.AddDistricts(new HN_Department(40008, "__Saint-Martin-de-Seignanx", "CANTON_SAINT-MARTIN-DE-SEIGNANX", 2, 2, 0, 72));
                d.AddDistricts(new HN_Department(40009, "__Saint-Vincent-de-Tyrosse", "CANTON_SAINT-VINCENT-DE-TYROSSE", 2, 2, 7, 61));
                d.AddDistricts(new HN_Department(40010, "__Soustons", "CANTON_SOUSTONS", 2, 2, 0, 62));
                d.AddDistricts(new HN_Department(40011, "__Tartas (tous cantons)", "CANTON_TARTAS (TOUS CANTONS)", 2, 2, 10, 68));
                // The catch-all uses 1 and 2.
                d.AddDistricts(new HN_Department(40012, "__Tous les autres cantons", "CANTON_TOUS LES AUTRES CANTONS", 1, 2));
                m_departments.Add(d);
                #endregion //40 Landes
                #region 41 LOIR-ET-CHER
                // Loir-et-Cher is a one-row department with 2 and 1.
                d = new HN_Department(41, "__41 Loir-et-Cher", "DEPARTMENT_41 LOIR-ET-CHER", 0, 0);
                d.AddDistricts(new HN_Department(41001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //41 LOIR-ET-CHER
                #region 42 LOIRE
                // Loire is a one-row department with 2 and 2.
                d = new HN_Department(42, "__42 Loire", "DEPARTMENT_42 LOIRE", 0, 0);
                d.AddDistricts(new HN_Department(42001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 2));
                m_departments.Add(d);
                #endregion //42 LOIRE
                #region 43 HAUTE-LOIRE
                // Haute-Loire is a one-row department with 2 and 2.
                d = new HN_Department(43, "__43 Haute-Loire", "DEPARTMENT_43 HAUTE-LOIRE", 0, 0);
                d.AddDistricts(new HN_Department(43001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 2));
                m_departments.Add(d);
                #endregion //43 HAUTE-LOIRE
                #region 44 LOIRE-ATLANTIQUE
                // Loire-Atlantique lists fifteen named cantons, all with 2, 1 and a pair, followed
                // by a catch-all.
                d = new HN_Department(44, "__44 Loire-Atlantique", "DEPARTMENT_44LOIRE-ATLANTIQUE", 0, 0);
                // Ancenis's pair is 5 to 41. Pairs in this block start between 0 and 48.
                d.AddDistricts(new HN_Department(44001, "__Ancenis", "CANTON_ANCENIS", 2, 1, 5, 41));
                d.AddDistricts(new HN_Department(44002, "__Blain", "CANTON_BLAIN", 2, 1, 7, 44));
                d.AddDistricts(new HN_Department(44003, "__Châteaubriant", "CANTON_CHÂTEAUBRIANT", 2, 1, 48, 107));
                d.AddDistricts(new HN_Department(44004, "__Derval", "CANTON_GUÉMENÉ-PENFAO", 2, 1, 8, 77));
                d.AddDistricts(new HN_Department(44015, "__Guémené-Penfao", "CANTON_Guémené-Penfao", 2, 1, 2, 83));
                d.AddDistricts(new HN_Department(44005, "__Ligné", "CANTON_LIGNÉ", 2, 1, 12, 72));
                d.AddDistricts(new HN_Department(44006, "__Moisdon-la-Rivière", "CANTON_MOISDON-LA-RIVIÈRE", 2, 1, 28, 79));
                d.AddDistricts(new HN_Department(44007, "__Nort-sur-Erdre", "CANTON_NORT-SUR-ERDRE", 2, 1, 2, 73));
                d.AddDistricts(new HN_Department(44008, "__Nozay", "CANTON_NOZAY", 2, 1, 13, 96));
                d.AddDistricts(new HN_Department(44009, "__Riaillé", "CANTON_RIAILLÉ", 2, 1, 17, 88));
                d.AddDistricts(new HN_Department(44010, "__Rougé", "CANTON_ROUGÉ", 2, 1, 39, 109));
                d.AddDistricts(new HN_Department(44011, "__Saint-Julien-de-Vouvantes", "CANTON_SAINT-JULIEN-DE-VOUVANTES", 2, 1, 47, 99));
                d.AddDistricts(new HN_Department(44012, "__Saint-Mars-la-Jaille", "CANTON_SAINT-MARC-LA-JAILLE", 2, 1, 22, 88));
                d.AddDistricts(new HN_Department(44013, "__Saint-Nicolas-de-Redon", "CANTON_SAINT-NICOLAS-DE-REDON", 2, 1, 0, 73));
                d.AddDistricts(new HN_Department(44014, "__Varades", "CANTON_VARADES", 2, 1, 7, 74));
                // The catch-all raises the first number to 3 and keeps 1.
                d.AddDistricts(new HN_Department(44015, "__Tous les autres cantons", "CANTON_TOUS LES AUTRES CANTONS", 3, 1));
                m_departments.Add(d);
                #endregion //44 LOIRE-ATLANTIQUE
                #region 45 LOIRET
                // Loiret is a one-row department with 2 and 1.
                d = new HN_Department(45, "__45 Loiret", "DEPARTMENT_45 LOIRET", 0, 0);
                d.AddDistricts(new HN_Department(45001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //45 LOIRET
                #region 46 LOT
                // Lot is a one-row department with 1 and 2.
                d = new HN_Department(46, "__46 Lot", "DEPARTMENT_46 LOT", 0, 0);
                d.AddDistricts(new HN_Department(46001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 1, 2));
                m_departments.Add(d);
                #endregion //46 LOT
                #region 47 LOT-ET-GARONNE
                // Lot-et-Garonne is a one-row department with 1 and 2.
                d = new HN_Department(47, "__47 Lot-et-Garonne", "DEPARTMENT_47 LOT-ET-GARONNE", 0, 0);
                d.AddDistricts(new HN_Department(47001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 1, 2));
                m_departments.Add(d);
                #endregion //47 LOT-ET-GARONNE
                #region 48 LOZÈRE
                // Lozère is a one-row department with 2 and 2.
                d = new HN_Department(48, "__48 Lozère", "DEPARTMENT_48 LOZÈRE", 0, 0);
                d.AddDistricts(new HN_Department(48001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 2));
                m_departments.Add(d);
                #endregion //48 LOZÈRE
                #region 49 MAINE-ET-LOIRE
                // Maine-et-Loire is a one-row department with 2 and 1.
                d = new HN_Department(49, "__49 Maine-et-Loire", "DEPARTMENT_49 MAINE-ET-LOIRE", 0, 0);
                d.AddDistricts(new HN_Department(49001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //49 MAINE-ET-LOIRE
                #region 50 MANCHE
                // Manche is a one-row department with 2 and 1.
                d = new HN_Department(50, "__50 Manche", "DEPARTMENT_50 MANCHE", 0, 0);
                d.AddDistricts(new HN_Department(50001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //50 MANCHE
                #region 51 MARNE
                // Marne is a one-row department with 2 and 1.
                d = new HN_Department(51, "__51 Marne", "DEPARTMENT_51 MARNE", 0, 0);
                d.AddDistricts(new HN_Department(51001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //51 MARNE
                #region 52 HAUTE-MARNE
                // Haute-Marne is a one-row department with 2 and 1.
                d = new HN_Department(52, "__52 Haute-Marne", "DEPARTMENT_52 HAUTE-MARNE", 0, 0);
                d.AddDistricts(new HN_Department(52001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //52 HAUTE-MARNE
                #region 53 MAYENNE
                // Mayenne is a one-row department with 2 and 1.
                d = new HN_Department(53, "__53 Mayenne", "DEPARTMENT_53 MAYENNE", 0, 0);
                d.AddDistricts(new HN_Department(53001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //53 MAYENNE
                #region 54 MEURTHE-ET-MOSELLE
                // Meurthe-et-Moselle also passes a single 0 after its key, like Aude and Cantal.
                d = new HN_Department(54, "__54 Meurthe-et-Moselle", "DEPARTMENT_54 MEURTHE-ET-MOSELLE", 0);
                // Arracourt through Lunéville (54002 to 54008) are seven cantons sharing 2 and 3.
                d.AddDistricts(new HN_Department(54002, "__Arracourt", "CANTON_ARRACOURT", 2, 3));
                d.AddDistricts(new HN_Department(54003, "__Baccarat", "CANTON_BACCARAT", 2, 3));
                d.AddDistricts(new HN_Department(54004, "__Bayon", "CANTON_BAYON", 2, 3));
                d.AddDistricts(new HN_Department(54005, "__Blâmont", "CANTON_BLAMONT", 2, 3));
                d.AddDistricts(new HN_Department(54006, "__Gerbéviller", "CANTON_GERBEVILLER", 2, 3));
                d.AddDistricts(new HN_Department(54007, "__Haroué", "CANTON_HAROUE", 2, 3));
                d.AddDistricts(new HN_Department(54008, "__Lunéville (tous cantons)", "CANTON_LUNEVILLE_TOUS_CANTONS", 2, 3));
                // Badonviller and Cirey-sur-Vezouze switch the second number to 5.
                d.AddDistricts(new HN_Department(54009, "__Badonviller", "CANTON_BADONVILLER", 2, 5));
                d.AddDistricts(new HN_Department(54010, "__Cirey-sur-Vezouze", "CANTON_CIREY_SUR_VEZOUZE", 2, 5));
                // The catch-all uses 2 and 1, a value that none of the named cantons in this block
                // have.
                d.AddDistricts(new HN_Department(54001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //54 MEURTHE-ET-MOSELLE
                #region 55 MEUSE
                // Meuse lists Montmédy and Stenay with 2 and 5.
                d = new HN_Department(55, "__55 Meuse", "DEPARTMENT_55 MEUSE", 0, 0);
                d.AddDistricts(new HN_Department(55002, "__Montmédy", "CANTON_MONTMEDY", 2, 5));
                d.AddDistricts(new HN_Department(55003, "__Stenay", "CANTON_STENAY", 2, 5));
                // The catch-all uses 2 and 1, the same layout as Aisne.
                d.AddDistricts(new HN_Department(55001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //55 MEUSE
                #region 56 MORBIHAN
                // Morbihan is a one-row department with 3 and 1.
                d = new HN_Department(56, "__56 Morbihan", "DEPARTMENT_56 MORBIHAN", 0, 0);
                d.AddDistricts(new HN_Department(56001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 3, 1));
                m_departments.Add(d);
                #endregion //56 MORBIHAN
                #region 57 MOSELLE
                // Moselle lists twenty-one named cantons. Albestroff to Volmuster (seventeen) use
                // 2 and 3.
                d = new HN_Department(57, "__57 Moselle", "DEPARTMENT_57 MOSELLE", 0, 0);
                d.AddDistricts(new HN_Department(57001, "__Albestroff", "CANTON_ALBESTROFF", 2, 3));
                d.AddDistricts(new HN_Department(57002, "__Behren-lès-Forbach", "CANTON_BEHREN_LES_FORBACH", 2, 3));
                d.AddDistricts(new HN_Department(57003, "__Château-Salins", "CANTON_CHATEAU_SALINS", 2, 3));
                d.AddDistricts(new HN_Department(57004, "__Dieuze", "CANTON_DIEUZE", 2, 3));
                d.AddDistricts(new HN_Department(57005, "__Fénétrange", "CANTON_FENETRANGE", 2, 3));
                d.AddDistricts(new HN_Department(57006, "__Forbach", "CANTON_FORBACH", 2, 3));
                d.AddDistricts(new HN_Department(57007, "__Freyming-Merlebach", "CANTON_FREYMING_MERLEBACH", 2, 3));
                d.AddDistricts(new HN_Department(57008, "__Grostenquin", "CANTON_GROSTENQUIN", 2, 3));
                d.AddDistricts(new HN_Department(57009, "__Réchicourt-le-Château", "CANTON_RECHICOURT_LE_CHATEAU", 2, 3));
                d.AddDistricts(new HN_Department(57010, "__Rohrbach-lès-Bitche", "CANTON_ROHRBACH_LES_BITCHE", 2, 3));
                d.AddDistricts(new HN_Department(57011, "__Saint-Avold (tous cantons)", "CANTON_SAINT_AVOLD_TOUS_CANTONS", 2, 3));
                d.AddDistricts(new HN_Department(57012, "__Sarralbe", "CANTON_SERRALBE", 2, 3));
                d.AddDistricts(new HN_Department(57013, "__Sarreguemines", "CANTON_SARREGUEMINES", 2, 3));
                d.AddDistricts(new HN_Department(57014, "__Sarreguemines-Campagne", "CANTON_SARREGUEMINES_CAMPAGNE", 2, 3));
                d.AddDistricts(new HN_Department(57015, "__Stiring-Wendel", "CANTON_STIRING_WENDEL", 2, 3));
                d.AddDistricts(new HN_Department(57016, "__Vic-sur-Seille", "CANTON_VIC_SUR_SEILLE", 2, 3));
                d.AddDistricts(new HN_Department(57017, "__Volmuster", "CANTON_VOLMUSTER", 2, 3));
                // Bitche, Lorquin, Phalsbourg and Sarrebourg use 2 and 5 instead.
                d.AddDistricts(new HN_Department(57018, "__Bitche", "CANTON_BITCHE", 2, 5));
                d.AddDistricts(new HN_Department(57019, "__Lorquin", "CANTON_LORQUIN", 2, 5));
                d.AddDistricts(new HN_Department(57020, "__Phalsbourg", "CANTON_PHALSBOURG", 2, 5));
                d.AddDistricts(new HN_Department(57021, "__Sarrebourg", "CANTON_SARREBOURG", 2, 5));
                // The catch-all uses 2 and 1, as in Meurthe-et-Moselle and Meuse.
                d.AddDistricts(new HN_Department(57001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //57 MOSELLE
                #region 58 NIEVRE
                // Nièvre is a one-row department with 2 and 1.
                d = new HN_Department(58, "__58 Nièvre", "DEPARTMENT_58 NIÈVRE", 0, 0);
                d.AddDistricts(new HN_Department(58001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //58 NIEVRE
                #region 59 NORD
                // Nord lists twenty-five named cantons (59001 to 59025), all with 2 as their first
                // number and a pair.
                d = new HN_Department(59, "__59 Nord", "DEPARTMENT_59NORD", 0, 0);
                d.AddDistricts(new HN_Department(59001, "__Arleux", "CANTON_ARLEUX", 2, 1, 32, 71));
                d.AddDistricts(new HN_Department(59002, "__Anzin", "CANTON_ANZIN", 2, 1, 18, 95));
                // Five Nord cantons have 5 as their second number: Avesnes-sur-Helpe, Hautmont,
                // Maubeuge, Solre-le-Château and Trélon. The other twenty have 1.
                d.AddDistricts(new HN_Department(59003, "__Avesnes-sur-Helpe (tous cantons)", "CANTON_AVESNES-SUR-HELPE (TOUS CANTONS)", 2, 5, 143, 188));
                d.AddDistricts(new HN_Department(59004, "__Bavay", "CANTON_BAVAY", 2, 1, 108, 156));
                d.AddDistricts(new HN_Department(59005, "__Berlaimont", "CANTON_BERLAIMONT", 2, 1, 125, 172));
                d.AddDistricts(new HN_Department(59006, "__Bouchain", "CANTON_BOUCHAIN", 2, 1, 31, 100));
                d.AddDistricts(new HN_Department(59007, "__Cambrai (tous cantons)", "CANTON_CAMBRAI (TOUS CANTONS)", 2, 1, 41, 101));
                // Carnières's pair, 1 to 5, is small but still obeys the rule that the first value
                // is not above the second.
                d.AddDistricts(new HN_Department(59008, "__Carnières", "CANTON_CARNIÈRES", 2, 1, 1, 5));
                d.AddDistricts(new HN_Department(59009, "__Cateau-Cambrésis (le)", "CANTON_CATEAU-CAMBRÉSIS (LE)", 2, 1, 84, 157));
                d.AddDistricts(new HN_Department(59010, "__Clary", "CANTON_CLARY", 2, 1, 115, 152));
                d.AddDistricts(new HN_Department(59011, "__Condé-sur-l’Escaut", "CANTON_CONDÉ-SUR-L’ESCAUT", 2, 1, 10, 52));
                d.AddDistricts(new HN_Department(59012, "__Denain", "CANTON_DENAIN", 2, 1, 26, 115));
                d.AddDistricts(new HN_Department(59013, "__Douai (tous cantons)", "CANTON_DOUAI (TOUS CANTONS)", 2, 1, 16, 38));
                d.AddDistricts(new HN_Department(59014, "__Hautmont", "CANTON_HAUTMONT", 2, 5, 123, 184));
                d.AddDistricts(new HN_Department(59015, "__Landrecies", "CANTON_LANDRECIES", 2, 1, 130, 179));
                d.AddDistricts(new HN_Department(59016, "__Marchiennes", "CANTON_MARCHIENNES", 2, 1, 15, 21));
                d.AddDistricts(new HN_Department(59017, "__Marcoing", "CANTON_MARCOING", 2, 1, 51, 127));
                d.AddDistricts(new HN_Department(59018, "__Maubeuge (tous cantons)", "CANTON_MAUBEUGE (TOUS CANTONS)", 2, 5, 122, 167));
                d.AddDistricts(new HN_Department(59019, "__Solre-le-Château", "CANTON_SOLRE-LE-CHÂTEAU", 2, 5, 168, 236));
                d.AddDistricts(new HN_Department(59020, "__Orchies", "CANTON_ORCHIES", 2, 1, 22, 49));
                d.AddDistricts(new HN_Department(59021, "__Quesnoy (le) (tous cantons)", "CANTON_QUESNOY (LE) (TOUS CANTONS)", 2, 1, 82, 138));
                d.AddDistricts(new HN_Department(59022, "__Saint-Amand-les-Eaux (tous cantons)", "CANTON_SAINT-AMAND-LES-EAUX (TOUS CANTONS)", 2, 1, 14, 39));
                d.AddDistricts(new HN_Department(59023, "__Solesmes", "CANTON_SOLESMES", 2, 1, 62, 139));
                d.AddDistricts(new HN_Department(59024, "__Trélon", "CANTON_TRÉLON", 2, 5, 170, 251));
                d.AddDistricts(new HN_Department(59025, "__Valenciennes (tous cantons)", "CANTON_VALENCIENNES (TOUS CANTONS)", 2, 1, 17, 56));
                // The catch-all uses 3 and 1.
                d.AddDistricts(new HN_Department(59026, "__Tous les autres cantons", "CANTON_TOUS LES AUTRES CANTONS", 3, 1));
                m_departments.Add(d);
                #endregion //59 NORD
                #region 60 OISE
                // Oise is a one-row department with 2 and 1.
                d = new HN_Department(60, "__60 Oise", "DEPARTMENT_60 OISE", 0, 0);
                d.AddDistricts(new HN_Department(60001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //60 OISE
                #region 61 ORNE
                // Orne is a one-row department with 2 and 1.
                d = new HN_Department(61, "__61 Orne", "DEPARTMENT_61 ORNE", 0, 0);
                d.AddDistricts(new HN_Department(61001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //61 ORNE
                #region 62 PAS-DE-CALAIS
                // Pas-de-Calais lists five named cantons with 2, 1 and a pair.
                d = new HN_Department(62, "__62 Pas-de-Calais", "DEPARTMENT_62PAS-DE-CALAIS", 0, 0);
                d.AddDistricts(new HN_Department(62001, "__Bapaume", "CANTON_BAPAUME", 2, 1, 108, 137));
                d.AddDistricts(new HN_Department(62002, "__Bertincourt", "CANTON_BERTINCOURT", 2, 1, 92, 133));
                d.AddDistricts(new HN_Department(62003, "__Croisilles", "CANTON_CROISILLES", 2, 1, 64, 114));
                d.AddDistricts(new HN_Department(62004, "__Marquion", "CANTON_MARQUION", 2, 1, 43, 79));
                d.AddDistricts(new HN_Department(62005, "__Vitry-en-Artois", "CANTON_VITRY-EN-ARTOIS", 2, 1, 41, 72));
                // The catch-all uses 3 and 1, the same layout as Nord.
                d.AddDistricts(new HN_Department(62006, "__Tous les autres cantons", "CANTON_TOUS LES AUTRES CANTONS", 3, 1));
                m_departments.Add(d);
                #endregion //62 PAS-DE-CALAIS
                #region 63 PUY-DE-DOME
                // Puy-de-Dôme is a one-row department with 2 and 2.
                d = new HN_Department(63, "__63 Puy-de-Dôme", "DEPARTMENT_63 PUY-DE-DÔME", 0, 0);
                d.AddDistricts(new HN_Department(63001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 2));
                m_departments.Add(d);
                #endregion //63 PUY-DE-DOME
                #region 64 Pyrenees-Atlantique
                // Pyrénées-Atlantiques is a one-row department with 2 and 2.
                d = new HN_Department(64, "__64 PYRÉNÉES-ATLANTIQUES", "DEPARTMENT_64 PYRÉNÉES-ATLANTIQUES", 0, 0);
                d.AddDistricts(new HN_Department(64001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 2));
                m_departments.Add(d);
                #endregion //64 Pyrenees-Atlantique
                #region 65 Hautes-Pyrenees
                // Hautes-Pyrénées is a one-row department with 1 and 1. Vienne is the only other
                // one-row department with that combination.
                d = new HN_Department(65, "__65 Hautes-Pyrénées", "DEPARTMENT_65 HAUTES-PYRÉNÉES", 0, 0);
                d.AddDistricts(new HN_Department(65001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 1, 1));
                m_departments.Add(d);
                #endregion //65 Hautes-Pyrenees
                #region 66 Pyrenees-Orientales
                // Pyrénées-Orientales lists Mont-Louis, Olette and Saillegouse with 3 and 6.
                d = new HN_Department(66, "__66 Pyrénées-Orientales", "DEPARTMENT_66 PYRÉNÉES-ORIENTALES", 0, 0);
                d.AddDistricts(new HN_Department(66002, "__Mont-Louis", "CANTON_MONT_LOUIS", 3, 6));
                d.AddDistricts(new HN_Department(66003, "__Olette", "CANTON_OLETTE", 3, 6));
                d.AddDistricts(new HN_Department(66004, "__Saillegouse", "CANTON_SAILLEGOUSE", 3, 6));
                // The catch-all uses 3 and 7. This is the only use of 7 outside the Aude block.
                d.AddDistricts(new HN_Department(66001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 3, 7));
                m_departments.Add(d);
                #endregion //66 Pyrenees-Orientales
                #region 67 BAS-RHIN
                // Bas-Rhin lists two named cantons, Drulingen and Sarre-Union.
                d = new HN_Department(67, "__67 Bas-Rhin", "DEPARTMENT_67 BAS-RHIN", 0, 0);
                // Both named cantons use 2 and 3, the same combination as the neighbouring Moselle
                // cantons.
                d.AddDistricts(new HN_Department(67002, "__Drulingen", "CANTON_DRULINGEN", 2, 3));
                d.AddDistricts(new HN_Department(67003, "__Sarre-Union", "CANTON_SARRE_UNION", 2, 3));
                d.AddDistricts(new HN_Department(67001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2));
                m_departments.Add(d);
                #endregion //67 BAS-RHIN
                #region 68 HAUT-RHIN
                // Haut-Rhin is a one-row department with 2 and 5.
                d = new HN_Department(68, "__68 Haut-Rhin", "DEPARTMENT_68 HAUT-RHIN", 0, 0);
                d.AddDistricts(new HN_Department(68001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 5));
                m_departments.Add(d);
                #endregion //68 HAUT-RHIN
                #region 69 RHÔNE
                // Rhône is a one-row department with 2 and 2.
                d = new HN_Department(69, "__69 Rhône", "DEPARTMENT_69 RHÔNE", 0, 0);
                d.AddDistricts(new HN_Department(69001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 2));
                m_departments.Add(d);
                #endregion //69 RHÔNE
                #region 70 HAUTE-SAONE
                // Haute-Saône lists eleven cantons with pairs, then six without, then a catch-all.
                d = new HN_Department(70, "__70 Haute-Saone", "DEPARTMENT_70LANDES", 0, 0);
                // Autrey-lès-Gray through Scey-sur-Saône (70001 to 70011) use 1 and 3 with pairs
                // starting between 187 and 247.
                d.AddDistricts(new HN_Department(70001, "__Autrey-lès-Gray,", "CANTON_AUTREY-LÈS-GRAY,", 1, 3, 192, 254));
                d.AddDistricts(new HN_Department(70002, "__Champlitte", "CANTON_CHAMPLITTE", 1, 3, 208, 379));
                d.AddDistricts(new HN_Department(70003, "__Dampierre-sur-Salon", "CANTON_DAMPIERRE-SUR-SALON", 1, 3, 192, 270));
                d.AddDistricts(new HN_Department(70004, "__Fresne-Saint-Mamès", "CANTON_FRESNE-SAINT-MAMÈS", 1, 3, 200, 262));
                d.AddDistricts(new HN_Department(70005, "__Gray", "CANTON_GRAY", 1, 3, 187, 249));
                d.AddDistricts(new HN_Department(70006, "__Gy", "CANTON_GY", 1, 3, 198, 380));
                d.AddDistricts(new HN_Department(70007, "__Marnay", "CANTON_MARNAY", 1, 3, 189, 324));
                d.AddDistricts(new HN_Department(70008, "__Montbozon", "CANTON_MONTBOZON", 1, 3, 237, 319));
                d.AddDistricts(new HN_Department(70009, "__Pesmes", "CANTON_PESMES", 1, 3, 187, 291));
                d.AddDistricts(new HN_Department(70010, "__Rioz", "CANTON_RIOZ", 1, 3, 247, 402));
                d.AddDistricts(new HN_Department(70011, "__Scey-sur-Saône-et-Saint-Albin", "CANTON_SCEY-SUR-SAÔNE-ET-SAINT-ALBIN", 1, 3, 204, 354));
                // Champagney to Villersexel (70013 to 70018) use 2 and 5 with no pair.
                d.AddDistricts(new HN_Department(70013, "__Champagney", "CANTON_CHAMPAGNEY", 2, 5));
                d.AddDistricts(new HN_Department(70014, "__Faucogney-et-la-Mer", "CANTON_FAUCOGNEY_ET_LA_MER", 2, 5));
                d.AddDistricts(new HN_Department(70015, "__Héricourt", "CANTON_HERICOURT", 2, 5));
                d.AddDistricts(new HN_Department(70016, "__Lure (tous cantons)", "CANTON_LURE_TOUS_CANTONS", 2, 5));
                d.AddDistricts(new HN_Department(70017, "__Mélisey", "CANTON_MELISEY", 2, 5));
                d.AddDistricts(new HN_Department(70018, "__Villersexel", "CANTON_VILLERSEXEL", 2, 5));
                // The catch-all takes id 70012, which lies between the two groups above, and uses
                // 2 and 3.
                d.AddDistricts(new HN_Department(70012, "__Tous les autres cantons", "CANTON_TOUS LES AUTRES CANTONS", 2, 3));
                m_departments.Add(d);
                #endregion //70 HAUTE-SAONE
                #region 71 SAONE-ET-LOIRE
                // Saône-et-Loire lists eight named cantons (71002 to 71009), all with 2 and 3.
                d = new HN_Department(71, "__71 Saône-et-Loire", "DEPARTMENT_71 SAÔNE-ET-LOIRE", 0, 0);
                d.AddDistricts(new HN_Department(71002, "__Beaurepaire-en-Bresse", "CANTON_BEAUREPAIRE_EN_BRESSE", 2, 3));
                d.AddDistricts(new HN_Department(71003, "__Cuiseaux", "CANTON_CUISEAUX", 2, 3));
                d.AddDistricts(new HN_Department(71004, "__Cuisery", "CANTON_CUISERY", 2, 3));
                d.AddDistricts(new HN_Department(71005, "__Louhans", "CANTON_LOUHANS", 2, 3));
                d.AddDistricts(new HN_Department(71006, "__Montpont-en-Bresse", "CANTON_MONTPONT_EN_BRESSE", 2, 3));
                d.AddDistricts(new HN_Department(71007, "__Montret Pierre-de-Bresse", "CANTON_MONTRET_PIERRE_DE_BRESSE", 2, 3));
                d.AddDistricts(new HN_Department(71008, "__Saint-Germain-du-Bois", "CANTON_SAINT_GETRMAIN_DU_BOIS", 2, 3));
                d.AddDistricts(new HN_Department(71009, "__Tournus", "CANTON_TOURNUS", 2, 3));
                // The catch-all uses 2 and 2.
                d.AddDistricts(new HN_Department(71001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 2));
                m_departments.Add(d);
                #endregion //71 SAONE-ET-LOIRE
                #region 72 SARTHE
                // Sarthe is a one-row department with 2 and 1.
                d = new HN_Department(72, "__72 Sarthe", "DEPARTMENT_72 SARTHE", 0, 0);
                d.AddDistricts(new HN_Department(72001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //72 SARTHE
                #region 73 SAVOIE
                // Savoie lists eighteen named cantons (73002 to 73019), all with 1 and 8.
                d = new HN_Department(73, "__73 Savoie", "DEPARTMENT_73 SAVOIE", 0, 0);
                d.AddDistricts(new HN_Department(73002, "__Aiguebelle", "CANTON_AIGUEBELLE", 1, 8));
                d.AddDistricts(new HN_Department(73003, "__Aime", "CANTON_AIME", 1, 8));
                d.AddDistricts(new HN_Department(73004, "__Albertville (tous cantons)", "CANTON_ALBERTVILLE_TOUS_CANTONS", 1, 8));
                d.AddDistricts(new HN_Department(73005, "__Beaufort", "CANTON_BEAUFORT", 1, 8));
                d.AddDistricts(new HN_Department(73006, "__Bourg-St-Maurice", "CANTON_BOURG_ST_MAURICE", 1, 8));
                d.AddDistricts(new HN_Department(73007, "__Bozel", "CANTON_BOZEL", 1, 8));
                d.AddDistricts(new HN_Department(73008, "__Châtelard (le)", "CANTON_CHATELARD_LE", 1, 8));
                d.AddDistricts(new HN_Department(73009, "__Chambre (la)", "CANTON_CHAMBRE_LA", 1, 8));
                d.AddDistricts(new HN_Department(73010, "__Chamoux-sur-Gelon", "CANTON_CHAMOUX_SUR_GELON", 1, 8));
                d.AddDistricts(new HN_Department(73011, "__Grésy-sur-Isère", "CANTON_GRESY_SUR_ISERE", 1, 8));
                d.AddDistricts(new HN_Department(73012, "__Lanslebourg-Mont-Cenis", "CANTON_LANSLEBOURG_MONT_CENIS", 1, 8));
                d.AddDistricts(new HN_Department(73013, "__Modane", "CANTON_MODANE", 1, 8));
                d.AddDistricts(new HN_Department(73014, "__Moutiers", "CANTON_MOUTIERS", 1, 8));
                d.AddDistricts(new HN_Department(73015, "__St-Jean-de-Maurienne", "CANTON_ST_JEAN_DE_MAURIENNE", 1, 8));
                d.AddDistricts(new HN_Department(73016, "__St-Michel-de-Maurienne", "CANTON_ST_MICHEL_DE_MAURIENNE", 1, 8));
                d.AddDistricts(new HN_Department(73017, "__St-Pierre-d’Albigny", "CANTON_ST_PIERRE_D_ALBIGNY", 1, 8));
                d.AddDistricts(new HN_Department(73018, "__Rochette (la)", "CANTON_ROCHETTE_LA", 1, 8));
                d.AddDistricts(new HN_Department(73019, "__Ugine", "CANTON_UGINE", 1, 8));
                // The catch-all uses 1 and 6, the reverse of Haute-Savoie below.
                d.AddDistricts(new HN_Department(73001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 1, 6));
                m_departments.Add(d);
                #endregion //73 SAVOIE
                #region 74 HAUTE-SAVOIE
                // Haute-Savoie lists ten named cantons (74002 to 74011), all with 1 and 6.
                d = new HN_Department(74, "__74 Haute-Savoie", "DEPARTMENT_74 HAUTE-SAVOIE", 0, 0);
                d.AddDistricts(new HN_Department(74002, "__Alby-sur-Chéran", "CANTON_ALBY_SUR_CHERAN", 1, 6));
                d.AddDistricts(new HN_Department(74003, "__Annemasse (tous cantons)", "CANTON_ANNEMASSE_TOUS_CANTONS", 1, 6));
                d.AddDistricts(new HN_Department(74004, "__Boëge", "CANTON_BOEGE", 1, 6));
                d.AddDistricts(new HN_Department(74005, "__Cruseilles", "CANTON_CRUSEILLES", 1, 6));
                d.AddDistricts(new HN_Department(74006, "__Frangy", "CANTON_FRANGRY", 1, 6));
                d.AddDistricts(new HN_Department(74007, "__Douvaine", "CANTON_DOUVAINE", 1, 6));
                d.AddDistricts(new HN_Department(74008, "__Reignier", "CANTON_REIGNIER", 1, 6));
                d.AddDistricts(new HN_Department(74009, "__Rumilly", "CANTON_RUMILLY", 1, 6));
                d.AddDistricts(new HN_Department(74010, "__St-Julien-en-Genevois", "CANTON_ST_JULIEN_EN_GENEVOIS", 1, 6));
                d.AddDistricts(new HN_Department(74011, "__Seyssel", "CANTON_SEYSSEL", 1, 6));
                // The catch-all uses 1 and 8, so here the named cantons carry 6 and the rest carry
                // 8.
                d.AddDistricts(new HN_Department(74001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 1, 8));
                m_departments.Add(d);
                #endregion //74 HAUTE-SAVOIE
                #region 75 PARIS
                // Paris is a one-row department with 2 and 1.
                d = new HN_Department(75, "__75 Paris", "DEPARTMENT_75 PARIS", 0, 0);
                d.AddDistricts(new HN_Department(75001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //75 PARIS
                #region 76 SEINE-MARITIME
                // Seine-Maritime lists nine named cantons with 1, 1 and a pair. Dieppe and
                // Saint-Valery-en-Caux start their pairs at 0.
                d = new HN_Department(76, "__76 Seine-Maritime", "DEPARTMENT_76SEINE-MARITIME", 0, 0);
                d.AddDistricts(new HN_Department(76001, "__Bacqueville-en-Caux", "CANTON_BACQUEVILLE-EN-CAUX", 1, 1, 45, 124));
                d.AddDistricts(new HN_Department(76002, "__Blangy-sur-Bresle", "CANTON_BLANGY-SUR-BRESLE", 1, 1, 42, 216));
                d.AddDistricts(new HN_Department(76003, "__Cany-Barville", "CANTON_CANY-BARVILLE", 1, 1, 10, 126));
                d.AddDistricts(new HN_Department(76004, "__Eu", "CANTON_EU", 1, 1, 2, 140));
                d.AddDistricts(new HN_Department(76005, "__Dieppe (tous cantons)", "CANTON_DIEPPE (TOUS CANTONS)", 1, 1, 0, 94));
                d.AddDistricts(new HN_Department(76006, "__Envermeu", "CANTON_ENVERMEU", 1, 1, 24, 154));
                d.AddDistricts(new HN_Department(76007, "__Fontaine-le-Dun", "CANTON_FONTAINE-LE-DUN", 1, 1, 44, 100));
                d.AddDistricts(new HN_Department(76008, "__Offranville", "CANTON_OFFRANVILLE", 1, 1, 8, 92));
                d.AddDistricts(new HN_Department(76009, "__Saint-Valery-en-Caux", "CANTON_SAINT-VALERY-EN-CAUX", 1, 1, 0, 80));
                // The catch-all raises the first number to 2 and keeps 1, matching Côte-d’Or's
                // layout.
                d.AddDistricts(new HN_Department(76010, "__Tous les autres cantons", "CANTON_TOUS LES AUTRES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //76 SEINE-MARITIME
                #region 77 SEINE-ET-MARNE
                // Seine-et-Marne is a one-row department with 2 and 1.
                d = new HN_Department(77, "__77 Seine-et-Marne", "DEPARTMENT_77 SEINE-ET-MARNE", 0, 0);
                d.AddDistricts(new HN_Department(77001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //77 SEINE-ET-MARNE
                #region 78 Yvelines
                // Yvelines is a one-row department with 2 and 1.
                d = new HN_Department(78, "__78 Yvelines", "DEPARTMENT_78 YVELINES", 0, 0);
                d.AddDistricts(new HN_Department(78001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //78 Yvelines
                #region 79 Deux-Sevres
                // Deux-Sèvres is a one-row department with 2 and 1.
                d = new HN_Department(79, "__79 Deux-Sèvres", "DEPARTMENT_79 DEUX-SÈVRES", 0, 0);
                d.AddDistricts(new HN_Department(79001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //79 Deux-Sevres
                #region 80 Somme
                // Somme lists thirteen named cantons (80001 to 80013) with 2 and 1, followed by a
                // catch-all.
                d = new HN_Department(80, "__80 Somme", "DEPARTMENT_80SOMME", 0, 0);
                // Ailly-sur-Noye's pair is 43 to 143. The Somme pairs start between 32 and 83.
                d.AddDistricts(new HN_Department(80001, "__Ailly-sur-Noye", "CANTON_Ailly-sur-Noye", 2, 1, 43, 143));
                d.AddDistricts(new HN_Department(80002, "__Albert", "CANTON_Albert", 2, 1, 42, 121));
                d.AddDistricts(new HN_Department(80003, "__Bray-sur-Somme", "CANTON_Bray-sur-Somme", 2, 1, 32, 122));
                d.AddDistricts(new HN_Department(80004, "__Chaulnes", "CANTON_Chaulnes", 2, 1, 80, 104));
                d.AddDistricts(new HN_Department(80005, "__Combles", "CANTON_Combles", 2, 1, 83, 153));
                d.AddDistricts(new HN_Department(80006, "__Ham", "CANTON_Ham", 2, 1, 57, 84));
                d.AddDistricts(new HN_Department(80007, "__Montdidier", "CANTON_Montdidier", 2, 1, 55, 113));
                d.AddDistricts(new HN_Department(80008, "__Moreil", "CANTON_Moreil", 2, 1));
                d.AddDistricts(new HN_Department(80009, "__Nesle", "CANTON_Nesle", 2, 1, 57, 82));
                d.AddDistricts(new HN_Department(80010, "__Péronne", "CANTON_Péronne", 2, 1, 47, 117));
                d.AddDistricts(new HN_Department(80011, "__Roisel", "CANTON_Roisel", 2, 1, 67, 142));
                d.AddDistricts(new HN_Department(80012, "__Rosières-en-Santerre", "CANTON_Rosières-en-Santerre", 2, 1, 70, 106));
                d.AddDistricts(new HN_Department(80013, "__Roye", "CANTON_Roye", 2, 1, 67, 96));
                // The catch-all uses 3 and 1.
                d.AddDistricts(new HN_Department(80014, "__Tous les autres cantons", "CANTON_TOUS LES AUTRES CANTONS", 3, 1));
                m_departments.Add(d);
                #endregion //80 Somme
                #region 81 Tarn
                // Tarn lists eleven cantons with pairs, then four without, then a catch-all. Ids
                // 81012 and 81013 are not used.
                d = new HN_Department(81, "__81 Tarn", "DEPARTMENT_81TARN", 0, 0);
                // Cadalen through Vaour (81001 to 81011) use 1, 2 and a pair. Vaour's pair, 240 to
                // 507, is the highest in this block.
                d.AddDistricts(new HN_Department(81001, "__Cadalen", "CANTON_Cadalen", 1, 2, 163, 325));
                d.AddDistricts(new HN_Department(81002, "__Castelnau-de-Montmiral", "CANTON_Castelnau-de-Montmiral", 1, 2, 153, 485));
                d.AddDistricts(new HN_Department(81003, "__Cordes-sur-Ciel", "CANTON_Cordes-sur-Ciel", 1, 2, 159, 320));
                d.AddDistricts(new HN_Department(81004, "__Gaillac", "CANTON_Gaillac", 1, 2, 105, 288));
                d.AddDistricts(new HN_Department(81005, "__Graulhet", "CANTON_Graulhet", 1, 2, 126, 373));
                d.AddDistricts(new HN_Department(81006, "__Lavaur", "CANTON_Lavaur", 1, 2, 105, 274));
                d.AddDistricts(new HN_Department(81007, "__Lisle-sur-Tarn", "CANTON_Lisle-sur-Tarn", 1, 2, 95, 285));
                d.AddDistricts(new HN_Department(81008, "__Rabastens", "CANTON_Rabastens", 1, 2, 95, 252));
                d.AddDistricts(new HN_Department(81009, "__Saint-Paul-Cap-de-Joux", "CANTON_Saint-Paul-Cap-de-Joux", 1, 2, 127, 300));
                d.AddDistricts(new HN_Department(81010, "__Salvagnac", "CANTON_Salvagnac", 1, 2, 139, 280));
                d.AddDistricts(new HN_Department(81011, "__Vaour", "CANTON_Vaour", 1, 2, 240, 507));
                // Dourgne, Labruguière, Mazamet and Saint-Amans-Soult use 2 and 6 with no pair.
                d.AddDistricts(new HN_Department(81015, "__Dourgne", "CANTON_DOURGNE", 2, 6));
                d.AddDistricts(new HN_Department(81016, "__Labruguière", "CANTON_LABRUGUIERE", 2, 6));
                d.AddDistricts(new HN_Department(81017, "__Mazamet (tous cantons)", "CANTON_MAZAMET_TOUS_CANTONS", 2, 6));
                d.AddDistricts(new HN_Department(81018, "__Saint-Amans-Soult", "CANTON_SAINT_AMANS_SOULT", 2, 6));
                // The catch-all uses 2 and 2, a combination that no named Tarn canton has.
                d.AddDistricts(new HN_Department(81014, "__Tous les autres cantons", "CANTON_TOUS LES AUTRES CANTONS", 2, 2));
                m_departments.Add(d);
                #endregion //81 Tarn
                #region 82 Tarn-et-Garonne
                // Tarn-et-Garonne is a one-row department with 1 and 2.
                d = new HN_Department(82, "__82 Tarn-et-Garonne", "DEPARTMENT_82 TARN-ET-GARONNE", 0, 0);
                d.AddDistricts(new HN_Department(82001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 1, 2));
                m_departments.Add(d);
                #endregion //82 Tarn-et-Garonne
                #region 83 Var
                // Var also passes a single 0 after its key. It lists twelve named cantons (83002
                // to 83013), all with 2 and 6.
                d = new HN_Department(83, "__83 Var", "DEPARTMENT_83 VAR", 0);
                d.AddDistricts(new HN_Department(83002, "__Barjols", "CANTON_BARJOLS", 2, 6));
                d.AddDistricts(new HN_Department(83003, "__Besse-sur-Issole", "CANTON_BESSE_SUR_ISSOLE", 2, 6));
                d.AddDistricts(new HN_Department(83004, "__Brignoles", "CANTON_BRIGNOLES", 2, 6));
                d.AddDistricts(new HN_Department(83005, "__Cotignac", "CANTON_COTIGNAC", 2, 6));
                d.AddDistricts(new HN_Department(83006, "__Fréjus", "CANTON_FREJUS", 2, 6));
                d.AddDistricts(new HN_Department(83007, "__Grimaud", "CANTON_GRIMAUD", 2, 6));
                d.AddDistricts(new HN_Department(83008, "__Lorgues", "CANTON_LORGUES", 2, 6));
                d.AddDistricts(new HN_Department(83009, "__Luc (Le)", "CANTON_LUC_LE", 2, 6));
                d.AddDistricts(new HN_Department(83010, "__Muy (le)", "CANTON_MUY_LE", 2, 6));
                d.AddDistricts(new HN_Department(83011, "__Saint-Maximin-la-Sainte-Baume", "CANTON_SAINT_MAXIMIN_LA_SAINTE_BAUME", 2, 6));
                d.AddDistricts(new HN_Department(83012, "__Saint-Raphaël", "CANTON_SAINT_RAPHAEL", 2, 6));
                d.AddDistricts(new HN_Department(83013, "__Saint-Tropez", "CANTON_SAINT_TROPEZ", 2, 6));
                // The catch-all uses 2 and 2.
                d.AddDistricts(new HN_Department(83001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 2));
                m_departments.Add(d);
                #endregion //83 Var
                #region 84 Vaucluse
                // Vaucluse names only Valréas, with 2 and 6.
                d = new HN_Department(84, "__84 Vaucluse", "DEPARTMENT_84 VAUCLUSE", 0, 0);
                d.AddDistricts(new HN_Department(84002, "__Valréas", "CANTON_VALREAS", 2, 6));
                // The catch-all uses 2 and 4, the same second number as the Gard entries.
                d.AddDistricts(new HN_Department(84001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 4));
                m_departments.Add(d);
                #endregion //84 Vaucluse
                #region 85 Vendee
                // Vendée is a one-row department with 3 and 1.
                d = new HN_Department(85, "__85 Vendée", "DEPARTMENT_85 VENDÉE", 0, 0);
                d.AddDistricts(new HN_Department(85001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 3, 1));
                m_departments.Add(d);
                #endregion //85 Vendee
                #region 86 Vienne
                // Vienne is a one-row department with 1 and 1.
                d = new HN_Department(86, "__86 Vienne", "DEPARTMENT_86 VIENNE", 0, 0);
                d.AddDistricts(new HN_Department(86001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 1, 1));
                m_departments.Add(d);
                #endregion //86 Vienne
                #region 87 Haute-Vienne
                // Haute-Vienne is a one-row department with 1 and 2.
                d = new HN_Department(87, "__87 Haute-Vienne", "DEPARTMENT_87 HAUTE-VIENNE", 0, 0);
                d.AddDistricts(new HN_Department(87001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 1, 2));
                m_departments.Add(d);
                #endregion //87 Haute-Vienne
                #region 88 Vosges
                // Vosges lists nineteen named cantons in two groups, followed by a catch-all.
                d = new HN_Department(88, "__88 Vosges", "DEPARTMENT_88 VOSGES", 0, 0);
                // Bulgnéville to Vittel (88002 to 88008) use 2 and 2.
                d.AddDistricts(new HN_Department(88002, "__Bulgnéville", "CANTON_BULGNEVILLE", 2, 2));
                d.AddDistricts(new HN_Department(88003, "__Châtenois", "CANTON_CHATENOIS", 2, 2));
                d.AddDistricts(new HN_Department(88004, "__Coussey", "CANTON_COUSSEY", 2, 2));
                d.AddDistricts(new HN_Department(88005, "__Lamarche", "CANTON_LAMARCHE", 2, 2));
                d.AddDistricts(new HN_Department(88006, "__Mirecourt", "CANTON_MIRECOURT", 2, 2));
                d.AddDistricts(new HN_Department(88007, "__Neufchâteau", "CANTON_NEUFCHATEAU", 2, 2));
                d.AddDistricts(new HN_Department(88008, "__Vittel", "CANTON_VITTEL", 2, 2));
                // Bains-les-Bains to Xertigny (88009 to 88020) are twelve cantons using 2 and 3.
                d.AddDistricts(new HN_Department(88009, "__Bains-les-Bains", "CANTON_BAINS_LES_BAINS", 2, 3));
                d.AddDistricts(new HN_Department(88010, "__Bruyères", "CANTON_BRUYERES", 2, 3));
                d.AddDistricts(new HN_Department(88011, "__Charmes", "CANTON_CHARMES", 2, 3));
                d.AddDistricts(new HN_Department(88012, "__Châtel-sur-Moselle", "CANTON_CHATEL_SUR_MOSELLE", 2, 3));
                d.AddDistricts(new HN_Department(88013, "__Darney", "CANTON_DARNEY", 2, 3));
                d.AddDistricts(new HN_Department(88014, "__Dompaire", "CANTON_DOMPAIRE", 2, 3));
                d.AddDistricts(new HN_Department(88015, "__Epinal (tous cantons)", "CANTON_EPINAL_TOUS_CANTONS", 2, 3));
                d.AddDistricts(new HN_Department(88016, "__Monthureux-sur-Saône", "CANTON_MONTHUREUX_SUR_SAONE", 2, 3));
                d.AddDistricts(new HN_Department(88017, "__Plombières-les-Bains", "CANTON_PLOMBIERES_LES_BAINS", 2, 3));
                d.AddDistricts(new HN_Department(88018, "__Rambervillers", "CANTON_RAMBERVILLERS", 2, 3));
                d.AddDistricts(new HN_Department(88019, "__Remiremont", "CANTON_REMIREMONT", 2, 3));
                d.AddDistricts(new HN_Department(88020, "__Xertigny", "CANTON_XERTIGNY", 2, 3));
                // The catch-all uses 2 and 6, a second number that none of the named Vosges
                // cantons have.
                d.AddDistricts(new HN_Department(88001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 6));
                m_departments.Add(d);
                #endregion //88 Vosges
                #region 89 Yonne
                // Yonne is a one-row department with 2 and 1.
                d = new HN_Department(89, "__89 Yonne", "DEPARTMENT_89 YONNE", 0, 0);
                d.AddDistricts(new HN_Department(89001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //89 Yonne
                #region 90 Territoire de Belfort
                // Territoire de Belfort is a one-row department with 2 and 6.
                d = new HN_Department(90, "__90 Territoire de Belfort", "DEPARTMENT_90 TERRITOIRE DE BELFORT", 0, 0);
                d.AddDistricts(new HN_Department(90001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 6));
                m_departments.Add(d);
                #endregion //90 Territoire de Belfort
                #region 91 Essonne
                // Essonne is a one-row department with 2 and 1. The four blocks that follow repeat
                // the same shape.
                d = new HN_Department(91, "__91 Essonne", "DEPARTMENT_91 ESSONNE", 0, 0);
                d.AddDistricts(new HN_Department(91001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //91 Essonne
                #region 92 Hauts-de-Seine
                d = new HN_Department(92, "__92 Hauts-de-Seine", "DEPARTMENT_92 HAUTS-DE-SEINE", 0, 0);
                d.AddDistricts(new HN_Department(92001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //92 Hauts-de-Seine
                #region 93 Seine-Saint-Denis
                d = new HN_Department(93, "__93 Seine-Saint-Denis", "DEPARTMENT_93 Seine-Saint-Denis", 0, 0);
                d.AddDistricts(new HN_Department(93001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //93 Seine-Saint-Denis
                #region 94 Val-de-Marne
                d = new HN_Department(94, "__94 Val-de-Marne", "DEPARTMENT_94 VAL-DE-MARNE", 0, 0);
                d.AddDistricts(new HN_Department(94001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                m_departments.Add(d);
                #endregion //94 Val-de-Marne
                #region 95 Val d'Oise
                // Val-d'Oise is the last block, so m_departments ends with this entry once
                // FillData returns.
                d = new HN_Department(95, "__95 Val-d'Oise", "DEPARTMENT_95 VAL-D'OISE", 0, 0);
                d.AddDistricts(new HN_Department(95001, "__Tous les cantons", "CANTON_TOUS LES CANTONS", 2, 1));
                // This final Add completes the table. No department numbered above 95 is added
                // here.
                m_departments.Add(d);
                #endregion //95 Val d'Oise
            }
        }                        
    }
}
