/*
 * Builds the structural parameter window and keeps it in step with the active Revit document. Each
 * of the four tabs (beam, column, wall, slab) collects its elements, turns each into a row object,
 * binds the list to its grid and flags wind-frame members whose required values are blank, out of
 * range, duplicated or pointing at unknown levels. Selecting a tab runs build, then
 * PopulateGridView, then CheckData; CheckData ends by ticking the filter box, whose handlers call
 * RefreshCurrentTab, which passes the cached full list back through PopulateGridView. The
 * _beamOriginalData-style fields are the shared state: grids show either these lists or a filtered
 * copy of the same objects, and exports always read the full lists. Double-clicking a row selects
 * and shows its element in the model, and the export button writes the cached list to an Excel
 * workbook through interop or to a CSV file with the same row layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Newtonsoft.Json;
using MiroVel.Model.Calculation;
using MiroVel.Model.Parameters;
using MiroVel.Model.Report;
using MiroVel.Service;
using Application = Autodesk.Revit.ApplicationServices.Application;
using Binding = System.Windows.Data.Binding;

namespace MiroVel.UI.Windows
{
    /// <summary>
    /// Window1.xaml 的互動邏輯
    /// </summary>
    public partial class Window1 : Window

    {
        // Variables to store original data separately for each tool
        private Document _doc;
        /// <summary>
        /// Cached lists for the area, sanitary, room, floor, wall, door and level views;
        /// RefreshCurrentTab passes them to PopulateGridView when the selected TabItem Name matches
        /// one of its non-structural cases, and skips them while they are null.
        /// </summary>
        private List<AreaObject> _areaToolsOriginalData;
        private List<AreaObject> _sanitaryFitmentsOriginalData;
        private List<AreaObject> _fsRoomOriginalData;
        private List<AreaObject> _fsAreaOriginalData;
        private List<FloorObject> _fsFloorOriginalData;
        private List<WallObject> _fsWallOriginalData;
        private List<DoorObject> _fsDoorOriginalData;
        private List<LevelObject> _fsLevelOriginalData;

        // General Extensibility Tools - Original data
        private List<BeamObject> _beamOriginalData;
        /// <summary>
        /// These caches hold every element of their category, unfiltered. PopulateGridView
        /// overwrites each one with whatever list it is given, and the grid may show a filtered
        /// copy made of the same object instances. CheckData then sets red flags and messages on
        /// those instances, so the flags appear both in the grid rows and in the exports that read
        /// the cache.
        /// </summary>
        private List<ColumnObject> _columnOriginalData;
        private List<WallObject> _wallOriginalData;
        private List<SlabObject> _slabOriginalData;

        /// <summary>
        /// Kept for the UI-level calls in DataGrid_MouseDoubleClick: changing the Revit selection
        /// and showing elements need the UI document, which _doc alone does not give.
        /// </summary>
        private ExternalCommandData _commandData = null;

        /// <summary>
        /// The command data must have an open active UI document, because the document is read from
        /// it right away. The grids are not filled here; ToolTabControl_SelectionChanged loads each
        /// tab's list.
        /// </summary>
        public Window1(ExternalCommandData commandData)
        {
            InitializeComponent();
            _commandData = commandData;
            // Captured once: every later lookup, collector and export in this window uses this
            // document, so another document made active in Revit while the window is open is not
            // seen.
            _doc = commandData.Application.ActiveUIDocument.Document;

            // Set default window position
            Top = 100; // 100 pixels from top of screen
            Left = 100; // 100 pixels from left of screen
        }

        #region Private Functions

        /// <summary>
        /// Binds a list to the grid named by tabName and records it as that tab's full list. The
        /// data argument must already be that tab's list type: any other object casts to null,
        /// which clears both the grid and the cache. When the filter box is ticked, only rows whose
        /// WindFrame value reads "true" in any letter case are shown on the four structural tabs;
        /// the area tab shows all its rows. Other tab names reach the default and change nothing.
        /// </summary>
        public void PopulateGridView(string tabName, object data)
        {
            // Check filter state
            var filterErrors = FilterErrorsCheckBox?.IsChecked == true;

            switch (tabName)
            {
                case "BeamTab":
                    var beamData = data as List<BeamObject>;
                    // Stored before filtering, so the cache always keeps every row and unticking
                    // the box can bring all rows back.
                    _beamOriginalData = beamData; // Store original data
                    // With the box ticked, only rows whose Beam_WindFrame reads "true" in any case
                    // remain; e.g. of three beams with "TRUE", "false" and a blank value, only the
                    // first is shown. Where() builds a new list that holds the same BeamObject
                    // instances, so later flags set on the cache also show on the filtered rows.
                    if (filterErrors && beamData != null)
                    {
                        beamData = beamData.Where(b =>
                            !string.IsNullOrEmpty(b.Beam_WindFrame) &&
                            b.Beam_WindFrame.ToLower() == "true").ToList();
                    }

                    // A failed cast leaves beamData null, and binding null empties the grid.
                    BeamDataGrid.ItemsSource = beamData;
                    break;

                case "ColumnTab":
                    var columnData = data as List<ColumnObject>;
                    // Same store-then-filter sequence as the beam case, keyed on Column_WindFrame.
                    _columnOriginalData = columnData; // Store original data
                    if (filterErrors && columnData != null)
                    {
                        columnData = columnData.Where(c =>
                            !string.IsNullOrEmpty(c.Column_WindFrame) &&
                            c.Column_WindFrame.ToLower() == "true").ToList();
                    }

                    ColumnDataGrid.ItemsSource = columnData;
                    break;

                case "WallTab":
                    var wallData = data as List<WallObject>;
                    // Same store-then-filter sequence, keyed on Wall_WindFrame.
                    _wallOriginalData = wallData; // Store original data
                    if (filterErrors && wallData != null)
                    {
                        wallData = wallData.Where(w =>
                            !string.IsNullOrEmpty(w.Wall_WindFrame) &&
                            w.Wall_WindFrame.ToLower() == "true").ToList();
                    }

                    WallDataGrid.ItemsSource = wallData;
                    break;

                case "SlabTab":
                    var slabData = data as List<SlabObject>;
                    // Same store-then-filter sequence, keyed on Slab_WindFrame.
                    _slabOriginalData = slabData; // Store original data
                    if (filterErrors && slabData != null)
                    {
                        slabData = slabData.Where(s =>
                            !string.IsNullOrEmpty(s.Slab_WindFrame) &&
                            s.Slab_WindFrame.ToLower() == "true").ToList();
                    }

                    SlabDataGrid.ItemsSource = slabData;
                    break;

                case "AreaToolsTab":
                    _areaToolsOriginalData = data as List<AreaObject>;
                    AreaToolsDataGrid.ItemsSource = _areaToolsOriginalData;
                    break;

                // Unknown tab names return without touching any grid or cache; RefreshCurrentTab
                // still sends its sanitary and FS names here.
                default:
                    return;
            }
        }

        /// <summary>
        /// Finds the element ID of the double-clicked row by testing the row object's runtime type.
        /// When that element still exists in _doc, it replaces the Revit selection with it and asks
        /// the active UI document to show it. Every failure, including Revit API exceptions, is
        /// caught and dropped, so a double-click that does nothing gives no message.
        /// </summary>
        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var dataGrid = sender as DataGrid;
                var selectedItem = dataGrid?.SelectedItem;
                // With no selected row there is no element to show, so the handler stops.
                if (selectedItem == null) return;

                // Get element ID
                int elementId = -1;

                // The type tests run in this order and the first match supplies the ID; an object
                // of any other type ends the handler.
                if (selectedItem is AreaObject areaObj)
                {
                    elementId = areaObj.ID;
                }
                else if (selectedItem is FloorObject floorObj)
                {
                    elementId = floorObj.ID;
                }
                else if (selectedItem is WallObject wallObj)
                {
                    elementId = wallObj.ID;
                }
                else if (selectedItem is DoorObject doorObj)
                {
                    elementId = doorObj.ID;
                }
                else if (selectedItem is StairObject stairObj)
                {
                    elementId = stairObj.ID;
                }
                else if (selectedItem is LevelObject levelObj)
                {
                    elementId = levelObj.ID;
                }
                else if (selectedItem is BeamObject beamObj)
                {
                    elementId = beamObj.ID;
                }
                else if (selectedItem is ColumnObject columnObj)
                {
                    elementId = columnObj.ID;
                }
                else if (selectedItem is SlabObject slabObj)
                {
                    elementId = slabObj.ID;
                }
                else
                {
                    // Unknown object type, return
                    return;
                }

                // -1 is the "not found" start value; every listed type overwrites it, so this test
                // only fails when a row itself carries -1 as its ID.
                if (elementId != -1)
                {
                    // Get element
                    var elementIdObj = new ElementId(elementId);
                    // The element may have been deleted since the list was built; GetElement then
                    // returns null and the selection is left alone.
                    var element = _doc.GetElement(elementIdObj);

                    if (element != null)
                    {
                        // Select element
                        var selection = _commandData.Application.ActiveUIDocument.Selection;
                        // SetElementIds replaces the whole current selection instead of adding to
                        // it, so exactly this one element ends up selected before ShowElements
                        // zooms to it.
                        selection.SetElementIds(new List<ElementId> { elementIdObj });

                        // Focus on element
                        _commandData.Application.ActiveUIDocument.ShowElements(element);
                    }
                }
            }
            catch (Exception ex)
            {
                // Silently handle error, do not show any message
            }
        }

        /// <summary>
        /// Clears and recomputes the red flags and ValidationMessage of every row in the list for
        /// the tab whose Header text is "Beam", "Column", "Wall" or "Slab". Rows get the full
        /// required-field checks only when their WindFrame value reads "true" in any case. Beams
        /// and slabs are also checked across the whole list for repeated marks, whatever their
        /// WindFrame value. The rows are changed in place and nothing is returned, so callers must
        /// pass the same instances the grid and exports use. The method always ends by ticking the
        /// filter box.
        /// </summary>
        private void CheckData(object data)
        {
            // Determine current active tab
            var selectedTab = ToolTabControl.SelectedItem as TabItem;
            // Dispatch here uses the visible Header text, not the TabItem Name the other handlers
            // use; when no tab is selected the key is null and falls to the default.
            var currentTab = selectedTab?.Header.ToString();

            // Get parameters
            var parameters = new Parameters();

            switch (currentTab)
            {
                case "Beam":
                    var beamData = data as List<BeamObject>;
                    if (beamData != null)
                    {
                        var validLevelSet = new HashSet<string>(
                            Collector.LevelsFromRevit?.Where(l => !string.IsNullOrEmpty(l.Name)).Select(l => l.Name) ?? Enumerable.Empty<string>(),
                            StringComparer.OrdinalIgnoreCase);

                        // Clear all error markers and messages
                        foreach (var beam in beamData)
                        {
                            // Every flag and message is cleared first so that a row corrected
                            // since the last check loses its old red marks.
                            beam.IsRedBeam_Mark = false;
                            beam.IsRedBeam_MaterialGrade = false;
                            beam.IsRedBeam_Width = false;
                            beam.IsRedBeam_Depth = false;
                            beam.IsRedBeam_MomentRestrainedLeft = false;
                            beam.IsRedBeam_MomentRestrainedRight = false;
                            beam.IsRedBeam_TorsionRestrained = false;
                            beam.IsRedBeam_WindFrame = false;
                            beam.IsRedBeam_RebarSteelGrade = false;
                            beam.ValidationMessage = "";
                        }

                        // Check for dublicated value in Beam_Mark globally, the Beam_Mark should be unique
                        var beamMarkDuplicates = beamData
                            .Where(b => !string.IsNullOrEmpty(b.Beam_Mark))
                            .GroupBy(b => b.Beam_Mark)
                            .Where(g => g.Count() > 1)
                            .ToList();
                        // Grouping uses exact, case-sensitive string equality and skips blank
                        // marks, so marks "B1", "B1" and "b1" flag only the two "B1" rows. Every
                        // member of a repeated group is marked red and gets the repeated-mark text
                        // in both ValidationMessage and Remark, even when it is not a wind-frame
                        // beam.
                        foreach (var group in beamMarkDuplicates)
                        {
                            foreach (var beam in group)
                            {
                                beam.IsRedBeam_Mark = true;
                                beam.ValidationMessage = $"Dublicated value for Beam_Mark '{group.Key}'";
                                beam.Remark = beam.ValidationMessage;
                            }
                        }

                        // Check for errors based on Beam_WindFrame = true
                        foreach (var beam in beamData)
                        {
                            // Only wind-frame beams get the required-field checks; other beams
                            // keep just the repeated-mark result, if any.
                            if (!string.IsNullOrEmpty(beam.Beam_WindFrame) &&
                                beam.Beam_WindFrame.ToLower() == "true")
                            {
                                // Collects every failed check for this beam so they can be joined
                                // into one message.
                                var errorMessages = new List<string>();

                                // Check individual required fields
                                if (string.IsNullOrEmpty(beam.Beam_Mark))
                                {
                                    beam.IsRedBeam_Mark = true;
                                    errorMessages.Add("No Value filled for 'Beam_Mark'");
                                }

                                if (string.IsNullOrEmpty(beam.Beam_MaterialGrade))
                                {
                                    beam.IsRedBeam_MaterialGrade = true;
                                    errorMessages.Add("No Value filled for 'Beam_MaterialGrade'");
                                }

                                // Null, zero and negative widths all count as missing; e.g. 0 and
                                // -250 are flagged, while 0.1 passes.
                                if (beam.Beam_Width == null || beam.Beam_Width <= 0)
                                {
                                    beam.IsRedBeam_Width = true;
                                    errorMessages.Add("No Value filled for 'Beam_Width'");
                                }

                                // Depth follows the same rule as width: null, zero or negative is
                                // treated as missing.
                                if (beam.Beam_Depth == null || beam.Beam_Depth <= 0)
                                {
                                    beam.IsRedBeam_Depth = true;
                                    errorMessages.Add("No Value filled for 'Beam_Depth'");
                                }

                                // A blank left restraint is flagged like any missing value; the
                                // message also says which value will be assumed further on.
                                if (string.IsNullOrEmpty(beam.Beam_MomentRestrainedLeft))
                                {
                                    beam.IsRedBeam_MomentRestrainedLeft = true;
                                    errorMessages.Add(
                                        "No Value filled for 'Beam_MomentRestrainedLeft', BST converter will assumed the 'Property value' value as 'Fix'");
                                }

                                if (string.IsNullOrEmpty(beam.Beam_MomentRestrainedRight))
                                {
                                    beam.IsRedBeam_MomentRestrainedRight = true;
                                    errorMessages.Add(
                                        "No Value filled for 'Beam_MomentRestrainedRight', BST converter will assumed the 'Property value' value as 'Fix'");
                                }

                                if (string.IsNullOrEmpty(beam.Beam_TorsionRestrained))
                                {
                                    beam.IsRedBeam_TorsionRestrained = true; errorMessages.Add("No Value filled for 'Beam_TorsionRestrained', BST converter will assumed the 'Property value' value as 'Torsion Restrained'");
                                }

                                // Rebar steel grade is required only for wind-frame beams; other
                                // rebar fields are not checked.
                                if (string.IsNullOrEmpty(beam.Beam_RebarSteelGrade))
                                {
                                    beam.IsRedBeam_RebarSteelGrade = true;
                                    errorMessages.Add("No Value filled for 'Beam_RebarSteelGrade'");
                                }

                                // Set validation message
                                if (errorMessages.Count > 0 && string.IsNullOrEmpty(beam.ValidationMessage))
                                {
                                    // The guard above keeps a repeated-mark message when one was
                                    // set first, so a repeated wind-frame beam with a blank grade
                                    // shows only the repeated-mark text, though its grade cell is
                                    // still flagged red. Messages are joined with ";\n ", so
                                    // Remark lists one error per line.
                                    beam.ValidationMessage = string.Join(";\n ", errorMessages);
                                    beam.Remark = beam.ValidationMessage;
                                }
                            }
                        }
                    }

                    break;

                case "Column":
                    var columnData = data as List<ColumnObject>;
                    if (columnData != null)
                    {
                        // Level names from the collector, compared case-insensitively, so "level
                        // 1" in a parameter matches a Revit level named "Level 1". Levels with
                        // empty names are left out, and a null collector list gives an empty set,
                        // which makes every non-empty storey name fail the level checks below.
                        var validLevelSet = new HashSet<string>(
                            Collector.LevelsFromRevit?.Where(l => !string.IsNullOrEmpty(l.Name)).Select(l => l.Name) ?? Enumerable.Empty<string>(),
                            StringComparer.OrdinalIgnoreCase);
                        // Clear all error markers
                        foreach (var col in columnData)
                        {
                            // Clears every column flag and the message before any check runs, so
                            // each call starts from a clean state.
                            col.IsRedColumn_Mark = false;
                            col.IsRedColumn_MaterialGrade = false;
                            col.IsRedColumn_MomentRestrainedBottom = false;
                            col.IsRedColumn_MomentRestrainedTop = false;
                            col.IsRedColumn_WindFrame = false;
                            col.IsRedColumn_StartingStorey = false;
                            col.IsRedColumn_EndStorey = false;
                            col.IsRedColumn_Diameter = false;
                            col.IsRedColumn_Width = false;
                            col.IsRedColumn_Depth = false;

                            col.ValidationMessage = "";
                        }

                        // Check for errors based on Column_WindFrame = true
                        foreach (var col in columnData)
                        {
                            // Columns have no repeated-mark check; the wind-frame test is the same
                            // case-insensitive comparison used for beams.
                            if (!string.IsNullOrEmpty(col.Column_WindFrame) &&
                                col.Column_WindFrame.ToLower() == "true")
                            {
                                var errorMessages = new List<string>();

                                // Check individual required fields
                                if (string.IsNullOrEmpty(col.Column_Mark))
                                {
                                    col.IsRedColumn_Mark = true;
                                    errorMessages.Add("No Value filled for 'Column_Mark'");
                                }

                                // Blank bottom and top restraints are flagged, and the message
                                // states the value assumed downstream.
                                if (string.IsNullOrEmpty(col.Column_MomentRestrainedBottom))
                                {
                                    col.IsRedColumn_MomentRestrainedBottom = true;
                                    errorMessages.Add(
                                        "No Value filled for 'Column_MomentRestrainedBottom', BST converter will assumed the 'Property value' value as 'Fix'");
                                }

                                if (string.IsNullOrEmpty(col.Column_MomentRestrainedTop))
                                {
                                    col.IsRedColumn_MomentRestrainedTop = true;
                                    errorMessages.Add(
                                        "No Value filled for 'Column_MomentRestrainedTop', BST converter will assumed the 'Property value' value as 'Fix'");
                                }

                                if (string.IsNullOrEmpty(col.Column_MaterialGrade))
                                {
                                    col.IsRedColumn_MaterialGrade = true;
                                    errorMessages.Add("No Value filled for 'Column_MaterialGrade'");
                                }

                                if (string.IsNullOrEmpty(col.Column_StartingStorey))
                                {
                                    col.IsRedColumn_StartingStorey = true;
                                    errorMessages.Add("No Value filled for 'Column_StartingStorey'");
                                }

                                if (string.IsNullOrEmpty(col.Column_EndStorey))
                                {
                                    col.IsRedColumn_EndStorey = true;
                                    errorMessages.Add("No Value filled for 'Column_EndStorey'");
                                }
                                // Runs only for non-empty names, so a blank storey gives only the
                                // "No Value" message, while an unknown name such as "L99" gives
                                // "Level name not exists". Start and end are checked separately,
                                // so both can add that message.
                                if (!string.IsNullOrEmpty(col.Column_StartingStorey) && !validLevelSet.Contains(col.Column_StartingStorey))
                                {
                                    col.IsRedColumn_StartingStorey = true;
                                    errorMessages.Add("Level name not exists");
                                }
                                if (!string.IsNullOrEmpty(col.Column_EndStorey) && !validLevelSet.Contains(col.Column_EndStorey))
                                {
                                    col.IsRedColumn_EndStorey = true;
                                    errorMessages.Add("Level name not exists");
                                }

                                // Check Diameter and Width/Depth logic
                                if (col.Column_Diameter != null && col.Column_Diameter != 0 &&
                                    ((col.Column_Width != null && col.Column_Width != 0) ||
                                     (col.Column_Depth != null && col.Column_Depth != 0)))
                                {
                                    // Reached when a diameter is set together with a non-zero
                                    // width or depth. Trace: diameter 600, width 300, depth 0
                                    // flags width and depth here; the next rule needs both width
                                    // and depth non-zero, so it adds nothing.
                                    col.IsRedColumn_Width = true;
                                    col.IsRedColumn_Depth = true;
                                    errorMessages.Add("Column_width and Column_depth are not blank or 0");
                                }

                                // Fires only when width, depth and diameter are all non-zero, e.g.
                                // 300, 400 and 500; the previous rule has then fired too, so all
                                // three cells turn red and two messages are added.
                                if ((col.Column_Width != null && col.Column_Width != 0 &&
                                     col.Column_Depth != null && col.Column_Depth != 0) &&
                                    (col.Column_Diameter != null && col.Column_Diameter != 0))
                                {
                                    col.IsRedColumn_Diameter = true;
                                    errorMessages.Add("Column_diameter is not blank or 0");
                                }

                                // Blank and 0 count alike, as in the rules above, so width 0,
                                // depth 0 and a null diameter are flagged here too.
                                if (((col.Column_Width == null || col.Column_Width == 0) &&
                                     (col.Column_Depth == null || col.Column_Depth == 0) &&
                                     (col.Column_Diameter == null || col.Column_Diameter == 0)))
                                {
                                    col.IsRedColumn_Width = true;
                                    col.IsRedColumn_Depth = true;
                                    col.IsRedColumn_Diameter = true;
                                    errorMessages.Add(
                                        "No Value filled for 'Column_Width' and 'Column_Depth'/ 'Column_Diameter'");
                                }

                                // Set validation message
                                if (errorMessages.Count > 0)
                                {
                                    // Unlike beams and slabs, the message is always written here,
                                    // with the separator "; \n ".
                                    col.ValidationMessage = string.Join("; \n ", errorMessages);
                                    col.Remark = col.ValidationMessage;
                                }
                            }
                        }
                    }

                    break;

                case "Wall":
                    var wallData = data as List<WallObject>;
                    if (wallData != null)
                    {
                        // Same case-insensitive level-name set as for columns.
                        var validLevelSet = new HashSet<string>(
                            Collector.LevelsFromRevit?.Where(l => !string.IsNullOrEmpty(l.Name)).Select(l => l.Name) ?? Enumerable.Empty<string>(),
                            StringComparer.OrdinalIgnoreCase);
                        // Clear all error markers
                        foreach (var wall in wallData)
                        {
                            // Clears all wall flags and the message first, so flags from an
                            // earlier run do not carry over.
                            wall.IsRedWall_Mark = false;
                            wall.IsRedWall_Thickness = false;
                            wall.IsRedWall_MaterialGrade = false;
                            wall.IsRedWall_WindFrame = false;
                            wall.IsRedWall_StartingStorey = false;
                            wall.IsRedWall_EndStorey = false;
                            wall.ValidationMessage = "";
                        }

                        // Check for errors based on Wall_WindFrame = true
                        foreach (var wall in wallData)
                        {
                            if (!string.IsNullOrEmpty(wall.Wall_WindFrame) &&
                                wall.Wall_WindFrame.ToLower() == "true")
                            {
                                var errorMessages = new List<string>();

                                // Check individual required fields
                                if (string.IsNullOrEmpty(wall.Wall_StartingStorey))
                                {
                                    wall.IsRedWall_StartingStorey = true;
                                    errorMessages.Add("No Value filled for 'Wall_StartingStorey'");
                                }
                                // Checks run in this order: starting storey, end storey, mark,
                                // thickness, grade. The joined message lists errors in the same
                                // order, e.g. a blank start storey and blank grade give "No Value
                                // filled for 'Wall_StartingStorey'; \n No Value filled for
                                // 'Wall_MaterialGrade'".
                                if (!string.IsNullOrEmpty(wall.Wall_StartingStorey) && !validLevelSet.Contains(wall.Wall_StartingStorey))
                                {
                                    wall.IsRedWall_StartingStorey = true;
                                    errorMessages.Add("Level name not exists");
                                }

                                if (string.IsNullOrEmpty(wall.Wall_EndStorey))
                                {
                                    wall.IsRedWall_EndStorey = true;
                                    errorMessages.Add("No Value filled for 'Wall_EndStorey'");
                                }
                                if (!string.IsNullOrEmpty(wall.Wall_EndStorey) && !validLevelSet.Contains(wall.Wall_EndStorey))
                                {
                                    wall.IsRedWall_EndStorey = true;
                                    errorMessages.Add("Level name not exists");
                                }

                                if (string.IsNullOrEmpty(wall.Wall_Mark))
                                {
                                    wall.IsRedWall_Mark = true;
                                    errorMessages.Add("No Value filled for 'Wall_Mark'");
                                }

                                // Null, zero or negative thickness counts as missing.
                                if (wall.Wall_Thickness == null || wall.Wall_Thickness <= 0)
                                {
                                    wall.IsRedWall_Thickness = true;
                                    errorMessages.Add("No Value filled for 'Wall_Thickness'");
                                }

                                if (string.IsNullOrEmpty(wall.Wall_MaterialGrade))
                                {
                                    wall.IsRedWall_MaterialGrade = true;
                                    errorMessages.Add("No Value filled for 'Wall_MaterialGrade'");
                                }

                                // Set validation message
                                if (errorMessages.Count > 0)
                                {
                                    // Walls have no repeated-mark check, so the message is always
                                    // written when any error was found.
                                    wall.ValidationMessage = string.Join("; \n ", errorMessages);
                                    wall.Remark = wall.ValidationMessage;
                                }
                            }
                        }
                    }
                    break;

                case "Slab":
                    var slabData = data as List<SlabObject>;
                    if (slabData != null)
                    {
                        // Clear all error markers
                        foreach (var slab in slabData)
                        {
                            // Clears the slab flags and message before the repeated-mark and
                            // wind-frame checks.
                            slab.IsRedSlab_Mark = false;
                            slab.IsRedSlab_Thickness = false;
                            slab.IsRedSlab_MaterialGrade = false;
                            slab.IsRedSlab_WindFrame = false;
                            slab.ValidationMessage = "";
                        }

                        // Check for dublicated value in Slab_Mark globally, the Slab_Mark should be unique
                        var slabMarkDuplicates = slabData
                            .Where(s => !string.IsNullOrEmpty(s.Slab_Mark))
                            .GroupBy(s => s.Slab_Mark)
                            .Where(g => g.Count() > 1)
                            .ToList();
                        // Same repeated-mark rule as for beams: non-blank Slab_Mark values shared
                        // by two or more slabs, matched exactly, flag every slab in the group.
                        foreach (var group in slabMarkDuplicates)
                        {
                            foreach (var slab in group)
                            {
                                slab.IsRedSlab_Mark = true;
                                slab.ValidationMessage = $"Dublicated value for Slab_Mark '{group.Key}'";
                                slab.Remark = slab.ValidationMessage;
                            }
                        }

                        // Check for errors based on Slab_WindFrame = true
                        foreach (var slab in slabData)
                        {
                            // Only wind-frame slabs get the mark, thickness and grade checks.
                            if (!string.IsNullOrEmpty(slab.Slab_WindFrame) &&
                                slab.Slab_WindFrame.ToLower() == "true")
                            {
                                var errorMessages = new List<string>();
                                if (string.IsNullOrEmpty(slab.Slab_Mark))
                                {
                                    slab.IsRedSlab_Mark = true;
                                    errorMessages.Add("No Value filled for 'Slab_Mark'");
                                }

                                // Null, zero or negative thickness counts as missing, e.g. 0 is
                                // flagged and 150 passes.
                                if (slab.Slab_Thickness == null || slab.Slab_Thickness <= 0)
                                {
                                    slab.IsRedSlab_Thickness = true;
                                    errorMessages.Add("No Value filled for 'Slab_Thickness'");
                                }

                                if (string.IsNullOrEmpty(slab.Slab_MaterialGrade))
                                {
                                    slab.IsRedSlab_MaterialGrade = true;
                                    errorMessages.Add("No Value filled for 'Slab_MaterialGrade'");
                                }

                                // Set validation message
                                if (errorMessages.Count > 0 && string.IsNullOrEmpty(slab.ValidationMessage))
                                {
                                    // Written only when no repeated-mark message was set first, as
                                    // in the beam branch; the red flags above are set in either
                                    // case.
                                    slab.ValidationMessage = string.Join("; \n ", errorMessages);
                                    slab.Remark = slab.ValidationMessage;
                                }
                            }
                        }
                    }
                    break;

                default:
                    break;
            }

            // Ticking the box raises Checked only if it was unticked; its handler then redraws the
            // current tab through RefreshCurrentTab with only wind-frame rows. If the box was
            // already ticked, no event fires and the grid keeps its current items.
            if (FilterErrorsCheckBox != null) FilterErrorsCheckBox.IsChecked = true;
        }

        /// <summary>
        /// Picks a builder by the selected tab's Name, builds a fresh list, binds it through
        /// PopulateGridView (which caches it) and passes it to CheckData. Any name not listed
        /// returns before anything is built.
        /// </summary>
        private void CheckParametersButton_Click(object sender, RoutedEventArgs e)
        {
            // Determine current active tab
            var selectedTab = ToolTabControl.SelectedItem as TabItem;
            var currentTab = selectedTab?.Name;

            object dataObject;

            switch (currentTab)
            {
                case "BeamTab":
                    dataObject = CreateBeamObjects();
                    break;
                case "ColumnTab":
                    dataObject = CreateColumnObjects();
                    break;
                case "WallTab":
                    dataObject = CreateWallObjects();
                    break;
                case "SlabTab":
                    dataObject = CreateSlabObjects();
                    break;
                case "AreaToolsTab":
                    dataObject = AreaObjectsCreator();
                    break;
                case "Sanitary Fitments Tool":
                    dataObject = RoomsCreator();
                    break;
                case "Fire Safety Tools":
                    // Fire Safety Tools bundles four lists in one anonymous object, and CheckData
                    // receives it as a plain object.
                    dataObject = new
                    {
                        Rooms = RoomsCreator(),
                        Areas = OnlyAreaCreator(),
                        Doors = CreateDoorObjects(),
                        Levels = CreateLevelObjects()
                    };
                    break;
                default:
                    return;
            }

            PopulateGridView(currentTab, dataObject);
            // CheckData changes the objects it is given and then ticks the filter box.
            CheckData(dataObject);
        }

        /// <summary>
        ///     Test if the project parameter is bind to the specifief category
        /// </summary>
        /// <param name="paramName"></param>
        /// <param name="category"></param>
        /// <returns></returns>
        private bool IsSharedParameterBound(string paramName, BuiltInCategory category)
        {
            // Walks the document's parameter binding map. A matching name alone is not enough: the
            // binding must be an ElementBinding (instance or type binding) whose category set
            // includes the category for the given BuiltInCategory. Returns true on the first such
            // binding, and false when none matches, including for a document with no bindings.
            var bindings = _doc.ParameterBindings;
            var it = bindings.ForwardIterator();

            while (it.MoveNext())
            {
                var definition = it.Key;
                // it.Key is the parameter definition and it.Current its binding; both come from
                // the same map entry.
                if (definition.Name == paramName && it.Current is ElementBinding elementBinding)
                {
                    var categorySet = elementBinding.Categories;
                    if (categorySet.Contains(Category.GetCategory(_doc, category)))
                    {
                        return true; // Yes, bind to the specific category
                    }
                }
            }

            return false;
        }

        // Area Tools Functions

        private List<AreaObject> RoomsCreator()
        {
            // Turns each collected room into an AreaObject. Level, elevation, room number and
            // rounded area are set directly; then every parameter whose name is in
            // AreaObject.ParameterNames() is copied through SetTheValueBasedOnAttributeName
            // according to its storage type. The other area, door, level and structural builders
            // below repeat this pattern with different sources.
            var rooms = new List<AreaObject>();
            foreach (var element in Collector.RoomsFromRvt)
            {
                var par = element.get_Parameter(BuiltInParameter.ROOM_AREA);
                // Assumes every element carries ROOM_AREA; elements whose area reads exactly zero
                // are skipped and never reach the list.
                if (par.AsDouble() == 0) continue;
                AreaObject newRoom;
                // The area is converted from Revit's internal square feet by SqFeettom and rounded
                // to three decimals. The level is looked up three times; a missing level gives a
                // null Level and LevelName and an elevation of 0.
                newRoom = new AreaObject
                {
                    Level = element.Document.GetElement(element.LevelId) as Level,
                    Elevation = (element.Document.GetElement(element.LevelId) as Level)?.Elevation ?? 0,
                    LevelName = (element.Document.GetElement(element.LevelId) as Level)?.Name,
                    Name = element.get_Parameter(BuiltInParameter.ROOM_NUMBER)?.AsString(),
                    RoomArea = Math.Round(element
                        .get_Parameter(BuiltInParameter.ROOM_AREA).AsDouble().SqFeettom(), 3),
                    ID = element.Id.IntegerValue
                };

                // Use AreaObject's built-in ParameterNames list to ensure all parameters are processed
                var parameters = element.Parameters
                    .Cast<Parameter>()
                    .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                    .ToList();

                // The copy loop only sees parameters already filtered by name, so parameters not
                // listed in ParameterNames() never reach the setter.
                foreach (var parameter in parameters)
                {
                    if (parameter == null) continue;
                    switch (parameter.StorageType)
                    {
                        case StorageType.Integer:
                            try
                            {
                                // Integer parameters that are Yes/No, or whose display text is
                                // "Yes" or "No", are passed as that text; all others are passed as
                                // their raw integer. The setter's name argument comes from a
                                // freshly built copy of the same filtered list, indexed at this
                                // parameter's position, which gives this parameter's definition
                                // name.
                                if ((parameter.AsValueString() == "No") || (parameter.AsValueString() == "Yes") || parameter.Definition.GetDataType() == SpecTypeId.Boolean.YesNo)
                                {
                                    AreaObject.SetTheValueBasedOnAttributeName(newRoom,
                                    parameter.AsValueString(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                                else
                                {
                                    AreaObject.SetTheValueBasedOnAttributeName(newRoom,
                                    parameter.AsInteger(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                            }
                            catch (Exception ex)
                            {
                                // If the first attempt throws, for instance from the data type
                                // lookup, the catch retries using only the display-text test, so
                                // the value is still passed as text or as an integer.
                                if (parameter.AsValueString() == "No" || parameter.AsValueString() == "Yes")
                                {
                                    AreaObject.SetTheValueBasedOnAttributeName(newRoom,
                                    parameter.AsValueString(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                                else
                                {
                                    AreaObject.SetTheValueBasedOnAttributeName(newRoom,
                                    parameter.AsInteger(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                            }
                            break;

                        // Doubles are passed raw, in Revit internal units, without the SqFeettom
                        // conversion used for RoomArea.
                        case StorageType.Double:
                            AreaObject.SetTheValueBasedOnAttributeName(newRoom,
                                parameter.AsDouble(), element.Parameters
                                    .Cast<Parameter>()
                                    .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                                    .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                            break;

                        // Strings are passed as AsString() returns them, which can be null for an
                        // unset value.
                        case StorageType.String:
                            AreaObject.SetTheValueBasedOnAttributeName(newRoom,
                                parameter.AsString(), element.Parameters
                                    .Cast<Parameter>()
                                    .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                                    .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                            break;
                    }
                }

                // Rooms are added in collector order, with zero-area rooms already skipped.
                rooms.Add(newRoom);
            }

            return rooms;
        }

        /// <summary>
        /// Builds one AreaObject from a single room with the same steps as the list builder, but
        /// without the zero-area skip; CreateDoorObjects uses it for the rooms on each side of a
        /// door.
        /// </summary>
        private AreaObject RoomsCreator(Autodesk.Revit.DB.Architecture.Room room)
        {
            var newRoom = new AreaObject
            {
                Level = room.Document.GetElement(room.LevelId) as Level,
                Elevation = (room.Document.GetElement(room.LevelId) as Level)?.Elevation ?? 0,
                LevelName = (room.Document.GetElement(room.LevelId) as Level)?.Name,
                Name = room.get_Parameter(BuiltInParameter.ROOM_NUMBER)?.AsString(),
                RoomArea = Math.Round(room
                .get_Parameter(BuiltInParameter.ROOM_AREA).AsDouble().SqFeettom(), 3),
                ID = room.Id.IntegerValue
            };

            // Same name filter and copy loop as the list builder, writing into the one object
            // built above.
            var parameters = room.Parameters
                .Cast<Parameter>()
                .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                .ToList();

            foreach (var parameter in parameters)
            {
                if (parameter == null) continue;
                switch (parameter.StorageType)
                {
                    case StorageType.Integer:
                        try
                        {
                            if ((parameter.AsValueString() == "No") || (parameter.AsValueString() == "Yes") || parameter.Definition.GetDataType() == SpecTypeId.Boolean.YesNo)
                            {
                                AreaObject.SetTheValueBasedOnAttributeName(newRoom,
                                parameter.AsValueString(), room.Parameters
                                    .Cast<Parameter>()
                                    .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                                    .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                            }
                            else
                            {
                                AreaObject.SetTheValueBasedOnAttributeName(newRoom,
                                parameter.AsInteger(), room.Parameters
                                    .Cast<Parameter>()
                                    .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                                    .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                            }
                        }
                        catch (Exception ex)
                        {
                            if (parameter.AsValueString() == "No" || parameter.AsValueString() == "Yes")
                            {
                                AreaObject.SetTheValueBasedOnAttributeName(newRoom,
                                parameter.AsValueString(), room.Parameters
                                    .Cast<Parameter>()
                                    .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                                    .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                            }
                            else
                            {
                                AreaObject.SetTheValueBasedOnAttributeName(newRoom,
                                parameter.AsInteger(), room.Parameters
                                    .Cast<Parameter>()
                                    .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                                    .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                            }
                        }
                        break;

                    case StorageType.Double:
                        AreaObject.SetTheValueBasedOnAttributeName(newRoom,
                            parameter.AsDouble(), room.Parameters
                                .Cast<Parameter>()
                                .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                                .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                        break;

                    case StorageType.String:
                        AreaObject.SetTheValueBasedOnAttributeName(newRoom,
                            parameter.AsString(), room.Parameters
                                .Cast<Parameter>()
                                .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                                .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                        break;
                }
            }

            return newRoom;
        }

        private List<AreaObject> OnlyAreaCreator()
        {
            var areas = new List<AreaObject>();
            // Same pattern as RoomsCreator, run over the collector's area elements; each result
            // also records its area scheme name.
            foreach (var element in Collector.AreasFromRevit)
            {
                var par = element.get_Parameter(BuiltInParameter.ROOM_AREA);
                if (par.AsDouble() == 0) continue;
                // The cast to Area is assumed to succeed, since its AreaScheme is read for
                // AreaplanName.
                var area = element as Area;

                AreaObject newRoom;
                newRoom = new AreaObject
                {
                    AreaplanName = area.AreaScheme?.Name,
                    Level = element.Document.GetElement(element.LevelId) as Level,
                    Elevation = (element.Document.GetElement(element.LevelId) as Level)?.Elevation ?? 0,
                    LevelName = (element.Document.GetElement(element.LevelId) as Level)?.Name,
                    Name = element.get_Parameter(BuiltInParameter.ROOM_NUMBER)?.AsString(),
                    RoomArea = Math.Round(element
                        .get_Parameter(BuiltInParameter.ROOM_AREA)
                        .AsDouble()
                        .SqFeettom(), 3),
                    ID = element.Id.IntegerValue
                };

                var parameters = element.Parameters
                    .Cast<Parameter>()
                    .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                    .ToList();

                foreach (var parameter in parameters)
                {
                    if (parameter == null) continue;
                    switch (parameter.StorageType)
                    {
                        case StorageType.Integer:
                            try
                            {
                                if ((parameter.AsValueString() == "No") || (parameter.AsValueString() == "Yes") || parameter.Definition.GetDataType() == SpecTypeId.Boolean.YesNo)
                                {
                                    AreaObject.SetTheValueBasedOnAttributeName(newRoom,
                                    parameter.AsValueString(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                                else
                                {
                                    AreaObject.SetTheValueBasedOnAttributeName(newRoom,
                                        parameter.AsInteger(), element.Parameters
                                            .Cast<Parameter>()
                                            .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                                            .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                            }
                            catch (Exception ex)
                            {
                                if (parameter.AsValueString() == "No" || parameter.AsValueString() == "Yes")
                                {
                                    AreaObject.SetTheValueBasedOnAttributeName(newRoom,
                                    parameter.AsValueString(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                                else
                                {
                                    AreaObject.SetTheValueBasedOnAttributeName(newRoom,
                                    parameter.AsInteger(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                            }

                            break;

                        case StorageType.Double:
                            AreaObject.SetTheValueBasedOnAttributeName(newRoom,
                                parameter.AsDouble(), element.Parameters
                                    .Cast<Parameter>()
                                    .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                                    .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                            break;

                        case StorageType.String:
                            AreaObject.SetTheValueBasedOnAttributeName(newRoom,
                                parameter.AsString(), element.Parameters
                                    .Cast<Parameter>()
                                    .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                                    .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                            break;
                    }
                }

                areas.Add(newRoom);
            }

            return areas;
        }

        private List<AreaObject> AreaObjectsCreator()
        {
            var rooms = new List<AreaObject>();
            // Version over the collector's combined rooms and areas, used for the Area Tools
            // header; no area scheme is recorded.
            foreach (var element in Collector.RoomsAndAreas)
            {
                var par = element.get_Parameter(BuiltInParameter.ROOM_AREA);
                if (par.AsDouble() == 0) continue;
                AreaObject newRoom;
                newRoom = new AreaObject
                {
                    Level = element.Document.GetElement(element.LevelId) as Level,
                    Elevation = (element.Document.GetElement(element.LevelId) as Level)?.Elevation ?? 0,
                    LevelName = (element.Document.GetElement(element.LevelId) as Level)?.Name,
                    Name = element.get_Parameter(BuiltInParameter.ROOM_NUMBER)?.AsString(),
                    RoomArea = Math.Round(element
                        .get_Parameter(BuiltInParameter.ROOM_AREA).AsDouble().SqFeettom(), 3),
                    ID = element.Id.IntegerValue
                };
                var parameters = element.Parameters
                    .Cast<Parameter>()
                    .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                    .ToList();

                foreach (var parameter in parameters)
                {
                    if (parameter == null) continue;
                    switch (parameter.StorageType)
                    {
                        case StorageType.Integer:
                            try
                            {
                                if ((parameter.AsValueString() == "No") || (parameter.AsValueString() == "Yes") || parameter.Definition.GetDataType() == SpecTypeId.Boolean.YesNo)
                                {
                                    AreaObject.SetTheValueBasedOnAttributeName(newRoom,
                                    parameter.AsValueString(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                                else
                                {
                                    AreaObject.SetTheValueBasedOnAttributeName(newRoom,
                                    parameter.AsInteger(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                            }
                            catch (Exception ex)
                            {
                                if (parameter.AsValueString() == "No" || parameter.AsValueString() == "Yes")
                                {
                                    AreaObject.SetTheValueBasedOnAttributeName(newRoom,
                                    parameter.AsValueString(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                                else
                                {
                                    AreaObject.SetTheValueBasedOnAttributeName(newRoom,
                                    parameter.AsInteger(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                            }
                            break;

                        case StorageType.Double:
                            AreaObject.SetTheValueBasedOnAttributeName(newRoom,
                                parameter.AsDouble(), element.Parameters
                                    .Cast<Parameter>()
                                    .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                                    .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                            break;

                        case StorageType.String:
                            AreaObject.SetTheValueBasedOnAttributeName(newRoom,
                                parameter.AsString(), element.Parameters
                                    .Cast<Parameter>()
                                    .Where(s => AreaObject.ParameterNames().Contains(s.Definition.Name))
                                    .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                            break;
                    }
                }

                rooms.Add(newRoom);
            }

            return rooms;
        }

        // FS Door API services

        private List<DoorObject> CreateDoorObjects()
        {
            var doors = new List<DoorObject>();

            // All door family instances in the document, whatever their level.
            var col = new FilteredElementCollector(_doc)
                .OfCategory(BuiltInCategory.OST_Doors)
                .OfClass(typeof(FamilyInstance));
            foreach (FamilyInstance element in col)
            {
                // Parameters are looked up by name; a door without one of them gets null here, and
                // the object then receives an empty string, 0 or false for that field.
                var exitDoorParam = element.LookupParameter("BUD-GBP-FS-MOE-Exit_Door");
                var exitDoorSmokeSealParam = element.LookupParameter("BUD-GBP-FS-MOE-Exit_Door_Smoke_Seal");
                var exitDoorVisionPanelParam = element.LookupParameter("BUD-GBP-FS-MOE-Exit_Door_Vision_Panel");
                var routeWidthParam = element.LookupParameter("BUD-GBP-FS-MOE-Exit_Route_Width");
                var frcParam = element.LookupParameter("BUD-GBP-FS-FRC_FRR");

                // Exit_Door is true only when the parameter exists and its integer value is
                // exactly 1. FromRoom and ToRoom come from the instance's room properties, and
                // each non-null room is also turned into a full AreaObject by the single-room
                // RoomsCreator overload.
                var door = new DoorObject
                {
                    ID = element.Id.IntegerValue,
                    FromRoom = element.FromRoom != null ? element.FromRoom.Name : "",
                    ToRoom = element.ToRoom != null ? element.ToRoom.Name : "",
                    FromRoomObj = element.FromRoom != null ? RoomsCreator(element.FromRoom) : null,
                    ToRoomObj = element.ToRoom != null ? RoomsCreator(element.ToRoom) : null,
                    LevelName = _doc.GetElement(element.LevelId)?.Name ?? "",
                    Exit_Door_Smoke_Seal =
                        exitDoorSmokeSealParam != null ? exitDoorSmokeSealParam.AsValueString() : "",
                    Exit_Door_Vision_Panel =
                        exitDoorVisionPanelParam != null ? exitDoorVisionPanelParam.AsValueString() : "",
                    Exit_Route_Width = routeWidthParam != null ? routeWidthParam.AsDouble() : 0,
                    Exit_Door = exitDoorParam != null ? exitDoorParam.AsInteger() == 1 ? true : false : false,
                    FRCvalue = frcParam != null ? frcParam.AsValueString() : ""
                };
                // The copy loop that follows can overwrite the fields set above for any name
                // listed in DoorObject.ParameterNames().
                var parameters = element.Parameters
                    .Cast<Parameter>()
                    .Where(s => DoorObject.ParameterNames().Contains(s.Definition.Name))
                    .ToList();

                foreach (var parameter in parameters)
                {
                    if (parameter == null) continue;
                    switch (parameter.StorageType)
                    {
                        case StorageType.Integer:
                            try
                            {
                                if ((parameter.AsValueString() == "No") || (parameter.AsValueString() == "Yes") || parameter.Definition.GetDataType() == SpecTypeId.Boolean.YesNo)
                                {
                                    DoorObject.SetTheValueBasedOnAttributeName(door,
                                    parameter.AsValueString(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => DoorObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                                else
                                {
                                    DoorObject.SetTheValueBasedOnAttributeName(door,
                                    parameter.AsInteger(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => DoorObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                            }
                            catch (Exception ex)
                            {
                                if (parameter.AsValueString() == "No" || parameter.AsValueString() == "Yes")
                                {
                                    DoorObject.SetTheValueBasedOnAttributeName(door,
                                    parameter.AsValueString(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => DoorObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                                else
                                {
                                    DoorObject.SetTheValueBasedOnAttributeName(door,
                                    parameter.AsInteger(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => DoorObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                            }
                            break;

                        case StorageType.Double:
                            DoorObject.SetTheValueBasedOnAttributeName(door,
                                parameter.AsDouble(), element.Parameters
                                    .Cast<Parameter>()
                                    .Where(s => DoorObject.ParameterNames().Contains(s.Definition.Name))
                                    .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                            break;

                        case StorageType.String:
                            DoorObject.SetTheValueBasedOnAttributeName(door,
                                parameter.AsString(), element.Parameters
                                    .Cast<Parameter>()
                                    .Where(s => DoorObject.ParameterNames().Contains(s.Definition.Name))
                                    .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                            break;
                    }
                }

                doors.Add(door);
            }

            return doors;
        }

        /// <summary>
        /// Reads every stair, resolving base and top level names through their level parameters; a
        /// missing parameter or level leaves the name null. No generic parameter copy runs for
        /// stairs.
        /// </summary>
        private List<StairObject> CreateStairObjects()
        {
            var stairs = new List<StairObject>();
            var col = new FilteredElementCollector(_doc)
                .OfCategory(BuiltInCategory.OST_Stairs)
                .OfClass(typeof(Autodesk.Revit.DB.Architecture.Stairs));
            foreach (Autodesk.Revit.DB.Architecture.Stairs element in col)
            {
                var stair = new StairObject
                {
                    ID = element.Id.IntegerValue,
                    Name = element.Name,
                    BaseLevelName =
                        _doc.GetElement(element.get_Parameter(BuiltInParameter.STAIRS_BASE_LEVEL_PARAM)?.AsElementId())?.Name,
                    TopLevelName =
                        _doc.GetElement(element.get_Parameter(BuiltInParameter.STAIRS_TOP_LEVEL_PARAM)?.AsElementId())?.Name,
                    FRCvalue = element.get_Parameter(BuiltInParameter.FLOOR_ATTR_THICKNESS_PARAM)?.AsString(),
                    RelatedRoomid = element.get_Parameter(BuiltInParameter.FACEHOST_ROOM_ID)?.AsInteger() ?? 0,
                    RelatedRoomName = element.get_Parameter(BuiltInParameter.ROOM_NUMBER)?.AsString() ?? ""
                };

                stairs.Add(stair);
            }

            return stairs;
        }

        // FS Level API services

        private List<LevelObject> CreateLevelObjects()
        {
            var levels = new List<LevelObject>();

            // Every level in the document becomes one LevelObject.
            var col = new FilteredElementCollector(_doc)
                .OfCategory(BuiltInCategory.OST_Levels)
                .OfClass(typeof(Level));
            foreach (Level element in col)
            {
                // Extract parameter values using safe null checks
                var premisesLocationParam = element.LookupParameter($"BUD-GBP-Common-Premises_Location");
                var buildingHeightParam = element.LookupParameter("BUD-GBP-Level-Building_Height_Restriction_under_OZP_Lease");
                var subfloorParam = element.LookupParameter("BUD-GBP-Level-Subfloor");
                var roofOverParam = element.LookupParameter("BUD-GBP-Level-Roof_Over_highest_UFS");
                var parentLevelParam = element.LookupParameter("BUD-GBP-Level-Parent_Level");

                // Elevation stays in internal feet, rounded to three decimals, e.g. 10.16666
                // becomes 10.167. Missing height-restriction and premises parameters read "N/A",
                // the other missing ones an empty string; the copy loop below may still overwrite
                // any of them.
                var level = new LevelObject
                {
                    ID = element.Id.IntegerValue,
                    Name = element.Name,
                    Elevation = Math.Round(element.Elevation, 3),
                    Building_Height_Restriction_under_OZP_Lease =
                        buildingHeightParam != null ? buildingHeightParam.AsValueString() : "N/A",
                    Subfloor = subfloorParam != null ? subfloorParam.AsValueString() : "",
                    Roof_Over_highest_UFS = roofOverParam != null ? roofOverParam.AsValueString() : "",
                    Parent_Level = parentLevelParam != null ? parentLevelParam.AsValueString() : "",
                    PremisesLocation = premisesLocationParam != null ? premisesLocationParam.AsValueString() : "N/A"
                };
                var parameters = element.Parameters
                    .Cast<Parameter>()
                    .Where(s => LevelObject.ParameterNames().Contains(s.Definition.Name))
                    .ToList();

                foreach (var parameter in parameters)
                {
                    if (parameter == null) continue;
                    switch (parameter.StorageType)
                    {
                        case StorageType.Integer:
                            try
                            {
                                if ((parameter.AsValueString() == "No") || (parameter.AsValueString() == "Yes") || parameter.Definition.GetDataType() == SpecTypeId.Boolean.YesNo)
                                {
                                    LevelObject.SetTheValueBasedOnAttributeName(level,
                                    parameter.AsValueString(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => LevelObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                                else
                                {
                                    LevelObject.SetTheValueBasedOnAttributeName(level,
                                    parameter.AsInteger(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => LevelObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                            }
                            catch (Exception ex)
                            {
                                if (parameter.AsValueString() == "No" || parameter.AsValueString() == "Yes")
                                {
                                    LevelObject.SetTheValueBasedOnAttributeName(level,
                                    parameter.AsValueString(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => LevelObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                                else
                                {
                                    LevelObject.SetTheValueBasedOnAttributeName(level,
                                    parameter.AsInteger(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => LevelObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                            }
                            break;

                        case StorageType.Double:
                            LevelObject.SetTheValueBasedOnAttributeName(level,
                                parameter.AsDouble(), element.Parameters
                                    .Cast<Parameter>()
                                    .Where(s => LevelObject.ParameterNames().Contains(s.Definition.Name))
                                    .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                            break;

                        case StorageType.String:
                            LevelObject.SetTheValueBasedOnAttributeName(level,
                                parameter.AsString(), element.Parameters
                                    .Cast<Parameter>()
                                    .Where(s => LevelObject.ParameterNames().Contains(s.Definition.Name))
                                    .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                            break;
                    }
                }

                levels.Add(level);
            }

            return levels;
        }

        // General Extensibility Tools - Object Creation Functions

        private List<BeamObject> CreateBeamObjects()
        {
            // Builds one BeamObject per structural framing instance whose StructuralType is Beam,
            // so braces and other framing kinds are left out.
            var beams = new List<BeamObject>();

            var col = new FilteredElementCollector(_doc)
                .OfCategory(BuiltInCategory.OST_StructuralFraming)
                .WhereElementIsNotElementType();

            // Filter only structural beams (exclude structural columns)
            var structuralFramingElements = col.Where(e => e is FamilyInstance fi && fi.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Beam).ToList();

            foreach (FamilyInstance element in structuralFramingElements)
            {
                // TypeName holds the family name of the symbol, not its type name. Framing with no
                // level gives a null element from GetElement, and LevelName becomes an empty
                // string.
                var beam = new BeamObject
                {
                    ID = element.Id.IntegerValue,
                    TypeName = element.Symbol?.FamilyName ?? "",
                    LevelName = _doc.GetElement(element.LevelId)?.Name ?? ""
                };

                // Extract all beam parameters
                var parameters = element.Parameters
                    .Cast<Parameter>()
                    .Where(s => BeamObject.ParameterNames().Contains(s.Definition.Name))
                    .ToList();

                // Same storage-type copy loop as the area builders; values land in the BeamObject
                // fields that CheckData and the export row mappers read.
                foreach (var parameter in parameters)
                {
                    if (parameter == null) continue;
                    switch (parameter.StorageType)
                    {
                        case StorageType.Integer:
                            try
                            {
                                // Yes/No values such as Beam_WindFrame arrive here and are passed
                                // as their display text, which is why CheckData compares the
                                // WindFrame strings rather than booleans.
                                if ((parameter.AsValueString() == "No") || (parameter.AsValueString() == "Yes") || parameter.Definition.GetDataType() == SpecTypeId.Boolean.YesNo)
                                {
                                    BeamObject.SetTheValueBasedOnAttributeName(beam,
                                    parameter.AsValueString(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => BeamObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                                else
                                {
                                    BeamObject.SetTheValueBasedOnAttributeName(beam,
                                    parameter.AsInteger(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => BeamObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                            }
                            catch (Exception ex)
                            {
                                if (parameter.AsValueString() == "No" || parameter.AsValueString() == "Yes")
                                {
                                    BeamObject.SetTheValueBasedOnAttributeName(beam,
                                    parameter.AsValueString(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => BeamObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                                else
                                {
                                    BeamObject.SetTheValueBasedOnAttributeName(beam,
                                    parameter.AsInteger(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => BeamObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                            }
                            break;

                        case StorageType.Double:
                            BeamObject.SetTheValueBasedOnAttributeName(beam,
                                parameter.AsDouble(), element.Parameters
                                    .Cast<Parameter>()
                                    .Where(s => BeamObject.ParameterNames().Contains(s.Definition.Name))
                                    .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                            break;

                        case StorageType.String:
                            BeamObject.SetTheValueBasedOnAttributeName(beam,
                                parameter.AsString(), element.Parameters
                                    .Cast<Parameter>()
                                    .Where(s => BeamObject.ParameterNames().Contains(s.Definition.Name))
                                    .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                            break;
                    }
                }

                beams.Add(beam);
            }

            return beams;
        }

        private List<ColumnObject> CreateColumnObjects()
        {
            var columns = new List<ColumnObject>();

            // Takes every non-type element in the structural column category without a class
            // filter, so each is handled as a plain Element.
            var col = new FilteredElementCollector(_doc)
                .OfCategory(BuiltInCategory.OST_StructuralColumns)
                .WhereElementIsNotElementType();

            foreach (var element in col)
            {
                // TypeName comes from the display text of ELEM_TYPE_NAME, unlike beams, walls and
                // slabs, which use the family name.
                var column = new ColumnObject
                {
                    ID = element.Id.IntegerValue,
                    TypeName = element.get_Parameter(BuiltInParameter.ELEM_TYPE_NAME)?.AsValueString() ?? "",
                    LevelName = _doc.GetElement(element.LevelId)?.Name ?? ""
                };

                // Extract all column parameters
                var parameters = element.Parameters
                    .Cast<Parameter>()
                    .Where(s => ColumnObject.ParameterNames().Contains(s.Definition.Name))
                    .ToList();

                foreach (var parameter in parameters)
                {
                    if (parameter == null) continue;
                    switch (parameter.StorageType)
                    {
                        case StorageType.Integer:
                            try
                            {
                                if ((parameter.AsValueString() == "No") || (parameter.AsValueString() == "Yes") || parameter.Definition.GetDataType() == SpecTypeId.Boolean.YesNo)
                                {
                                    ColumnObject.SetTheValueBasedOnAttributeName(column,
                                    parameter.AsValueString(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => ColumnObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                                else
                                {
                                    ColumnObject.SetTheValueBasedOnAttributeName(column,
                                    parameter.AsInteger(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => ColumnObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                            }
                            catch (Exception ex)
                            {
                                if (parameter.AsValueString() == "No" || parameter.AsValueString() == "Yes")
                                {
                                    ColumnObject.SetTheValueBasedOnAttributeName(column,
                                    parameter.AsValueString(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => ColumnObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                                else
                                {
                                    ColumnObject.SetTheValueBasedOnAttributeName(column,
                                    parameter.AsInteger(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => ColumnObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                            }
                            break;

                        case StorageType.Double:
                            ColumnObject.SetTheValueBasedOnAttributeName(column,
                                parameter.AsDouble(), element.Parameters
                                    .Cast<Parameter>()
                                    .Where(s => ColumnObject.ParameterNames().Contains(s.Definition.Name))
                                    .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                            break;

                        case StorageType.String:
                            ColumnObject.SetTheValueBasedOnAttributeName(column,
                                parameter.AsString(), element.Parameters
                                    .Cast<Parameter>()
                                    .Where(s => ColumnObject.ParameterNames().Contains(s.Definition.Name))
                                    .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                            break;
                    }
                }

                columns.Add(column);
            }

            return columns;
        }

        private List<WallObject> CreateWallObjects()
        {
            var walls = new List<WallObject>();

            // Only Wall-class elements in the wall category become rows.
            var col = new FilteredElementCollector(_doc)
                .OfCategory(BuiltInCategory.OST_Walls)
                .OfClass(typeof(Wall));
            foreach (Wall element in col)
            {
                // Length is CURVE_ELEM_LENGTH in internal feet rounded to two decimals, e.g.
                // 12.3456 becomes 12.35; a wall without the parameter gets 0.
                var wall = new WallObject
                {
                    ID = element.Id.IntegerValue,
                    TypeName = element.WallType?.FamilyName ?? "",
                    LevelName = _doc.GetElement(element.LevelId)?.Name ?? "",
                    Length =
                        Math.Round(
                            element.get_Parameter(BuiltInParameter.CURVE_ELEM_LENGTH)?.AsDouble() ?? 0, 2)
                };

                // Extract all wall parameters
                var parameters = element.Parameters
                    .Cast<Parameter>()
                    .Where(s => WallObject.ParameterNames().Contains(s.Definition.Name))
                    .ToList();

                foreach (var parameter in parameters)
                {
                    if (parameter == null) continue;
                    switch (parameter.StorageType)
                    {
                        case StorageType.Integer:
                            try
                            {
                                if ((parameter.AsValueString() == "No") || (parameter.AsValueString() == "Yes") || parameter.Definition.GetDataType() == SpecTypeId.Boolean.YesNo)
                                {
                                    WallObject.SetTheValueBasedOnAttributeName(wall,
                                    parameter.AsValueString(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => WallObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                                else
                                {
                                    WallObject.SetTheValueBasedOnAttributeName(wall,
                                    parameter.AsInteger(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => WallObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                            }
                            catch (Exception ex)
                            {
                                if (parameter.AsValueString() == "No" || parameter.AsValueString() == "Yes")
                                {
                                    WallObject.SetTheValueBasedOnAttributeName(wall,
                                    parameter.AsValueString(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => WallObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                                else
                                {
                                    WallObject.SetTheValueBasedOnAttributeName(wall,
                                    parameter.AsInteger(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => WallObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);

                                }
                            }
                            break;

                        case StorageType.Double:
                            WallObject.SetTheValueBasedOnAttributeName(wall,
                                parameter.AsDouble(), element.Parameters
                                    .Cast<Parameter>()
                                    .Where(s => WallObject.ParameterNames().Contains(s.Definition.Name))
                                    .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                            break;

                        case StorageType.String:
                            WallObject.SetTheValueBasedOnAttributeName(wall,
                                parameter.AsString(), element.Parameters
                                    .Cast<Parameter>()
                                    .Where(s => WallObject.ParameterNames().Contains(s.Definition.Name))
                                    .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                            break;
                    }
                }

                walls.Add(wall);
            }

            return walls;
        }

        private List<SlabObject> CreateSlabObjects()
        {
            var slabs = new List<SlabObject>();

            // Only Floor-class elements in the floor category become slab rows.
            var col = new FilteredElementCollector(_doc)
                .OfCategory(BuiltInCategory.OST_Floors)
                .OfClass(typeof(Floor));
            foreach (Floor element in col)
            {
                // TypeName is the floor type's family name; an unresolved level gives an empty
                // LevelName.
                var slab = new SlabObject
                {
                    ID = element.Id.IntegerValue,
                    TypeName = element.FloorType?.FamilyName ?? "",
                    LevelName = _doc.GetElement(element.LevelId)?.Name ?? ""
                };

                // Extract all slab parameters
                var parameters = element.Parameters
                    .Cast<Parameter>()
                    .Where(s => SlabObject.ParameterNames().Contains(s.Definition.Name))
                    .ToList();

                foreach (var parameter in parameters)
                {
                    if (parameter == null) continue;
                    switch (parameter.StorageType)
                    {
                        case StorageType.Integer:
                            try
                            {
                                if ((parameter.AsValueString() == "No") || (parameter.AsValueString() == "Yes") || parameter.Definition.GetDataType() == SpecTypeId.Boolean.YesNo)
                                {
                                    SlabObject.SetTheValueBasedOnAttributeName(slab,
                                    parameter.AsValueString(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => SlabObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                                else
                                {
                                    SlabObject.SetTheValueBasedOnAttributeName(slab,
                                    parameter.AsInteger(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => SlabObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                            }
                            catch (Exception ex)
                            {
                                if (parameter.AsValueString() == "No" || parameter.AsValueString() == "Yes")
                                {
                                    SlabObject.SetTheValueBasedOnAttributeName(slab,
                                    parameter.AsValueString(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => SlabObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                                else
                                {
                                    SlabObject.SetTheValueBasedOnAttributeName(slab,
                                    parameter.AsInteger(), element.Parameters
                                        .Cast<Parameter>()
                                        .Where(s => SlabObject.ParameterNames().Contains(s.Definition.Name))
                                        .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                                }
                            }
                            break;

                        case StorageType.Double:
                            SlabObject.SetTheValueBasedOnAttributeName(slab,
                                parameter.AsDouble(), element.Parameters
                                    .Cast<Parameter>()
                                    .Where(s => SlabObject.ParameterNames().Contains(s.Definition.Name))
                                    .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                            break;

                        case StorageType.String:
                            SlabObject.SetTheValueBasedOnAttributeName(slab,
                                parameter.AsString(), element.Parameters
                                    .Cast<Parameter>()
                                    .Where(s => SlabObject.ParameterNames().Contains(s.Definition.Name))
                                    .ToList()[parameters.IndexOf(parameter)].Definition.Name);
                            break;
                    }
                }

                slabs.Add(slab);
            }

            return slabs;
        }

        /// <summary>
        /// Returns the name of an area plan view on the same level as the given area that also
        /// shows it. An ID that is not an Area, or an area whose level cannot be found, shows an
        /// error dialog and returns an empty string.
        /// </summary>
        public string GetAreaPlanForArea(Document doc, ElementId areaId)
        {
            if (!(doc.GetElement(areaId) is Area area))
            {
                TaskDialog.Show("Error", "Invalid area element.");
                return "";
            }

            var level = doc.GetElement(area.LevelId) as Level;
            if (level == null)
            {
                TaskDialog.Show("Error", "Cannot find area level.");
                return "";
            }

            // Find area plan in the same level
            var areaPlans = new FilteredElementCollector(doc)
                .OfClass(typeof(ViewPlan))
                .WhereElementIsNotElementType()
                .OfType<ViewPlan>()
                .Where(v => v.ViewType == ViewType.AreaPlan);

            ViewPlan matchingPlan = null;
            // Plans are tried in collector order, and the first one on the area's level whose
            // view-scoped collector holds the area wins; when none does, the result is "".
            foreach (var plan in areaPlans)
                // Check if AreaPlan are on the same level and contains the area
                if (plan.LevelId == area.LevelId)
                {
                    // Check if AreaPlan area elements in this contains the current area
                    var areaCollector = new FilteredElementCollector(doc, plan.Id)
                        .OfCategory(BuiltInCategory.OST_Areas);

                    // A collector scoped to a view returns only the elements shown in that view,
                    // so a plan where the area is hidden does not count.
                    if (areaCollector.Any(e => e.Id == areaId))
                    {
                        matchingPlan = plan;
                        break;
                    }
                }

            if (matchingPlan != null)
            {
                return matchingPlan.Name;
            }

            return "";
        }

        #endregion

        #region Excel Export Functions

        /// <summary>
        /// Runs whenever the tab selection changes. SelectionChanged is a bubbling routed event, so
        /// selection changes inside a DataGrid also reach this handler; those are ignored, so a row
        /// click does not rerun the load, populate and check steps that tick the filter box.
        /// </summary>
        private void ToolTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged of the grids inside the tabs bubbles up to here; only the tab
            // control's own selection rebuilds and checks a tab.
            if (e.OriginalSource != ToolTabControl) return;
            // Check current selected tab
            var selectedTab = ToolTabControl.SelectedItem as TabItem;
            // A null selection, such as an empty tab control, leaves everything unchanged.
            if (selectedTab == null) return;

            // Determine which tool is selected based on tab name
            switch (selectedTab.Name)
            {
                // Dispatch is by TabItem Name. The list is built only when the grid has no source
                // or the cache is empty; later visits reuse the cached objects, so changes made in
                // Revit meanwhile are not read again here.
                case "BeamTab":
                    // Load data if DataGrid is empty OR original data is null
                    if (BeamDataGrid.ItemsSource == null || _beamOriginalData == null)
                        _beamOriginalData = CreateBeamObjects();
                    // Order matters: PopulateGridView stores and binds the list first, then
                    // CheckData flags those same objects and ticks the filter box. On the first
                    // visit the box goes from unticked to ticked, so RefreshCurrentTab rebinds the
                    // grid with only wind-frame rows.
                    PopulateGridView("BeamTab", _beamOriginalData);
                    CheckData(_beamOriginalData);
                    break;

                // Same load, populate and check sequence for columns.
                case "ColumnTab":
                    // Load data if DataGrid is empty OR original data is null
                    if (ColumnDataGrid.ItemsSource == null || _columnOriginalData == null)
                        _columnOriginalData = CreateColumnObjects();
                    PopulateGridView("ColumnTab", _columnOriginalData);
                    CheckData(_columnOriginalData);
                    break;

                // Same sequence for walls.
                case "WallTab":
                    // Load data if DataGrid is empty OR original data is null
                    if (WallDataGrid.ItemsSource == null || _wallOriginalData == null)
                        _wallOriginalData = CreateWallObjects();
                    PopulateGridView("WallTab", _wallOriginalData);
                    CheckData(_wallOriginalData);
                    break;

                // Same sequence for slabs.
                case "SlabTab":
                    // Load data if DataGrid is empty OR original data is null
                    if (SlabDataGrid.ItemsSource == null || _slabOriginalData == null)
                        _slabOriginalData = CreateSlabObjects();
                    PopulateGridView("SlabTab", _slabOriginalData);
                    CheckData(_slabOriginalData);
                    break;
            }
        }

        /// <summary>
        /// Rebinds the current tab's cached full list through PopulateGridView so that the filter
        /// box's current state is applied again. Tabs whose cache is null are left as they are, and
        /// no data is rebuilt or rechecked.
        /// </summary>
        private void RefreshCurrentTab()
        {
            // Determine current active tab
            var selectedTab = ToolTabControl.SelectedItem as TabItem;
            if (selectedTab == null) return;

            // Get tab name for switch
            var tabName = selectedTab.Name;

            switch (tabName)
            {
                case "AreaToolsTab":
                    if (_areaToolsOriginalData != null)
                    {
                        PopulateGridView("AreaToolsTab", _areaToolsOriginalData);
                    }

                    break;

                case "SanitaryFitmentsTab":
                    if (_sanitaryFitmentsOriginalData != null)
                    {
                        PopulateGridView("SanitaryFitmentsTab", _sanitaryFitmentsOriginalData);
                    }

                    break;

                case "FSRoomSubTab":
                    if (_fsRoomOriginalData != null)
                    {
                        PopulateGridView("FSRoomSubTab", _fsRoomOriginalData);
                    }

                    break;

                case "FSAreaSubTab":
                    if (_fsAreaOriginalData != null)
                    {
                        PopulateGridView("FSAreaSubTab", _fsAreaOriginalData);
                    }

                    break;

                case "FSDoorSubTab":
                    if (_fsDoorOriginalData != null)
                    {
                        PopulateGridView("FSDoorSubTab", _fsDoorOriginalData);
                    }
                    else
                    {
                        // Silently handle case where door tab is empty
                    }

                    break;

                case "FSLevelSubTab":
                    if (_fsLevelOriginalData != null)
                    {
                        PopulateGridView("FSLevelSubTab", _fsLevelOriginalData);
                    }

                    break;

                case "BeamTab":
                    if (_beamOriginalData != null)
                    {
                        PopulateGridView("BeamTab", _beamOriginalData);
                    }
                    else
                    {
                        // Silently handle case where beam tab is empty
                    }

                    break;

                case "ColumnTab":
                    if (_columnOriginalData != null)
                    {
                        PopulateGridView("ColumnTab", _columnOriginalData);
                    }
                    else
                    {
                        // Silently handle case where column tab is empty
                    }

                    break;

                case "WallTab":
                    if (_wallOriginalData != null)
                    {
                        PopulateGridView("WallTab", _wallOriginalData);
                    }
                    else
                    {
                        // Silently handle case where wall tab is empty
                    }

                    break;

                case "SlabTab":
                    if (_slabOriginalData != null)
                    {
                        PopulateGridView("SlabTab", _slabOriginalData);
                    }
                    else
                    {
                        // Silently handle case where slab tab is empty
                    }

                    break;
            }
        }

        /// <summary>
        /// Both filter handlers refresh the same way, because PopulateGridView reads the box's
        /// state itself.
        /// </summary>
        private void FilterErrorsCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // When checked, refresh current tab to show filtered data
            RefreshCurrentTab();
        }

        private void FilterErrorsCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // When unchecked, refresh current tab to show all data
            RefreshCurrentTab();
        }

        /// <summary>
        /// Asks for a format, takes the selected tab's cached full list (building a new one if the
        /// tab was never loaded), cleans the project name for a file name and passes everything to
        /// ExportToExcel or ExportToCsv. The filter never affects the export, since the cache holds
        /// every row. A freshly built list has not been through CheckData, so it carries no red
        /// flags or remarks.
        /// </summary>
        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            // Determine current active tab
            var selectedTab = ToolTabControl.SelectedItem as TabItem;
            if (selectedTab == null)
            {
                System.Windows.MessageBox.Show("Please select a tab to export.", "Information", MessageBoxButton.OK,
                    MessageBoxImage.Information);
                return;
            }

            // Show format selection dialog
            var useExcel = ShowFormatSelectionDialog();
            // Null means the format dialog was cancelled, so nothing is exported.
            if (!useExcel.HasValue)
            {
                return;
            }

            // Get data from current tab
            string categoryName = "";
            object data = null;

            // Dispatch is by TabItem Name; categoryName becomes the sheet name and part of the
            // file name.
            switch (selectedTab.Name)
            {
                case "BeamTab":
                    categoryName = "Beam";
                    // Uses the cached list when there is one, so the flags and remarks from the
                    // last check are exported.
                    data = _beamOriginalData ?? CreateBeamObjects();
                    break;

                case "ColumnTab":
                    categoryName = "Column";
                    data = _columnOriginalData ?? CreateColumnObjects();
                    break;

                case "WallTab":
                    categoryName = "Wall";
                    data = _wallOriginalData ?? CreateWallObjects();
                    break;

                case "SlabTab":
                    categoryName = "Slab";
                    data = _slabOriginalData ?? CreateSlabObjects();
                    break;

                default:
                    System.Windows.MessageBox.Show("Unsupported tab type.", "Error", MessageBoxButton.OK,
                        MessageBoxImage.Error);
                    return;
            }

            if (data == null)
            {
                System.Windows.MessageBox.Show("No data to export.", "Information", MessageBoxButton.OK,
                    MessageBoxImage.Information);
                return;
            }

            // Get project name and clean it for file name
            string projectName = _doc.ProjectInformation.Name;
            // An empty project name becomes "Project". Then each of < > : " / \ | ? * is replaced
            // by an underscore, e.g. "Tower A/B: Phase?" becomes "Tower A_B_ Phase_".
            if (string.IsNullOrEmpty(projectName))
            {
                projectName = "Project";
            }

            // Clean project name (remove invalid characters)
            projectName = Regex.Replace(projectName, @"[<>:""/\\|?*]", "_");

            // Perform export based on selected format
            if (useExcel.Value)
            {
                // The dialog result chooses the exporter: true goes to Excel, false to CSV.
                ExportToExcel(categoryName, data, projectName);
            }
            else
            {
                ExportToCsv(categoryName, data, projectName);
            }
        }

        /// <summary>
        ///     Shows a dialog to let user choose between Excel and CSV export formats
        /// </summary>
        /// <returns>True for Excel, false for CSV, null for cancel</returns>
        private bool? ShowFormatSelectionDialog()
        {
            // Create a task dialog with options
            var dialog = new TaskDialog("Select Export Format");
            // The two command links map to true (Excel) and false (CSV); Cancel or any other
            // result gives null.
            dialog.MainInstruction = "Select Export Format";
            dialog.MainContent = "Please select the file format to export:";
            dialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink1, "Excel (.xlsx)");
            dialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink2, "CSV (.csv)");
            dialog.CommonButtons = TaskDialogCommonButtons.Cancel;
            dialog.DefaultButton = TaskDialogResult.CommandLink1;

            // Show dialog and get result
            var result = dialog.Show();

            if (result == TaskDialogResult.CommandLink1)
                return true; // Excel selected
            if (result == TaskDialogResult.CommandLink2)
                return false; // CSV selected

            return null; // Cancel selected
        }

        /// <summary>
        ///     Export data to Excel file
        /// </summary>
        /// <param name="categoryName">Category name like Beam, Column, Wall, Slab</param>
        /// <param name="data">Data to export</param>
        /// <param name="projectName">Revit project name</param>
        private void ExportToExcel(string categoryName, object data, string projectName)
        {
            // Starts a new Excel instance through interop, so Excel must be installed locally. The
            // sheet layout is: row 1 empty, row 2 hidden with a JSON description of each data
            // column, row 3 visible headers, data from row 4. Column A is hidden and carries each
            // element's UniqueId, column B its integer ID, and the header columns start at C. The
            // user then chooses where to save; on cancel the workbook is closed without saving.
            // Any exception is shown in a message box.
            Microsoft.Office.Interop.Excel.Application excelApp = null;
            Microsoft.Office.Interop.Excel.Workbook workbook = null;
            Microsoft.Office.Interop.Excel.Worksheet worksheet = null;

            try
            {
                // Create new Excel application
                excelApp = new Microsoft.Office.Interop.Excel.Application();
                workbook = excelApp.Workbooks.Add();
                // The new workbook's active sheet is renamed after the category, e.g. "Beam".
                worksheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.ActiveSheet;
                worksheet.Name = categoryName;

                // Prepare data based on category
                List<string> columnHeaders = new List<string>();
                List<Dictionary<string, dynamic>> rowData = new List<Dictionary<string, dynamic>>();
                Dictionary<string, bool> isRedColumns = new Dictionary<string, bool>();

                // Beam data
                if (data is List<BeamObject> beamList)
                {
                    // Each category fills the same three structures: the ordered header names, one
                    // dictionary per element keyed by header plus "GUID", "ID" and "IsRed…" keys,
                    // and the headers that may be coloured. A list of any other type leaves all
                    // three empty, so only the fixed GUID and ID cells are written.
                    columnHeaders = GetBeamColumnHeaders();

                    foreach (var beam in beamList)
                    {
                        var row = GetBeamRowData(beam);
                        rowData.Add(row);
                    }

                    isRedColumns = GetBeamIsRedColumns();
                }
                // Column data
                else if (data is List<ColumnObject> columnList)
                {
                    columnHeaders = GetColumnColumnHeaders();

                    foreach (var column in columnList)
                    {
                        var row = GetColumnRowData(column);
                        rowData.Add(row);
                    }

                    isRedColumns = GetColumnIsRedColumns();
                }
                // Wall data
                else if (data is List<WallObject> wallList)
                {
                    columnHeaders = GetWallColumnHeaders();

                    foreach (var wall in wallList)
                    {
                        var row = GetWallRowData(wall);
                        rowData.Add(row);
                    }

                    isRedColumns = GetWallIsRedColumns();
                }
                // Slab data
                else if (data is List<SlabObject> slabList)
                {
                    columnHeaders = GetSlabColumnHeaders();

                    foreach (var slab in slabList)
                    {
                        var row = GetSlabRowData(slab);
                        rowData.Add(row);
                    }

                    isRedColumns = GetSlabIsRedColumns();
                }

                // Hide GUID column (A)
                worksheet.Columns[1].Hidden = true;

                // Create Header JSON row
                // Second cell on header json row (B2) created "Element ID"
                worksheet.Cells[2, 2] = "Element ID";

                // Other cell created value from columnHeaders
                int headerColumnIndex = 3;
                foreach (var header in columnHeaders)
                {
                    var headerInfo = new
                    {
                        UniqueId = "",
                        Name = header,
                        IsReadOnly = false,
                        StartIndex = headerColumnIndex
                    };
                    // Each JSON cell records its header's Name and StartIndex, the 1-based sheet
                    // column it occupies; e.g. the third beam header "LevelName" lands in column E
                    // with StartIndex 5.
                    worksheet.Cells[2, headerColumnIndex] = JsonConvert.SerializeObject(headerInfo);
                    headerColumnIndex++;
                }

                // Hide Row of JSON header content
                var range = (Microsoft.Office.Interop.Excel.Range)worksheet.Rows[2];
                // Row 2 is hidden so only the readable headers in row 3 show, while the JSON stays
                // in the file.
                range.Hidden = true;

                // Add headers
                worksheet.Cells[3, 1] = "GUID"; // A3: GUID column header
                worksheet.Cells[3, 2] = "Element ID"; // B3: Element ID column header
                // Visible headers start at column C, matching the StartIndex values written in the
                // JSON row.
                var columnIndex = 3;
                foreach (var header in columnHeaders)
                {
                    worksheet.Cells[3, columnIndex] = header;
                    columnIndex++;
                }

                // Format header row
                var Range =
                    (Microsoft.Office.Interop.Excel.Range)worksheet.Range[worksheet.Cells[3, 1],
                        worksheet.Cells[3, columnHeaders.Count + 2]];
                // The header range runs from A3 to column columnHeaders.Count + 2; for the 25 beam
                // headers that is A3:AA3. It gets an orange fill with bold white text.
                Range.Interior.Color = ColorTranslator
                    .ToOle(System.Drawing
                        .Color
                        .Orange);
                Range.Font.Bold = true;
                Range.Font.Color = ColorTranslator
                    .ToOle(System.Drawing
                        .Color
                        .White);
                // AutoFilter on the header row adds filter drop-downs over the data below it.
                Range.AutoFilter(1); // Enable filter for header row

                // Add data
                var rowIndex = 4;
                // Data rows start at 4. GUID and ID go in columns A and B, then each header takes
                // the next column; a header missing from the row dictionary leaves its cell blank
                // but still moves to the next column, so columns stay aligned.
                foreach (var row in rowData)
                {
                    // Add GUID to column A
                    worksheet.Cells[rowIndex, 1] = row.ContainsKey("GUID") ? row["GUID"]?.ToString() ?? "" : "";

                    // Add Element ID to column B
                    worksheet.Cells[rowIndex, 2] = row.ContainsKey("ID") ? row["ID"]?.ToString() ?? "" : "";

                    // Add data from column C
                    columnIndex = 3;
                    foreach (var header in columnHeaders)
                    {
                        if (row.ContainsKey(header))
                        {
                            worksheet.Cells[rowIndex, columnIndex] = row[header]?.ToString() ?? "";
                        }

                        columnIndex++;
                    }

                    rowIndex++;
                }

                // Apply red highlighting to invalid cells
                rowIndex = 4;
                // A second pass over the same rows and headers, so rowIndex and columnIndex point
                // at the cells just written.
                foreach (var row in rowData)
                {
                    columnIndex = 3;
                    foreach (var header in columnHeaders)
                    {
                        // The flag key is "IsRed" plus the header, e.g. "IsRedBeam_Mark". A cell
                        // turns light red (RGB 255, 224, 224) only when its header is listed in
                        // isRedColumns and the row holds a true bool under that key, so headers
                        // such as "Remark" are never coloured.
                        var isRedKey = $"IsRed{header}";

                        if (isRedColumns.ContainsKey(header) && row.ContainsKey(isRedKey) &&
                            row[isRedKey] is bool && (bool)row[isRedKey])
                        {
                            var cell = worksheet.Cells[rowIndex, columnIndex];
                            cell.Interior.Color = ColorTranslator.ToOle(System.Drawing.Color.FromArgb(255, 224, 224));
                        }

                        columnIndex++;
                    }

                    rowIndex++;
                }

                // Auto-fit column widths
                var columnRange =
                    (Microsoft.Office.Interop.Excel.Range)worksheet.Range[worksheet.Cells[3, 1],
                        worksheet.Cells[rowIndex - 1, columnHeaders.Count + 2]];
                // AutoFit covers A3 to the last written row and column; with no data rows rowIndex
                // is still 4, so the range is only the header row. Wrap text is then turned on for
                // every cell.
                columnRange.Columns.AutoFit();
                worksheet.Cells.WrapText = true;

                // Save workbook
                var saveFileDialog = new System.Windows.Forms.SaveFileDialog
                {
                    Filter = "Excel Files|*.xlsx",
                    Title = "Save Parameters File",
                    FileName = $"{projectName}_{categoryName}_Parameters.xlsx"
                };

                // SaveAs writes to the chosen path; the suggested name is
                // <project>_<category>_Parameters.xlsx, e.g. Tower_Beam_Parameters.xlsx.
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    workbook.SaveAs(saveFileDialog.FileName);
                    workbook.Close();
                    excelApp.Quit();

                    System.Windows.MessageBox.Show("Export completed successfully!", "Information", MessageBoxButton.OK,
                        MessageBoxImage.Information);
                }
                else
                {
                    // Close(false) discards the unsaved workbook before Excel is quit.
                    workbook.Close(false);
                    excelApp.Quit();
                }
            }
            catch (Exception ex)
            {
                // Errors from starting Excel, writing cells or saving all end here; the workbook is
                // closed unsaved and Excel quit, so no hidden Excel is left, and the message shown.
                workbook?.Close(false);
                excelApp?.Quit();
                System.Windows.MessageBox.Show($"An error occurred during export: {ex.Message}", "Error",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        ///     Export data to CSV file
        /// </summary>
        /// <param name="categoryName">Category name like Beam, Column, Wall, Slab</param>
        /// <param name="data">Data to export</param>
        /// <param name="projectName">Revit project name</param>
        private void ExportToCsv(string categoryName, object data, string projectName)
        {
            try
            {
                // Prepare data based on category
                List<string> columnHeaders = new List<string>();
                // Builds the same row layout as the Excel export as lists of strings and writes it
                // with WriteCsvFile: an empty first line, a JSON header line, the readable
                // headers, then one line per element with GUID and ID first. CSV has no cell
                // colours, so the red flags are not written. Nothing is written if the save dialog
                // is cancelled.
                List<Dictionary<string, dynamic>> rowData = new List<Dictionary<string, dynamic>>();
                Dictionary<string, bool> isRedColumns = new Dictionary<string, bool>();

                // Beam data
                if (data is List<BeamObject> beamList)
                {
                    columnHeaders = GetBeamColumnHeaders();

                    foreach (var beam in beamList)
                    {
                        var row = GetBeamRowData(beam);
                        rowData.Add(row);
                    }

                    isRedColumns = GetBeamIsRedColumns();
                }
                // Column data
                else if (data is List<ColumnObject> columnList)
                {
                    columnHeaders = GetColumnColumnHeaders();

                    foreach (var column in columnList)
                    {
                        var row = GetColumnRowData(column);
                        rowData.Add(row);
                    }

                    isRedColumns = GetColumnIsRedColumns();
                }
                // Wall data
                else if (data is List<WallObject> wallList)
                {
                    columnHeaders = GetWallColumnHeaders();

                    foreach (var wall in wallList)
                    {
                        var row = GetWallRowData(wall);
                        rowData.Add(row);
                    }

                    isRedColumns = GetWallIsRedColumns();
                }
                // Slab data
                else if (data is List<SlabObject> slabList)
                {
                    columnHeaders = GetSlabColumnHeaders();

                    foreach (var slab in slabList)
                    {
                        var row = GetSlabRowData(slab);
                        rowData.Add(row);
                    }

                    isRedColumns = GetSlabIsRedColumns();
                }

                // Prepare CSV data with GUID as first column
                var csvRows = new List<List<string>>();

                // Add empty row at the beginning (to match Excel format)
                csvRows.Add(new List<string>()); // Empty row

                // Add Header JSON row
                var headerJsonRow = new List<string> { "", "" }; // GUID and Element ID columns
                // StartIndex is i + 3 so it matches the Excel column numbers: header 0 ("Remark")
                // gets 3, header 1 gets 4.
                for (var i = 0; i < columnHeaders.Count; i++)
                {
                    var headerInfo = new
                    {
                        UniqueId = "",
                        Name = columnHeaders[i],
                        IsReadOnly = false,
                        StartIndex = i + 3 // GUID=1, ElementID=2, other columns start from 3
                    };
                    // Each JSON string contains commas and quotes, so EscapeCsvField wraps it in
                    // quotes and doubles its inner quotes when the file is written.
                    headerJsonRow.Add(JsonConvert.SerializeObject(headerInfo));
                }

                // Second line of the file, after the empty first line, as in the Excel layout.
                csvRows.Add(headerJsonRow);

                // Add header row with proper column names
                var headerRow = new List<string> { "GUID", "Element ID" };
                foreach (var header in columnHeaders)
                {
                    headerRow.Add(header);
                }

                // Third line: the readable headers, starting with "GUID" and "Element ID".
                csvRows.Add(headerRow);

                // Add data rows with GUID from rowData
                foreach (var row in rowData)
                {
                    // Headers missing from the dictionary still add an empty field, so every data
                    // line has the same field count as the header line, columnHeaders.Count + 2.
                    var csvRow = new List<string>();

                    // Add GUID as first column
                    csvRow.Add(row.ContainsKey("GUID") ? row["GUID"]?.ToString() ?? "" : "");

                    // Add Element ID as second column
                    csvRow.Add(row.ContainsKey("ID") ? row["ID"]?.ToString() ?? "" : "");

                    // Add other data
                    foreach (var header in columnHeaders)
                    {
                        if (row.ContainsKey(header))
                        {
                            csvRow.Add(row[header]?.ToString() ?? "");
                        }
                        else
                        {
                            csvRow.Add("");
                        }
                    }

                    csvRows.Add(csvRow);
                }

                // Save as CSV
                var saveFileDialog = new System.Windows.Forms.SaveFileDialog
                {
                    Filter = "CSV Files|*.csv",
                    Title = "Save Parameters File",
                    FileName = projectName + "_" + categoryName + "_Parameters.csv"
                };

                // The file is written only after the user confirms a path, and WriteCsvFile
                // replaces any existing file at that path.
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    WriteCsvFile(saveFileDialog.FileName, csvRows);

                    System.Windows.MessageBox.Show("Export completed successfully!", "Information", MessageBoxButton.OK,
                        MessageBoxImage.Information);
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("An error occurred during export: " + ex.Message, "Error",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #region Header and Data Getter Functions

        /// <summary>
        /// Column order of the beam export; each string must match a key in GetBeamRowData, since a
        /// header without a key exports as an empty cell. The 25 headers span columns A to AA with
        /// GUID and ID.
        /// </summary>
        private List<string> GetBeamColumnHeaders()
        {
            return new List<string>
            {
                "Remark",
                "TypeName",
                "LevelName",
                "Beam_Mark",
                "Beam_MaterialGrade",
                "Beam_Width",
                "Beam_Depth",
                "Beam_MomentRestrainedLeft",
                "Beam_MomentRestrainedRight",
                "Beam_Cantilever",
                "Beam_Transfer",
                "Beam_WindFrame",
                "Beam_TorsionRestrained",
                "Beam_ReferTo2DDetail",
                "Beam_RebarSteelGrade",
                "Beam_RebarBottomLeft",
                "Beam_RebarBottomMiddle",
                "Beam_RebarBottomRight",
                "Beam_RebarTopLeft",
                "Beam_RebarTopMiddle",
                "Beam_RebarTopRight",
                "Beam_RebarStirrupsLeft",
                "Beam_RebarStirrupsMiddle",
                "Beam_RebarStirrupsRight",
                "Beam_RebarSideBar"
            };
        }

        /// <summary>
        /// Maps one beam to export cells keyed by header, plus "GUID", "ID" and the IsRed flags.
        /// The element is looked up again only for its UniqueId; if it was deleted, GUID is empty.
        /// Null text becomes "", and nullable numbers become their ToString() text or "" when null,
        /// e.g. a width of 300 exports as "300".
        /// </summary>
        private Dictionary<string, dynamic> GetBeamRowData(BeamObject beam)
        {
            var doc = _doc; // Get document from context
            // Uses _doc, the document captured when the window was built.
            var element = doc.GetElement(new ElementId(beam.ID));
            return new Dictionary<string, dynamic>
            {
                { "GUID", element?.UniqueId ?? "" },
                { "ID", beam.ID },
                { "Remark", beam.Remark ?? "" },
                { "TypeName", beam.TypeName ?? "" },
                { "LevelName", beam.LevelName ?? "" },
                { "Beam_Mark", beam.Beam_Mark ?? "" },
                { "IsRedBeam_Mark", beam.IsRedBeam_Mark },
                { "Beam_MaterialGrade", beam.Beam_MaterialGrade ?? "" },
                { "IsRedBeam_MaterialGrade", beam.IsRedBeam_MaterialGrade },
                { "Beam_Width", beam.Beam_Width?.ToString() ?? "" },
                { "IsRedBeam_Width", beam.IsRedBeam_Width },
                { "Beam_Depth", beam.Beam_Depth?.ToString() ?? "" },
                { "IsRedBeam_Depth", beam.IsRedBeam_Depth },
                { "Beam_MomentRestrainedLeft", beam.Beam_MomentRestrainedLeft ?? "" },
                { "IsRedBeam_MomentRestrainedLeft", beam.IsRedBeam_MomentRestrainedLeft },
                { "Beam_MomentRestrainedRight", beam.Beam_MomentRestrainedRight ?? "" },
                { "IsRedBeam_MomentRestrainedRight", beam.IsRedBeam_MomentRestrainedRight },
                { "Beam_Cantilever", beam.Beam_Cantilever ?? "" },
                { "Beam_Transfer", beam.Beam_Transfer ?? "" },
                { "Beam_WindFrame", beam.Beam_WindFrame ?? "" },
                { "IsRedBeam_WindFrame", beam.IsRedBeam_WindFrame },
                { "Beam_TorsionRestrained", beam.Beam_TorsionRestrained ?? "" },
                { "IsRedBeam_TorsionRestrained", beam.IsRedBeam_TorsionRestrained },
                { "Beam_ReferTo2DDetail", beam.Beam_ReferTo2DDetail ?? "" },
                { "Beam_RebarSteelGrade", beam.Beam_RebarSteelGrade ?? "" },
                { "IsRedBeam_RebarSteelGrade", beam.IsRedBeam_RebarSteelGrade },
                { "Beam_RebarBottomLeft", beam.Beam_RebarBottomLeft ?? "" },
                { "Beam_RebarBottomMiddle", beam.Beam_RebarBottomMiddle ?? "" },
                { "Beam_RebarBottomRight", beam.Beam_RebarBottomRight ?? "" },
                { "Beam_RebarTopLeft", beam.Beam_RebarTopLeft ?? "" },
                { "Beam_RebarTopMiddle", beam.Beam_RebarTopMiddle ?? "" },
                { "Beam_RebarTopRight", beam.Beam_RebarTopRight ?? "" },
                { "Beam_RebarStirrupsLeft", beam.Beam_RebarStirrupsLeft ?? "" },
                { "Beam_RebarStirrupsMiddle", beam.Beam_RebarStirrupsMiddle ?? "" },
                { "Beam_RebarStirrupsRight", beam.Beam_RebarStirrupsRight ?? "" },
                { "Beam_RebarSideBar", beam.Beam_RebarSideBar ?? "" }
            };
        }

        /// <summary>
        /// Headers whose cells may be coloured red; only the keys are read by the export, not the
        /// bool values.
        /// </summary>
        private Dictionary<string, bool> GetBeamIsRedColumns()
        {
            return new Dictionary<string, bool>
            {
                { "Beam_Mark", true },
                { "Beam_MaterialGrade", true },
                { "Beam_Width", true },
                { "Beam_Depth", true },
                { "Beam_MomentRestrainedLeft", true },
                { "Beam_MomentRestrainedRight", true },
                { "Beam_WindFrame", true },
                { "Beam_TorsionRestrained", true },
                { "Beam_RebarSteelGrade", true }
            };
        }

        /// <summary>
        /// 20 column headers, so the exported sheet spans columns A to V.
        /// </summary>
        private List<string> GetColumnColumnHeaders()
        {
            return new List<string>
            {
                "Remark",
                "TypeName",
                "LevelName",
                "Column_Mark",
                "Column_StartingStorey",
                "Column_EndStorey",
                "Column_MaterialGrade",
                "Column_Depth",
                "Column_Width",
                "Column_Diameter",
                "Column_MomentRestrainedBottom",
                "Column_MomentRestrainedTop",
                "Column_WindFrame",
                "Column_Hanger",
                "Column_RebarSteelGrade",
                "Column_ReferTo2DDetail",
                "Column_MainRebar",
                "Column_BinderNormalRegion",
                "Column_BinderCriticalRegion",
                "Column_BinderLapRegion"
            };
        }

        /// <summary>
        /// Same mapping as for beams. Column_Depth, Column_Width and Column_Diameter are nullable
        /// numbers written as text, blank when null, so a zero shows as "0".
        /// </summary>
        private Dictionary<string, dynamic> GetColumnRowData(ColumnObject col)
        {
            var doc = _doc; // Get document from context
            var element = doc.GetElement(new ElementId(col.ID));
            return new Dictionary<string, dynamic>
            {
                { "GUID", element?.UniqueId ?? "" },
                { "ID", col.ID },
                { "Remark", col.Remark ?? "" },
                { "TypeName", col.TypeName ?? "" },
                { "LevelName", col.LevelName ?? "" },
                { "Column_Mark", col.Column_Mark ?? "" },
                { "IsRedColumn_Mark", col.IsRedColumn_Mark },
                { "Column_StartingStorey", col.Column_StartingStorey ?? "" },
                { "IsRedColumn_StartingStorey", col.IsRedColumn_StartingStorey },
                { "Column_EndStorey", col.Column_EndStorey ?? "" },
                { "IsRedColumn_EndStorey", col.IsRedColumn_EndStorey },
                { "Column_MaterialGrade", col.Column_MaterialGrade ?? "" },
                { "IsRedColumn_MaterialGrade", col.IsRedColumn_MaterialGrade },
                { "Column_Depth", col.Column_Depth?.ToString() ?? "" },
                { "IsRedColumn_Depth", col.IsRedColumn_Depth },
                { "Column_Width", col.Column_Width?.ToString() ?? "" },
                { "IsRedColumn_Width", col.IsRedColumn_Width },
                { "Column_Diameter", col.Column_Diameter?.ToString() ?? "" },
                { "IsRedColumn_Diameter", col.IsRedColumn_Diameter },
                { "Column_MomentRestrainedBottom", col.Column_MomentRestrainedBottom ?? "" },
                { "IsRedColumn_MomentRestrainedBottom", col.IsRedColumn_MomentRestrainedBottom },
                { "Column_MomentRestrainedTop", col.Column_MomentRestrainedTop ?? "" },
                { "IsRedColumn_MomentRestrainedTop", col.IsRedColumn_MomentRestrainedTop },
                { "Column_WindFrame", col.Column_WindFrame ?? "" },
                { "IsRedColumn_WindFrame", col.IsRedColumn_WindFrame },
                { "Column_Hanger", col.Column_Hanger ?? "" },
                { "Column_RebarSteelGrade", col.Column_RebarSteelGrade ?? "" },
                { "Column_ReferTo2DDetail", col.Column_ReferTo2DDetail ?? "" },
                { "Column_MainRebar", col.Column_MainRebar ?? "" },
                { "Column_BinderNormalRegion", col.Column_BinderNormalRegion ?? "" },
                { "Column_BinderCriticalRegion", col.Column_BinderCriticalRegion ?? "" },
                { "Column_BinderLapRegion", col.Column_BinderLapRegion ?? "" }
            };
        }

        /// <summary>
        /// Keys match the column flags cleared in CheckData; Column_Hanger and the rebar fields are
        /// never coloured.
        /// </summary>
        private Dictionary<string, bool> GetColumnIsRedColumns()
        {
            return new Dictionary<string, bool>
            {
                { "Column_Mark", true },
                { "Column_StartingStorey", true },
                { "Column_EndStorey", true },
                { "Column_MaterialGrade", true },
                { "Column_Depth", true },
                { "Column_Width", true },
                { "Column_Diameter", true },
                { "Column_MomentRestrainedBottom", true },
                { "Column_MomentRestrainedTop", true },
                { "Column_WindFrame", true }
            };
        }

        /// <summary>
        /// 19 wall headers, so the sheet spans columns A to U; Length is the only header here that
        /// is not a wall parameter or the shared Remark, TypeName and LevelName.
        /// </summary>
        private List<string> GetWallColumnHeaders()
        {
            return new List<string>
            {
                "Remark",
                "TypeName",
                "LevelName",
                "Length",
                "Wall_Mark",
                "Wall_StartingStorey",
                "Wall_EndStorey",
                "Wall_Thickness",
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
        }

        /// <summary>
        /// Length is a plain number and is always written, so a wall without a measured length
        /// shows "0".
        /// </summary>
        private Dictionary<string, dynamic> GetWallRowData(WallObject wall)
        {
            var doc = _doc; // Get document from context
            var element = doc.GetElement(new ElementId(wall.ID));
            return new Dictionary<string, dynamic>
            {
                { "GUID", element?.UniqueId ?? "" },
                { "ID", wall.ID },
                { "Remark", wall.Remark ?? "" },
                { "TypeName", wall.TypeName ?? "" },
                { "LevelName", wall.LevelName ?? "" },
                { "Length", wall.Length.ToString() },
                { "Wall_Mark", wall.Wall_Mark ?? "" },
                { "IsRedWall_Mark", wall.IsRedWall_Mark },
                { "Wall_StartingStorey", wall.Wall_StartingStorey ?? "" },
                { "IsRedWall_StartingStorey", wall.IsRedWall_StartingStorey },
                { "Wall_EndStorey", wall.Wall_EndStorey ?? "" },
                { "IsRedWall_EndStorey", wall.IsRedWall_EndStorey },
                { "Wall_Thickness", wall.Wall_Thickness?.ToString() ?? "" },
                { "IsRedWall_Thickness", wall.IsRedWall_Thickness },
                { "Wall_MaterialGrade", wall.Wall_MaterialGrade ?? "" },
                { "IsRedWall_MaterialGrade", wall.IsRedWall_MaterialGrade },
                { "Wall_WindFrame", wall.Wall_WindFrame ?? "" },
                { "IsRedWall_WindFrame", wall.IsRedWall_WindFrame },
                { "Wall_ReferTo2DDetail", wall.Wall_ReferTo2DDetail ?? "" },
                { "Wall_RebarSteelGrade", wall.Wall_RebarSteelGrade ?? "" },
                {
                    "Wall_NonConfinedBoundaryElement_VerticalRebar",
                    wall.Wall_NonConfinedBoundaryElement_VerticalRebar ?? ""
                },
                {
                    "Wall_NonConfinedBoundaryElement_HorizontalRebar",
                    wall.Wall_NonConfinedBoundaryElement_HorizontalRebar ?? ""
                },
                { "Wall_NonConfinedBoundaryElement_Links", wall.Wall_NonConfinedBoundaryElement_Links ?? "" },
                { "Wall_ConfinedBoundaryElementType", wall.Wall_ConfinedBoundaryElementType ?? "" },
                { "Wall_ConfinedBoundaryElement_VerticalRebar", wall.Wall_ConfinedBoundaryElement_VerticalRebar ?? "" },
                {
                    "Wall_ConfinedBoundaryElement_HorizontalRebar",
                    wall.Wall_ConfinedBoundaryElement_HorizontalRebar ?? ""
                },
                { "Wall_ConfinedBoundaryElement_Links", wall.Wall_ConfinedBoundaryElement_Links ?? "" }
            };
        }

        /// <summary>
        /// Headers matching the wall flags set in CheckData.
        /// </summary>
        private Dictionary<string, bool> GetWallIsRedColumns()
        {
            return new Dictionary<string, bool>
            {
                { "Wall_Mark", true },
                { "Wall_StartingStorey", true },
                { "Wall_EndStorey", true },
                { "Wall_Thickness", true },
                { "Wall_MaterialGrade", true },
                { "Wall_WindFrame", true }
            };
        }

        /// <summary>
        /// 16 slab headers, so the sheet spans columns A to R.
        /// </summary>
        private List<string> GetSlabColumnHeaders()
        {
            return new List<string>
            {
                "Remark",
                "TypeName",
                "LevelName",
                "Slab_Mark",
                "Slab_Thickness",
                "Slab_SlabType",
                "Slab_WindFrame",
                "Slab_MaterialGrade",
                "Slab_ReferTo2DDetail",
                "Slab_RebarSteelGrade",
                "Slab_RebarBottomMain_nominal",
                "Slab_RebarBottomDistribution_nominal",
                "Slab_RebarTopMain_nominal",
                "Slab_RebarTopDistribution_nominal",
                "Slab_RebarStirrups",
                "Slab_RebarWeldedMesh"
            };
        }

        /// <summary>
        /// Same mapping pattern as for beams; Slab_Thickness is the only nullable number and is
        /// written blank when null.
        /// </summary>
        private Dictionary<string, dynamic> GetSlabRowData(SlabObject slab)
        {
            var doc = _doc; // Get document from context
            var element = doc.GetElement(new ElementId(slab.ID));
            return new Dictionary<string, dynamic>
            {
                { "GUID", element?.UniqueId ?? "" },
                { "ID", slab.ID },
                { "Remark", slab.Remark ?? "" },
                { "TypeName", slab.TypeName ?? "" },
                { "LevelName", slab.LevelName ?? "" },
                { "Slab_Mark", slab.Slab_Mark ?? "" },
                { "IsRedSlab_Mark", slab.IsRedSlab_Mark },
                { "Slab_Thickness", slab.Slab_Thickness?.ToString() ?? "" },
                { "IsRedSlab_Thickness", slab.IsRedSlab_Thickness },
                { "Slab_SlabType", slab.Slab_SlabType ?? "" },
                { "Slab_WindFrame", slab.Slab_WindFrame ?? "" },
                { "IsRedSlab_WindFrame", slab.IsRedSlab_WindFrame },
                { "Slab_MaterialGrade", slab.Slab_MaterialGrade ?? "" },
                { "IsRedSlab_MaterialGrade", slab.IsRedSlab_MaterialGrade },
                { "Slab_ReferTo2DDetail", slab.Slab_ReferTo2DDetail ?? "" },
                { "Slab_RebarSteelGrade", slab.Slab_RebarSteelGrade ?? "" },
                { "Slab_RebarBottomMain_nominal", slab.Slab_RebarBottomMain_nominal ?? "" },
                { "Slab_RebarBottomDistribution_nominal", slab.Slab_RebarBottomDistribution_nominal ?? "" },
                { "Slab_RebarTopMain_nominal", slab.Slab_RebarTopMain_nominal ?? "" },
                { "Slab_RebarTopDistribution_nominal", slab.Slab_RebarTopDistribution_nominal ?? "" },
                { "Slab_RebarStirrups", slab.Slab_RebarStirrups ?? "" },
                { "Slab_RebarWeldedMesh", slab.Slab_RebarWeldedMesh ?? "" }
            };
        }

        /// <summary>
        /// Only mark, thickness, grade and wind-frame cells of slabs can be coloured.
        /// </summary>
        private Dictionary<string, bool> GetSlabIsRedColumns()
        {
            return new Dictionary<string, bool>
            {
                { "Slab_Mark", true },
                { "Slab_Thickness", true },
                { "Slab_MaterialGrade", true },
                { "Slab_WindFrame", true }
            };
        }

        /// <summary>
        ///     Escapes a field for CSV format
        /// </summary>
        private string EscapeCsvField(string field)
        {
            // Null and empty fields both become an empty field.
            if (string.IsNullOrEmpty(field)) return "";

            // If field contains comma, quote, or newline, wrap it in double quotes
            if (field.Contains(",") || field.Contains("\"") || field.Contains("\n") || field.Contains("\r"))
            {
                // Escape existing double quotes by doubling them
                return $"\"{field.Replace("\"", "\"\"")}\"";
            }

            // Fields holding a comma, quote, CR or LF were quoted above, e.g. 5,"A" becomes
            // "5,""A""", and a Remark such as "No Value filled for 'Slab_Mark'; \n ..." is quoted
            // because of its newline. All other fields pass through unchanged, leading spaces
            // included.
            return field;
        }

        /// <summary>
        ///     Writes CSV data to file
        /// </summary>
        private void WriteCsvFile(string filePath, List<List<string>> rows)
        {
            // Opens the file for overwrite, since append is false. StreamWriter with Encoding.UTF8
            // writes a byte-order mark at the start.
            using (var writer = new StreamWriter(filePath, false, Encoding.UTF8))
            {
                foreach (var row in rows)
                {
                    // Fields are escaped and then joined by commas; an empty row list, like the
                    // first one, becomes an empty line.
                    var csvLine = string.Join(",", row.Select(field => EscapeCsvField(field)));
                    writer.WriteLine(csvLine);
                }
            }
        }

        #endregion

        #endregion
    }
}
