/*
 * Exports every element in Collector.RoomsAndAreas to a new Excel workbook, one row per element,
 * and colours cells red where the values match a rule list or a required field is empty.
 * ExcuteCheckRules asks for a save path and writes a fixed header row. It then fills each
 * element's row from its parameters and applies the rule checks to the strings it captured along
 * the way. It saves and closes the workbook only when the dialog was confirmed. SetPara is
 * separate: it writes one string into every parameter of an element whose definition name matches,
 * inside a single transaction.
 */
using Autodesk.Revit.DB;
using Microsoft.Office.Interop.Excel;
using MiroVel.Model;
using MiroVel.Model.Parameters;
using MiroVel.Model.Rules;
using MiroVel.Service;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using Color = System.Drawing.Color;
using Parameter = Autodesk.Revit.DB.Parameter;
using Parameters = MiroVel.Model.Parameters.Parameters;

namespace MiroVel.ViewModel
{
	public partial class MainViewModel : INotifyPropertyChanged
	{
        /// <summary>
        /// Changes to a Revit model must happen inside an open transaction, so the transaction is
        /// started on the element's own document before any parameter is set. If no parameter name
        /// matches, the transaction still commits, with nothing changed. When a set throws,
        /// disposing the transaction rolls it back, so none is left open on the document.
        /// </summary>
        public void SetPara(Element ar, string strParaName, string strSetValue)
        {
            using Transaction transaction = new Transaction(ar.Document);
            transaction.Start("enter value the remark");
            foreach (Parameter para in ar.Parameters)
            {
                // Every parameter with a matching name is set, not just the first, because the
                // loop never stops early.
                if (para.Definition.Name == strParaName)
                {
                    para.Set(strSetValue);
                }
            }
            transaction.Commit();
        }

