/*
 * Stand-in for Revit's schedules (Autodesk.Revit.DB.ViewSchedule and its definition), which is a
 * host program's part. A schedule lists one category; it offers as schedulable fields the
 * parameters that the category's elements carry and those bound to the category, and its table
 * has a heading row and one row per element.
 */
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ViewSchedule : View
    {
        public ScheduleDefinition Definition { get; internal set; }

        /// <summary>
        /// The areaSchemeId argument is not used here; in Revit it picks the area scheme for an
        /// Areas schedule, so an area schedule in this stub lists areas of every scheme.
        /// </summary>
        public static ViewSchedule CreateSchedule(Document document, ElementId categoryId, ElementId areaSchemeId)
        {
            var schedule = new ViewSchedule { ViewType = ViewType.Schedule, BuiltInCategory = BuiltInCategory.OST_Schedules };
            schedule.Definition = new ScheduleDefinition(document, categoryId);
            schedule.Name = "Schedule " + document.AddElement(schedule).Id;
            return schedule;
        }

        public TableData GetTableData() => new TableData(this);
    }

    public class ScheduleDefinition
    {
        private readonly Document _doc;
        internal readonly List<ScheduleField> Fields = new List<ScheduleField>();

        internal ScheduleDefinition(Document document, ElementId categoryId) { _doc = document; CategoryId = categoryId; }

        public ElementId CategoryId { get; }

        /// <summary>
        /// Fields here come only from the parameters of elements already in the category, plus
        /// parameters bound to it, so a category with no elements offers only its bound parameters;
        /// Revit also offers the category's built-in parameters whether or not any element exists.
        /// </summary>
        public IList<SchedulableField> GetSchedulableFields()
        {
            var category = _doc.Settings.Categories.get_Item((BuiltInCategory)CategoryId.IntegerValue);
            var fields = new List<SchedulableField>();
            foreach (var element in new FilteredElementCollector(_doc).OfCategoryId(CategoryId).WhereElementIsNotElementType())
                foreach (var parameter in element.ParameterList)
                    fields.Add(new SchedulableField(parameter.Id, parameter.Definition.Name));
            var it = _doc.ParameterBindings.ForwardIterator();
            while (it.MoveNext())
                if (((ElementBinding)it.Current).Categories.Contains(category))
                    fields.Add(new SchedulableField(FindParameterElement(it.Key.Name) ?? ElementId.InvalidElementId, it.Key.Name));
            return fields.GroupBy(f => f.Name).Select(g => g.First()).ToList();
        }

        private ElementId FindParameterElement(string name) =>
            new FilteredElementCollector(_doc).OfClass(typeof(ParameterElement)).FirstOrDefault(e => e.Name == name)?.Id;

        public ScheduleField AddField(SchedulableField field) => Add(new ScheduleField(field.ParameterId, field.Name, ScheduleFieldType.Instance));
        public ScheduleField AddField(ScheduleFieldType type) => Add(new ScheduleField(ElementId.InvalidElementId, type.ToString(), type));

        private ScheduleField Add(ScheduleField field)
        {
            field.FieldId = new ScheduleFieldId(Fields.Count);
            _doc.Modify(() => { Fields.Add(field); return () => Fields.Remove(field); });
            return field;
        }

        public IList<ScheduleFieldId> GetFieldOrder() => Fields.Select(f => f.FieldId).ToList();
        public ScheduleField GetField(ScheduleFieldId fieldId) => Fields.FirstOrDefault(f => f.FieldId.IntegerValue == fieldId.IntegerValue);
    }

    public class ScheduleFieldId
    {
        public ScheduleFieldId(int value) { IntegerValue = value; }
        public int IntegerValue { get; }
    }

    public class SchedulableField
    {
        internal readonly string Name;
        public SchedulableField(ElementId parameterId, string name) { ParameterId = parameterId; Name = name; }
        public ElementId ParameterId { get; }
        public string GetName(Document document) => Name;
    }

    public class ScheduleField
    {
        private readonly string _name;
        internal ScheduleField(ElementId parameterId, string name, ScheduleFieldType type) { ParameterId = parameterId; _name = name; FieldType = type; ColumnHeading = name; }
        public ScheduleFieldId FieldId { get; internal set; }
        public ElementId ParameterId { get; }
        public ScheduleFieldType FieldType { get; }
        public string ColumnHeading { get; set; }
        public string GetName() => _name;
    }

    public class TableData
    {
        private readonly ViewSchedule _schedule;
        internal TableData(ViewSchedule schedule) { _schedule = schedule; }
        public TableSectionData GetSectionData(SectionType sectionType) => new TableSectionData(_schedule, sectionType);
    }

    public class TableSectionData
    {
        private readonly List<List<string>> _cells = new List<List<string>>();

        internal TableSectionData(ViewSchedule schedule, SectionType sectionType)
        {
            var fields = schedule.Definition.Fields;
            if (sectionType == SectionType.Header) { _cells.Add(new List<string> { schedule.Name }); return; }
            _cells.Add(fields.Select(f => f.ColumnHeading).ToList());
            foreach (var element in new FilteredElementCollector(schedule.Document).OfCategoryId(schedule.Definition.CategoryId).WhereElementIsNotElementType())
                _cells.Add(fields.Select(f => f.FieldType == ScheduleFieldType.Count ? "1" : element.LookupParameter(f.GetName())?.AsValueString() ?? "").ToList());
        }

        public int NumberOfRows => _cells.Count;
        public int NumberOfColumns => _cells.Count == 0 ? 0 : _cells.Max(r => r.Count);
        public string GetCellText(int row, int column) => column < _cells[row].Count ? _cells[row][column] : "";
    }
}
