/*
 * Lists rooms and areas with a nonzero area in a grid, lets the user select and zoom to one, and
 * writes edited classification values back into the model. AreaObjectsCreator builds the row
 * objects from Collector.RoomsAndAreas, and a caller hands them to PopulateGridView. The grid's
 * ItemsSource is the shared state that every handler reads and replaces. Double-clicking a row
 * selects and shows its element through the stored command data and ExportCommand.doc. The update
 * button and the select-all box change the rows in place, then rebind a fresh list so the grid
 * shows the new values, and model writes go through SetPara.
 */
using Newtonsoft.Json;
using MiroVel.Model.Calculation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Newtonsoft.Json.Linq;

using System.Timers;
using MiroVel.Model.Report;
using MiroVel.Service;
using Color = System.Windows.Media.Color;
using Window = System.Windows.Window;
using MiroVel.Core.Commands;

namespace MiroVel.UI.Windows
{
    /// <summary>
    /// Interaction logic for AutofillWindow.xaml
    /// </summary>
    public partial class AutofillWindow : Window
    {
        /// <summary>
        /// Kept from construction so the handlers can reach the active UI document for selection
        /// and zoom.
        /// </summary>
        private ExternalCommandData _commandData = null;
        public AutofillWindow(ExternalCommandData commandData)
        {
            this.InitializeComponent();
            this._commandData = commandData;
            this.Top = 100;
            this.Left = 100;
        }

        /// <summary>
        /// Assigning a new list, even one holding the same objects, makes the grid rebuild its rows
        /// from their current values, which is why the other handlers call this with a fresh list.
        /// </summary>
        public void PopulateGridView(List<AreaObject> data)
        {
            this.dataGrid1.ItemsSource = data;
        }

        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A double-click with no row selected gives null and does nothing; the row's ID is
                // the integer element id stored by AreaObjectsCreator, so it is turned back into
                // an ElementId and looked up in ExportCommand.doc.
                AreaObject areaObj = (AreaObject)((DataGrid)sender).SelectedItem;
                if (areaObj != null)
                {
                    ElementId eId = new ElementId(areaObj.ID);
                    Element element = ExportCommand.doc.GetElement(eId);

                    // Setting the selection first and then calling ShowElements both highlights
                    // the element and brings it into view.
                    var selection = this._commandData.Application.ActiveUIDocument.Selection;
                    selection.SetElementIds(new List<ElementId>() { eId });
                    this._commandData.Application.ActiveUIDocument.ShowElements(element);

                }
            }
            catch (Exception ex)
            {
                // Any exception from the lookup or the view calls is shown in a message box
                // instead of leaving the event handler.
                System.Windows.MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Builds one row per element: level, name, rounded area and id come from built-in
        /// parameters, then the remaining fields are filled from the parameters whose names appear
        /// in AreaObject.ParameterNames.
        /// </summary>
        public List<AreaObject> AreaObjectsCreator()
        {
            var result = new List<AreaObject>();
            var pa = new List<Parameter>();
            foreach (var el in Collector.RoomsAndAreas)
            {
                pa = new List<Parameter>();

                // Elements whose area is exactly zero are left out of the list entirely.
                if (el.get_Parameter(BuiltInParameter.ROOM_AREA).AsDouble() == 0)
                {
                    continue;
                }

                var roomObject = new AreaObject();

                roomObject.Level = el.Document.GetElement(el.LevelId) as Level;
                roomObject.Elevation = roomObject.Level.Elevation;
                roomObject.LevelName = roomObject.Level.Name;
                roomObject.Name = el.get_Parameter(BuiltInParameter.ROOM_NAME)?.AsString();
                // The area is converted by UnitConversion.SqFeettom and rounded to three decimals,
                // so 12.34567 becomes 12.346.
                roomObject.RoomArea = Math.Round(UnitConversion.SqFeettom(el.get_Parameter(BuiltInParameter.ROOM_AREA).AsDouble()),3);
                roomObject.ID = el.Id.IntegerValue;

                // Only parameters whose definition name is in AreaObject.ParameterNames() are
                // kept, and the list is rebuilt for each element.
                pa = el.Parameters.Cast<Parameter>().Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name)).ToList();

                foreach (var p in pa)
                {
                    // The lookup by name returns the first parameter with that name, so when two
                    // parameters share a name, both passes read the first one's value.
                    Parameter findPara = el.Parameters.Cast<Parameter>()
                        .FirstOrDefault(s => s.Definition.Name == p.Definition.Name);

                    if (findPara != null)
                    {
                        // Integer values are passed as their display string, doubles as the raw
                        // stored number, and strings as they are; any other storage type is
                        // skipped.
                        switch (findPara.StorageType)
                        {
                            case StorageType.Integer:

                                AreaObject.SetTheValueBasedOnAttributeName(roomObject, findPara.AsValueString(), p.Definition.Name);
                                break;
                            case StorageType.Double:

                                AreaObject.SetTheValueBasedOnAttributeName(roomObject, findPara.AsDouble(), p.Definition.Name);
                                break;
                            case StorageType.String:

                                AreaObject.SetTheValueBasedOnAttributeName(roomObject, findPara.AsString(), p.Definition.Name);
                                break;
                        }
                    }
                }

                result.Add(roomObject);
            }

