using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using MiroVel.Core.Commands;
using MiroVel.Model.Report;
using MiroVel.UI.Windows;
using MiroVel.ViewModel;
using Xunit;

namespace MiroVel.Tests
{
    public class CommandTests
    {
        /// <summary>
        /// SingleOrDefault gives null when no schedule has the name and throws when two do, so any
        /// lookup also checks that the command did not leave duplicate schedules.
        /// </summary>
        private static ViewSchedule Schedule(Document doc, string name) =>
            new FilteredElementCollector(doc).OfClass(typeof(ViewSchedule)).Cast<ViewSchedule>().SingleOrDefault(s => s.Name == name);

        /// <summary>
        /// Lists the field names in the definition's field order, which lets tests compare
        /// positions such as the 4th and 5th column.
        /// </summary>
        private static List<string> Fields(ViewSchedule schedule) =>
            schedule.Definition.GetFieldOrder().Select(id => schedule.Definition.GetField(id).GetName()).ToList();

        [Fact]
        public void Intialisation_BindsSharedParametersAndCreatesTheFiveSchedules()
        {
            Document doc = TestModel.Open();
            TestModel.Run(new ExportCommandInitialize(), doc);

            Parameter beamMark = doc.GetElement(new ElementId(301)).LookupParameter("Beam_Mark");
            Assert.Equal(StorageType.String, beamMark.StorageType);
            // The parameter is bound but has not been filled in on the existing beam.
            Assert.False(beamMark.HasValue);
            Assert.Equal(StorageType.Integer, doc.GetElement(new ElementId(401)).LookupParameter("Column_Depth").StorageType);
            Assert.NotNull(doc.GetElement(new ElementId(501)).LookupParameter("Wall_Mark"));
            Assert.NotNull(doc.GetElement(new ElementId(601)).LookupParameter("Slab_Mark"));
            // Room 101 gets no Beam_Mark, so the binding reaches only the framing category and not
            // every element.
            Assert.Null(doc.GetElement(new ElementId(101)).LookupParameter("Beam_Mark"));

            Assert.Equal(new[] { "Name", "Elevation" }, Fields(Schedule(doc, "Level Schedule")));
            List<string> columns = Fields(Schedule(doc, "Structural Column Schedule"));
            Assert.Equal(19, columns.Count);
            // Skip(3).Take(2) picks the 4th and 5th fields of the column schedule.
            Assert.Equal(new[] { "Base Level", "Top Level" }, columns.Skip(3).Take(2));
            Assert.Equal(22, Fields(Schedule(doc, "Structural Framing Schedule")).Count);
            Assert.Contains("Top Constraint", Fields(Schedule(doc, "Wall Schedule")));
            Assert.Contains("Default Thickness", Fields(Schedule(doc, "Floors Schedule")));
        }

        [Fact]
        public void Intialisation_KeepsTheDefinitionsOfAnExistingDefaultSharedParameterFile()
        {
            // The variable is saved here and restored in finally, because the test redirects the
            // Personal folder to a fresh temp folder and other tests run afterwards in the same
            // process.
            string saved = Environment.GetEnvironmentVariable("XDG_DOCUMENTS_DIR");
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", Directory.CreateTempSubdirectory().FullName);
            try
            {
                string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SharedParameters.txt");
                var guid = Guid.NewGuid();
                // This writes a tab-separated shared parameter file holding a META row, one group
                // and a Beam_Mark definition with a known guid.
                File.WriteAllLines(file, new[] { "*META\tVERSION\tMINVERSION", "META\t2\t1", "GROUP\t1\tDefault Group",
                    $"PARAM\t{guid}\tBeam_Mark\t{SpecTypeId.String.Text.TypeId}\tDefault Group\t1" });
                Document doc = TestModel.Open();
                // With no file name set, initialisation has to fall back to the default file in
                // the Personal folder written above.
                doc.Application.SharedParametersFilename = null;

                TestModel.Run(new ExportCommandInitialize(), doc);

                Assert.Contains(guid.ToString(), File.ReadAllText(file));
                // Both checks together show the existing definition was reused: its guid is still
                // in the file, and the bound parameter carries it.
                Assert.Equal(guid, doc.GetElement(new ElementId(301)).LookupParameter("Beam_Mark").GUID);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", saved);
            }
        }

        [Fact]
        public void Intialisation_AsksBeforeReplacingAnExistingSchedule()
        {
            Document doc = TestModel.Open();
            ViewSchedule wall, floors;
            // The two schedules are created under the names initialisation uses, so it finds them
            // as existing.
            using (var trans = new Transaction(doc, "existing"))
            {
                trans.Start();
                wall = ViewSchedule.CreateSchedule(doc, new ElementId(BuiltInCategory.OST_Walls), ElementId.InvalidElementId);
                wall.Name = "Wall Schedule";
                floors = ViewSchedule.CreateSchedule(doc, new ElementId(BuiltInCategory.OST_Floors), ElementId.InvalidElementId);
                floors.Name = "Floors Schedule";
                trans.Commit();
            }
            // The queue is static and may hold answers left by another test. No is queued first
            // and Yes second, so the command is expected to ask about the wall schedule before the
            // floors schedule.
            TaskDialog.Answers.Clear();
            TaskDialog.Answers.Enqueue(TaskDialogResult.No);
            TaskDialog.Answers.Enqueue(TaskDialogResult.Yes);

            TestModel.Run(new ExportCommandInitialize(), doc);

            Assert.Same(wall, Schedule(doc, "Wall Schedule"));
            // Answering No leaves the old wall schedule in place, still without fields.
            Assert.Empty(Fields(wall));
            // Answering Yes replaces the floors schedule with a new one carrying 14 fields.
            Assert.NotSame(floors, Schedule(doc, "Floors Schedule"));
            Assert.Equal(14, Fields(Schedule(doc, "Floors Schedule")).Count);
            // An empty queue means both answers were taken.
            Assert.Empty(TaskDialog.Answers);
        }

