/*
 * Gathers every room and area with a non-zero floor area in the active document into AreaObject
 * records, then opens the rule-checking window. The rule-check command's Execute first runs
 * ExportCommand, which only stores the active document in its own static field. It then calls
 * CheckRulesExcute, which builds the list with AreaObjectsCreator, keeps it in areaObjects and
 * shows it in Window1's Area Tools tab.
 * ExportCommand holds an identical AreaObjectsCreator, so a change to the
 * extraction rules applies to both copies. ParameterDefinition describes a project parameter by
 * name, spec type, categories and allowed values.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using MiroVel.UI.Windows;
using MiroVel.Model.Report;
using Path = System.IO.Path;
using System.Windows.Forms;
using TaskDialog = Autodesk.Revit.UI.TaskDialog;
using MiroVel.Service;
using MiroVel.Model.Calculation;
using System.Linq;

namespace MiroVel.Core.Commands
{
    #region Class
    /// <summary>
    /// All properties are get-only, so a definition is fixed once constructed; the Categories list
    /// is kept as the caller's own instance.
    /// </summary>
    public class ParameterDefinition
    {
        public string Name { get; }
        public ForgeTypeId Type { get; }
        public List<BuiltInCategory> Categories { get; }
        public List<string> PredefinedValues { get; }

        public ParameterDefinition(string name, ForgeTypeId type, List<BuiltInCategory> categories, List<string> predefinedValues = null)
        {
            Name = name;
            Type = type;
            Categories = categories;
            // A null predefinedValues becomes an empty list, so PredefinedValues is never null and
            // can be enumerated without a check.
            PredefinedValues = predefinedValues ?? new List<string>();
        }
    }
    #endregion

    #region Rule Checker
    /// <summary>
    /// In Manual mode Revit opens no transaction for the command; the shown code only reads the
    /// model.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class ExportCommandRuleCheck : IExternalCommand

    {
        /// <summary>
        /// Static, so it is shared by every instance and holds the document of the most recent run;
        /// each Execute overwrites it.
        /// </summary>
        public static Document doc;
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIDocument uIDocument = commandData.Application.ActiveUIDocument;
            doc = uIDocument.Document;

            try
            {
                // ExportCommand.Execute only captures the active document into ExportCommand.doc,
                // and its result is not checked, so the rule check runs even if it returned
                // Failed.
                ExportCommand exportCommand = new ExportCommand();
                exportCommand.Execute(commandData, ref message, elements);

                // Errors inside CheckRulesExcute are caught and shown there, so this path still
                // returns Succeeded; only exceptions from the earlier lines reach the catch below.
                CheckRulesExcute(commandData);
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                // Revit shows this message to the user when the command returns Failed.
                message = ex.Message;
                return Result.Failed;
            }
        }
        /// <summary>
        /// Null until CheckRulesExcute fills it. Window1 lists it on its Area Tools tab.
        /// </summary>
        public List<AreaObject> areaObjects { get; set; }

        public void CheckRulesExcute(ExternalCommandData _commandData)
        {
            try
            {
                // Create AreaObjects from Rooms and Areas
                areaObjects = AreaObjectsCreator();

                // Open WPF Window
                Window1 window = new Window1(_commandData);
                // Show opens the window modeless, so this returns at once and the command ends
                // while the window stays open.
                window.Show();
                window.PopulateGridView("AreaToolsTab", areaObjects);
            }
            catch (Exception ex)
            {
                // A failure while building the list or the window is reported in a dialog instead
                // of failing the command.
                TaskDialog.Show("Error Message", ex.Message.ToString());
            }
        }

        /// <summary>
        /// Walks Collector.RoomsAndAreas and builds one AreaObject per element with an area. Each
        /// record gets level data, name, area and element id, then every parameter whose name is in
        /// AreaObject.ParameterNames is copied in by name.
        /// </summary>
        public List<AreaObject> AreaObjectsCreator()
        {
            // Create a new list to store AreaObjects
            List<AreaObject> AreaObjectList = new List<AreaObject>();
            List<Parameter> selectedParameters = new List<Parameter>();

            foreach (Autodesk.Revit.DB.Element element in Collector.RoomsAndAreas)
            {
                selectedParameters = new List<Parameter>();
                // Ignore elements with zero area
                if (element.get_Parameter(BuiltInParameter.ROOM_AREA).AsDouble() == 0)
                    continue;

                AreaObject areaObject = new AreaObject
                {
                    Level = element.Document.GetElement(element.LevelId) as Level,
                };

                // Elevation is copied as Revit returns it, in internal feet, unlike the area
                // below.
                areaObject.Elevation = areaObject.Level.Elevation;
                areaObject.LevelName = areaObject.Level.Name;
                // The null-conditional leaves Name null when the element has no ROOM_NAME
                // parameter.
                areaObject.Name = element.get_Parameter(BuiltInParameter.ROOM_NAME)?.AsString();
                // The internal area is in square feet; SqFeettom converts it and the result is
                // rounded to 3 decimals, so 12.34567 becomes 12.346.
                areaObject.RoomArea = Math.Round(element.get_Parameter(BuiltInParameter.ROOM_AREA).AsDouble().SqFeettom(), 3);
                areaObject.ID = element.Id.IntegerValue;

                // Parameters are matched by definition name only, so any parameter with a listed
                // name is included, whatever its origin.
                selectedParameters = element.Parameters.Cast<Parameter>()
            .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name)).ToList();

                foreach (var item in selectedParameters)
                {
                    // Looks the parameter up again by name. When two parameters share a name, both
                    // iterations get the first match, so that value is set twice.
                    Parameter selectedParameter = element.Parameters.Cast<Parameter>()
            .FirstOrDefault(s => s.Definition.Name == item.Definition.Name);
                    if (selectedParameter == null) { continue; }
                    // Storage types not listed here, such as ElementId, set nothing on the record.
                    switch (selectedParameter.StorageType)
                    {
                        case StorageType.Integer:
                            try
                            {
                                // Yes/No values are stored as integers. They are passed as display
                                // text when that text is No or Yes or the spec is YesNo, and
                                // otherwise as the raw integer.
                                if (selectedParameter.AsValueString() == "No" || selectedParameter.AsValueString() == "Yes" || selectedParameter.Definition.GetDataType() == SpecTypeId.Boolean.YesNo)
                                {
                                    AreaObject.SetTheValueBasedOnAttributeName(areaObject, selectedParameter.AsValueString(), item.Definition.Name); //YesNo
                                }
                                else
                                {
                                    AreaObject.SetTheValueBasedOnAttributeName(areaObject, selectedParameter.AsInteger(), item.Definition.Name); //Integer
                                }
                            }
                            catch (Exception)
                            {
                                // If the first test throws, the choice is repeated on the display
                                // text alone, without the spec check.
                                if (selectedParameter.AsValueString() == "No" || selectedParameter.AsValueString() == "Yes")
                                {
                                    AreaObject.SetTheValueBasedOnAttributeName(areaObject, selectedParameter.AsValueString(), item.Definition.Name); //YesNo
                                }
                                else
                                {
                                    AreaObject.SetTheValueBasedOnAttributeName(areaObject, selectedParameter.AsInteger(), item.Definition.Name); //Integer
                                }

                            }

                            break;
                        case StorageType.Double:
                            // Doubles are passed in Revit internal units, with no conversion.
                            AreaObject.SetTheValueBasedOnAttributeName(areaObject, selectedParameter.AsDouble(), item.Definition.Name); //Double
                            break;

                        case StorageType.String:
                            // AsString can return null for an unset value, which is passed on as
                            // is.
                            AreaObject.SetTheValueBasedOnAttributeName(areaObject, selectedParameter.AsString(), item.Definition.Name); //String
                            break;
                    }

                }

                // List order follows the order of Collector.RoomsAndAreas.
                AreaObjectList.Add(areaObject);
            }

            return AreaObjectList;

        }
    }
    #endregion

    #region Export Command
    [Transaction(TransactionMode.Manual)]
    public class ExportCommand : IExternalCommand
    {
        /// <summary>
        /// Static like the rule-check command's field; it is overwritten on each Execute and shared
        /// across instances.
        /// </summary>
        public static Document doc;
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                UIDocument uIDocument = commandData.Application.ActiveUIDocument;
                doc = uIDocument.Document;
                // Only stores the document; AreaObjectsCreator is not called on this path.
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }
        }

        /// <summary>
        /// Same steps as the rule-check command's AreaObjectsCreator, so a change to one should be
        /// matched in the other.
        /// </summary>
        public List<AreaObject> AreaObjectsCreator()
        {
            // Create a new list to store AreaObjects
            List<AreaObject> AreaObjectList = new List<AreaObject>();
            List<Parameter> selectedParameters = new List<Parameter>();

            foreach (Autodesk.Revit.DB.Element element in Collector.RoomsAndAreas)
            {
                selectedParameters = new List<Parameter>();
                // Ignore elements with zero area
                if (element.get_Parameter(BuiltInParameter.ROOM_AREA).AsDouble() == 0)
                    continue;

                AreaObject areaObject = new AreaObject
                {
                    Level = element.Document.GetElement(element.LevelId) as Level,
                };

                areaObject.Elevation = areaObject.Level.Elevation;
                areaObject.LevelName = areaObject.Level.Name;
                areaObject.Name = element.get_Parameter(BuiltInParameter.ROOM_NAME)?.AsString();
                areaObject.RoomArea = Math.Round(element.get_Parameter(BuiltInParameter.ROOM_AREA).AsDouble().SqFeettom(), 3);
                areaObject.ID = element.Id.IntegerValue;
                // Set up selected parameters
                selectedParameters = element.Parameters.Cast<Parameter>()
            .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name)).ToList();

                foreach (var item in selectedParameters)
                {
                    Parameter selectedParameter = element.Parameters.Cast<Parameter>()
            .FirstOrDefault(s => s.Definition.Name == item.Definition.Name);
                    if (selectedParameter == null) {  continue; }
                    switch (selectedParameter.StorageType)
                    {
                        case StorageType.Integer:
                           try
                            {
                                if (selectedParameter.AsValueString() == "No" || selectedParameter.AsValueString() == "Yes" || selectedParameter.Definition.GetDataType() == SpecTypeId.Boolean.YesNo)
                                {
                                    AreaObject.SetTheValueBasedOnAttributeName(areaObject, selectedParameter.AsValueString(), item.Definition.Name); //YesNo
                                }
                                else
                                {
                                    AreaObject.SetTheValueBasedOnAttributeName(areaObject, selectedParameter.AsInteger(), item.Definition.Name); //Integer
                                }
                            }
                            catch (Exception)
                            {
                                if (selectedParameter.AsValueString() == "No" || selectedParameter.AsValueString() == "Yes")
                                {
                                    AreaObject.SetTheValueBasedOnAttributeName(areaObject, selectedParameter.AsValueString(), item.Definition.Name); //YesNo
                                }
                                else
                                {
                                    AreaObject.SetTheValueBasedOnAttributeName(areaObject, selectedParameter.AsInteger(), item.Definition.Name); //Integer
                                }
                               
                            }

                            break;
                        case StorageType.Double:
                            AreaObject.SetTheValueBasedOnAttributeName(areaObject, selectedParameter.AsDouble(), item.Definition.Name); //Double
                            break;

                        case StorageType.String:
                            AreaObject.SetTheValueBasedOnAttributeName(areaObject, selectedParameter.AsString(), item.Definition.Name); //String
                            break;
                    }

                }
        
                AreaObjectList.Add(areaObject);
            }

            return AreaObjectList;

        }
    }
    #endregion
}
