/*
 * Asks the user for an Excel workbook and reads its first sheet. It looks for a two-row header
 * block ("Input", "Autofill", "Autofill" above "Room", "GFA Definition", "GFA Concession
 * Definition") and takes the data rows that start two rows below it. It then checks every room and
 * area from the collector against every data row by name. On a match it writes the row's
 * definition and concession values into the element's parameters, but only when those values are
 * on the allowed lists in Parameters. Any exception ends the run and is shown in a task dialog.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using MiroVel.Model.Parameters;
using MiroVel.Model;
using MiroVel.Service;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace MiroVel.ViewModel
{
    public partial class MainViewModel : INotifyPropertyChanged
    {
        public void ExcuteAutofillDefinitions()
        {
            Microsoft.Office.Interop.Excel.Application appE = null;
            Microsoft.Office.Interop.Excel.Workbook workbook = null;
            try
            {


                // Supplies the allowed value lists that each sheet cell is checked against before
                // it is written.
                Parameters Parameters = new Parameters();

                #region File Selection Dialog
                string filePath = "";

                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
                openFileDialog.Title = "Excel File Dialog";
                openFileDialog.InitialDirectory = @"c:\";
                openFileDialog.Filter = "Execl files (*..xlsx)|*.xlsx";
                openFileDialog.FilterIndex = 2;
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    filePath = openFileDialog.FileName;
                }
                else
                {
                    // A cancelled dialog ends the run before Excel is started.
                    return;
                }
                #endregion
                // Only the first sheet is read, and only its used range, so row and col are the
                // used range's height and width.
                appE = new Microsoft.Office.Interop.Excel.Application();
                workbook = appE.Workbooks.Open(filePath);
                Microsoft.Office.Interop.Excel._Worksheet sheet = workbook.Sheets[1];
                Microsoft.Office.Interop.Excel.Range range = sheet.UsedRange;


                int row = range.Rows.Count;
                int col = range.Columns.Count;
                int nameColumn = 0;
                int definitionColumn = 0;
                int concessionColumn = 0;
                int firstDataRow = 0;
                // Rows are scanned top to bottom and columns left to right, and the first match
                // wins. For example, "Input" at row 3, column 2 gives firstDataRow 5, room names in
                // column 2, definitions in column 3 and concessions in column 4.
                for (int rw = 1; rw <= row; rw++)
                {
                    if (firstDataRow != 0)
                    {
                        break;
                    }
                    for (int c = 1; c <= col; c++)
                    {

                        if (range.Cells[rw, c] != null && (range.Cells[rw, c]).Value2 != null)
                        {
                            if ((range.Cells[rw, c]).Value2.ToString() == "Input"
                                && (range.Cells[rw, c + 1]).Value2?.ToString() == "Autofill"
                                && (range.Cells[rw, c + 2]).Value2?.ToString() == "Autofill"
                                && (range.Cells[rw + 1, c]).Value2?.ToString() == "Room"
                                && (range.Cells[rw + 1, c + 1]).Value2?.ToString() == "GFA Definition"
                                && (range.Cells[rw + 1, c + 2]).Value2?.ToString() == "GFA Concession Definition")
                            {
                                firstDataRow = rw + 2;
                                nameColumn = c;
                                definitionColumn = c + 1;
                                concessionColumn = c + 2;
                                break;
                            }
                        }

                    }

                }
                // When no header block is found, firstDataRow stays 0 and no element is changed.
                if (firstDataRow != 0)
                {
                    {
                        foreach (Element roomsAndAreaElement in MiroVel.Service.Collector.RoomsAndAreas)
                        {
                            // Each element is tested against every data row, so several matching
                            // rows are all applied in sheet order.
                            for (int i = firstDataRow; i <= row; i++)
                            {
                                // The room cell's lowercased text, taken literally, is matched
                                // between word boundaries, so "lobby" matches "Main Lobby 1" but
                                // not "Lobbyist". A row with an empty room cell matches nothing.
                                if (range.Cells[i, nameColumn].Value2 != null && Regex.IsMatch(roomsAndAreaElement.Name.ToLower(), @"\b" + Regex.Escape(range.Cells[i, nameColumn].Value2.ToString().ToLower()) + @"\b",
                RegexOptions.IgnoreCase | RegexOptions.Singleline))
                                {

                                    // The GFA definition is written only when the cell text is on
                                    // the domestic or the non-domestic exempt list; an empty cell
                                    // is on neither.
                                    if (Parameters.DomExemptAreavalues.Contains((range.Cells[i, definitionColumn].Value2)?.ToString()) || Parameters.NonDomExemptAreavalues.Contains((range.Cells[i, definitionColumn].Value2)?.ToString()))
                                    {
                                        SetPara(roomsAndAreaElement, "BUD-GBP-GFA-GFA_Definition", (range.Cells[i, definitionColumn].Value2).ToString());
                                    }

                                    // The concession value is written only when it is on the
                                    // autofill concession list.
                                    if (Parameters.autofillGFAConcessionDefinitionValue.Contains((range.Cells[i, concessionColumn].Value2)?.ToString()) || Parameters.autofillGFAConcessionDefinitionValue.Contains((range.Cells[i, concessionColumn].Value2)?.ToString()))
                                    {
                                        SetPara(roomsAndAreaElement, "BUD-GBP-GFA-GFA_Concession_Definition", (range.Cells[i, concessionColumn].Value2).ToString());
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Excel, sheet and parameter errors all end here as a message, and nothing is
                // rethrown.
                TaskDialog.Show("Error Message", ex.Message.ToString());
            }
            finally
            {
                // Whether the run ends well or not, the workbook is closed unsaved and Excel quit.
                workbook?.Close(false);
                appE?.Quit();
            }
        }
    }
}
