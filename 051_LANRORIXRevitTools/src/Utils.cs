/*
 * Static helpers for Revit documents that find elements, families, symbols, instances and levels,
 * and that write parameter values. The typed SetParameter methods share one pattern: the element
 * and name overloads look the parameter up and pass it to the Parameter overloads, which report
 * whether a value was written. Shared parameters follow a fixed order. CreateOrSetSharedParameter
 * first tries SetSharedParameterValue. If no parameter of that name exists, AddSharedParamToFile
 * adds a definition to the application's shared parameter file, opened or created by
 * OpenSharedParamFile, and binds it, and then the value is set again.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using System.Windows.Forms;

namespace LANRORIX.RevitTools
{
    /// <summary>
    /// common utils
    /// </summary>
    public class Utils
    {
        public static Autodesk.Revit.DB.Category s_category;

        /// <summary>
        /// Find an element by id.
        /// </summary>
        public static Element FindElement(Document document, string elementId)
        {
            Element foundElement = null;
            // Any exception from GetElement is swallowed, so a failed lookup and a missing element
            // both give null.
            try {
                foundElement = document.GetElement(elementId);
            } catch (Exception) {
            }
            return foundElement;
        }

        /// <summary>
        /// Find a family by name & category.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="familyName"></param>
        /// <param name="category"></param>
        /// <returns></returns>

        public static Family FindFamily(Document document, string familyName, BuiltInCategory category)
        {
            Family foundFamily = null;

            // The class and category filters are combined with AND, so only FamilySymbol elements
            // of the given category are collected.
            FilteredElementCollector collector = new FilteredElementCollector(document);
            IList<ElementFilter> filterList = new List<ElementFilter>();
            filterList.Add(new ElementClassFilter(typeof(FamilySymbol)));
            filterList.Add(new ElementCategoryFilter(category));
            LogicalAndFilter elementClassFilter = new LogicalAndFilter(filterList);
            IList<Element> familySymbolElements = collector.WherePasses(elementClassFilter).ToElements();
            // Returns the Family of the first symbol whose family name matches exactly, case
            // included. Returns null when no symbol matches. The cast is not null-checked because
            // the class filter admits only FamilySymbol elements.
            foreach (Element element in familySymbolElements)
            {
                FamilySymbol familySymbolElement = element as FamilySymbol;
                if (familySymbolElement.Family.Name == familyName)
                {
                    foundFamily = familySymbolElement.Family;
                    break;
                }
            }
            return foundFamily;
        }

        /// <summary>
        /// Find first family symbol in a family.
        /// </summary>
        /// <param name="family"></param>
        /// <returns></returns>
        public static FamilySymbol GetFirstSymbol(Family family)
        {
            FamilySymbol symbol = null;
            // Walks the family's symbol set in iterator order and stops at the first entry that
            // casts to FamilySymbol. If the set is empty, or no entry casts, the result is null.
            FamilySymbolSetIterator iterator = family.Symbols.ForwardIterator();
            while (iterator.MoveNext())
            {
                symbol = iterator.Current as FamilySymbol;
                if (symbol != null)
                    break;
            }
            return symbol;
        }

        /// <summary>
        /// Find family instances by category.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="category"></param>
        /// <returns></returns>
        public static IList<FamilyInstance> GetFamilyInstances(Document document, BuiltInCategory category)
        {
            IList<FamilyInstance> foundInstaces = new List<FamilyInstance>();
            FilteredElementCollector collector = new FilteredElementCollector(document);

            IList<ElementFilter> filterList = new List<ElementFilter>();
            filterList.Add(new ElementClassFilter(typeof(FamilyInstance)));

            filterList.Add(new ElementCategoryFilter(category));

            LogicalAndFilter elementClassFilter = new LogicalAndFilter(filterList);

            // ToElements may still hold elements that are not FamilyInstance, so the cast result
            // is null-checked before an element is added.
            IList<Element> instancesElements = collector.WherePasses(elementClassFilter).ToElements();
            foreach (Element element in instancesElements) {
                FamilyInstance instance = element as FamilyInstance;
                if (instance != null)
                    foundInstaces.Add(instance);
            }
            return foundInstaces;
        }

        public static Autodesk.Revit.DB.Level findLevel(Autodesk.Revit.DB.Document document, double elevation)
        {
            Autodesk.Revit.DB.Level lev = null;
            var levels = GeomUtils.GetElements<Autodesk.Revit.DB.Level>(document);
            // Keeps the highest level strictly below the elevation. The first level seen is taken
            // as a start and is replaced by any level below the elevation that lies higher than
            // the kept one, or by any such level when the kept one is not below. Example: levels
            // 0, 10 and 20 with elevation 15 give 10. Elevation 10 gives 0, because the test is
            // strict. If no level lies below, the first level enumerated is returned. If the
            // document has no levels, null is returned.
            foreach (Autodesk.Revit.DB.Level level in levels)
            {
                if (lev == null || (level.Elevation < elevation && (lev.Elevation >= elevation || lev.Elevation < level.Elevation)))
                    lev = level;
            }
            return lev;
        }

        
        public static bool SetParameterInt(Parameter para, int value)
        {
            // A missing parameter or a read-only one gives false and writes nothing. Once Set has
            // been called the method returns true. Each sibling setter below follows this same
            // rule.
            if (para == null) return false;
            if (!para.IsReadOnly)
            {
                para.Set(value);
                return true;
            }
            return false;
        }
        
        public static bool SetParameterDouble(Parameter para, double value)
        {
            if (para == null) return false;
            if (!para.IsReadOnly)
            {
                para.Set(value);
                return true;
            }
            return false;
        }
        public static bool SetParameterString(Parameter para, string value)
        {
            if (para == null) return false;
            if (!para.IsReadOnly)
            {
                para.Set(value);
                return true;
            }
            return false;
        }
        public static bool SetParameterReference(Parameter para, ElementId refId)
        {
            if (para == null) return false;
            if (!para.IsReadOnly)
            {
                para.Set(refId);
                return true;
            }
            return false;

        }

        /// <summary>
        /// get_Parameter returns null when the element lacks the parameter, and the overload above
        /// then turns that into false.
        /// </summary>
        public static bool SetParameterInt(Element elem, BuiltInParameter paraIndex, int value)
        {
            return SetParameterInt(elem.get_Parameter(paraIndex), value);
        }

        public static bool SetParameterDouble(Element elem, BuiltInParameter paraIndex, double value)
        {
            return SetParameterDouble(elem.get_Parameter(paraIndex), value);
        }
        public static bool SetParameterReference(Element elem, BuiltInParameter paraIndex, ElementId refId)
        {
            return SetParameterReference(elem.get_Parameter(paraIndex), refId);
        }
        public static bool SetParameterInt(Element elem, string paramName, int value)
        {
            return SetParameterInt(elem.get_Parameter(paramName), value);
        }
        public static bool SetParameterBool(Element elem, string paramName, bool value)
        {
            // A bool is written to an integer parameter as 1 for true and 0 for false.
            return SetParameterInt(elem.get_Parameter(paramName), value ? 1 : 0);
        }
        public static bool SetParameterDouble(Element elem, string paramName, double value)
        {
            return SetParameterDouble(elem.get_Parameter(paramName), value);
        }
        public static bool SetParameterString(Element elem, string paramName, string value)
        {
            return SetParameterString(elem.get_Parameter(paramName), value);
        }
        public static bool SetParameterReference(Element elem, string paramName, ElementId refId)
        {
            return SetParameterReference(elem.get_Parameter(paramName), refId);
        }
        public static void CreateOrSetSharedParameter(Document doc, Object obj, string paramName, Object paramValue)
        {
            // If no parameter named paramName exists on obj, the definition is created and bound
            // first, and only then is the value set again. A message box is shown if the second
            // attempt also finds nothing.
            bool mySet = SetSharedParameterValue(doc, obj, paramName, paramValue);

            if (!mySet)
            {
                AddSharedParamToFile(doc, obj, paramName, paramValue);
                bool bres = SetSharedParameterValue(doc, obj, paramName, paramValue);

                if (bres == false)
                    MessageBox.Show(String.Format("Can't find parameter definition for element."));
            }
        }
        public static bool SetSharedParameterValue(Document doc, Object obj, string paramName, Object paramValue)
        {
            bool bflag = false;
            // A FamilyManager is handled through its family parameters. Any other object is cast
            // to Element, so obj must be one of these two.
            if (typeof(FamilyManager).IsInstanceOfType(obj))
            {
                FamilyManager familyManager = obj as FamilyManager;
                FamilyParameterSet pSet = familyManager.Parameters;
                System.Collections.IEnumerator pE = pSet.GetEnumerator();
                pE.Reset();
                while (pE.MoveNext())
                {
                    FamilyParameter fParam = pE.Current as FamilyParameter;
                    Definition pDef = fParam.Definition;
                    // Each family parameter with a matching definition name is set, not just the
                    // first one, so duplicates all receive the value.
                    if (pDef != null && paramName == pDef.Name)
                    {
                        // Types are matched exactly. Only int, double and bool get typed writes,
                        // with bool written as 1 or 0. Any other type, such as float or long, is
                        // written as its ToString text. For example, 2.5f is written as the string
                        // "2.5".
                        if (paramValue.GetType() == typeof(int))
                            familyManager.Set(fParam, (int)paramValue);
                        else if (paramValue.GetType() == typeof(double))
                            familyManager.Set(fParam, (double)paramValue);
                        else if (paramValue.GetType() == typeof(bool))
                            familyManager.Set(fParam, (bool)paramValue ? 1 : 0);
                        else
                            familyManager.Set(fParam, paramValue.ToString());
                        bflag = true;
                    }
                }
            }
            else
            {
                Element elem = obj as Element;
                ParameterSet pSet = elem.Parameters;
                System.Collections.IEnumerator pE = pSet.GetEnumerator();
                pE.Reset();
                while (pE.MoveNext())
                {
                    Parameter param = pE.Current as Parameter;
                    Definition pDef = param.Definition;
                    // Every element parameter with this name is set, as for a family above.
                    if (pDef != null && paramName == pDef.Name)
                    {
                        if (paramValue.GetType() == typeof(int))
                            param.Set((int)paramValue);
                        else if (paramValue.GetType() == typeof(double))
                            param.Set((double)paramValue);
                        else if (paramValue.GetType() == typeof(bool))
                            param.Set((bool)paramValue ? 1 : 0);
                        else
                            param.Set(paramValue.ToString());
                        bflag = true;
                    }
                }
            }
            // True if at least one parameter of that name was found and written.
            return bflag;
        }
        public static void AddSharedParamToFile(Document doc, Object obj, string paramName, Object paramValue)
        {

            // Six fixed categories are passed to the binding. The overload below skips any of them
            // that the document does not define.
            IList<BuiltInCategory> cates = new List<BuiltInCategory>();
            cates.Add(BuiltInCategory.OST_StructuralFraming);
            cates.Add(BuiltInCategory.OST_StructuralColumns);
            cates.Add(BuiltInCategory.OST_Columns);
            cates.Add(BuiltInCategory.OST_Windows);
            cates.Add(BuiltInCategory.OST_Doors);
            cates.Add(BuiltInCategory.OST_GenericModel);

            ParameterType pType = ParameterType.Invalid;
            // Uses the same exact-type mapping as SetSharedParameterValue, so the definition's
            // type agrees with the value that is written later. Unmatched types become Text.
            if (paramValue.GetType() == typeof(int))
                pType = ParameterType.Integer;
            else if (paramValue.GetType() == typeof(double))
                pType = ParameterType.Number;
            else if (paramValue.GetType() == typeof(bool))
                pType = ParameterType.YesNo;
            else
                pType = ParameterType.Text;

            AddSharedParamToFile(doc, obj, "DRAVATRO_Parameters", paramName, pType, cates, "DRAVATRO_SharedParameters");

        }


        public static void AddSharedParamToFile(Document doc, Object obj, string paramGroupName, string paramName, ParameterType paramType, IList<BuiltInCategory> buildinTypes, string sharedParamFile)
        {
            DefinitionFile sharedfile = null;
            try
            {
                // If the file cannot be opened, a message is shown and the method returns before
                // any group, definition or binding is created.
                sharedfile = OpenSharedParamFile(doc.Application, sharedParamFile);
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format("Can't open Shared Parameters file. (Exception: {0})", ex.Message));
                return;
            }

            // The group and the definition are each reused when they already exist and created
            // otherwise. An existing definition keeps its own type, whatever paramType says.
            DefinitionGroup pg = sharedfile.Groups.get_Item(paramGroupName);
            if (pg == null)
            {
                pg = sharedfile.Groups.Create(paramGroupName);
            }
                       
            Definition defin = pg.Definitions.get_Item(paramName);
            if (defin == null)
            {
                defin = pg.Definitions.Create(paramName, paramType, true);
            }
            CategorySet pCates = doc.Application.Create.NewCategorySet();
            // Categories that the document does not return are skipped, so the set may hold fewer
            // than the categories passed in.
            foreach (BuiltInCategory ctg in buildinTypes)
            {
                Category ctgry = doc.Settings.Categories.get_Item(ctg);
                if (ctgry != null)
                {
                    string name = ctgry.Name;
                    pCates.Insert(ctgry);
                }
            }

            // The binding depends on obj. A FamilySymbol gets a type binding in its own document.
            // A FamilyManager gets a type parameter, because the last argument is false, added
            // under the model properties group. Any other object is treated as an Element and gets
            // an instance binding.
            if (typeof(FamilySymbol).IsInstanceOfType(obj))
            {
                FamilySymbol symbol = obj as FamilySymbol;
                TypeBinding typeBinding = symbol.Document.Application.Create.NewTypeBinding(pCates);
                symbol.Document.ParameterBindings.Insert(defin, typeBinding);
            }
            else if (typeof(FamilyManager).IsInstanceOfType(obj))
            {
                FamilyManager familyManager = obj as FamilyManager;
                TypeBinding typeBinding = doc.Application.Create.NewTypeBinding(pCates);
                if (defin != null)
                {
                    ExternalDefinition define = defin as ExternalDefinition;
                    familyManager.AddParameter(define, BuiltInParameterGroup.PG_ADSK_MODEL_PROPERTIES, false);
                }
            }
            else
            {
                Element elem = obj as Element;
                InstanceBinding insBinding = doc.Application.Create.NewInstanceBinding(pCates);
                elem.Document.ParameterBindings.Insert(defin, insBinding);
            }
        }

        public static DefinitionFile OpenSharedParamFile(Autodesk.Revit.ApplicationServices.Application app, string sharedParamFile)
        {

            // if the sharedpath has "" then create an empty shared file.
            if (app.SharedParametersFilename == string.Empty)
            {
                // When the application has no shared parameter file, an empty file is written at
                // sharedParamFile. With no directory in the name, the path resolves against the
                // process working directory. StreamWriter overwrites an existing file of that
                // name. The application's shared parameter setting is then changed to point at it,
                // which affects later calls.
                StreamWriter sw = new StreamWriter(sharedParamFile);
                sw.Close();
                app.SharedParametersFilename = sharedParamFile;
            }
            return app.OpenSharedParameterFile();
         }


    }
}
