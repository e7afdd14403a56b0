/*
 * Exports element parameter values and schedule fields from the active model to Excel workbooks or
 * CSV files, and reads edited files back to write changed values onto elements inside one
 * transaction. Both tabs share one file layout: each data row carries the element's UniqueId in
 * column 1 and its integer id in column 2, and a row of JSON descriptors above the headers records
 * each column's parameter name and read-only flag. On import, rows are matched back to elements by
 * that UniqueId. Columns flagged read-only, in the JSON or on the live parameter, are skipped, and
 * SetParameterValue converts the cell text by storage type. Every handler works against the
 * document captured in the constructor, and all CSV traffic goes through WriteCsvFile and
 * ReadCsvFile so that quoting round-trips.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Linq;
using System.Windows.Input;
using System.Reflection;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.Runtime.InteropServices;
using System.IO;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Color = System.Drawing.Color;
using Range = Microsoft.Office.Interop.Excel.Range;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace MiroVel.UI.Windows
{
    public partial class WindowTableInport : Window
    {
        /// <summary>
        /// Handed in from outside through SetExternalEvent after construction; the window only
        /// stores it.
        /// </summary>
        private ExternalEvent _externalEvent;
        private ExternalCommandData _commandData;
        private UIApplication uiApp;
        private UIDocument uiDoc;
        /// <summary>
        /// Every collector, lookup and transaction in this window runs against this document. It is
        /// fixed at construction, so switching the active document later does not retarget an open
        /// window.
        /// </summary>
        private Document doc;
        
        // Store parameters for each category
        private Dictionary<string, List<Parameter>> categoryParameters = new Dictionary<string, List<Parameter>>();

        /// <summary>
        /// Needs an active document, because uiApp.ActiveUIDocument is dereferenced straight away.
        /// InitializeComponent must run before the two loaders, since both fill list boxes declared
        /// in the XAML.
        /// </summary>
        public WindowTableInport(ExternalCommandData commandData)
        {
            InitializeComponent();
            _commandData = commandData;
            
            // Set Top and Left properties directly
            Top = 100;
            Left = 100;
            
            // Get Revit application and document
            uiApp = commandData.Application;
            uiDoc = uiApp.ActiveUIDocument;
            doc = uiDoc.Document;

            // Both lists are filled only once here. Schedules created while the window is open do
            // not appear until it is opened again.
            LoadAllCategories();
            LoadAllSchedules();
        }

        /// <summary>
        /// Items are wrapped in ListBoxItem rather than added as plain strings. Every reader of
        /// CategoryList.SelectedItems casts to ListBoxItem and reads Content, so adding strings
        /// here would make those casts throw.
        /// </summary>
        private void LoadAllCategories()
        {
            // These are the known category names we want to include
            var knownCategories = new List<string>
            {
                "Areas", "Rooms", "Walls", "Windows", "Floors", "Doors", "Ceilings", 
                "Columns", "Roofs", "Generic Models", "Furniture", "Lighting Fixtures",
                "Mechanical Equipment", "Plumbing Fixtures", "Electrical Equipment", "Electrical Fixtures"
            };

            // Clear existing items in the list
            CategoryList.Items.Clear();

            // Create list items with no selection
            foreach (var category in knownCategories)
            {
                ListBoxItem item = new ListBoxItem
                {
                    Content = category
                };
                
                CategoryList.Items.Add(item);
            }
        }

        /// <summary>
        /// Only schedule names are listed, not the ViewSchedule objects. The handlers later find
        /// the schedule again by comparing names, so the name is the only link between the list and
        /// the model.
        /// </summary>
        private void LoadAllSchedules()
        {
            ScheduleListBox.Items.Clear();
            // View templates are filtered out, so only real schedules are offered for export.
            var schedules = new FilteredElementCollector(doc)
                .OfClass(typeof(ViewSchedule))
                .Cast<ViewSchedule>()
                .Where(sch => !sch.IsTemplate)
                .ToList();
            foreach (var schedule in schedules)
            {
                ScheduleListBox.Items.Add(schedule.Name);
            }
        }

        /// <summary>
        /// Rebuilds the available-parameter list from the union of parameter names found on every
        /// non-type element of the selected categories. Both parameter lists are wiped first, so
        /// any fields already moved to Selected Parameters are lost whenever the category selection
        /// changes.
        /// </summary>
        private void LoadParametersForSelectedCategories()
        {
            // Clear any existing parameters and selections
            AvailableParameters.Items.Clear();
            SelectedParameters.Items.Clear();
            categoryParameters.Clear();

            List<string> selectedCategories = CategoryList.SelectedItems
                .Cast<ListBoxItem>()
                .Select(item => item.Content.ToString())
                .ToList();

            // With no category selected, both lists stay empty and only the status message
            // changes.
            if (selectedCategories.Count == 0)
            {
                StatusText.Text = "Please select at least one category.";
                return;
            }

            // First, collect all unique parameters from all selected categories
            var allParameters = new HashSet<string>();
            // A name's read-only flag comes from the first element on which that name is met;
            // later elements, even in another category, never change it. Example: if a wall
            // reports Comments as editable first, a door with a read-only Comments still leaves
            // the flag false.
            var parameterReadOnlyStatus = new Dictionary<string, bool>();

            foreach (string categoryName in selectedCategories)
            {
                // The display name is turned into a BuiltInCategory by text matching in
                // GetCategoryId, so this category list and the names in that method must agree.
                var categoryId = GetCategoryId(categoryName);

                // Get all elements of this category
                var elementCollector = new FilteredElementCollector(doc)
                    .OfCategory(categoryId)
                    .WhereElementIsNotElementType();

                // Collect all unique parameters from each element
                foreach (var element in elementCollector)
                {
                    // element.Parameters holds built-in, project and shared parameters alike, and
                    // all of them are keyed here by display name only.
                    foreach (Parameter param in element.Parameters)
                    {
                        string paramName = param.Definition.Name;
                        // Deduplication is by display name, so two different parameters that share
                        // a name collapse into a single entry and a single read-only flag.
                        if (!allParameters.Contains(paramName))
                        {
                            allParameters.Add(paramName);
                            // Store whether this parameter is read-only
                            parameterReadOnlyStatus[paramName] = param.IsReadOnly;
                        }
                    }
                }
            }

            // Add all unique parameters to the UI
            foreach (string paramName in allParameters)
            {
                // Every name in allParameters was written to parameterReadOnlyStatus at the moment
                // it was added, so this lookup always finds a value.
                bool isReadOnly = parameterReadOnlyStatus[paramName];
                AvailableParameters.Items.Add(new ParameterDisplayItem(paramName, isReadOnly));
            }

            // The count is of categories, not parameters; a category with no elements adds nothing
            // to the list but is still counted here.
            StatusText.Text = $"{selectedCategories.Count} categories loaded.";
        }

        private void LoadParameters_Click(object sender, RoutedEventArgs e)
        {
            LoadParametersForSelectedCategories();
        }

        /// <summary>
        /// Fires on every click in the multi-select list, so each toggle re-collects parameters
        /// across all selected categories and clears Selected Parameters.
        /// </summary>
        private void CategoryList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LoadParametersForSelectedCategories();
        }

        /// <summary>
        /// Maps a display name to a BuiltInCategory by normalising each enum name and comparing
        /// text, returning the first enum value, in enumeration order, that matches. Normalising
        /// drops the OST_ prefix, underscores and spaces and lowercases, so OST_Walls becomes
        /// walls, which equals the normalised Walls, and OST_LightingFixtures equals Lighting
        /// Fixtures.
        /// </summary>
        private BuiltInCategory GetCategoryId(string categoryName)
        {
            // Find the category with a matching name
            foreach (BuiltInCategory bic in Enum.GetValues(typeof(BuiltInCategory)))
            {
                // Skip invalid categories
                if (bic == BuiltInCategory.INVALID_VALUE) continue;
                
                // Convert BuiltInCategory to a readable name for comparison
                string baseName = bic.ToString().Replace("OST_", "").Replace("_", "").ToLower();
                // The display name gets the same underscore, space and case treatment as the enum
                // name, so the comparison ignores case and spaces on both sides.
                string compareName = categoryName.Replace("_", "").Replace(" ", "").ToLower();
                
                // Check if this is a match
                if (baseName == compareName)
                {
                    return bic;
                }
                // Some category names might need special handling
                else if (baseName.Replace("s", "") == compareName.Replace("s", ""))
                {
                    // The looser test deletes every letter s from both sides, so names that differ
                    // only in s letters still match; for example roof and roofs both reduce to
                    // roof. Because the loop returns on the first hit, enum order decides which
                    // value wins when several reduce to the same text.
                    return bic;
                }
            }
            
            // Default case if not found
            return BuiltInCategory.INVALID_VALUE;
        }

        /// <summary>
        /// Moves only the single SelectedItem back, since Selected Parameters uses the default
        /// single selection in the XAML. The same object moves, so its IsReadOnly flag stays with
        /// it.
        /// </summary>
        private void MoveLeft(object sender, RoutedEventArgs e)
        {
            ParameterDisplayItem selected = SelectedParameters.SelectedItem as ParameterDisplayItem;
            if (selected != null)
            {
                AvailableParameters.Items.Add(selected);
                SelectedParameters.Items.Remove(selected);
            }
        }

        private void MoveRight(object sender, RoutedEventArgs e)
        {
            // The selection is copied to a list first because removing items from the list box
            // also changes SelectedItems while the loop runs.
            var selected = AvailableParameters.SelectedItems.Cast<ParameterDisplayItem>().ToList();
            foreach (ParameterDisplayItem item in selected)
            {
                SelectedParameters.Items.Add(item);
                AvailableParameters.Items.Remove(item);
            }
        }

        /// <summary>
        /// Exports one file per selected category: a row of JSON column descriptors (hidden in
        /// Excel), a row of parameter names, then one row per non-type element. Each category gets
        /// its own save dialog, and cancelling any of them stops the remaining categories without
        /// touching the status text.
        /// </summary>
        private void Export_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Get selected categories and parameters
                var selectedCategories = CategoryList.SelectedItems.Cast<ListBoxItem>().Select(item => item.Content.ToString()).ToList();
                // The order of Selected Parameters becomes the column order, with the first
                // parameter in column 3.
                var selectedParams = SelectedParameters.Items.Cast<ParameterDisplayItem>().ToList();

                if (selectedCategories.Count == 0 || selectedParams.Count == 0)
                {
                    StatusText.Text = "Please select categories and parameters.";
                    return;
                }

                // Ask for file format choice (Excel or CSV)
                var formatResult = ShowFormatSelectionDialog();
                // ShowFormatSelectionDialog returns null when the task dialog is cancelled, true
                // for Excel and false for CSV.
                if (formatResult == null)
                {
                    StatusText.Text = "Export cancelled.";
                    return;
                }

                bool isExcel = formatResult.Value;
                
                // Get project name for filename
                string projectName = doc.ProjectInformation.Name;
                // Project Information can carry an empty name; the fallback keeps the suggested
                // file name from starting with an underscore.
                if (string.IsNullOrEmpty(projectName))
                {
                    projectName = "Project";
                }
                
                // Clean project name for file system (remove invalid characters)
                projectName = Regex.Replace(projectName, @"[<>:""/\\|?*]", "_");
                
                if (isExcel)
                {
                    // Creates Excel through its Application class. If the installed type library
                    // does not support that interface, creation throws the exception that the
                    // catch block below recognises by its message.
                    var excelApp = new Microsoft.Office.Interop.Excel.Application();
                    int sheetIndex = 0;
                    foreach (var categoryName in selectedCategories)
                    {
                        sheetIndex++;
                        // One workbook per category
                        var workbook = excelApp.Workbooks.Add();
                        var sheet = workbook.ActiveSheet as Worksheet;
                        sheet.Name = categoryName;
                        // Column 1 will hold each element's UniqueId, the key the import uses to
                        // find the element, so it is hidden rather than left out.
                        sheet.Columns[1].Hidden = true;
                        sheet.Cells[2, 2] = "Element ID";
                        // Parameter columns start at 3 because columns 1 and 2 hold the UniqueId
                        // and the integer id.
                        int colIndex = 3;
                        var paramItems = new List<ParameterDisplayItem>();


                        foreach (var paramItem in SelectedParameters.Items)
                        {
                            string guid = "";
                            var categoryElements = new FilteredElementCollector(doc).OfCategory(GetCategoryId(categoryName)).WhereElementIsNotElementType();
                            // Only the first element the collector yields serves as a sample. When
                            // the category has no elements, or the sample lacks the parameter, the
                            // descriptor's UniqueId stays empty.
                            Element sample = null; foreach (var candidate in categoryElements) { sample = candidate; break; }
                            // For shared parameters the descriptor records the definition GUID
                            // from the sample; other parameters keep an empty string.
                            if (sample != null) { var pSample = sample.LookupParameter(((ParameterDisplayItem)paramItem).Name); if (pSample != null && pSample.IsShared) { guid = pSample.GUID.ToString(); } }
                            // Serialises to JSON such as
                            // {"UniqueId":"","Name":"Comments","IsReadOnly":false,"StartIndex":3}.
                            // Of these fields, the importers read only IsReadOnly.
                            var parameterInfo = new
                            {
                                UniqueId = guid,
                                Name = ((ParameterDisplayItem)paramItem).Name,
                                IsReadOnly = ((ParameterDisplayItem)paramItem).IsReadOnly,
                                StartIndex = colIndex
                            };
                            
                            // Write the parameter info as JSON in the cell
                            sheet.Cells[1, colIndex] = JsonConvert.SerializeObject(parameterInfo);
                            
                            // Display the parameter name in the second row
                            sheet.Cells[2, colIndex] = ((ParameterDisplayItem)paramItem).Name;
                            
                            // paramItems keeps the order in which the columns were just written,
                            // so the data loop below can advance colIndex in step with it.
                            paramItems.Add((ParameterDisplayItem)paramItem);
                            colIndex++;
                        }
                        
                        // Hide the first row
                        sheet.Rows[1].Hidden = true;
                        
                        // Format the second row header (parameter names row)
                        Range headerRange = sheet.Range[sheet.Cells[2, 1], sheet.Cells[2, (selectedParams.Count + 2)]];
                        // The header range runs from column 1 to parameter count plus 2; with 3
                        // parameters that is columns 1 to 5, the two id columns plus the three
                        // parameter columns.
                        headerRange.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Orange);
                        headerRange.Font.Bold = true;
                        headerRange.Font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.White);
                        
                        // Add filters to the parameter headers
                        headerRange.AutoFilter(Field: 1);
                        
                        // Auto-fit columns
                        headerRange.Columns.AutoFit();
                        
                        // Wrap text for headers
                        sheet.Cells.WrapText = true;
                        
                        // Add elements to this worksheet
                        var elements = new FilteredElementCollector(doc)
                            .OfCategory(GetCategoryId(categoryName))
                            .WhereElementIsNotElementType();
                        // Data starts at row 3, beneath hidden row 1 and the visible header row 2.
                        int rowIndex = 3;
                        foreach (var element in elements)
                        {
                            // UniqueId is the string key the import matches on; the integer id in
                            // column 2 is never read back.
                            sheet.Cells[rowIndex, 1] = element.UniqueId;
                            sheet.Cells[rowIndex, 2] = element.Id.IntegerValue;
                            colIndex = 3;
                            foreach (var paramItem in paramItems)
                            {
                                var param = element.LookupParameter(paramItem.Name);
                                // A missing parameter leaves the cell blank but still advances
                                // colIndex, which keeps later values under their own headers.
                                if (param != null)
                                {
                                    // AsValueString gives the display text formatted with units
                                    // rather than the raw stored value.
                                    sheet.Cells[rowIndex, colIndex] = param.AsValueString();
                                }
                                colIndex++;
                            }
                            rowIndex++;
                        }
                        
                        // Auto-fit the data range columns as well
                        var dataRange = sheet.Range[sheet.Cells[2, 1], sheet.Cells[rowIndex - 1, (selectedParams.Count + 2)]];
                        dataRange.Columns.AutoFit();
                        
                        // Apply text wrapping to all cells
                        sheet.Cells.WrapText = true;
                        
                        // Highlight read-only parameter fields
                        for (int i = 0; i < paramItems.Count; i++)
                        {
                            var paramItem = paramItems[i];
                            // Read-only columns are tinted from row 3 to the last data row. For
                            // parameter index i the column is i + 3, so the first parameter sits
                            // in column 3, which is column C.
                            if (paramItem.IsReadOnly)
                            {
                                // Column index is i+3 (first two columns are GUID and element ID)
                                int columnIndex = i + 3;
                                
                                // Highlight the entire column for this parameter from row 3 onwards
                                Range columnRange = sheet.Range[sheet.Cells[3, columnIndex], sheet.Cells[rowIndex - 1, columnIndex]];
                                columnRange.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.LightPink);
                            }
                        }

                        // The suggested name joins the cleaned project name and the category, for
                        // example Project_Walls_Parameters.xlsx.
                        var dialog = new System.Windows.Forms.SaveFileDialog
                        {
                            Filter = "Excel Files|*.xlsx",
                            Title = "Save Parameters File",
                            FileName = $"{projectName}_{categoryName}_Parameters.xlsx"
                        };
                        if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            workbook.SaveAs(dialog.FileName);
                            workbook.Close();
                        }
                        else
                        {
                            // User cancelled, so close workbook without saving
                            workbook.Close(false);
                            excelApp.Quit();
                            // Cancelling one category's dialog ends the whole export, so later
                            // categories are not written and the completion message is not shown.
                            return;
                        }
                    }
                    // One Excel instance serves every category, so it is quit once they are all saved.
                    excelApp.Quit();
                }
                else
                {
                    // The CSV branch builds the same layout in memory: row 0 holds two empty cells
                    // then one JSON descriptor per parameter, row 1 holds the headers, then the
                    // data rows follow. Nothing can be hidden in CSV.
                    foreach (var categoryName in selectedCategories)
                    {
                        var csvData = new List<List<string>>();
                        
                        // First row: Parameter info as JSON
                        var paramInfoRow = new List<string> { "", "" };
                        // paramItems collects the parameters in column order for the header and
                        // data rows that follow.
                        var paramItems = new List<ParameterDisplayItem>();
                        
                        foreach (var paramItem in SelectedParameters.Items)
                        {
                            string guid = "";
                            var categoryElements = new FilteredElementCollector(doc).OfCategory(GetCategoryId(categoryName)).WhereElementIsNotElementType();
                            Element sample = null; foreach (var candidate in categoryElements) { sample = candidate; break; }
                            if (sample != null) { var pSample = sample.LookupParameter(((ParameterDisplayItem)paramItem).Name); if (pSample != null && pSample.IsShared) { guid = pSample.GUID.ToString(); } }
                            // StartIndex is computed before the item is appended, so the first
                            // parameter gets 3, matching the Excel column numbers.
                            var parameterInfo = new
                            {
                                UniqueId = guid,
                                Name = ((ParameterDisplayItem)paramItem).Name,
                                IsReadOnly = ((ParameterDisplayItem)paramItem).IsReadOnly,
                                StartIndex = paramItems.Count + 3
                            };
                            // The JSON contains commas and quotes, so EscapeCsvField will wrap the
                            // cell in quotes and double its inner quotes when the file is written.
                            paramInfoRow.Add(JsonConvert.SerializeObject(parameterInfo));
                            paramItems.Add((ParameterDisplayItem)paramItem);
                        }
                        csvData.Add(paramInfoRow);
                        
                        // Second row: Column headers
                        var headerRow = new List<string> { "GUID", "Element ID" };
                        foreach (var paramItem in paramItems)
                        {
                            headerRow.Add(paramItem.Name);
                        }
                        // The header row starts with GUID and Element ID, so parameter names sit
                        // at index 2 onward, in line with the descriptors in row 0.
                        csvData.Add(headerRow);
                        
                        // Add element data
                        var elements = new FilteredElementCollector(doc)
                            .OfCategory(GetCategoryId(categoryName))
                            .WhereElementIsNotElementType();
                            
                        foreach (var element in elements)
                        {
                            var elementRow = new List<string>();
                            elementRow.Add(element.UniqueId); // GUID column
                            elementRow.Add(element.Id.IntegerValue.ToString()); // Element ID
                            
                            foreach (var paramItem in paramItems)
                            {
                                var param = element.LookupParameter(paramItem.Name);
                                if (param != null)
                                {
                                    // AsValueString can return null for a parameter with no value;
                                    // it is written as an empty field so every row keeps the
                                    // header width.
                                    elementRow.Add(param.AsValueString() ?? "");
                                }
                                else
                                {
                                    // Elements lacking the parameter still get an empty field,
                                    // which keeps the following values aligned with their headers.
                                    elementRow.Add("");
                                }
                            }
                            csvData.Add(elementRow);
                        }
                        
                        // Save as CSV
                        var dialog = new System.Windows.Forms.SaveFileDialog
                        {
                            Filter = "CSV Files|*.csv",
                            Title = "Save Parameters File",
                            FileName = $"{projectName}_{categoryName}_Parameters.csv"
                        };
                        
                        if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            // WriteCsvFile overwrites any existing file at the chosen path.
                            WriteCsvFile(dialog.FileName, csvData);
                        }
                        else
                        {
                            // User cancelled
                            return;
                        }
                    }
                }
                
                // Reached only when every category's dialog was confirmed.
                StatusText.Text = "Export completed.";
            }
            catch (Exception ex)
            {
                // Both texts pass through NormalizeLineBreaks before the substring test, so line
                // breaks inside the runtime's exception text cannot defeat the comparison.
                if (NormalizeLineBreaks(ex.ToString()).Contains(NormalizeLineBreaks("Unable to cast COM object of type 'Microsoft.Office.Interop.Excel.ApplicationClass' to interface type 'Microsoft.Office.Interop.Excel._Application'. This operation failed because the QueryInterface call on the COM component for the interface with IID '{000208D5-0000-0000-C000-000000000046}' failed due to the following error: Element not found. (Exception from HRESULT: 0x8002802B (TYPE_E_ELEMENTNOTFOUND))")))
                {
                    System.Windows.Forms.MessageBox.Show("Your Microsoft Excel Object Library Version is not compatible:\r\n\r\n“Unable to cast COM object of type 'Microsoft.Office.Interop.Excel.ApplicationClass' to interface type 'Microsoft.Office.Interop.Excel._Application'. This operation failed because the QueryInterface call on the COM component for the interface with IID '{000208D5-0000-0000-C000-000000000046}' failed due to the following error: Element not found. (Exception from HRESULT: 0x8002802B (TYPE_E_ELEMENTNOTFOUND))”\r\n\r\nPlease consult Microsoft Support Team for necessary repair or reinstallation of the application to resolve the problem.");
                }
                else
                {
                    // Any other failure shows the full exception text, stack trace included.
                    System.Windows.Forms.MessageBox.Show("Contoso Plugin error: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Reads an edited parameter file and writes its values onto elements within one
        /// transaction, started before the file dialog and committed only after the whole file has
        /// been processed. Returning early inside the using block disposes the started transaction
        /// without a commit, so nothing from that run is kept.
        /// </summary>
        private void Import_Click(object sender, RoutedEventArgs e)
        {
            // Get selected categories
            var selectedCategories = CategoryList.SelectedItems.Cast<ListBoxItem>().Select(item => item.Content.ToString()).ToList();
            // Values the model refused, counted for the closing message.
            int failedValues = 0;
            using (Transaction trans = new Transaction(doc, "Import Parameters"))
            {
                trans.Start();
                var openFileDialog = new System.Windows.Forms.OpenFileDialog { Filter = "All Supported Files|*.csv;*.xlsx;*.xls|CSV Files|*.csv|Excel Files|*.xlsx;*.xls", Title = "Select file to import" };
                // Cancelling here returns inside the using block, so the transaction just started
                // is discarded.
                if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) { StatusText.Text = "No file selected, import cancelled."; return; }
            string filePath = openFileDialog.FileName;
            
                // The extension alone decides the reader; anything that is not .xlsx or .xls goes
                // to the CSV path.
                bool isExcel = IsExcelFile(filePath);
                if (isExcel)
                {
                // Opens the chosen workbook in a new Excel instance; that instance is closed
                // without saving at the end of this branch.
                var excelApp = new Microsoft.Office.Interop.Excel.Application();
                Microsoft.Office.Interop.Excel.Workbook workbook = null;
                try
                {
                workbook = excelApp.Workbooks.Open(filePath);
                            // Get all available sheet names
            var availableSheets = new List<string>();
            // Sheet names are gathered so that only sheets named exactly like a supported category
            // are processed; any other sheet is ignored.
            foreach (Worksheet sheet in workbook.Sheets)
            {
                availableSheets.Add(sheet.Name);
            }
            
            // Supported category names (same as in CategoryList)
            var supportedCategories = new List<string>
            {
                "Areas", "Walls", "Floors", "Rooms", "Doors", "Windows",
                "Ceilings", "Columns", "Roofs", "Generic Models", "Furniture", 
                "Lighting Fixtures", "Mechanical Equipment", "Plumbing Fixtures", 
                "Electrical Equipment", "Electrical Fixtures"
            };
            
            // Filter sheets that match supported categories
            var matchingSheets = new List<string>();
            // Walking the supported list, not the workbook, means sheets are processed in the
            // order of that list rather than in tab order.
            foreach (string supportedCategory in supportedCategories)
            {
                if (availableSheets.Contains(supportedCategory))
                {
                    matchingSheets.Add(supportedCategory);
                }
            }
            
            // No matching sheet ends the import early, with Excel closed and the transaction
            // discarded.
            if (matchingSheets.Count == 0)
            {
                StatusText.Text = "Excel file does not contain worksheets matching supported categories.";
                workbook.Close(false);
                excelApp.Quit();
                return;
            }
            
            // Process each matching worksheet
            foreach (string sheetName in matchingSheets)
            {
                var worksheet = workbook.Sheets[sheetName] as Worksheet;
                if (worksheet != null)
                {

                
                // Read the JSON info from the first row
                var paramInfo = new Dictionary<int, dynamic>();
                // Descriptors are read from row 1, columns 3 up to the used column count, and
                // stored by column number.
                int usedColumns = worksheet.UsedRange.Columns.Count;
                
                for (int col = 3; col <= usedColumns; col++)
                {
                    var cellValue = worksheet.Cells[1, col] as Microsoft.Office.Interop.Excel.Range;
                    // An empty cell's Value is null, so the null-conditional chain yields an empty
                    // string and that column gets no descriptor.
                    string jsonString = cellValue?.Value?.ToString() ?? "";
                    if (!string.IsNullOrEmpty(jsonString))
                    {
                        try
                        {
                            // DeserializeObject<dynamic> yields a JSON object whose properties can
                            // be read as members, such as IsReadOnly below. Text that is not valid
                            // JSON is swallowed, and the column is simply left without a
                            // descriptor.
                            var paramData = JsonConvert.DeserializeObject<dynamic>(jsonString);
                            paramInfo[col] = paramData;
                        }
                        catch
                        {
                            // If JSON parsing fails, ignore this column
                        }
                    }
                }
                
                // Now process data starting from row 3, below the names in row 2
                int row = 3;
                // Rows are read until the first row whose column 1 is empty, so a blank UniqueId
                // partway down ends the import of that sheet.
                while (true)
                {
                    var cellValue = worksheet.Cells[row, 1] as Microsoft.Office.Interop.Excel.Range;
                    string guidString = cellValue?.Value?.ToString() ?? "";
                    
                    if (string.IsNullOrEmpty(guidString)) break;
                    
                    // Find the element by its unique id
                    var element = doc.GetElement(guidString);
                    
                    // GetElement by UniqueId returns null for ids not present in this document,
                    // for example rows copied from another model; such rows are skipped.
                    if (element != null)
                    {
                        for (int col = worksheet.UsedRange.Columns.Count; col >= 3; col--)
                        {
                            var headerCell = worksheet.Cells[2, col] as Microsoft.Office.Interop.Excel.Range;
                            var cellValue2 = worksheet.Cells[row, col] as Microsoft.Office.Interop.Excel.Range;
                            
                            string parameterName = headerCell?.Value?.ToString() ?? "";
                            string parameterValue = cellValue2?.Value?.ToString() ?? "";
                            
                            if (string.IsNullOrEmpty(parameterName)) continue;

                            // Check if parameter is read-only from stored info
                            bool isReadOnly = false;
                            // A column without a parsed descriptor counts as editable here; the
                            // live IsReadOnly check below still guards the write.
                            if (paramInfo.ContainsKey(col) && paramInfo[col] != null)
                            {
                                // A descriptor without IsReadOnly yields null through the dynamic
                                // lookup, and null == true is false, so such a column stays
                                // editable instead of throwing.
                                isReadOnly = paramInfo[col].IsReadOnly == true;
                            }
                            
                            // Skip read-only parameters during import
                            if (isReadOnly) continue;
                            
                            // Two guards apply: the flag stored in the file, and the parameter's
                            // own IsReadOnly in the model. A column marked editable in an edited
                            // file still cannot write to a parameter the model locks.
                            var param = element.LookupParameter(parameterName);
                            if (param != null && !param.IsReadOnly)
                            {
                                try
                                {
                                    // A failure on one cell is logged to the debug output and the
                                    // loop carries on, so one bad value does not abort the
                                    // transaction.
                                    SetParameterValue(param, parameterValue);
                                }
                                catch (Exception ex)
                                {
                                    failedValues++;
                                    System.Diagnostics.Debug.WriteLine($"Error setting parameter {parameterName}: {ex.Message}");
                                }
                            }
                        }
                    }
                    
                    row++;
                }
                } // End of worksheet null check
            } // End of foreach loop for sheets
            
            // The workbook is closed without saving, so the import never changes the source file.
            workbook.Close(false);
            excelApp.Quit();
                }
                catch
                {
                    // A workbook that cannot be opened or read is closed and Excel quit all the same.
                    workbook?.Close(false);
                    excelApp.Quit();
                    throw;
                }
                }
                else
                {
                // Expects the Parameters-tab CSV layout: row 0 holds descriptors, row 1 headers,
                // and data starts at row 2.
                var csvData = ReadCsvFile(filePath);
                // Fewer than two rows means there is no header row to map columns by.
                if (csvData.Count < 2) { StatusText.Text = "CSV file format is invalid."; return; }
                var headers = csvData[1];
                // At least three headers are needed: the two id columns plus one parameter.
                if (headers.Count < 3) { StatusText.Text = "CSV file format is invalid."; return; }
                int row = 2;
                while (row < csvData.Count)
                {
                    var rowData = csvData[row];
                    // ParseCsvLine turns a blank line into a single empty field, so blank lines
                    // land here and are skipped rather than ending the loop.
                    if (rowData.Count < 2) { /* skip row if insufficient columns */ }
                    else
                    {
                        string guid = rowData[0];
                        // A row with an empty first field ends the import; nothing below it is
                        // read.
                        if (string.IsNullOrEmpty(guid)) break;
                        var element = doc.GetElement(guid);
                        if (element != null)
                        {
                            // Starting at index 2 skips the GUID and Element ID columns. Bounding
                            // by both the row length and the header count tolerates short rows: a
                            // row with 4 fields under 6 headers updates only columns 2 and 3.
                            for (int col = 2; col < rowData.Count && col < headers.Count; col++)
                            {
                                string parameterName = headers[col];
                                string parameterValue = rowData[col];
                                if (string.IsNullOrEmpty(parameterName)) { /* skip empty */ }
                                else
                                {
                                    // The descriptor is re-parsed from row 0 at the same index for
                                    // every cell; the indices line up because that row starts with
                                    // the same two empty cells as the header row. Unparsable JSON
                                    // leaves the column editable.
                                    bool isReadOnly = false; if (csvData[0].Count > col && !string.IsNullOrEmpty(csvData[0][col])) { try { var paramData = JsonConvert.DeserializeObject<dynamic>(csvData[0][col]); isReadOnly = paramData.IsReadOnly == true; } catch { } }
                                    if (!isReadOnly)
                                    {
                                        var param = element.LookupParameter(parameterName);
                                        if (param != null && !param.IsReadOnly)
                                        {
                                            try { SetParameterValue(param, parameterValue); } catch (Exception ex) { failedValues++; System.Diagnostics.Debug.WriteLine($"Error setting parameter {parameterName}: {ex.Message}"); }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    row++;
                }
                }
                // One commit covers every value set from the file, so the whole import is one undo
                // step.
                trans.Commit();
            }
            // Also shown when every row was skipped or no element matched; it counts the values
            // that could not be set, not the updates.
            StatusText.Text = failedValues == 0 ? "Import completed." : $"Import completed; {failedValues} values could not be set.";
        }

        /// <summary>
        /// Lets the creator of the window hand over an ExternalEvent; the window only keeps the
        /// reference.
        /// </summary>
        public void SetExternalEvent(ExternalEvent externalEvent)
        {
            _externalEvent = externalEvent;
        }

        /// <summary>
        /// Writes every parameter of every non-type element in long form, one row per element and
        /// parameter, under GUID, ParameterName and Value headers. Example: a wall with 40
        /// parameters contributes 40 rows sharing its UniqueId. This is the layout ImportParameters
        /// reads.
        /// </summary>
        private void ExportParameters(Document doc)
        {
            // There is no category filter, so every non-type element in the whole document is
            // included.
            IList<Element> elements = new FilteredElementCollector(doc).WhereElementIsNotElementType().ToElements();
            var csvData = new List<List<string>>();
            var header = new List<string> { "GUID", "ParameterName", "Value" };
            csvData.Add(header);

            foreach (Element elem in elements)
            {
                string guid = elem.UniqueId;
                foreach (Parameter param in elem.Parameters)
                {
                    var row = new List<string> { guid, param.Definition.Name, param.AsValueString() ?? "" };
                    csvData.Add(row);
                }
            }

            var dialog = new System.Windows.Forms.SaveFileDialog
            {
                Filter = "CSV Files|*.csv",
                Title = "Save Parameters File"
            };
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                WriteCsvFile(dialog.FileName, csvData);
            }
        }

        /// <summary>
        /// Finds the first schedule whose name contains Room, compared case-sensitively, writes its
        /// body section row by row and stops after that one. The file name is relative, so the file
        /// lands in the process's current directory without a dialog.
        /// </summary>
        private void ExportSchedule(Document doc)
        {
            var schedules = new FilteredElementCollector(doc)
                .OfClass(typeof(ViewSchedule))
                .Cast<ViewSchedule>();
            foreach (var schedule in schedules)
            {
                if (schedule.Name.Contains("Room"))
                {
                    TableData tableData = schedule.GetTableData();
                    // Only the body section is read, as displayed cell text; the output has no
                    // UniqueId column for the importers to match rows on.
                    TableSectionData sectionData = tableData.GetSectionData(SectionType.Body);
                    int rows = sectionData.NumberOfRows;
                    int cols = sectionData.NumberOfColumns;
                    var csvData = new List<List<string>>();
                    for (int r = 0; r < rows; r++)
                    {
                        var row = new List<string>();
                        for (int c = 0; c < cols; c++)
                        {
                            row.Add(sectionData.GetCellText(r, c));
                        }
                        csvData.Add(row);
                    }
                    WriteCsvFile("RoomSchedule.csv", csvData);
                    break;
                }
            }
        }

        /// <summary>
        /// Reads the long-form Parameters.csv that ExportParameters writes, from the process's
        /// current directory, and applies each GUID, name and value row inside one transaction.
        /// </summary>
        private void ImportParameters(Document doc)
        {
            if (!System.IO.File.Exists("Parameters.csv"))
            {
                System.Diagnostics.Debug.WriteLine("Parameters.csv file not found.");
                return;
            }
            var csvData = ReadCsvFile("Parameters.csv");
            if (csvData.Count < 2)
            {
                System.Diagnostics.Debug.WriteLine("CSV file format is invalid.");
                return;
            }
            IList<Element> elements = new FilteredElementCollector(doc).WhereElementIsNotElementType().ToElements();
            using (Transaction trans = new Transaction(doc, "Update Parameters"))
            {
                trans.Start();
                // Starts at 1 to skip the header row.
                for (int i = 1; i < csvData.Count; i++)
                {
                    var row = csvData[i];
                    // Rows with fewer than three fields are skipped, while an empty GUID ends the
                    // loop.
                    if (row.Count < 3) continue;
                    string guid = row[0];
                    string paramName = row[1];
                    string paramValue = row[2];
                    if (string.IsNullOrEmpty(guid)) break;
                    // Each row is matched by comparing UniqueId against the element list gathered
                    // once above.
                    var element = elements.FirstOrDefault(e => e.UniqueId == guid);
                    if (element != null)
                    {
                        var param = element.LookupParameter(paramName);
                        if (param != null && !param.IsReadOnly)
                        {
                            try { SetParameterValue(param, paramValue); } catch (Exception ex) { System.Diagnostics.Debug.WriteLine($"Error setting parameter {paramName}: {ex.Message}"); }
                        }
                    }
                }
                trans.Commit();
            }
        }

        /// <summary>
        /// Shows the fields of the selected schedule with a read-only flag worked out from the
        /// model. With extended selection, SelectedItem is the first selected entry, so only that
        /// schedule's fields are listed.
        /// </summary>
        private void ScheduleListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ScheduleParameterListBox.Items.Clear();
            ScheduleCategoryText.Text = "";
            if (ScheduleListBox.SelectedItem == null)
                return;

            string selectedScheduleName = ScheduleListBox.SelectedItem.ToString();
            var schedule = new FilteredElementCollector(doc)
                .OfClass(typeof(ViewSchedule))
                .Cast<ViewSchedule>()
                .FirstOrDefault(sch => sch.Name == selectedScheduleName);
            if (schedule == null)
                return;

            // Get the category from the schedule's definition
            var categoryId = schedule.Definition.CategoryId;
            string categoryName = "Unknown";
            if (categoryId != ElementId.InvalidElementId)
            {
                // The schedule's category id is cast to BuiltInCategory to fetch the Category
                // object, whose display name is then shown.
                var category = doc.Settings.Categories.get_Item((BuiltInCategory)categoryId.IntegerValue);
                if (category != null) 
                {
                    categoryName = category.Name;
                }
            }
            ScheduleCategoryText.Text = $"Category: {categoryName}";

            // Get all parameters from the schedule's field order and check if they are read-only
            var fieldOrder = schedule.Definition.GetFieldOrder();
            var parameterList = new List<ParameterDisplayItem>();

            // Collect a sample of elements from the category so that we can check
            // whether each schedule field corresponds to a read‑only parameter on
            // at least one element in the model. This mirrors the logic we use for
            // the schedule export so that the highlighting stays consistent.
            var elementsInCategory = new FilteredElementCollector(doc)
                .OfCategoryId(categoryId)
                .WhereElementIsNotElementType();

            // GetFieldOrder gives the schedule's column order, so the list matches what the
            // schedule shows.
            foreach (var fieldId in fieldOrder)
            {
                var field = schedule.Definition.GetField(fieldId);
                if (field == null)
                    continue;

                // GetName returns the field's display name, which is then looked up by name on
                // elements. Fields that no element carries, such as schedule-only counts, stay
                // editable.
                string paramName = field.GetName();

                // Determine if this parameter is read‑only by looking it up on one
                // or more elements of the chosen category. If the parameter does not
                // exist on any element (e.g. it is provided by the schedule itself),
                // we default to treating it as editable.
                bool isReadOnly = false;
                // The first element that answers settles the flag. An instance parameter gives its
                // own IsReadOnly, while a match found only on the type (the family symbol, or the
                // element's type for other elements with a category) is flagged read-only.
                // Elements with neither are passed over, and if no element answers the field stays
                // editable.
                foreach (var element in elementsInCategory)
                {
                    var p = element.LookupParameter(paramName);
                    if (p != null)
                    {
                        // use the first match we find
                        isReadOnly = p.IsReadOnly;
                        break;
                    }
                    else
                    {
                        // Because of the else-if, the GetTypeId lookup only runs for elements that
                        // are not family instances with a symbol.
                        var familyInstance = element as FamilyInstance;
                        if (familyInstance != null && familyInstance.Symbol != null)
                        {
                            var typeParam = familyInstance.Symbol.LookupParameter(paramName);
                            if (typeParam != null)
                            {
                                isReadOnly = true;
                                break;
                            }
                        } else if (element.Category!=null)
                        {
                            // For an element without a type, GetTypeId returns InvalidElementId
                            // and GetElement then returns null, which the next check handles.
                            var typeElement = element.Document.GetElement(element.GetTypeId());
                            if (typeElement != null)
                            {
                                var typeParam = typeElement.LookupParameter(paramName);
                                if (typeParam != null)
                                {
                                    isReadOnly = true;
                                    break;
                                }
                            }
                        }

                    }

                }

                // Fields with an empty name are dropped from the list.
                if (!string.IsNullOrEmpty(paramName))
                    parameterList.Add(new ParameterDisplayItem(paramName, isReadOnly));
            }

            foreach (var param in parameterList)
                ScheduleParameterListBox.Items.Add(param);
        }

        /// <summary>
        /// Exports the selected schedules, each expanded into one row per non-type element of the
        /// schedule's category rather than the schedule's own filtered rows. Excel puts every
        /// schedule on its own sheet of a single workbook; CSV writes one file per schedule, each
        /// with its own save dialog.
        /// </summary>
        private void ExportSchedule_Click(object sender, RoutedEventArgs e)
        {
            if (ScheduleListBox.SelectedItems.Count == 0)
            {
                ScheduleStatusText.Text = "Please select at least one schedule to export.";
                return;
            }

            // Show format selection dialog
            var formatResult = ShowFormatSelectionDialog();
            if (formatResult == null)
            {
                ScheduleStatusText.Text = "Export cancelled.";
                return;
            }

            bool isExcel = formatResult.Value;

            // Get selected schedules
            var selectedScheduleNames = ScheduleListBox.SelectedItems.Cast<string>().ToList();
            // Schedule list items are plain strings, and every schedule whose name is among the
            // selected names is included.
            var selectedSchedules = new FilteredElementCollector(doc)
                .OfClass(typeof(ViewSchedule))
                .Cast<ViewSchedule>()
                .Where(sch => selectedScheduleNames.Contains(sch.Name))
                .ToList();

            // Get project name for filename
            string projectName = doc.ProjectInformation.Name;
            if (string.IsNullOrEmpty(projectName))
            {
                projectName = "Project";
            }
            
            // Clean project name for file system (remove invalid characters)
            projectName = Regex.Replace(projectName, @"[<>:""/\\|?*]", "_");

            if (isExcel)
            {
                // A new Excel instance and workbook serve all selected schedules, and the workbook
                // is saved once at the end.
                var excelApp = new Microsoft.Office.Interop.Excel.Application();
                var workbook = excelApp.Workbooks.Add();
                // The sheet count is brought to exactly the number of schedules: extra sheets are
                // deleted from the end and missing ones are added. Example: a workbook opening
                // with 3 sheets and 1 schedule loses sheets 3 and 2, while 5 schedules add 2. At
                // least one sheet always remains.
                int requiredSheets = selectedSchedules.Count;
                int currentSheets = workbook.Sheets.Count;
                while (currentSheets > requiredSheets && currentSheets > 1)
                {
                    var sheet = workbook.Sheets[currentSheets] as Worksheet;
                    sheet.Delete();
                    currentSheets = workbook.Sheets.Count;
                }
                while (currentSheets < requiredSheets)
                {
                    // Sheets.Add with every argument missing inserts a single new sheet; its
                    // position does not matter, because sheets are filled by index afterwards.
                    workbook.Sheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    currentSheets = workbook.Sheets.Count;
                }

                int sheetIndex = 0;
                foreach (var schedule in selectedSchedules)
                {
                    sheetIndex++;
                    
                    // Make sure we have enough sheets
                    if (sheetIndex > workbook.Sheets.Count)
                    {
                        System.Windows.MessageBox.Show($"Error: Attempted to access sheet index {sheetIndex} but only {workbook.Sheets.Count} sheets available.", 
                            "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        (workbook as Microsoft.Office.Interop.Excel._Workbook).Close(false);
                        excelApp.Quit();
                        return;
                    }
                    
                    var sheet = workbook.Sheets[sheetIndex] as Worksheet;
                    // Excel sheet names are limited to 31 characters, so longer schedule names are
                    // cut; a 40-character name keeps its first 31.
                    sheet.Name = schedule.Name.Length > 31 ? schedule.Name.Substring(0, 31) : schedule.Name;

                    // Get category and elements
                    var categoryId = schedule.Definition.CategoryId;
                    // Rows come from every non-type element in the schedule's category, not from
                    // the schedule's filtered rows.
                    var elementsInCategory = new FilteredElementCollector(doc)
                        .OfCategoryId(categoryId)
                        .WhereElementIsNotElementType();

                    // Get field order and build parameter list
                    var fieldOrder = schedule.Definition.GetFieldOrder();
                    var parameterList = new List<ParameterDisplayItem>();

                    // This applies the same read-only rule as ScheduleListBox_SelectionChanged, so
                    // the export shading matches the flags shown in the field list.
                    foreach (var fieldId in fieldOrder)
                    {
                        var field = schedule.Definition.GetField(fieldId);
                        if (field == null) continue;

                        string paramName = field.GetName();
                        bool isReadOnly = false;

                        // Check if parameter is read-only by looking at elements
                        foreach (var element in elementsInCategory)
                        {
                            var param = element.LookupParameter(paramName);
                            if (param != null)
                            {
                                isReadOnly = param.IsReadOnly;
                                break;
                            }
                            else
                            {
                                var familyInstance = element as FamilyInstance;
                                if (familyInstance != null && familyInstance.Symbol != null)
                                {
                                    var typeParam = familyInstance.Symbol.LookupParameter(paramName);
                                    if (typeParam != null)
                                    {
                                        isReadOnly = true;
                                        break;
                                    }
                                }
                                else if (element.Category != null)
                                {
                                    var typeElement = element.Document.GetElement(element.GetTypeId());
                                    if (typeElement != null)
                                    {
                                        var typeParam = typeElement.LookupParameter(paramName);
                                        if (typeParam != null)
                                        {
                                            isReadOnly = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(paramName))
                            parameterList.Add(new ParameterDisplayItem(paramName, isReadOnly));
                    }

                    // First row: Schedule name
                    sheet.Cells[1, 1] = $"Schedule: {schedule.Name}";
                    
                    // Second row: Parameter info as JSON (like export parameters)
                    for (int i = 0; i < parameterList.Count; i++)
                    {
                        var param = parameterList[i];
                        // The descriptor carries several constant fields besides Name, IsReadOnly
                        // and StartIndex, and ImportSchedule_Click reads only IsReadOnly.
                        // StartIndex i + 3 is the column the descriptor sits in.
                        var parameterInfo = new
                        {
                            UniqueId = "",
                            Name = param.Name,
                            OtherParamType = 0,
                            IsType = false,
                            IsReadOnly = param.IsReadOnly,
                            IsShared = false,
                            SharedGuid = "",
                            ScheduleId = 0,
                            UsedParams = new int[0],
                            StartIndex = i + 3,
                            IsExportedByType = false,
                            ExportType = 0
                        };
                        
                        // Write the parameter info as JSON in the second row
                        sheet.Cells[2, i + 3] = JsonConvert.SerializeObject(parameterInfo);
                    }
                    
                    // Hide the second row (parameter info row)
                    ((Microsoft.Office.Interop.Excel.Range)sheet.Rows[2]).Hidden = true;

                    // Hide the GUID column
                    sheet.Columns[1].Hidden = true;
                    
                    // Third row: Column headers
                    sheet.Cells[3, 1] = "GUID";
                    // Row 3 carries the visible headers; ImportSchedule_Click reads parameter
                    // names from this row.
                    sheet.Cells[3, 2] = "ElementId";
                    for (int i = 0; i < parameterList.Count; i++)
                        sheet.Cells[3, i + 3] = parameterList[i].Name;

                    // Apply formatting to the third row (parameter names row) like export parameters
                    Microsoft.Office.Interop.Excel.Range headerRange = sheet.Range[sheet.Cells[3, 1], sheet.Cells[3, (parameterList.Count + 2)]];
                    // The header range spans row 3 from column 1 to parameter count plus 2.
                    headerRange.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Orange);
                    headerRange.Font.Bold = true;
                    headerRange.Font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.White);
                    
                    // Add filters to the parameter headers
                    headerRange.AutoFilter(Field: 1);

                    // Data rows - starting from row 4
                    int row = 4;
                    // Data begins at row 4, the row ImportSchedule_Click starts reading from: row
                    // 1 is the title, row 2 the hidden descriptors, row 3 the headers.
                    foreach (var element in elementsInCategory)
                    {
                        sheet.Cells[row, 1] = element.UniqueId;
                        // The integer id is for the reader only; matching on import uses the
                        // UniqueId in column 1.
                        sheet.Cells[row, 2] = element.Id.IntegerValue;

                        for (int col = 0; col < parameterList.Count; col++)
                        {
                            var param = element.LookupParameter(parameterList[col].Name);
                            // The instance value comes first. When the element lacks the
                            // parameter, the type's value is used instead: from the family symbol
                            // for family instances, otherwise from the element found through
                            // GetTypeId.
                            if (param != null)
                            {
                                sheet.Cells[row, col + 3] = param.AsValueString();
                            }
                            else
                            {
                                // Try to get parameter from instance or type
                                Parameter instanceParam = null;
                                var familyInstance = element as FamilyInstance;
                                if (familyInstance != null && familyInstance.Symbol != null)
                                {
                                    instanceParam = familyInstance.Symbol.LookupParameter(parameterList[col].Name);
                                }
                                else if (element.Category != null)
                                {
                                    var typeElement = element.Document.GetElement(element.GetTypeId());
                                    if (typeElement != null)
                                    {
                                        instanceParam = typeElement.LookupParameter(parameterList[col].Name);
                                    }
                                }
                                
                                if (instanceParam != null)
                                {
                                    sheet.Cells[row, col + 3] = instanceParam.AsValueString();
                                }
                                else
                                {
                                    // The cell is written as empty so the column stays aligned
                                    // when neither the instance nor its type has the parameter.
                                    sheet.Cells[row, col + 3] = ""; // Parameter not found
                                }
                            }
                        }
                        row++;
                    }
                    
                    // Auto-fit data range columns
                    var dataRange = sheet.Range[sheet.Cells[3, 1], sheet.Cells[row - 1, (parameterList.Count + 2)]];
                    dataRange.Columns.AutoFit();
                    
                    // Apply text wrapping to all cells
                    sheet.Cells.WrapText = true;
                    
                    // Highlight read-only parameter columns with colored background
                    for (int i = 0; i < parameterList.Count; i++)
                    {
                        var param = parameterList[i];
                        // Shading covers rows 4 to the last data row of each read-only column,
                        // type-only fields included, because they were flagged read-only above.
                        if (param.IsReadOnly)
                        {
                            // Column index is i+3 (first two columns are GUID and element ID)
                            int columnIndex = i + 3;
                            
                            // Highlight the entire column for this parameter from row 4 onwards (data rows start at row 4)
                            Range columnRange = sheet.Range[sheet.Cells[4, columnIndex], sheet.Cells[row - 1, columnIndex]];
                            columnRange.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.LightPink);
                        }
                    }
                }

                // A single save dialog follows once every sheet is filled; cancelling discards the
                // whole workbook.
                var dialog = new System.Windows.Forms.SaveFileDialog
                {
                    Filter = "Excel Files|*.xlsx",
                    Title = "Save Schedule File",
                    FileName = $"{projectName}_ExportedSchedule.xlsx"
                };
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    workbook.SaveAs(dialog.FileName);
                    workbook.Close();
                    excelApp.Quit();
                }
                else
                {
                    // User cancelled, so close workbook without saving
                    workbook.Close(false);
                    excelApp.Quit();
                }
            }
            else
            {
                // Export each schedule as separate CSV file
                foreach (var schedule in selectedSchedules)
                {
                    // Get category and elements
                    var categoryId = schedule.Definition.CategoryId;
                    // In the CSV branch each schedule is collected, built and saved on its own
                    // before moving to the next.
                    var elementsInCategory = new FilteredElementCollector(doc)
                        .OfCategoryId(categoryId)
                        .WhereElementIsNotElementType();

                    // Get field order and build parameter list
                    var fieldOrder = schedule.Definition.GetFieldOrder();
                    var parameterList = new List<ParameterDisplayItem>();

                    foreach (var fieldId in fieldOrder)
                    {
                        var field = schedule.Definition.GetField(fieldId);
                        if (field == null) continue;

                        string paramName = field.GetName();
                        bool isReadOnly = false;

                        // Check if parameter is read-only by looking at elements
                        foreach (var element in elementsInCategory)
                        {
                            var param = element.LookupParameter(paramName);
                            if (param != null)
                            {
                                isReadOnly = param.IsReadOnly;
                                break;
                            }
                            else
                            {
                                var familyInstance = element as FamilyInstance;
                                if (familyInstance != null && familyInstance.Symbol != null)
                                {
                                    var typeParam = familyInstance.Symbol.LookupParameter(paramName);
                                    if (typeParam != null)
                                    {
                                        isReadOnly = true;
                                        break;
                                    }
                                }
                                else if (element.Category != null)
                                {
                                    var typeElement = element.Document.GetElement(element.GetTypeId());
                                    if (typeElement != null)
                                    {
                                        var typeParam = typeElement.LookupParameter(paramName);
                                        if (typeParam != null)
                                        {
                                            isReadOnly = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(paramName))
                            parameterList.Add(new ParameterDisplayItem(paramName, isReadOnly));
                    }

                    // CSV layout: row 0 holds the Schedule: title, row 1 two empty cells plus the
                    // descriptors, row 2 the headers, and data follows from row 3.
                    // ImportSchedule_Click recognises this layout by the Schedule: prefix.
                    var csvData = new List<List<string>>();
                    
                    // First row: Schedule name
                    var scheduleNameRow = new List<string>();
                    scheduleNameRow.Add($"Schedule: {schedule.Name}");
                    csvData.Add(scheduleNameRow);
                    
                    // Second row: Parameter info as JSON (like export parameters)
                    var paramInfoRow = new List<string> { "", "" };
                    // The descriptors follow the two empty id cells, so descriptor i sits at index
                    // i + 2, which is column i + 3 when counted from 1.
                    for (int i = 0; i < parameterList.Count; i++)
                    {
                        var param = parameterList[i];
                        var parameterInfo = new
                        {
                            UniqueId = "",
                            Name = param.Name,
                            OtherParamType = 0,
                            IsType = false,
                            IsReadOnly = param.IsReadOnly,
                            IsShared = false,
                            SharedGuid = "",
                            ScheduleId = 0,
                            UsedParams = new int[0],
                            StartIndex = i + 3,
                            IsExportedByType = false,
                            ExportType = 0
                        };
                        paramInfoRow.Add(JsonConvert.SerializeObject(parameterInfo));
                    }
                    csvData.Add(paramInfoRow);
                    
                    // Third row: Column headers (matching export parameter format)
                    var headerRow = new List<string> { "GUID", "ElementId" };
                    for (int i = 0; i < parameterList.Count; i++)
                        headerRow.Add(parameterList[i].Name);
                    csvData.Add(headerRow);

                    // Data rows - each element as a row
                    foreach (var element in elementsInCategory)
                    {
                        var row = new List<string>();
                        row.Add(element.UniqueId);
                        row.Add(element.Id.IntegerValue.ToString());
                        
                        for (int i = 0; i < parameterList.Count; i++)
                        {
                            var param = element.LookupParameter(parameterList[i].Name);
                            if (param != null)
                            {
                                // A null display value becomes an empty field, keeping every row
                                // as wide as the header row.
                                row.Add(param.AsValueString() ?? "");
                            }
                            else
                            {
                                // Try to get parameter from instance or type
                                Parameter instanceParam = null;
                                var familyInstance = element as FamilyInstance;
                                if (familyInstance != null && familyInstance.Symbol != null)
                                {
                                    instanceParam = familyInstance.Symbol.LookupParameter(parameterList[i].Name);
                                }
                                else if (element.Category != null)
                                {
                                    var typeElement = element.Document.GetElement(element.GetTypeId());
                                    if (typeElement != null)
                                    {
                                        instanceParam = typeElement.LookupParameter(parameterList[i].Name);
                                    }
                                }
                                
                                if (instanceParam != null)
                                {
                                    row.Add(instanceParam.AsValueString() ?? "");
                                }
                                else
                                {
                                    // An empty field keeps later columns aligned when neither the
                                    // instance nor its type has the parameter.
                                    row.Add(""); // Parameter not found
                                }
                            }
                        }
                        csvData.Add(row);
                    }

                    // Each character the pattern lists becomes an underscore, so a schedule named
                    // Level 1: Rooms suggests the file name Level 1_ Rooms.
                    string safeName = Regex.Replace(schedule.Name, @"[<>:""/\\|?*]", "_");

                    var dialog = new System.Windows.Forms.SaveFileDialog
                    {
                        Filter = "CSV Files|*.csv",
                        Title = "Save Schedule File",
                        FileName = $"{projectName}_{safeName}.csv"
                    };
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        WriteCsvFile(dialog.FileName, csvData);
                    }
                    else
                    {
                        // Cancelling one schedule's dialog stops the remaining schedules and
                        // leaves the status text unchanged.
                        return;
                    }
                }
                ScheduleStatusText.Text = "Schedule export completed.";
            }
        }

        /// <summary>
        /// Writes the schedule's body section as displayed text, one CSV row per table row,
        /// suggesting a file name built from the project and schedule names.
        /// </summary>
        private void ExportSingleSchedule(ViewSchedule schedule)
        {
            // Get schedule data
            TableData tableData = schedule.GetTableData();
            TableSectionData sectionData = tableData.GetSectionData(SectionType.Body);
            int rows = sectionData.NumberOfRows;
            int cols = sectionData.NumberOfColumns;
            var csvData = new List<List<string>>();
            for (int r = 0; r < rows; r++)
            {
                var row = new List<string>();
                for (int c = 0; c < cols; c++)
                {
                    row.Add(sectionData.GetCellText(r, c));
                }
                csvData.Add(row);
            }
            
            // Get project name for filename
            string projectName = doc.ProjectInformation.Name;
            if (string.IsNullOrEmpty(projectName))
            {
                projectName = "Project";
            }
            
            // Clean project name for file system (remove invalid characters)
            projectName = Regex.Replace(projectName, @"[<>:""/\\|?*]", "_");
            string safeName = Regex.Replace(schedule.Name, @"[<>:""/\\|?*]", "_");
            
            // Save dialog
            var dialog = new System.Windows.Forms.SaveFileDialog
            {
                Filter = "CSV Files|*.csv",
                Title = "Save Schedule File",
                FileName = $"{projectName}_{safeName}.csv"
            };
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                WriteCsvFile(dialog.FileName, csvData);
            }
        }

        /// <summary>
        /// List-box item pairing a parameter name with its read-only flag. The XAML shows Name
        /// through DisplayMemberPath, and the same instance moves between the lists, so the flag
        /// travels with it into the export descriptors. Items compare by reference, so Remove finds
        /// exactly the object that was added.
        /// </summary>
        public class ParameterDisplayItem
        {
            public string Name { get; set; }
            public bool IsReadOnly { get; set; }
            public ParameterDisplayItem(string name, bool isReadOnly)
            {
                Name = name;
                IsReadOnly = isReadOnly;
            }
        }

        // Helper method to escape CSV fields that contain commas or newline characters
        private string EscapeCsvField(string field)
        {
            // Null and empty input both become an empty field.
            if (string.IsNullOrEmpty(field))
                return "";
                
            // First, replace newline characters with spaces to prevent cell data spanning multiple rows
            string sanitizedField = field.Replace("\r\n", " ").Replace("\n", " ").Replace("\r", " ");
            
            // Then escape the field if it contains commas or quotes
            if (sanitizedField.Contains(",") || sanitizedField.Contains("\""))
            {
                // Escape quotes by doubling them
                return "\"" + sanitizedField.Replace("\"", "\"\"") + "\"";
            }
            
            // Fields without commas or quotes are written bare. A field such as say "hi", ok
            // becomes "say ""hi"", ok", which ParseCsvLine turns back into the original text.
            return sanitizedField;
        }
        
        // Helper method to read a CSV file correctly handling quoted fields with commas
        private List<List<string>> ReadCsvFile(string filePath)
        {
            // Each physical line becomes one row, so a quoted field cannot span lines;
            // EscapeCsvField prevents such fields by turning line breaks into spaces.
            var result = new List<List<string>>();
            
            // The reader drops the byte order mark that WriteCsvFile emits, so the first field of
            // the file does not start with it.
            using (StreamReader reader = new StreamReader(filePath, Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var row = ParseCsvLine(line);
                    result.Add(row);
                }
            }
            
            return result;
        }
        
        // Helper method to parse a CSV line, handling quoted fields with commas
        private List<string> ParseCsvLine(string line)
        {
            // Splits on commas outside quotes and drops the quote characters themselves. Example:
            // a,"b,c","x""y" yields three fields: a, then b,c, then x"y.
            var result = new List<string>();
            bool inQuotes = false;
            StringBuilder field = new StringBuilder();
            
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                
                if (c == '"')
                {
                    // Inside quotes, a pair of quote characters stands for one literal quote; a
                    // single quote toggles quoting instead.
                    if (inQuotes && i + 1 < line.Length && line[i + 1] == '"')
                    {
                        // Escaped quote inside a quoted field
                        field.Append('"');
                        i++; // Skip the next quote
                    }
                    else
                    {
                        // Toggle quote state
                        inQuotes = !inQuotes;
                    }
                }
                else if (c == ',' && !inQuotes)
                {
                    // End of field outside quotes
                    result.Add(field.ToString());
                    field.Clear();
                }
                else
                {
                    field.Append(c);
                }
            }
            
            // Add the last field
            result.Add(field.ToString());
            
            // An empty line still yields one empty field, and a trailing comma yields a trailing
            // empty field.
            return result;
        }

        // Helper method to write CSV with proper escaping and newline handling
        private void WriteCsvFile(string filePath, List<List<string>> rows)
        {
            // Passing false overwrites an existing file, and Encoding.UTF8 writes a byte order
            // mark ahead of the text.
            using (StreamWriter writer = new StreamWriter(filePath, false, Encoding.UTF8))
            {
                foreach (var row in rows)
                {
                    // Each field is escaped on its own, and fields are joined with commas without
                    // padding.
                    string line = string.Join(",", row.Select(field => EscapeCsvField(field)));
                    writer.WriteLine(line);
                }
            }
        }

        /// <summary>
        /// The item is added to the other list before it is removed from this one, using the same
        /// object, so its flag is kept.
        /// </summary>
        private void AvailableParameters_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (AvailableParameters.SelectedItem != null)
            {
                SelectedParameters.Items.Add(AvailableParameters.SelectedItem);
                AvailableParameters.Items.Remove(AvailableParameters.SelectedItem);
            }
        }

        private void SelectedParameters_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (SelectedParameters.SelectedItem != null)
            {
                AvailableParameters.Items.Add(SelectedParameters.SelectedItem);
                SelectedParameters.Items.Remove(SelectedParameters.SelectedItem);
            }
        }

        /// <summary>
        /// Imports a schedule export. The file dialog comes first, so cancelling needs no
        /// transaction; all rows are then applied in one transaction committed at the end.
        /// </summary>
        private void ImportSchedule_Click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new System.Windows.Forms.OpenFileDialog 
            { 
                Filter = "All Supported Files|*.csv;*.xlsx;*.xls|CSV Files|*.csv|Excel Files|*.xlsx;*.xls", 
                Title = "Select file to import" 
            };

            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                ScheduleStatusText.Text = "No file selected, import cancelled.";
                return;
            }

            string filePath = openFileDialog.FileName;
            bool isExcel = IsExcelFile(filePath);

            // Values the model refused, counted for the closing message.
            int failedValues = 0;
            using (Transaction trans = new Transaction(doc, "Import Schedule Parameters"))
            {
                trans.Start();

                if (isExcel)
                {
                    // Handle Excel import
                    var excelApp = new Microsoft.Office.Interop.Excel.Application();
                    Microsoft.Office.Interop.Excel.Workbook workbook = null;
                    try
                    {
                    workbook = excelApp.Workbooks.Open(filePath);

                    // Every sheet in the workbook is read with the schedule layout: descriptors on
                    // row 2, names on row 3 and data from row 4.
                    foreach (Worksheet worksheet in workbook.Sheets)
                    {
                        // Row 2 holds the parameter info as JSON, row 3 the parameter names, data starts at row 4
                        int headerRow = 3;
                        int dataStartRow = 4;
                        // The used column count bounds both the descriptor scan and the per-row
                        // column loop.
                        int usedColumns = worksheet.UsedRange.Columns.Count;
                        var paramInfo = new Dictionary<int, dynamic>();

                        for (int col = 3; col <= usedColumns; col++)
                        {
                            var jsonCell = worksheet.Cells[2, col] as Range;
                            string jsonString = jsonCell?.Value?.ToString() ?? "";
                            if (!string.IsNullOrEmpty(jsonString))
                            {
                                try
                                {
                                    paramInfo[col] = JsonConvert.DeserializeObject<dynamic>(jsonString);
                                }
                                catch
                                {
                                    // If JSON parsing fails, ignore this column's info
                                }
                            }
                        }

                        // Now process data rows
                        int row = dataStartRow;
                        while (true)
                        {
                            var guidCell = worksheet.Cells[row, 1] as Range;
                            string guidString = guidCell?.Value?.ToString() ?? "";

                            // The first row with an empty UniqueId in column 1 ends the sheet.
                            if (string.IsNullOrEmpty(guidString)) break;

                            var element = doc.GetElement(guidString);
                            if (element != null)
                            {
                                // Columns are walked from 3, past the UniqueId and ElementId
                                // columns, using the names in the header row.
                                for (int col = 3; col <= usedColumns; col++)
                                {
                                    var nameCell = worksheet.Cells[headerRow, col] as Range;
                                    var valueCell = worksheet.Cells[row, col] as Range;

                                    string parameterName = nameCell?.Value?.ToString() ?? "";
                                    string parameterValue = valueCell?.Value?.ToString() ?? "";

                                    if (string.IsNullOrEmpty(parameterName)) continue;

                                    // Check if parameter is read-only from stored info
                                    bool isReadOnly = false;
                                    // The null check guards the cast: a descriptor without
                                    // IsReadOnly would make the (bool) conversion fail, so such a
                                    // column counts as editable.
                                    if (paramInfo.ContainsKey(col) && paramInfo[col] != null && paramInfo[col].IsReadOnly != null)
                                    {
                                        isReadOnly = (bool)paramInfo[col].IsReadOnly;
                                    }

                                    // Skip read-only parameters during import
                                    if (isReadOnly) continue;

                                    var param = element.LookupParameter(parameterName);
                                    if (param != null && !param.IsReadOnly)
                                    {
                                        try
                                        {
                                            SetParameterValue(param, parameterValue);
                                        }
                                        catch (Exception ex)
                                        {
                                            failedValues++;
                                            System.Diagnostics.Debug.WriteLine($"Error setting parameter {parameterName}: {ex.Message}");
                                        }
                                    }
                                }
                            }

                            row++;
                        }
                    }

                    workbook.Close(false);
                    excelApp.Quit();
                    }
                    catch
                    {
                        // A workbook that cannot be opened or read is closed and Excel quit all the same.
                        workbook?.Close(false);
                        excelApp.Quit();
                        throw;
                    }
                }
                else
                {
                    // Handle CSV import
                    var csvData = ReadCsvFile(filePath);
                    // Fewer than three rows cannot hold a title, the descriptors and the headers;
                    // returning here discards the transaction.
                    if (csvData.Count < 3)
                    {
                        ScheduleStatusText.Text = "CSV file format is invalid.";
                        return;
                    }

                    // Schedule CSV files: schedule name, parameter info as JSON, column headers, then data
                    int headerRowIndex = 2;
                    int dataStartRowIndex = 3;
                    
                    // A Schedule: prefix marks the schedule layout, with headers at 2 and data
                    // from 3. Otherwise the Parameters-tab CSV layout is assumed, with headers at
                    // 1 and data from 2, so files from either export can be imported here.
                    if (csvData.Count > 0 && csvData[0].Count > 0 && csvData[0][0].StartsWith("Schedule:"))
                    {
                        headerRowIndex = 2;
                        dataStartRowIndex = 3;
                    }
                    else
                    {
                        headerRowIndex = 1;
                        dataStartRowIndex = 2;
                    }
                    
                    // Verify we have enough rows
                    if (csvData.Count <= headerRowIndex)
                    {
                        ScheduleStatusText.Text = "CSV file format is invalid.";
                        return;
                    }

                    var headers = csvData[headerRowIndex];
                    if (headers.Count < 3)
                    {
                        ScheduleStatusText.Text = "CSV file format is invalid.";
                        return;
                    }

                    // Parameter info as JSON is in the row above the headers
                    int jsonRowIndex = headerRowIndex - 1;
                    var paramInfo = new Dictionary<int, dynamic>();
                    // jsonRowIndex is 1 for schedule files and 0 for parameter files. Both rows
                    // begin with two empty cells, so descriptor indices line up with the header
                    // indices.
                    if (jsonRowIndex >= 0 && csvData.Count > jsonRowIndex)
                    {
                        var jsonRow = csvData[jsonRowIndex];
                        for (int col = 2; col < jsonRow.Count && col < headers.Count; col++)
                        {
                            string jsonString = jsonRow[col];
                            if (!string.IsNullOrEmpty(jsonString))
                            {
                                try
                                {
                                    paramInfo[col] = JsonConvert.DeserializeObject<dynamic>(jsonString);
                                }
                                catch
                                {
                                    // If JSON parsing fails, ignore this column's info
                                }
                            }
                        }
                    }

                    // Now process data rows
                    int row = dataStartRowIndex;
                    while (row < csvData.Count)
                    {
                        var rowData = csvData[row];
                        // Rows with fewer than two fields, blank lines included, are skipped
                        // without ending the loop.
                        if (rowData.Count >= 2)
                        {
                            string guid = rowData[0];
                            if (string.IsNullOrEmpty(guid)) break;

                            var element = doc.GetElement(guid);
                            if (element != null)
                            {
                                for (int col = 2; col < rowData.Count && col < headers.Count; col++)
                                {
                                    string parameterName = headers[col];
                                    string parameterValue = rowData[col];

                                    if (string.IsNullOrEmpty(parameterName)) continue;

                                    // Check if parameter is read-only from stored info
                                    bool isReadOnly = false;
                                    if (paramInfo.ContainsKey(col) && paramInfo[col] != null && paramInfo[col].IsReadOnly != null)
                                    {
                                        isReadOnly = (bool)paramInfo[col].IsReadOnly;
                                    }

                                    // Skip read-only parameters during import
                                    if (isReadOnly) continue;

                                    var param = element.LookupParameter(parameterName);
                                    if (param != null && !param.IsReadOnly)
                                    {
                                        try
                                        {
                                            SetParameterValue(param, parameterValue);
                                        }
                                        catch (Exception ex)
                                        {
                                            failedValues++;
                                            System.Diagnostics.Debug.WriteLine($"Error setting parameter {parameterName}: {ex.Message}");
                                        }
                                    }
                                }
                            }
                        }

                        row++;
                    }
                }

                // Commits every value set across all sheets or rows as a single undo step.
                trans.Commit();
            }

            ScheduleStatusText.Text = failedValues == 0 ? "Import completed." : $"Import completed; {failedValues} values could not be set.";
        }

		   /// <summary>
		   /// Returns true for Excel, false for CSV, and null when Cancel is pressed or the dialog
		   /// is closed; callers treat null as cancellation.
		   /// </summary>
		   private bool? ShowFormatSelectionDialog()
		   {
				   // Simple TaskDialog for Revit environment
				   var taskDialog = new Autodesk.Revit.UI.TaskDialog("Select Export Format");
				   taskDialog.MainInstruction = "Select Export Format";
				   taskDialog.MainContent = "Please select the file format to export:";
				   taskDialog.AddCommandLink(Autodesk.Revit.UI.TaskDialogCommandLinkId.CommandLink1, "Excel (.xlsx)");
				   taskDialog.AddCommandLink(Autodesk.Revit.UI.TaskDialogCommandLinkId.CommandLink2, "CSV (.csv)");
				   taskDialog.CommonButtons = Autodesk.Revit.UI.TaskDialogCommonButtons.Cancel;
				   // Excel is preselected, so pressing Enter picks it.
				   taskDialog.DefaultButton = Autodesk.Revit.UI.TaskDialogResult.CommandLink1;
				   
				   var result = taskDialog.Show();
				   
				   if (result == Autodesk.Revit.UI.TaskDialogResult.CommandLink1)
						   return true; // Excel selected
				   else if (result == Autodesk.Revit.UI.TaskDialogResult.CommandLink2)
						   return false; // CSV selected
				   else
						   return null; // Cancelled
		   }

		   /// <summary>
		   /// The ToLower call makes the test case-insensitive: report.XLSX counts as Excel. Any
		   /// other extension, including .csv or none at all (an empty string), is treated as CSV.
		   /// </summary>
		   private bool IsExcelFile(string filePath)
		   {
				   string extension = Path.GetExtension(filePath).ToLower();
				   return extension == ".xlsx" || extension == ".xls";
		   }

		   /// <summary>
		   /// Converts cell text to the parameter's storage type and sets it. Callers wrap it in a
		   /// try because, when a typed set fails and the plain string fallback also fails, it
		   /// throws with the parameter name and value.
		   /// </summary>
		   private void SetParameterValue(Parameter param, string value)
		   {
				   if (param == null)
						   return;

				   // Handle empty values - set parameter to null/empty for empty Excel cells
				   if (string.IsNullOrEmpty(value))
				   {
						   try
						   {
								   // An empty cell resets the value by storage type: 0 for
								   // integers, 0.0 for doubles, an empty string for text and
								   // InvalidElementId for references. Clearing a cell in the file
								   // therefore clears or zeroes the parameter on import.
								   switch (param.StorageType)
								   {
										   case Autodesk.Revit.DB.StorageType.Integer:
												   param.Set(0);
												   break;
										   case Autodesk.Revit.DB.StorageType.Double:
												   param.Set(0.0);
												   break;
										   case Autodesk.Revit.DB.StorageType.String:
												   param.Set("");
												   break;
										   case Autodesk.Revit.DB.StorageType.ElementId:
												   param.Set(ElementId.InvalidElementId);
												   break;
										   default:
												   param.Set("");
												   break;
								   }
						   }
						   catch (Exception ex)
						   {
								   // If the typed reset throws, a string set is tried, and a
								   // failure there is only logged; empty values never throw out of
								   // this method.
								   try
								   {
										   param.Set("");
								   }
								   catch
								   {
										   System.Diagnostics.Debug.WriteLine("Unable to clear parameter " + param.Definition.Name + ": " + ex.Message);
								   }
						   }
						   return;
				   }

				   try
				   {
						   switch (param.StorageType)
						   {
								   case Autodesk.Revit.DB.StorageType.Integer:
										   // Parse failures leave the parameter unchanged without
										   // any error: 12 sets 12, while 12.0 or 12 mm set
										   // nothing.
										   if (int.TryParse(value, out int intValue))
										   {
												   param.Set(intValue);
										   }
										   break;
								   
								   case Autodesk.Revit.DB.StorageType.Double:
										   // The export wrote AsValueString, the number in the
										   // project's display units; SetValueString reads it back
										   // into internal units, and text it cannot read leaves
										   // the value as it was.
										   param.SetValueString(value);
										   break;
								   
								   case Autodesk.Revit.DB.StorageType.String:
										   // Text parameters take the cell text exactly as read,
										   // with no trimming.
										   param.Set(value);
										   break;
								   
								   case Autodesk.Revit.DB.StorageType.ElementId:
										   // ElementId cells are read as integer ids; non-numeric
										   // text is ignored.
										   if (int.TryParse(value, out int id))
										   {
												   param.Set(new ElementId(id));
										   }
										   break;
								   
								   default:
										   // Any other storage type receives the raw text.
										   param.Set(value);
										   break;
						   }
				   }
				   catch (Exception ex)
				   {
						   // After any typed set throws, the raw text is tried once more through
						   // the string overload.
						   try
						   {
								   param.Set(value);
						   }
						   catch
						   {
								   // The rethrown message carries the parameter name, the value
								   // and the first error, which the callers log.
								   throw new Exception("Unable to set parameter " + param.Definition.Name + " value '" + value + "': " + ex.Message);
						   }
				   }
		   }

		   /// <summary>
		   /// Collects the non-type elements for a schedule, sorted by integer id. A schedule with
		   /// a category uses it directly, one without falls back to a keyword in its lowercased
		   /// name, and any exception yields an empty list.
		   /// </summary>
		   private System.Collections.Generic.List<Autodesk.Revit.DB.Element> GetScheduleElements(Autodesk.Revit.DB.ViewSchedule schedule)
		   {
				   var elements = new System.Collections.Generic.List<Autodesk.Revit.DB.Element>();
				   
				   try
				   {
						   // First try to get elements from the schedule's category
						   var categoryId = schedule.Definition.CategoryId;
						   
						   if (categoryId == Autodesk.Revit.DB.ElementId.InvalidElementId)
						   {
								   // Fallback: guess the category from the schedule name
								   string scheduleName = schedule.Name.ToLower();
								   // Keywords are tested in a fixed order and the first hit wins:
								   // a name such as Room Areas contains both room and area, and
								   // resolves to Rooms.
								   if (scheduleName.Contains("room"))
								   {
										   elements = new FilteredElementCollector(doc)
												   .OfCategory(BuiltInCategory.OST_Rooms)
												   .WhereElementIsNotElementType()
												   .ToElements()
												   .ToList();
								   }
								   else if (scheduleName.Contains("area"))
								   {
										   elements = new FilteredElementCollector(doc)
												   .OfCategory(BuiltInCategory.OST_Areas)
												   .WhereElementIsNotElementType()
												   .ToElements()
												   .ToList();
								   }
								   else if (scheduleName.Contains("wall"))
								   {
										   elements = new FilteredElementCollector(doc)
												   .OfCategory(BuiltInCategory.OST_Walls)
												   .WhereElementIsNotElementType()
												   .ToElements()
												   .ToList();
								   }
								   else if (scheduleName.Contains("door"))
								   {
										   elements = new FilteredElementCollector(doc)
												   .OfCategory(BuiltInCategory.OST_Doors)
												   .WhereElementIsNotElementType()
												   .ToElements()
												   .ToList();
								   }
								   else if (scheduleName.Contains("window"))
								   {
										   elements = new FilteredElementCollector(doc)
												   .OfCategory(BuiltInCategory.OST_Windows)
												   .WhereElementIsNotElementType()
												   .ToElements()
												   .ToList();
								   }
								   else if (scheduleName.Contains("floor"))
								   {
										   elements = new FilteredElementCollector(doc)
												   .OfCategory(BuiltInCategory.OST_Floors)
												   .WhereElementIsNotElementType()
												   .ToElements()
												   .ToList();
								   }
								   else if (scheduleName.Contains("ceiling"))
								   {
										   elements = new FilteredElementCollector(doc)
												   .OfCategory(BuiltInCategory.OST_Ceilings)
												   .WhereElementIsNotElementType()
												   .ToElements()
												   .ToList();
								   }
								   else if (scheduleName.Contains("column"))
								   {
										   elements = new FilteredElementCollector(doc)
												   .OfCategory(BuiltInCategory.OST_Columns)
												   .WhereElementIsNotElementType()
												   .ToElements()
												   .ToList();
								   }
								   else if (scheduleName.Contains("roof"))
								   {
										   elements = new FilteredElementCollector(doc)
												   .OfCategory(BuiltInCategory.OST_Roofs)
												   .WhereElementIsNotElementType()
												   .ToElements()
												   .ToList();
								   }
								   else if (scheduleName.Contains("furniture"))
								   {
										   elements = new FilteredElementCollector(doc)
												   .OfCategory(BuiltInCategory.OST_Furniture)
												   .WhereElementIsNotElementType()
												   .ToElements()
												   .ToList();
								   }
								   else if (scheduleName.Contains("lighting"))
								   {
										   elements = new FilteredElementCollector(doc)
												   .OfCategory(BuiltInCategory.OST_LightingFixtures)
												   .WhereElementIsNotElementType()
												   .ToElements()
												   .ToList();
								   }
								   else if (scheduleName.Contains("mechanical"))
								   {
										   elements = new FilteredElementCollector(doc)
												   .OfCategory(BuiltInCategory.OST_MechanicalEquipment)
												   .WhereElementIsNotElementType()
												   .ToElements()
												   .ToList();
								   }
								   else if (scheduleName.Contains("plumbing"))
								   {
										   elements = new FilteredElementCollector(doc)
												   .OfCategory(BuiltInCategory.OST_PlumbingFixtures)
												   .WhereElementIsNotElementType()
												   .ToElements()
												   .ToList();
								   }
								   else if (scheduleName.Contains("electrical"))
								   {
										   // Any name containing electrical maps to electrical
										   // equipment.
										   elements = new FilteredElementCollector(doc)
												   .OfCategory(BuiltInCategory.OST_ElectricalEquipment)
												   .WhereElementIsNotElementType()
												   .ToElements()
												   .ToList();
								   }
								   else
								   {
										   // Last resort - get all elements
										   elements = new FilteredElementCollector(doc)
												   .WhereElementIsNotElementType()
												   .ToElements()
												   .ToList();
								   }
						   }
						   else
						   {
								   // Use the schedule's category to get elements
								   elements = new FilteredElementCollector(doc)
										   .OfCategoryId(categoryId)
										   .WhereElementIsNotElementType()
										   .ToElements()
										   .ToList();
						   }
						   
						   // Sort elements by ID to maintain consistent ordering
						   elements = elements.OrderBy(e => e.Id.IntegerValue).ToList();
				   }
				   catch (Exception)
				   {
						   // If all else fails, return empty list
						   elements = new System.Collections.Generic.List<Autodesk.Revit.DB.Element>();
				   }
				   
				   // The list is either sorted by integer id or empty, never null.
				   return elements;
		   }

        /// <summary>
        /// Turns each CRLF, CR or LF into one space and trims both ends. CRLF is replaced first, so
        /// it yields one space rather than two: "a\r\nb " becomes "a b".
        /// </summary>
        internal static string NormalizeLineBreaks(string input) =>
            input
                .Replace("\r\n", " ")
                .Replace("\r", " ")
                .Replace("\n", " ")
                .Trim();
   }
}