        /// <summary>
        /// All the work depends on the save dialog: fileName keeps its empty value and no workbook
        /// is created unless the user confirms with OK.
        /// </summary>
        public void ExcuteCheckRules()
        {
            Parameters parameters = new Parameters();
            Rules rules = new Rules();
            string fileName = "";
            //Open a save file dialog and select the path and file name
            System.Windows.Forms.SaveFileDialog saveFile = new System.Windows.Forms.SaveFileDialog();
            saveFile.Title = "Excel File Dialog";
            saveFile.InitialDirectory = @"c:\";
            saveFile.Filter = "Execl files (*.xlsx)|*.xlsx";
            saveFile.FilterIndex = 2;
            saveFile.RestoreDirectory = true;
            if (saveFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                fileName = saveFile.FileName;
                //Creat a excel file
                var ExcelApp = new Microsoft.Office.Interop.Excel.Application();
                Workbook ExcelWorkBook = null;
                try
                {
                // Passing Missing.Value lets Excel create the workbook from its default template,
                // so sheet 1 exists for the next line.
                ExcelWorkBook = ExcelApp.Workbooks.Add(System.Reflection.Missing.Value);
                //Get first excel work sheet where we willl be adding the data
                _Worksheet ExcelworkSheet = (_Worksheet)ExcelWorkBook.Sheets[1];
                //Creat the data header
                ExcelworkSheet.Cells[1, 1] = "Element ID";
                ExcelworkSheet.Cells[1, 2] = "Name";
                ExcelworkSheet.Cells[1, 3] = "BUD-GBP-Common-Premises_Location";
                ExcelworkSheet.Cells[1, 4] = "BUD-GBP-Common-Premises_ID";
                ExcelworkSheet.Cells[1, 5] = "BUD-GBP-Common-Area_ID";
                ExcelworkSheet.Cells[1, 6] = "Area";
                ExcelworkSheet.Cells[1, 7] = "BUD-GBP-GFA-GFA_Definition";
                ExcelworkSheet.Cells[1, 8] = "BUD-GBP-GFA-GFA_Concession_Definition";
                ExcelworkSheet.Cells[1, 9] = "BUD-GBP-GFA-GFA_Concession_2_Definition";
                ExcelworkSheet.Cells[1, 10] = "BUD-GBP-GFA-Function_of_Area";
                ExcelworkSheet.Cells[1, 11] = "BUD-GBP-GFA-AHU_Serving_Zone";
                int RowNum;
                foreach (Element element in Collector.RoomsAndAreas)
                {
                    // The next free row is found by jumping up from the bottom of column 1 to the
                    // last filled cell. Column 1 always receives the element Id, so each element
                    // lands one row lower. Example: with only the header present, End(xlUp) stops
                    // at row 1 and RowNum is 2; after two elements it is 4.
                    RowNum = ExcelworkSheet.Cells[ExcelworkSheet.Rows.Count, 1].End(XlDirection.xlUp).Row + 1;
                    // These values are reset for each element. A parameter the element lacks then
                    // compares as an empty string in the rule checks, rather than carrying a value
                    // over from the previous element.
                    string strGFA_Definition = "";
                    string strGFA_Concession_Definition = "";
                    string strGFA_Concession_2_Definition = "";
                    string strFunctionOfArea = "";
                    string strAHUServingZone = "";
                    string strPremisesID = "";
                    string strName = "";

                    ExcelworkSheet.Cells[RowNum, 1] = element.Id.IntegerValue;
                    ExcelworkSheet.Cells[RowNum, 2] = element.Name;
                    strName = element.Name;
                    // Area is looked up by name and written as its display string, so units follow
                    // the document's formatting rather than the internal numeric value.
                    ExcelworkSheet.Cells[RowNum, 6] = element.LookupParameter("Area").AsValueString();
                    // Only the parameter names listed in the cases are copied; all others fall
                    // through. If two parameters share one of these names, the later one
                    // overwrites both the cell and the captured string.
                    foreach (Parameter parameter in element.Parameters)
                    {
                        switch (parameter.Definition.Name.ToString())
                        {
                            case "BUD-GBP-Common-Premises_Location":
                                ExcelworkSheet.Cells[RowNum, 3] = parameter.AsString();
                                break;
                            case "BUD-GBP-Common-Premises_ID":
                                ExcelworkSheet.Cells[RowNum, 4] = parameter.AsString();
                                strPremisesID = parameter.AsString();
                                break;
                            case "BUD-GBP-Common-Area_ID":
                                ExcelworkSheet.Cells[RowNum, 5] = parameter.AsString();
                                break;
                            case "BUD-GBP-GFA-GFA_Definition":
                                ExcelworkSheet.Cells[RowNum, 7] = parameter.AsString();
                                strGFA_Definition = parameter.AsString();
                                break;
                            case "BUD-GBP-GFA-GFA_Concession_Definition":
                                ExcelworkSheet.Cells[RowNum, 8] = parameter.AsString();
                                strGFA_Concession_Definition = parameter.AsString();
                                break;
                            case "BUD-GBP-GFA-GFA_Concession_2_Definition":
                                ExcelworkSheet.Cells[RowNum, 9] = parameter.AsString();
                                strGFA_Concession_2_Definition = parameter.AsString();
                                break;
                            case "BUD-GBP-GFA-Function_of_Area":
                                ExcelworkSheet.Cells[RowNum, 10] = parameter.AsString();
                                strFunctionOfArea = parameter.AsString();
                                break;
                            case "BUD-GBP-GFA-AHU_Serving_Zone":
                                ExcelworkSheet.Cells[RowNum, 11] = parameter.AsString();
                                strAHUServingZone = parameter.AsString();
                                break;
                        }
                    }


                    //Check Rule for GFA-GFA_Definition
                    if (rules.GFADefinitionRulesClassList.Any(c => (c.GfaType == strGFA_Definition)
                                                && (c.ConcessionType == strGFA_Concession_Definition)))
                    {
                        // A match marks a forbidden pair. Example: if the list holds an entry
                        // whose GfaType and ConcessionType equal this element's GFA definition and
                        // first concession, the GFA_Definition cell in column 7 turns red.
                        ExcelworkSheet.Cells[RowNum, 7].Interior.Color = ColorTranslator.ToOle(Color.Red);
                    }

                    //Check Rule for GFA-GFA_Concession_Definition
                    if (rules.GFAConcessionDefinitionRulesClassList.Any(c => (c.GfaType == strGFA_Concession_Definition)
                                                && (c.ConcessionType == strGFA_Concession_2_Definition)))
                    {
                        // The same pair check is applied to the first and second concession
                        // definitions, and a match marks column 9.
                        ExcelworkSheet.Cells[RowNum, 9].Interior.Color = ColorTranslator.ToOle(Color.Red);
                    }

                    //Check Rule for GFA-GFA_Concession_Definition containing
                    if (rules.GFAConcessionMustContainRulesClassList.Any(c => (c.GfaType == strGFA_Concession_Definition)))
                    {
                        //GFA Concession Definition Contains BAL - BUD-GBP-Common-Premises_ID 
                        if (strGFA_Concession_Definition == parameters.BalConcessionValue)
                        {
                            // AsString can yield null as well as an empty string, so both count as
                            // a missing Premises ID. This check runs only when the first
                            // concession equals the BAL value and that value appears in the
                            // must-contain list.
                            if (strPremisesID == "" || strPremisesID == null)
                            {
                                ExcelworkSheet.Cells[RowNum, 4].Interior.Color = ColorTranslator.ToOle(Color.Red);
                            }
                        }
                        //GFA Concession Definition Contains AHU - BUD-GBP-GFA-AHU_Serving_Zone 
                        if (strGFA_Concession_Definition == parameters.AHUConcessionValue)
                        {
                            // With the AHU concession, an empty AHU serving zone marks column 11
                            // red.
                            if (strAHUServingZone == "" || strAHUServingZone == null)
                            {
                                ExcelworkSheet.Cells[RowNum, 11].Interior.Color = ColorTranslator.ToOle(Color.Red);
                            }
                        }
                        //GFA Concession Definition Contains Hotel BOH- BUD-GBP-GFA-Function_of_Area 
                        if (strGFA_Concession_Definition == parameters.HotelBOHConcessionValue)
                        {
                            // With the Hotel BOH concession, an empty Function_of_Area marks
                            // column 10 red.
                            if (strFunctionOfArea == "" || strFunctionOfArea == null)
                            {
                                ExcelworkSheet.Cells[RowNum, 10].Interior.Color = ColorTranslator.ToOle(Color.Red);
                            }
                        }
                    }                    
                }
                //Release excel file 
                ExcelWorkBook.SaveAs(fileName, Type.Missing, Type.Missing, Type.Missing,
                                          Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange,
                                          Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                // The workbook is saved to the chosen path before it is closed. Quit then ends the
                // Excel application instance started for this export.
                ExcelWorkBook.Close(Type.Missing, Type.Missing, Type.Missing);
                ExcelApp.Quit();
                }
                catch
                {
                    // A failed export closes the workbook unsaved and quits Excel as well.
                    ExcelWorkBook?.Close(false);
                    ExcelApp.Quit();
                    throw;
                }
            }

        }
	}
}
