/*
 * Builds area records from rooms and areas and opens two windows that use them. AreaObjectsCreator
 * walks the shared Collector.RoomsAndAreas and skips any element whose ROOM_AREA is zero. For
 * every other element it fills one AreaObject with the level, elevation, name, rounded area and
 * id, plus the values of parameters whose names appear in AreaObject.ParameterNames.
 * ExcuteAreaTools hands this view model's areaObjects list to a new Window1, and
 * ExcuteExportImportSchedules opens WindowTableInport as a dialog; both windows receive
 * _commandData.
 */
#pragma warning disable 1591

using System.Linq;

namespace MiroVel.ViewModel {
    
    
    /// <summary>
    /// MainViewModel
    /// </summary>
    public partial class MainViewModel : System.ComponentModel.INotifyPropertyChanged {

        /// <summary>
        /// Show is non-modal, so the method returns right after the grid is filled, while the
        /// window stays open.
        /// </summary>
        public void ExcuteAreaTools() {
            MiroVel.UI.Windows.Window1 window = new MiroVel.UI.Windows.Window1(this._commandData);
            window.Show();
            // The grid is filled after Show, under "AreaToolsTab", with whatever areaObjects holds
            // at this moment.
            window.PopulateGridView("AreaToolsTab", this.areaObjects);
        }
        
        /// <summary>
        /// ShowDialog blocks until the dialog closes. Exceptions from building or running the
        /// dialog are caught and shown in a message box, not rethrown.
        /// </summary>
        public void ExcuteExportImportSchedules() {
            // Create a new instance of the window
            try
            {
                MiroVel.UI.Windows.WindowTableInport window = new MiroVel.UI.Windows.WindowTableInport(_commandData);
                window.ShowDialog();
            }
            catch (System.Exception ex)
            {
                System.Windows.MessageBox.Show("Failed to import schedule: " + ex.Message,
                    "Import Schedule",
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Error);
            }
        }
        
        public System.Collections.Generic.List<MiroVel.Model.Report.AreaObject> AreaObjectsCreator() {
            System.Collections.Generic.List<MiroVel.Model.Report.AreaObject> areaObjectList = new System.Collections.Generic.List<MiroVel.Model.Report.AreaObject>();
            System.Collections.Generic.List<Autodesk.Revit.DB.Parameter> parameterList = new System.Collections.Generic.List<Autodesk.Revit.DB.Parameter>();
            foreach (Autodesk.Revit.DB.Element elem in MiroVel.Service.Collector.RoomsAndAreas)
            {
                parameterList = new System.Collections.Generic.List<Autodesk.Revit.DB.Parameter>();
                // The test is an exact comparison with zero, so a tiny area such as 0.0001 is
                // still kept.
                if ((elem.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.ROOM_AREA).AsDouble() == 0))
                {
                    continue;
                }
                MiroVel.Model.Report.AreaObject areaObj = new MiroVel.Model.Report.AreaObject();
                areaObj.Level = (elem.Document.GetElement(elem.LevelId) as Autodesk.Revit.DB.Level);
                areaObj.Elevation = areaObj.Level.Elevation;
                areaObj.LevelName = areaObj.Level.Name;
                // The null-conditional leaves Name null when the element has no ROOM_NAME
                // parameter.
                areaObj.Name = elem.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.ROOM_NAME)?.AsString();
                // The area is passed through UnitConversion.SqFeettom and rounded to three
                // decimals, so 12.34567 becomes 12.346. Math.Round defaults to round-half-to-even
                // at exact midpoints.
                areaObj.RoomArea = System.Math.Round(MiroVel.Model.Calculation.UnitConversion.SqFeettom(elem.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.ROOM_AREA).AsDouble()), 3);
                areaObj.ID = elem.Id.IntegerValue;
                // Only parameters whose definition name is listed by ParameterNames are kept.
                // ParameterNames() is called again for every parameter the Where tests.
                parameterList = elem.Parameters.Cast<Autodesk.Revit.DB.Parameter>().Where(s => MiroVel.Model.Report.AreaObject.ParameterNames().Contains(s.Definition.Name)).ToList();
                foreach (Autodesk.Revit.DB.Parameter parameter in parameterList)
                {
                    // The parameter is looked up again by name. When two parameters share a name,
                    // the first one's value is used for both.
                    Autodesk.Revit.DB.Parameter par = elem.Parameters.Cast<Autodesk.Revit.DB.Parameter>().FirstOrDefault(s => (s.Definition.Name == parameter.Definition.Name));
                    if ((par != null))
                    {
                        Autodesk.Revit.DB.StorageType parStorageType = par.StorageType;
                        // Integer values are passed as their display string from AsValueString,
                        // doubles as the raw AsDouble value, and strings as they are. Other
                        // storage types, such as ElementId, are skipped.
                        if ((parStorageType == Autodesk.Revit.DB.StorageType.Integer))
                        {
                            MiroVel.Model.Report.AreaObject.SetTheValueBasedOnAttributeName(areaObj, par.AsValueString(), parameter.Definition.Name);
                        }
                        else
                        {
                            if ((parStorageType == Autodesk.Revit.DB.StorageType.Double))
                            {
                                MiroVel.Model.Report.AreaObject.SetTheValueBasedOnAttributeName(areaObj, par.AsDouble(), parameter.Definition.Name);
                            }
                            else
                            {
                                if ((parStorageType == Autodesk.Revit.DB.StorageType.String))
                                {
                                    MiroVel.Model.Report.AreaObject.SetTheValueBasedOnAttributeName(areaObj, par.AsString(), parameter.Definition.Name);
                                }
                            }
                        }
                    }
                }
                // Records are added in collector order, and only for elements that passed the
                // zero-area check.
                areaObjectList.Add(areaObj);
            }
            return areaObjectList;
        }
    }
}

#pragma warning restore 1591