            // At the end of this you should have a list populated with the data.

            return result;
        }

        /// <summary>
        /// Writes edits back for rows whose isUpdateAutoFill flag is set and that have at least one
        /// Updated value. Each non-null Updated value is copied into the row's shown field and
        /// written to the matching model parameter, while a null one leaves both unchanged. Every
        /// row, edited or not, goes into the list that is rebound at the end, and the completion
        /// message appears even when nothing was written. A value the model refuses ends the
        /// update with its message, as the view model's runs do.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
            List<AreaObject> upadatedDataGridItemSource = new List<AreaObject>();
            foreach (var item in this.dataGrid1.ItemsSource)
            {
                AreaObject dataGridItem = item as AreaObject;
                if (dataGridItem.isUpdateAutoFill)
                {
                    if (dataGridItem.UpdatedGFA_Definition != null ||
                        dataGridItem.UpdatedGFA_Concession_Definition != null ||
                        dataGridItem.UpdatedFunction_of_Area != null)
                    {
                        ElementId eId = new ElementId(dataGridItem.ID);
                        Element element = ExportCommand.doc.GetElement(eId);

                        if (dataGridItem.UpdatedGFA_Definition != null)
                        {
                            dataGridItem.GFA_Definition = dataGridItem.UpdatedGFA_Definition;
                            SetPara(element, "BUD-GBP-GFA-GFA_Definition",
                                dataGridItem.UpdatedGFA_Definition); //Write the Value In AreaObject To Revit
                        }

                        if (dataGridItem.UpdatedGFA_Concession_Definition != null)
                        {
                            dataGridItem.GFA_Concession_Definition = dataGridItem.UpdatedGFA_Concession_Definition;
                            SetPara(element, "BUD-GBP-GFA-GFA_Concession_Definition",
                                dataGridItem.UpdatedGFA_Concession_Definition);
                        }

                        if (dataGridItem.UpdatedFunction_of_Area != null)
                        {
                            dataGridItem.Function_of_Area = dataGridItem.UpdatedFunction_of_Area;
                            SetPara(element, "BUD-GBP-GFA-Function_of_Area", dataGridItem.UpdatedFunction_of_Area);
                        }
                    }
                }

                upadatedDataGridItemSource.Add(dataGridItem);
            }

            System.Windows.MessageBox.Show("Update Completed");
            this.PopulateGridView(upadatedDataGridItemSource);
            }
            catch (Exception ex)
            {
                Autodesk.Revit.UI.TaskDialog.Show("Error Message", ex.Message);
            }
        }

        /// <summary>
        /// Each call opens and commits its own transaction, because the model can only be changed
        /// inside one. Every parameter whose name matches is set, and when none matches, the
        /// transaction commits with no change. When a set throws, disposing the transaction rolls
        /// it back, so none is left open on the document.
        /// </summary>
        public void SetPara(Element ar, string strParaName, string strSetValue)
        {
            using Transaction action = new Transaction(ar.Document);
            action.Start("enter value the remark");
            foreach (Parameter para in ar.Parameters)
            {
                if (para.Definition.Name == strParaName)
                {
                    para.Set(strSetValue);
                }
            }

            action.Commit();
        }

        /// <summary>
        /// Sets the flag on every row, then rebinds so the grid's checkboxes show the new state.
        /// </summary>
        private void SelectAllCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            List<AreaObject> upadatedDataGridItemSource = new List<AreaObject>();
            foreach (var item in this.dataGrid1.ItemsSource)
            {
                AreaObject dataGridItem = item as AreaObject;
                dataGridItem.isUpdateAutoFill = true;
                upadatedDataGridItemSource.Add(dataGridItem);
            }

            this.PopulateGridView(upadatedDataGridItemSource);
        }

        /// <summary>
        /// Clears the flag on every row in the same way, so a following update writes nothing.
        /// </summary>
        private void SelectAllCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            List<AreaObject> upadatedDataGridItemSource = new List<AreaObject>();
            foreach (var item in this.dataGrid1.ItemsSource)
            {
                AreaObject dataGridItem = item as AreaObject;
                dataGridItem.isUpdateAutoFill = false;
                upadatedDataGridItemSource.Add(dataGridItem);
            }

            this.PopulateGridView(upadatedDataGridItemSource);
        }
    }
}