        [Fact]
        public void CheckRules_BuildsAreaObjectsFromRoomsAndAreas()
        {
            Document doc = TestModel.Open();
            // Storing 1 in this Yes/No parameter on room 101 is what makes the test expect "Yes"
            // in FS_Stair_Scissors_Stair below.
            doc.GetElement(new ElementId(101)).AddParameter(new Definition("BUD-GBP-FS-Stair-Scissors_Staircase", SpecTypeId.Boolean.YesNo),
                StorageType.Integer, ElementId.InvalidElementId, 1);
            TestModel.Run(new ExportCommand(), doc);

            var areas = new ExportCommandRuleCheck().AreaObjectsCreator();

            // The test expects objects for rooms 101 and 102 and area 201, in that order, but none
            // for room 103.
            Assert.Equal(new[] { 101, 102, 201 }, areas.Select(a => a.ID));
            var office = areas[0];
            Assert.Equal(100.123, office.RoomArea);
            Assert.Equal("Office", office.Name);
            Assert.Equal("Level 1", office.LevelName);
            Assert.Equal("P-01", office.PremiseID);
            Assert.Equal("Domestic area", office.GFA_Definition);
            Assert.Equal("Yes", office.FS_Stair_Scissors_Stair);
            Assert.Equal(0.5, areas[2].Apportionment_Factor);
            Assert.Equal("02.3 AHU room", areas[2].GFA_Concession_Definition);

            var changed = new List<string>();
            // The handler records property names, so the assertion also proves that setting
            // IsHighlighted raises exactly one change notification, for that property.
            Assert.IsAssignableFrom<INotifyPropertyChanged>(office).PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            office.IsHighlighted = true;
            Assert.Equal(new[] { "IsHighlighted" }, changed);
        }

        [Fact]
        public void CheckRules_LabelHelpersMatchTheSharedParameterNames()
        {
            // The helper takes a full shared parameter name and sets the property named after its
            // last part; the chained call on door relies on the helper returning the object it was
            // given.
            var door = DoorObject.SetTheValueBasedOnAttributeName(new DoorObject(), "Fitted", "BUD-GBP-FS-MOE-Exit_Door_Smoke_Seal");
            DoorObject.SetTheValueBasedOnAttributeName(door, 1.2, "BUD-GBP-FS-MOE-Exit_Route_Width");
            var level = LevelObject.SetTheValueBasedOnAttributeName(new LevelObject(), "Level 1", "BUD-GBP-Level-Parent_Level");

            Assert.Equal("Fitted", door.Exit_Door_Smoke_Seal);
            Assert.Equal(1.2, door.Exit_Route_Width);
            Assert.Equal("Level 1", level.Parent_Level);
            // GetTheValueOfDisplayAttribute goes the other way, from a property name to the full
            // shared parameter name.
            Assert.Equal("BUD-GBP-GFA-GFA_Definition", AreaObject.GetTheValueOfDisplayAttribute(new AreaObject(), "GFA_Definition"));
        }

        [Fact]
        public void MainViewModel_ListsTheAreasOfTheActiveDocument()
        {
            Document doc = TestModel.Open();
            TestModel.Run(new ExportCommand(), doc);

            var viewModel = new MainViewModel(TestModel.CommandData(doc));

            // The view model's areas match the ones the rule check builds from the same document.
            Assert.Equal(new[] { 101, 102, 201 }, viewModel.areaObjects.Select(a => a.ID));
            Assert.Equal(20.25, viewModel.areaObjects[2].RoomArea);
        }

        [Fact]
        public void AutoMark_NumbersEachKindInIdOrderAndSkipsElementsWithoutTheParameter()
        {
            Document doc = TestModel.Open();
            // 302 gets no parameter, and 402 comes before 401 in the dictionary, so the expected
            // C1 on 401 shows that numbering follows element id order and not the order parameters
            // were added.
            var marks = new Dictionary<int, string> { { 301, "Beam_Mark" }, { 303, "Beam_Mark" }, { 402, "Column_Mark" }, { 401, "Column_Mark" }, { 501, "Wall_Mark" }, { 602, "Slab_Mark" } };
            foreach (var mark in marks)
                doc.GetElement(new ElementId(mark.Key)).AddParameter(new Definition(mark.Value, SpecTypeId.String.Text), StorageType.String, ElementId.InvalidElementId);

            // Running twice and expecting the same marks shows that a second run numbers again
            // from 1 rather than continuing after the marks already set.
            for (int run = 0; run < 2; run++)
            {
                TestModel.Run(new AutoMarkCommand(), doc);
                Assert.Equal(new[] { "B1", "B2", "C1", "C2", "W1", "S1" },
                    new[] { 301, 303, 401, 402, 501, 602 }.Select(id => doc.GetElement(new ElementId(id)).LookupParameter(marks[id]).AsString()));
                Assert.Null(doc.GetElement(new ElementId(302)).LookupParameter("Beam_Mark"));
            }
        }
    }
}
