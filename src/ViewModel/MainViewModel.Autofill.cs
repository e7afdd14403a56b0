/*
 * Reads a rules table from the first sheet of a chosen Excel workbook and applies it to the areas
 * held in areaObjects. A header scan looks for a row reading Input, Autofill, Autofill, and the
 * rows from two lines below it become rules of room name, area definition and concession
 * definition. Each area whose name contains a rule's room name as a whole word gets its blank
 * definitions written through SetPara on its element in ExportCommand.doc. The new values are also
 * recorded on the area object. After a completion message, the matched areas with any recorded
 * update are shown in an AutofillWindow.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Autodesk.Revit.UI;
using Excel = Microsoft.Office.Interop.Excel;
using MiroVel.Core.Commands;
using MiroVel.Model.Report;
using MiroVel.Model.Rules;
using Newtonsoft.Json;
using Autodesk.Revit.DB;
using System.Text.RegularExpressions;

namespace MiroVel.ViewModel
{
    public partial class MainViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Any exception from the dialog, Excel interop or the parameter writes is caught at the
        /// end and shown as a Revit task dialog.
        /// </summary>
        public void AutofillExcute()
        {
            Excel.Application excelApp = null;
            Excel.Workbook excelWorkBook = null;
            try
            {
                Model.Parameters.Parameters parameters = new Model.Parameters.Parameters();
                string filename = "";
                System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
                dlg.Title = "Excel File Dialog";
                dlg.InitialDirectory = @"c:\";
                dlg.Filter = "Execl files (*..xlsx)|*.xlsx";
                dlg.FilterIndex = 2;
                dlg.RestoreDirectory = true;

                // Cancelling the dialog skips all reading and writing.
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    filename = dlg.FileName;
                    excelApp = new Excel.Application();
                    excelWorkBook = excelApp.Workbooks.Open(filename);
                    Excel._Worksheet excelWorkSheet = excelWorkBook.Sheets[1];
                    Excel.Range excelRange = excelWorkSheet.UsedRange;

                    int rowCount = excelRange.Rows.Count;
                    int colCount = excelRange.Columns.Count;
                    int RoomNameIndex = 0;
                    int AreaDefIndex = 0;
                    int ConcessionDefIndex = 0;
                    int funcser_index = 0;
                    // firstDataRow stays zero until the header is found; being nonzero also stops
                    // the outer row scan.
                    int firstDataRow = 0;

                    for (int i = 1; i <= rowCount; i++)
                    {
                        if (firstDataRow != 0)
                        {
                            break;
                        }
                        for (int j = 1; j <= colCount; j++)
                        {
                            // All three header cells and the three cells beneath them must be
                            // non-empty before any text is compared. For example, a header at row
                            // 3, column 2 also needs values in row 4, columns 2 to 4.
                            if (excelRange.Cells[i, j] != null && excelRange.Cells[i, j].Value2 != null && excelRange.Cells[i, j + 1].Value2 != null && excelRange.Cells[i, j + 2].Value2 != null && excelRange.Cells[i + 1, j].Value2 != null && excelRange.Cells[i + 1, j + 1].Value2 != null && excelRange.Cells[i + 1, j + 2].Value2 != null)
                            {
                                if (excelRange.Cells[i, j].Value2.ToString() == "Input")
                                {
                                    if (excelRange.Cells[i, j + 1].Value2.ToString() == "Autofill")
                                    {
                                        if (excelRange.Cells[i, j + 2].Value2.ToString() == "Autofill")
                                        {
                                            // Data starts two rows below the header, so a header
                                            // at row 3 gives rules from row 5. The column just
                                            // after the three header columns is kept as
                                            // funcser_index.
                                            firstDataRow = i + 2;
                                            RoomNameIndex = j;
                                            AreaDefIndex = j + 1;
                                            ConcessionDefIndex = j + 2;
                                            funcser_index = j + 3;
                                            // This break only leaves the column loop. The
                                            // firstDataRow check at the top of the row loop then
                                            // ends the scan, so the first match in row-major order
                                            // wins.
                                            break;
                                        }
                                    }
                                }
                            }

                        }
                    }

                    var rules = new List<AutoFillClass>();
                    // If no header was found, the rule list stays empty and no area is changed,
                    // but the window still opens with an empty list.
                    if (firstDataRow != 0)
                    {
                        for (int ix = firstDataRow; ix <= rowCount; ix++)
                        {
                            // Empty cells become empty strings, so every row down to the end of
                            // the used range yields a rule, and blank fields, the room name among
                            // them, are skipped by the checks below.
                            string name = excelRange.Cells[ix, RoomNameIndex].Value2 == null ? "" : excelRange.Cells[ix, RoomNameIndex].Value2.ToString();
                            string GFA_def = excelRange.Cells[ix, AreaDefIndex].Value2 == null ? "" : excelRange.Cells[ix, AreaDefIndex].Value2.ToString();
                            string GFA_con = excelRange.Cells[ix, ConcessionDefIndex].Value2 == null ? "" : excelRange.Cells[ix, ConcessionDefIndex].Value2.ToString();
                            string funcser_con = excelRange.Cells[ix, funcser_index].Value2 == null ? "" : excelRange.Cells[ix, funcser_index].Value2.ToString();
                            rules.Add(new AutoFillClass(name, GFA_def, GFA_con));
                        }
                    }
                    // to update the selected area objects
                    var updatedAreaObjects = new List<AreaObject>();
                    foreach (var areaObject in areaObjects)
                    {
                        foreach (var rule in rules)
                        {
                            // The room name is matched literally as a whole word anywhere in the
                            // area name, ignoring case. For example, the rule Store matches the
                            // area Store 01 but not Storeroom.
                            if (rule.RoomName != "" && Regex.IsMatch(areaObject.Name.ToLower(), @"\b" + Regex.Escape(rule.RoomName.ToLower()) + @"\b", RegexOptions.Singleline | RegexOptions.IgnoreCase))
                            {
                                // Only a blank stored definition is filled, so values already in
                                // the model are kept. The check reads GFA_Definition, not
                                // UpdatedGFA_Definition, so when several rules match one area,
                                // each writes in turn and the last one's value remains.
                                if (rule.GfaType != "" && string.IsNullOrEmpty(areaObject.GFA_Definition))
                                {

                                    var elementId = new ElementId(areaObject.ID);
                                    var element = ExportCommand.doc.GetElement(elementId);

                                    // The value is written to the model element, while the area
                                    // object only records it for the report grid.
                                    SetPara(element, "BUD-GBP-GFA-GFA_Definition", rule.GfaType);
                                    areaObject.UpdatedGFA_Definition = rule.GfaType;

                                }
                                // The concession definition follows the same rule: it is filled
                                // only when blank, and a later matching rule writes again.
                                if (rule.ConcessionType != "" && string.IsNullOrEmpty(areaObject.GFA_Concession_Definition))
                                {
                                    var elementId = new ElementId(areaObject.ID);
                                    var element = ExportCommand.doc.GetElement(elementId);
                                    SetPara(element, "BUD-GBP-GFA-GFA_Concession_Definition", rule.ConcessionType);
                                    areaObject.UpdatedGFA_Concession_Definition = rule.ConcessionType;
                                }
                                // An area is listed once it carries any recorded update, which may
                                // come from an earlier matching rule; a further matching rule does
                                // not list it again.
                                if (((areaObject.UpdatedGFA_Definition != "" && areaObject.UpdatedGFA_Definition != null) || (areaObject.UpdatedGFA_Concession_Definition != "" && areaObject.UpdatedGFA_Concession_Definition != null) || (areaObject.UpdatedFunction_of_Area != "" && areaObject.UpdatedFunction_of_Area != null)) && !updatedAreaObjects.Contains(areaObject))
                                {
                                    updatedAreaObjects.Add(areaObject);
                                }
                            }

                        }
                    }

                    MessageBox.Show("The process is finished");
                    // The grid is filled after the window is shown, using the list built above.
                    var window = new UI.Windows.AutofillWindow(_commandData);
                    window.Show();
                    window.PopulateGridView(updatedAreaObjects);
                }

            }
            catch (Exception ex)
            {
                Autodesk.Revit.UI.TaskDialog.Show("Error Message", ex.Message.ToString());
            }
            finally
            {
                // Whether the run ends well or not, the workbook is closed unsaved and Excel quit.
                excelWorkBook?.Close(false);
                excelApp?.Quit();
            }
        }
    }
}
