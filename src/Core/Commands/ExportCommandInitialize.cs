using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace MiroVel.Core.Commands
{

    #region structure

    [TransactionAttribute(TransactionMode.Manual)]
    public class ExportCommandInitialize : IExternalCommand
    {
        #region all tasks template
        public static Document doc;

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // 获取当前打开的文档。该文档表示用户在 Revit 中的活动模型。
            UIDocument activeDoc = commandData.Application.ActiveUIDocument;
            doc = activeDoc.Document;


            #region all tasks

            try
            {
                InitializeExecute(commandData);

                return Result.Succeeded;
            }
            catch (Exception e)
            {
                message = e.Message;
                return Result.Failed;
            }
            #endregion
        }

        #endregion


        #region all tasks (InitializeExecute)
        public void InitializeExecute(ExternalCommandData _commandData)
        {
            // Get the application and the UIDocument
            UIApplication uiapp = _commandData.Application;
            Document mydoc = uiapp.ActiveUIDocument.Document;

            // Ensure the shared parameters file is set, or create a new one if necessary
            EnsureSharedParameterFile(mydoc.Application);

            // Create parameters in the project
            CreateParametersAndPopulateSchedules(mydoc);


            #region create schedule
            try
            {

                #region 楼层表
                var LevelScheduleparams = new[] {
                    "Name"
                    , "Elevation"
                };
                CreateAreaScheduleFallback(mydoc, "Level Schedule", LevelScheduleparams, BuiltInCategory.OST_Levels, null);

                #endregion


                #region 柱表
                var ColumnScheduleParams = new[] {
                     "Column_Mark"
                    ,"Column_StartingStorey"
                    ,"Column_EndStorey"
                    ,"Base Level"
                    ,"Top Level"
                    ,"Column_MaterialGrade"
                    ,"Column_Depth"
                    ,"Column_Width"
                    ,"Column_Diameter"
                    ,"Column_MomentRestrainedBottom"
                    ,"Column_MomentRestrainedTop"
                    ,"Column_WindFrame"
                    ,"Column_Hanger"
                    ,"Column_RebarSteelGrade"
                    ,"Column_ReferTo2DDetail"
                    ,"Column_MainRebar"
                    ,"Column_BinderNormalRegion"
                    ,"Column_BinderCriticalRegion"
                    ,"Column_BinderLapRegion"
                    };

                CreateAreaScheduleFallback(mydoc, "Structural Column Schedule", ColumnScheduleParams, BuiltInCategory.OST_StructuralColumns, null);

                #endregion


                #region 梁表
                var BeamScheduleParams = new[] {
                      "Beam_Mark"
                    , "Beam_MaterialGrade"
                    , "Beam_Width"
                    , "Beam_Depth"
                    , "Beam_MomentRestrainedLeft"
                    , "Beam_MomentRestrainedRight"
                    , "Beam_Cantilever"
                    , "Beam_Transfer"
                    , "Beam_WindFrame"
                    , "Beam_TorsionRestrained"
                    , "Beam_ReferTo2DDetail"
                    , "Beam_RebarSteelGrade"
                    , "Beam_RebarBottomLeft"
                    , "Beam_RebarBottomMiddle"
                    , "Beam_RebarBottomRight"
                    , "Beam_RebarTopLeft"
                    , "Beam_RebarTopMiddle"
                    , "Beam_RebarTopRight"
                    , "Beam_RebarStirrupsLeft"
                    , "Beam_RebarStirrupsMiddle"
                    , "Beam_RebarStirrupsRight"
                    , "Beam_RebarSideBar"
                    };
                CreateAreaScheduleFallback(mydoc, "Structural Framing Schedule", BeamScheduleParams, BuiltInCategory.OST_StructuralFraming, null);

                #endregion


                #region 墙表
                var WallScheduleParams = new[] {
                     "Wall_Mark",
                     "Wall_StartingStorey",
                     "Wall_EndStorey",
                     "Wall_Thickness",
                     "Base Constraint",
                     "Top Constraint",
                     "Width",
                     "Wall_MaterialGrade",
                     "Wall_WindFrame",
                     "Wall_ReferTo2DDetail",
                     "Wall_RebarSteelGrade",
                     "Wall_NonConfinedBoundaryElement_VerticalRebar",
                     "Wall_NonConfinedBoundaryElement_HorizontalRebar",
                     "Wall_NonConfinedBoundaryElement_Links",
                     "Wall_ConfinedBoundaryElementType",
                     "Wall_ConfinedBoundaryElement_VerticalRebar",
                     "Wall_ConfinedBoundaryElement_HorizontalRebar",
                     "Wall_ConfinedBoundaryElement_Links"
                    };
                CreateAreaScheduleFallback(mydoc, "Wall Schedule", WallScheduleParams, BuiltInCategory.OST_Walls, null);

                #endregion      

                #region 楼板表
                var SlabScheduleParams = new[] {
                      "Slab_Mark"
                    , "Slab_Thickness"
                    , "Default Thickness"
                    , "Slab_SlabType"
                    , "Slab_WindFrame"
                    , "Slab_MaterialGrade"         
                    , "Slab_ReferTo2DDetail"   
                    , "Slab_RebarSteelGrade"   
                    , "Slab_RebarBottomMain_nominal"   
                    , "Slab_RebarBottomDistribution_nominal"   
                    , "Slab_RebarTopMain_nominal"     
                    , "Slab_RebarTopDistribution_nominal"     
                    , "Slab_RebarStirrups"   
                    , "Slab_RebarWeldedMesh"
                    };
                CreateAreaScheduleFallback(mydoc, "Floors Schedule", SlabScheduleParams, BuiltInCategory.OST_Floors, null);

                #endregion

            }
            catch (Exception)
            {
            }
            #endregion

            TaskDialog.Show("Info", "Added the parameters, schedules, view templates and filters into this model");
        }
        #endregion



        #region  ensure Shared Parameter File.
        public void EnsureSharedParameterFile(Autodesk.Revit.ApplicationServices.Application app)
        {
            string sharedParamFile = app.SharedParametersFilename;

            // If no shared parameters file is set, use a default one.
            if (string.IsNullOrEmpty(sharedParamFile) || !File.Exists(sharedParamFile))
            {
                // Create a new shared parameter file if it doesn't exist; an existing one keeps its definitions
                string defaultSharedParamPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SharedParameters.txt");
                if (!File.Exists(defaultSharedParamPath))
                    using (StreamWriter writer = new StreamWriter(defaultSharedParamPath, false))
                    {
                        writer.WriteLine("# This is a Revit shared parameter file.");
                        writer.WriteLine("# Do not edit manually.");
                        writer.WriteLine("*META\tVERSION\tMINVERSION");
                        writer.WriteLine("META\t2\t1");
                    }

                // Set the shared parameter file in the application
                app.SharedParametersFilename = defaultSharedParamPath;
            }
        }
        #endregion

        #region create Parameters And Populate Schedules
        private void CreateParametersAndPopulateSchedules(Document doc)
        {
            // Get the application
            UIApplication uiapp = new UIApplication(doc.Application);
            Autodesk.Revit.ApplicationServices.Application app = uiapp.Application;

            // Open the shared parameter file
            DefinitionFile definitionFile = app.OpenSharedParameterFile();
            if (definitionFile == null)
            {
                TaskDialog.Show("Error", "Shared parameter file is not set.");
                return;
            }

            // Define your parameters and their types
            List<ParameterDefinition> parameters = GetAllParameters();

            foreach (var paramDef in parameters)
            {
                Definition parameterDefinition = CheckOrCreateSharedParameter(definitionFile, "Default Group", paramDef);

                // 获取目标类别
                CategorySet categorySet = doc.Application.Create.NewCategorySet();

                foreach (BuiltInCategory catEnum in paramDef.Categories)
                {
                    var category = doc.Settings.Categories.get_Item(catEnum);
                    if (category != null)
                    {
                        categorySet.Insert(category);
                    }
                    else
                    {
                        TaskDialog.Show("Error", $"Category '{catEnum}' not found in the current document.");
                        return;
                    }
                }

                using (Transaction trans = new Transaction(doc, "Bind Shared Parameter"))
                {
                    trans.Start();
                    try
                    {
                        // Create instance binding for the category instances
                        InstanceBinding instanceBinding = doc.Application.Create.NewInstanceBinding(categorySet);

                        // Get the BindingMap from the document
                        BindingMap bindingMap = doc.ParameterBindings;

                        // Check if the parameter is already bound
                        bool isBound = false;
                        Definition existingDefinition = null;

                        DefinitionBindingMapIterator iterator = bindingMap.ForwardIterator();
                        while (iterator.MoveNext())
                        {
                            Definition def = iterator.Key;
                            if (def.Name.Equals(parameterDefinition.Name, StringComparison.OrdinalIgnoreCase))
                            {
                                isBound = true;
                                existingDefinition = def;
                                break;
                            }
                        }

                        if (!isBound)
                        {
                            // Bind the shared parameter to the categories
                            bool bindSuccess = bindingMap.Insert(parameterDefinition, instanceBinding);

                            if (!bindSuccess)
                            {
                                trans.RollBack();
                                return;
                            }
                        }

                        trans.Commit();
                    }
                    catch (Exception)
                    {
                        trans.RollBack();
                    }
                }
            }

        }
        #endregion

        #region CheckOrCreate Shared Parameter
        private Definition CheckOrCreateSharedParameter(DefinitionFile definitionFile, string groupName, ParameterDefinition parameterDefinition)
        {
            DefinitionGroup definitionGroup = definitionFile.Groups.get_Item(groupName) ?? definitionFile.Groups.Create(groupName);

            // Check if the parameter already exists in this group
            Definition existingDefinition = definitionGroup.Definitions.get_Item(parameterDefinition.Name);

            if (existingDefinition == null)
            {
                // If not found in the current group, search all groups
                existingDefinition = FindParameterInAllGroups(definitionFile, parameterDefinition.Name);

                if (existingDefinition == null)
                {
                    // Create anyway
                    ExternalDefinitionCreationOptions options = new ExternalDefinitionCreationOptions(parameterDefinition.Name, parameterDefinition.Type)
                    {
                        Visible = true
                    };
                    existingDefinition = definitionGroup.Definitions.Create(options);

                    if (parameterDefinition.PredefinedValues != null && parameterDefinition.PredefinedValues.Count > 0)
                    {
                        // Revit API does not support setting predefined values directly
                        string predefinedValues = string.Join(", ", parameterDefinition.PredefinedValues);
                    }
                }

            }

            return existingDefinition;
        }
        #endregion
        #region find Parameter In All Groups
        private Definition FindParameterInAllGroups(DefinitionFile definitionFile, string parameterName)
        {
            foreach (DefinitionGroup group in definitionFile.Groups)
            {
                Definition definition = group.Definitions.get_Item(parameterName);
                if (definition != null)
                {
                    return definition;
                }
            }

            return null; // Parameter not found in any group
        }
        #endregion




        #region create Area Schedule Fallback
        private void CreateAreaScheduleFallback(Document doc,
            string scheduleName,
            string[] additionalSharedParams,
            BuiltInCategory builtInCategory,
            ElementId AreaSchemeElementId)
        {
            using (Transaction trans = new Transaction(doc, "Create Area Schedule (Fallback)"))
            {
                trans.Start();
                try
                {
                    // 1. Check if schedule already exists
                    var schedules = new FilteredElementCollector(doc)
                                    .OfClass(typeof(ViewSchedule))
                                    .Cast<ViewSchedule>()
                                    .FirstOrDefault(schedule => schedule.Name.Equals(scheduleName, StringComparison.OrdinalIgnoreCase));

                    if (schedules != null)
                    {
                        TaskDialogResult result = TaskDialog.Show("Schedule Already Exists",
                            "Schedule '" + scheduleName + "' already exists.\n\nDo you want to delete the existing schedule and create a new one?",
                            TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No);

                        if (result == TaskDialogResult.Yes)
                        {
                            // Delete the existing schedule
                            doc.Delete(schedules.Id);
                        }
                        else
                        {
                            // If the user selects "No," exit the method without making any changes
                            trans.Commit();
                            return;
                        }
                    }

                    // 2. Create ViewSchedule for the specified category
                    ViewSchedule viewSchedule = null;
                    if (BuiltInCategory.OST_Areas != builtInCategory)
                    {
                        viewSchedule = ViewSchedule.CreateSchedule(doc, new ElementId(builtInCategory), ElementId.InvalidElementId);
                    }
                    else // For area schedules
                    {
                        viewSchedule = ViewSchedule.CreateSchedule(doc, new ElementId(BuiltInCategory.OST_Areas), AreaSchemeElementId);

                    }

                    if (viewSchedule == null)
                    {
                        TaskDialog.Show("Error", "Failed to create schedule.");
                        trans.RollBack();
                        return;
                    }

                    // 3. Set schedule name
                    viewSchedule.Name = scheduleName;

                    // 4. Add additional shared parameters as fields
                    foreach (var paramName in additionalSharedParams)
                    {
                        var matchedField = viewSchedule.Definition.GetSchedulableFields()
                                    .FirstOrDefault(field => field.GetName(doc) == paramName);

                        if (matchedField != null)
                        {
                            viewSchedule.Definition.AddField(matchedField);
                        }
                        else
                        {
                            switch (paramName.ToLower())
                            {
                                case "level":
                                    var levelField = viewSchedule.Definition.GetSchedulableFields()
                                        .FirstOrDefault(field => field.ParameterId == new ElementId(BuiltInParameter.LEVEL_NAME));
                                    if (levelField != null)
                                    {
                                        viewSchedule.Definition.AddField(levelField);
                                    }
                                    break;
                                case "family":
                                    // Note: Revit API uses "Family" parameter
                                    var familyField = viewSchedule.Definition.GetSchedulableFields()
                                        .FirstOrDefault(field => field.ParameterId == new ElementId(BuiltInParameter.ELEM_FAMILY_PARAM));
                                    if (familyField != null)
                                    {
                                        viewSchedule.Definition.AddField(familyField);
                                    }
                                    break;
                                case "type":
                                    // Note: Revit API uses "Type" parameter
                                    var typeField = viewSchedule.Definition.GetSchedulableFields()
                                        .FirstOrDefault(field => field.ParameterId == new ElementId(BuiltInParameter.ELEM_TYPE_PARAM));
                                    if (typeField != null)
                                    {
                                        viewSchedule.Definition.AddField(typeField);
                                    }
                                    break;
                                case "count":
                                    var countField = viewSchedule.Definition.AddField(ScheduleFieldType.Count);
                                    if (countField != null)
                                    {
                                        countField.ColumnHeading = "Count";
                                    }
                                    break;
                                case "area":
                                    var areaField = viewSchedule.Definition.GetSchedulableFields()
                                        .FirstOrDefault(field => field.ParameterId == new ElementId(BuiltInParameter.ROOM_AREA));
                                    if (areaField != null)
                                    {
                                        viewSchedule.Definition.AddField(areaField);
                                    }
                                    break;
                                case "name":
                                    // Note: Revit API uses "Name" parameter
                                    var nameField = viewSchedule.Definition.GetSchedulableFields()
                                        .FirstOrDefault(field => field.ParameterId == new ElementId(BuiltInParameter.ELEM_NAME_PARAM));
                                    if (nameField != null)
                                    {
                                        viewSchedule.Definition.AddField(nameField);
                                    }
                                    break;
                                case "from room: name":
                                    // Note: get the Room name in shaft openings schedule
                                    var roomNameFromField = viewSchedule.Definition.GetSchedulableFields()
                                        .FirstOrDefault(f => GetParameterName(doc, f).ToLower() == "from room: name");
                                    if (roomNameFromField != null)
                                    {
                                        viewSchedule.Definition.AddField(roomNameFromField);
                                    }
                                    break;
                                case "to room: name":
                                    // Note: get the Room name in shaft openings schedule
                                    var roomNameToField = viewSchedule.Definition.GetSchedulableFields()
                                        .FirstOrDefault(f => GetParameterName(doc, f).ToLower() == "to room: name");
                                    if (roomNameToField != null)
                                    {
                                        viewSchedule.Definition.AddField(roomNameToField);
                                    }
                                    break;
                                case "base constraint":
                                    // Note: get the Level Id 
                                    var levelIdfield = viewSchedule.Definition.GetSchedulableFields()
                                        .FirstOrDefault(field => field.ParameterId == new ElementId(BuiltInParameter.WALL_BASE_CONSTRAINT));
                                    if (levelIdfield != null)
                                    {
                                        viewSchedule.Definition.AddField(levelIdfield);
                                    }
                                    break;
                                case "top constraint":
                                    // Note: get the Level Id 
                                    var leveltopField = viewSchedule.Definition.GetSchedulableFields()
                                        .FirstOrDefault(f => GetParameterName(doc, f).ToLower() == "top constraint");
                                    if (leveltopField != null)
                                    {
                                        viewSchedule.Definition.AddField(leveltopField);
                                    }
                                    break;
                                case "width":
                                    var widthField = viewSchedule.Definition.GetSchedulableFields()
                                        .FirstOrDefault(field => field.ParameterId == new ElementId(BuiltInParameter.GENERIC_WIDTH));
                                    if (widthField != null)
                                    {
                                        viewSchedule.Definition.AddField(widthField);
                                    }
                                    else
                                    {
                                        widthField = viewSchedule.Definition.GetSchedulableFields()
                                                                             .FirstOrDefault(f => GetParameterName(doc, f).ToLower() == "width");
                                        if (widthField != null)
                                        {
                                            viewSchedule.Definition.AddField(widthField);
                                        }
                                    }
                                    break;
                                case "base level":
                                    // Note: get the Level Id 
                                    var baselevelIdfield = viewSchedule.Definition.GetSchedulableFields()
                                        .FirstOrDefault(field => field.ParameterId == new ElementId(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM));
                                    if (baselevelIdfield != null)
                                    {
                                        viewSchedule.Definition.AddField(baselevelIdfield);
                                    }
                                    break;
                                case "top level":
                                    // Note: get the Level Id 
                                    var toplevelIdfield = viewSchedule.Definition.GetSchedulableFields()
                                        .FirstOrDefault(field => field.ParameterId == new ElementId(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM));
                                    if (toplevelIdfield != null)
                                    {
                                        viewSchedule.Definition.AddField(toplevelIdfield);
                                    }
                                    break;
                                case "default thickness":
                                    // Note: Revit API uses "flr_Default_Thickness" parameter
                                    var defaultthicknessField = viewSchedule.Definition.GetSchedulableFields()
                                        .FirstOrDefault(field => field.ParameterId == new ElementId(BuiltInParameter.FLOOR_ATTR_DEFAULT_THICKNESS_PARAM));
                                    if (defaultthicknessField != null)
                                    {
                                        viewSchedule.Definition.AddField(defaultthicknessField);
                                    }
                                    else
                                    {
                                        // Attempt to find by display name
                                        defaultthicknessField = viewSchedule.Definition.GetSchedulableFields()
                                            .FirstOrDefault(f => GetParameterName(doc, f).ToLower() == "default thickness");
                                        if (defaultthicknessField != null)
                                        {
                                            viewSchedule.Definition.AddField(defaultthicknessField);
                                        }
                                    }
                                    break;

                                default:
                                    TaskDialog.Show("Warning", $"Parameter '{paramName}' not found or not schedulable.");
                                    break;
                            }
                        }
                    }

                    trans.Commit();
                }
                catch (Exception ex)
                {
                    trans.RollBack();
                    TaskDialog.Show("Error", "Failed to create schedule '" + scheduleName + "': " + ex.Message);
                }
            }
        }
        #endregion



        #region get parameter name from Schedulable Field
        private string GetParameterName(Document doc, SchedulableField field)
        {
            // Check if the ParameterId corresponds to a built-in parameter
            if (field.ParameterId.IntegerValue < 0)
            {
                BuiltInParameter builtInParam = (BuiltInParameter)field.ParameterId.IntegerValue;
                Element paramElem = doc.GetElement(new ElementId(builtInParam));
                return (paramElem as ParameterElement)?.Name ?? LabelUtils.GetLabelFor(builtInParam);
            }
            else
            {
                // Shared or project-defined parameter
                Element paramElem = doc.GetElement(field.ParameterId);
                return (paramElem as ParameterElement)?.Name ?? "";
            }
        }
        #endregion

        #region Schedule Fields：
        private List<ParameterDefinition> GetAllParameters()
        {
            return new List<ParameterDefinition>
            {
                 // Beam
                new ParameterDefinition(
                 name: "Beam_Mark"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralFramingSystem,
                BuiltInCategory.OST_StructuralFraming
                })
                ,
                new ParameterDefinition(
                 name: "Beam_MaterialGrade"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralFramingSystem,
                BuiltInCategory.OST_StructuralFraming
                })
                ,
                new ParameterDefinition(
                 name: "Beam_Width"
                ,type: SpecTypeId.Int.Integer
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralFramingSystem,
                BuiltInCategory.OST_StructuralFraming
                })
                ,
                new ParameterDefinition(
                 name: "Beam_Depth"
                ,type: SpecTypeId.Int.Integer
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralFramingSystem,
                BuiltInCategory.OST_StructuralFraming
                })
                ,
                new ParameterDefinition(
                 name: "Beam_MomentRestrainedLeft"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralFramingSystem,
                BuiltInCategory.OST_StructuralFraming
                })
                ,
                new ParameterDefinition(
                 name: "Beam_MomentRestrainedRight"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralFramingSystem,
                BuiltInCategory.OST_StructuralFraming
                })
                ,
                new ParameterDefinition(
                 name: "Beam_Cantilever"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralFramingSystem,
                BuiltInCategory.OST_StructuralFraming
                })
                ,
                new ParameterDefinition(
                 name: "Beam_Transfer"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralFramingSystem,
                BuiltInCategory.OST_StructuralFraming
                })
                ,
                new ParameterDefinition(
                 name: "Beam_WindFrame"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralFramingSystem,
                BuiltInCategory.OST_StructuralFraming
                })
                ,
                new ParameterDefinition(
                 name: "Beam_TorsionRestrained"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralFramingSystem,
                BuiltInCategory.OST_StructuralFraming
                })
                ,
                new ParameterDefinition(
                 name: "Beam_ReferTo2DDetail"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralFramingSystem,
                BuiltInCategory.OST_StructuralFraming
                })
                ,
                new ParameterDefinition(
                 name: "Beam_RebarSteelGrade"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralFramingSystem,
                BuiltInCategory.OST_StructuralFraming
                })
                ,
                new ParameterDefinition(
                 name: "Beam_RebarBottomLeft"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralFramingSystem,
                BuiltInCategory.OST_StructuralFraming
                })
                ,
                new ParameterDefinition(
                 name: "Beam_RebarBottomMiddle"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralFramingSystem,
                BuiltInCategory.OST_StructuralFraming
                })
                ,
                new ParameterDefinition(
                 name: "Beam_RebarBottomRight"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralFramingSystem,
                BuiltInCategory.OST_StructuralFraming
                })
                ,
                new ParameterDefinition(
                 name: "Beam_RebarTopLeft"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralFramingSystem,
                BuiltInCategory.OST_StructuralFraming
                })
                ,
                new ParameterDefinition(
                 name: "Beam_RebarTopMiddle"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralFramingSystem,
                BuiltInCategory.OST_StructuralFraming
                })
                ,
                new ParameterDefinition(
                 name: "Beam_RebarTopRight"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralFramingSystem,
                BuiltInCategory.OST_StructuralFraming
                })
                ,
                new ParameterDefinition(
                 name: "Beam_RebarStirrupsLeft"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralFramingSystem,
                BuiltInCategory.OST_StructuralFraming
                })
                ,
                new ParameterDefinition(
                 name: "Beam_RebarStirrupsMiddle"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralFramingSystem,
                BuiltInCategory.OST_StructuralFraming
                })
                ,
                new ParameterDefinition(
                 name: "Beam_RebarStirrupsRight"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralFramingSystem,
                BuiltInCategory.OST_StructuralFraming
                })
                ,
                new ParameterDefinition(
                 name: "Beam_RebarSideBar"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralFramingSystem,
                BuiltInCategory.OST_StructuralFraming
            })
            ,
                // Column
                new ParameterDefinition(
                 name: "Column_Mark"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> { BuiltInCategory.OST_StructuralColumns })
                ,
                new ParameterDefinition(
                 name: "Column_StartingStorey"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralColumns
                })
                ,
                new ParameterDefinition(
                 name: "Column_EndStorey"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralColumns
                })
                ,
                new ParameterDefinition(
                 name: "Column_MaterialGrade"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralColumns
                })
                ,
                new ParameterDefinition(
                 name: "Column_Depth"
                ,type: SpecTypeId.Int.Integer
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralColumns
                })
                ,
                new ParameterDefinition(
                 name: "Column_Width"
                ,type: SpecTypeId.Int.Integer
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralColumns
                })
                ,
                new ParameterDefinition(
                 name: "Column_Diameter"
                ,type: SpecTypeId.Int.Integer
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralColumns
                })
                ,
                new ParameterDefinition(
                 name: "Column_MomentRestrainedBottom"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralColumns
                })
                ,
                new ParameterDefinition(
                 name: "Column_MomentRestrainedTop"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralColumns
                })
                ,
                new ParameterDefinition(
                 name: "Column_WindFrame"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralColumns
                })
                ,
                new ParameterDefinition(
                 name: "Column_Hanger"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralColumns
                })
                ,
                new ParameterDefinition(
                 name: "Column_RebarSteelGrade"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralColumns
                })
                ,
                new ParameterDefinition(
                 name: "Column_ReferTo2DDetail"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralColumns
                })
                ,
                new ParameterDefinition(
                 name: "Column_MainRebar"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralColumns
                })
                ,
                new ParameterDefinition(
                 name: "Column_BinderNormalRegion"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralColumns
                })
                ,
                new ParameterDefinition(
                 name: "Column_BinderCriticalRegion"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralColumns
                })
                ,
                new ParameterDefinition(
                 name: "Column_BinderLapRegion"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_StructuralColumns
            })
            ,
                // Wall
                new ParameterDefinition(
                 name: "Wall_Mark"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> { BuiltInCategory.OST_Walls })
                ,
                new ParameterDefinition(
                 name: "Wall_StartingStorey"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Walls
                })
                ,
                new ParameterDefinition(
                 name: "Wall_EndStorey"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Walls
                })
                ,
                new ParameterDefinition(
                 name: "Wall_Thickness"
                ,type: SpecTypeId.Int.Integer
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Walls
                })
                ,
                new ParameterDefinition(
                 name: "Wall_MaterialGrade"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Walls
                })
                ,
                new ParameterDefinition(
                 name: "Wall_WindFrame"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Walls
                })
                ,
                new ParameterDefinition(
                 name: "Wall_ReferTo2DDetail"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Walls
                })
                ,
                new ParameterDefinition(
                 name: "Wall_RebarSteelGrade"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Walls
                })
                ,
                new ParameterDefinition(
                 name: "Wall_NonConfinedBoundaryElement_VerticalRebar"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Walls
                })
                ,
                new ParameterDefinition(
                 name: "Wall_NonConfinedBoundaryElement_HorizontalRebar"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Walls
                })
                ,
                new ParameterDefinition(
                 name: "Wall_NonConfinedBoundaryElement_Links"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Walls
                })
                ,
                new ParameterDefinition(
                 name: "Wall_ConfinedBoundaryElementType"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Walls
                })
                ,
                new ParameterDefinition(
                 name: "Wall_ConfinedBoundaryElement_VerticalRebar"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Walls
                })
                ,
                new ParameterDefinition(
                 name: "Wall_ConfinedBoundaryElement_HorizontalRebar"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Walls
                })
                ,
                new ParameterDefinition(
                 name: "Wall_ConfinedBoundaryElement_Links"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Walls
            })
            ,
                // Slab
                new ParameterDefinition(
                 name: "Slab_Mark"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {BuiltInCategory.OST_Floors})
             ,
                new ParameterDefinition(
                 name: "Slab_Thickness"
                ,type: SpecTypeId.Int.Integer
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Floors
                })
                ,
                new ParameterDefinition(
                 name: "Slab_SlabType"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Floors
                })
                ,
                new ParameterDefinition(
                 name: "Slab_WindFrame"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Floors
                })
                ,
                new ParameterDefinition(
                 name: "Slab_MaterialGrade"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Floors
                })
                ,
                new ParameterDefinition(
                 name: "Slab_ReferTo2DDetail"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Floors
                })
                ,
                new ParameterDefinition(
                 name: "Slab_RebarSteelGrade"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Floors
                })
                ,
                new ParameterDefinition(
                 name: "Slab_RebarBottomMain_nominal"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Floors
                })
                ,
                new ParameterDefinition(
                 name: "Slab_RebarBottomDistribution_nominal"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Floors
                })
                ,
                new ParameterDefinition(
                 name: "Slab_RebarTopMain_nominal"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Floors
                })
                ,
                new ParameterDefinition(
                 name: "Slab_RebarTopDistribution_nominal"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Floors
                })
                ,
                new ParameterDefinition(
                 name: "Slab_RebarStirrups"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Floors
                })
                ,
                new ParameterDefinition(
                 name: "Slab_RebarWeldedMesh"
                ,type: SpecTypeId.String.Text
                ,categories: new List<BuiltInCategory> {
                BuiltInCategory.OST_Floors
                })
            };
            }
        #endregion


        #endregion

    }
}
