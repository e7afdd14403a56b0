/*
 * Reads the first worksheet of a chosen Excel workbook and finds a header row whose three adjacent
 * cells read Input, Autofill, Autofill. Rows from two below that header are treated as rules, each
 * pairing a name with up to three parameter values. Each room or area from the shared collector is
 * compared by whole word against every rule name. A matching row writes each of its values through
 * SetPara, but only if the value appears in the matching allowed list of a new Parameters
 * instance. Any exception stops the run and is reported in a Revit task dialog.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Microsoft.Win32;
using MiroVel.Model.Parameters;
using System.Windows.Forms;
using TaskDialog = Autodesk.Revit.UI.TaskDialog;
using Microsoft.Office.Interop.Excel;
using System.Windows.Interop;
using System.IO;
using Newtonsoft.Json;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows;

namespace MiroVel.ViewModel
{
    public partial class MainViewModel : INotifyPropertyChanged
    {
        public void ExcuteAutofillDefinitionsAndFunction()
        {
            Microsoft.Office.Interop.Excel.Application app = null;
            Microsoft.Office.Interop.Excel.Workbook workbook = null;
            try
            {
                // Each cell value is checked against the allowed-value lists held by this instance
                // before it is written.
                MiroVel.Model.Parameters.Parameters parameterModle = new MiroVel.Model.Parameters.Parameters();

                string fileName = "";
                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
                openFileDialog.Title = "Excel File Dialog";
                openFileDialog.InitialDirectory = @"c:\";
                openFileDialog.Filter = "Execl files (*..xlsx)|*.xlsx";
                openFileDialog.FilterIndex = 2;
                openFileDialog.RestoreDirectory = true;
                // Nothing else runs if the dialog is cancelled, so the finish message appears only
                // after a file was chosen.
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    fileName = openFileDialog.FileName;

                    app =
                    new Microsoft.Office.Interop.Excel.Application();
                    workbook =
                    app.Workbooks.Open(fileName);
                    Microsoft.Office.Interop.Excel._Worksheet worksheet =
                    workbook.Sheets[1];
                    Microsoft.Office.Interop.Excel.Range range =
                    worksheet.UsedRange;

                    // The Cells indices used below count from the top-left cell of the used range,
                    // not from sheet cell A1.
                    int row = range.Rows.Count;
                    int colum = range.Columns.Count;

                    // firstDataRow stays 0 when no header is found.
                    int nameColumn = 0;
                    int definitionColumn = 0;
                    int concessionColumn = 0;
                    int functionColumn = 0;
                    int firstDataRow = 0;
                    for (int i = 1; i <= row; i++)
                    {
                        // Ends the row scan once a header is found, because the inner break leaves
                        // only the column loop.
                        if (firstDataRow != 0)
                        {
                            break;
                        }
                        for (int j = 1; j <= colum; j++)
                        {
                            // The three header cells and the three cells under them must all have
                            // values before their text is compared.
                            if (range.Cells[i, j] != null && range.Cells[i, j].Value2 != null && range.Cells[i, j + 1].Value2 != null && range.Cells[i, j + 2].Value2 != null && range.Cells[i + 1, j].Value2 != null && range.Cells[i + 1, j + 1].Value2 != null && range.Cells[i + 1, j + 2].Value2 != null)
                            {
                                if (range.Cells[i, j].Value2.ToString() == "Input" && range.Cells[i, j + 1].Value2.ToString() == "Autofill" && range.Cells[i, j + 2].Value2.ToString() == "Autofill")
                                {
                                    // Data starts two rows below the header. With the header in
                                    // row 4, rules are read from row 6.
                                    firstDataRow = i + 2;
                                    nameColumn = j;
                                    definitionColumn = j + 1;
                                    concessionColumn = j + 2;
                                    functionColumn = j + 3;
                                    break;
                                }

                            }
                        }
                    }
                    if (firstDataRow != 0)
                    {
                        // Every element is tested against every rule row, so one element can get
                        // values from several matching rows, in row order.
                        foreach (Autodesk.Revit.DB.Element element in MiroVel.Service.Collector.RoomsAndAreas)
                        {

                            for (int i = firstDataRow; i <= row; i++)
                            {

                                // The cell text is wrapped in word boundaries, so a rule "office"
                                // matches "Main Office 2" but not "Offices". The cell text is
                                // matched literally, and a row with an empty name matches nothing.
                                if (range.Cells[i, nameColumn].Value2 != null && System.Text.RegularExpressions.Regex.IsMatch(element.Name.ToLower(), ("\\b" + System.Text.RegularExpressions.Regex.Escape(range.Cells[i, nameColumn].Value2.ToString().ToLower()) + ("\\b")), System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline))
                                {
                                    if (range.Cells[i, definitionColumn].Value2 != null)
                                    {
                                        // The definition is written only if it is in either the
                                        // domestic or the non-domestic exempt list.
                                        if (parameterModle.DomExemptAreavalues.Contains(range.Cells[i, definitionColumn].Value2.ToString()) || parameterModle.NonDomExemptAreavalues.Contains(range.Cells[i, definitionColumn].Value2.ToString()))
                                        {
                                            SetPara(element, "BUD-GBP-GFA-GFA_Definition", range.Cells[i, definitionColumn].Value2.ToString());
                                        }
                                    }

                                    if (range.Cells[i, concessionColumn].Value2 != null)
                                    {
                                        // The concession definition is written only if it is in
                                        // the autofill concession list.
                                        if (parameterModle.autofillGFAConcessionDefinitionValue.Contains(range.Cells[i, concessionColumn].Value2.ToString()))
                                        {
                                            SetPara(element, "BUD-GBP-GFA-GFA_Concession_Definition", range.Cells[i, concessionColumn].Value2.ToString());
                                        }
                                    }

                                    if (range.Cells[i, functionColumn].Value2 != null)
                                    {
                                        // The function of area is written only if it is in the
                                        // CheckCaseFunctionofArea list.
                                        if (parameterModle.CheckCaseFunctionofArea.Contains(range.Cells[i, functionColumn].Value2.ToString()))
                                        {
                                            SetPara(element, "BUD-GBP-GFA-Function_of_Area", range.Cells[i, functionColumn].Value2.ToString());
                                        }
                                    }
                                }

                            }
                        }
                    }
                    // This message shows even when no header row was found or no element matched.
                    System.Windows.MessageBox.Show("The process is finished");

                }

            }
            catch (Exception ex)
            {
                TaskDialog.Show("Error Message", ex.Message.ToString());
            }
            finally
            {
                // Whether the run ends well or not, the workbook is closed unsaved and Excel quit.
                workbook?.Close(false);
                app?.Quit();
            }

        }
    }
}
