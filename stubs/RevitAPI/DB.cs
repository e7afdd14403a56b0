/*
 * Stand-in for Revit (Autodesk.Revit.DB), which is a host program and cannot run here. It holds
 * only the types and members that the add-in calls, working as a small in-memory model: a
 * Document owns its elements, their parameters, parameter bindings and schedules, and
 * Transactions guard and undo its changes. ModelFile.cs opens and saves it as a plain JSON file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Autodesk.Revit.DB
{
    public enum BuiltInCategory
    {
        INVALID_VALUE = -1,
        OST_Rooms = -2000160, OST_Areas = -2003200, OST_Levels = -2000240, OST_RvtLinks = -2001352,
        OST_StructuralColumns = -2001330, OST_StructuralFraming = -2001320, OST_StructuralFramingSystem = -2001327,
        OST_Walls = -2000011, OST_Floors = -2000032, OST_Doors = -2000023, OST_Windows = -2000014,
        OST_Stairs = -2000120, OST_Ceilings = -2000038, OST_Columns = -2000100, OST_Roofs = -2000035,
        OST_GenericModel = -2000151, OST_Furniture = -2000080, OST_LightingFixtures = -2001120,
        OST_MechanicalEquipment = -2001140, OST_PlumbingFixtures = -2001160, OST_ElectricalEquipment = -2001040,
        OST_ElectricalFixtures = -2001060, OST_Schedules = -2000573, OST_ProjectInformation = -2003101,
    }

    public enum BuiltInParameter
    {
        INVALID = -1,
        ROOM_AREA = -1006902, ROOM_NAME = -1006901, ROOM_NUMBER = -1006900, LEVEL_NAME = -1002062,
        ELEM_FAMILY_PARAM = -1002052, ELEM_TYPE_PARAM = -1002051, ELEM_NAME_PARAM = -1002050, ELEM_TYPE_NAME = -1002053,
        WALL_BASE_CONSTRAINT = -1001107, WALL_HEIGHT_TYPE = -1001108, GENERIC_WIDTH = -1001205,
        FAMILY_BASE_LEVEL_PARAM = -1001360, FAMILY_TOP_LEVEL_PARAM = -1001361,
        FLOOR_ATTR_DEFAULT_THICKNESS_PARAM = -1001334, FLOOR_ATTR_THICKNESS_PARAM = -1001335,
        CURVE_ELEM_LENGTH = -1004005, STAIRS_BASE_LEVEL_PARAM = -1007502, STAIRS_TOP_LEVEL_PARAM = -1007503,
        FACEHOST_ROOM_ID = -1001019, VIEW_NAME = -1005100, LEVEL_ELEV = -1007000, DATUM_TEXT = -1007001,
    }

    public enum StorageType { None, Integer, Double, String, ElementId }
    public enum ViewType { Undefined, FloorPlan, AreaPlan, Schedule }
    public enum SectionType { Header, Body }
    public enum ScheduleFieldType { Instance, Count }
    public enum TransactionStatus { Uninitialized, Started, Committed, RolledBack }

    public class ElementId : IEquatable<ElementId>
    {
        public static readonly ElementId InvalidElementId = new ElementId(-1);
        public ElementId(int id) { IntegerValue = id; }
        public ElementId(BuiltInCategory category) : this((int)category) { }
        public ElementId(BuiltInParameter parameter) : this((int)parameter) { }
        public int IntegerValue { get; }
        public bool Equals(ElementId other) => !(other is null) && other.IntegerValue == IntegerValue;
        public override bool Equals(object obj) => Equals(obj as ElementId);
        public override int GetHashCode() => IntegerValue;
        public override string ToString() => IntegerValue.ToString(CultureInfo.InvariantCulture);
        public static bool operator ==(ElementId a, ElementId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ElementId a, ElementId b) => !(a == b);
    }

    public class ForgeTypeId : IEquatable<ForgeTypeId>
    {
        public ForgeTypeId(string typeId) { TypeId = typeId; }
        public string TypeId { get; }
        public bool Equals(ForgeTypeId other) => !(other is null) && other.TypeId == TypeId;
        public override bool Equals(object obj) => Equals(obj as ForgeTypeId);
        public override int GetHashCode() => TypeId?.GetHashCode() ?? 0;
        public static bool operator ==(ForgeTypeId a, ForgeTypeId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ForgeTypeId a, ForgeTypeId b) => !(a == b);
    }

    public static class SpecTypeId
    {
        public static ForgeTypeId Number { get; } = new ForgeTypeId("spec:number");
        public static class String { public static ForgeTypeId Text { get; } = new ForgeTypeId("spec:text"); }
        public static class Int { public static ForgeTypeId Integer { get; } = new ForgeTypeId("spec:integer"); }
        public static class Boolean { public static ForgeTypeId YesNo { get; } = new ForgeTypeId("spec:yesno"); }

        internal static StorageType StorageOf(ForgeTypeId spec) =>
            spec == String.Text ? StorageType.String : spec == Int.Integer || spec == Boolean.YesNo ? StorageType.Integer : StorageType.Double;
    }

    public class XYZ
    {
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public XYZ Multiply(double value) => new XYZ(X * value, Y * value, Z * value);
        public XYZ Divide(double value) => new XYZ(X / value, Y / value, Z / value);
    }

    public class Definition
    {
        public Definition(string name, ForgeTypeId dataType) { Name = name; DataType = dataType; }
        public string Name { get; }
        internal ForgeTypeId DataType { get; }
        public ForgeTypeId GetDataType() => DataType;
    }

    public class ExternalDefinition : Definition
    {
        public ExternalDefinition(string name, ForgeTypeId dataType, Guid guid) : base(name, dataType) { GUID = guid; }
        public Guid GUID { get; }
    }

    public class Parameter
    {
        internal object Value;

        internal Parameter(Element owner, Definition definition, StorageType storageType, ElementId id, bool isReadOnly)
        {
            Element = owner; Definition = definition; StorageType = storageType; Id = id; IsReadOnly = isReadOnly;
        }

        internal Element Element { get; }
        public Definition Definition { get; }
        public StorageType StorageType { get; }
        public ElementId Id { get; }
        public bool IsReadOnly { get; }
        public bool IsShared => Definition is ExternalDefinition;
        public Guid GUID => (Definition as ExternalDefinition)?.GUID ?? throw new InvalidOperationException("Not a shared parameter.");
        public bool HasValue => Value != null;

        public string AsString() => StorageType == StorageType.String ? (string)Value : null;
        public int AsInteger() => StorageType == StorageType.Integer && Value != null ? (int)Value : 0;
        public double AsDouble() => StorageType == StorageType.Double && Value != null ? (double)Value : 0;
        public ElementId AsElementId() => StorageType == StorageType.ElementId ? (ElementId)Value ?? ElementId.InvalidElementId : ElementId.InvalidElementId;

        /// <summary>Display text: Yes/No for yes/no specs, the referenced element's name for ids.</summary>
        public string AsValueString()
        {
            if (Value == null) return null;
            switch (StorageType)
            {
                case StorageType.Integer:
                    return Definition.DataType == SpecTypeId.Boolean.YesNo ? ((int)Value != 0 ? "Yes" : "No") : ((int)Value).ToString(CultureInfo.InvariantCulture);
                case StorageType.Double: return ((double)Value).ToString(CultureInfo.InvariantCulture);
                case StorageType.ElementId: return Element.Document.GetElement((ElementId)Value)?.Name;
                default: return (string)Value;
            }
        }

        public bool Set(string value) => SetValue(StorageType.String, value);
        public bool Set(int value) => SetValue(StorageType.Integer, value);
        public bool Set(double value) => SetValue(StorageType.Double, value);
        public bool Set(ElementId value) => SetValue(StorageType.ElementId, value);
        /// <summary>Reads display text as AsValueString writes it; here display and internal units are one.</summary>
        public bool SetValueString(string valueString) =>
            StorageType == StorageType.Double && double.TryParse(valueString, NumberStyles.Float, CultureInfo.InvariantCulture, out double value) && Set(value);

        private bool SetValue(StorageType type, object value)
        {
            if (type != StorageType || IsReadOnly) return false;
            Element.Document.Modify(() => { var old = Value; Value = value; return () => Value = old; });
            return true;
        }
    }

    public class ParameterSet : List<Parameter>
    {
        public ParameterSet(IEnumerable<Parameter> parameters) : base(parameters) { }
    }

    public class Element
    {
        internal readonly List<Parameter> ParameterList = new List<Parameter>();
        internal BuiltInCategory BuiltInCategory = BuiltInCategory.INVALID_VALUE;
        internal ElementId TypeId = ElementId.InvalidElementId;

        public ElementId Id { get; internal set; }
        public string UniqueId { get; internal set; }
        public Document Document { get; internal set; }
        public virtual string Name { get; set; }
        public ElementId LevelId { get; internal set; } = ElementId.InvalidElementId;
        public Category Category => Document.Settings.Categories.get_Item(BuiltInCategory);
        public ParameterSet Parameters => new ParameterSet(ParameterList);

        public Parameter get_Parameter(BuiltInParameter parameter) => ParameterList.FirstOrDefault(p => p.Id.IntegerValue == (int)parameter);
        public Parameter LookupParameter(string name) => ParameterList.FirstOrDefault(p => p.Definition.Name == name);
        public ElementId GetTypeId() => TypeId;

        /// <summary>Adds a parameter to this element (model loading and parameter binding).</summary>
        public Parameter AddParameter(Definition definition, StorageType storageType, ElementId id, object value = null, bool isReadOnly = false)
        {
            var parameter = new Parameter(this, definition, storageType, id, isReadOnly) { Value = value };
            ParameterList.Add(parameter);
            if (id.IntegerValue < (int)BuiltInParameter.INVALID) LabelUtils.Labels[(BuiltInParameter)id.IntegerValue] = definition.Name;
            return parameter;
        }
    }

    /// <summary>The display labels of built-in parameters: the names the models opened so far give them.</summary>
    public static class LabelUtils
    {
        internal static readonly Dictionary<BuiltInParameter, string> Labels = new Dictionary<BuiltInParameter, string>();
        public static string GetLabelFor(BuiltInParameter parameter) => Labels.TryGetValue(parameter, out var label) ? label : "";
    }

    public class ElementType : Element
    {
        public string FamilyName { get; internal set; }
    }

    public class FamilySymbol : ElementType { public Family Family { get; internal set; } }
    public class Family : Element { }
    public class WallType : ElementType { }
    public class FloorType : ElementType { }

    public class Level : Element
    {
        public double Elevation => get_Parameter(BuiltInParameter.LEVEL_ELEV)?.AsDouble() ?? 0;
    }

    public class FamilyInstance : Element
    {
        public FamilySymbol Symbol => Document.GetElement(TypeId) as FamilySymbol;
        public Structure.StructuralType StructuralType { get; set; }
        internal ElementId RoomId = ElementId.InvalidElementId, FromRoomId = ElementId.InvalidElementId, ToRoomId = ElementId.InvalidElementId;
        public Architecture.Room Room => Document.GetElement(RoomId) as Architecture.Room;
        public Architecture.Room FromRoom => Document.GetElement(FromRoomId) as Architecture.Room;
        public Architecture.Room ToRoom => Document.GetElement(ToRoomId) as Architecture.Room;
    }

    public class Wall : Element { public WallType WallType => Document.GetElement(TypeId) as WallType; }
    public class Floor : Element { public FloorType FloorType => Document.GetElement(TypeId) as FloorType; }

    public class SpatialElement : Element
    {
        public Level Level => Document.GetElement(LevelId) as Level;
        public string Number => get_Parameter(BuiltInParameter.ROOM_NUMBER)?.AsString();

        /// <summary>As in Revit, a room's or area's name is its ROOM_NAME followed by its number.</summary>
        public override string Name
        {
            get => $"{get_Parameter(BuiltInParameter.ROOM_NAME)?.AsString()} {Number}";
            set => get_Parameter(BuiltInParameter.ROOM_NAME)?.Set(value);
        }
    }

    public class AreaScheme : Element { }

    public class Area : SpatialElement
    {
        public AreaScheme AreaScheme { get; internal set; }
    }

    public class ProjectInfo : Element { }
    public class ParameterElement : Element { }
    public class SharedParameterElement : ParameterElement { }

    public class View : Element { public ViewType ViewType { get; internal set; } public bool IsTemplate { get; internal set; } }
    public class ViewPlan : View { }

    public class RevitLinkInstance : Element
    {
        internal string LinkPath;
        private Document _linked;
        /// <summary>The linked model, opened from its file on first use; null when the file is missing.</summary>
        public Document GetLinkDocument()
        {
            if (_linked == null && LinkPath != null && File.Exists(LinkPath))
                _linked = Document.Application.OpenDocumentFile(LinkPath);
            return _linked;
        }
    }

    /// <summary>The elements a command was started on; the add-in is always started on none.</summary>
    public class ElementSet { }

    public class Category
    {
        internal Category(BuiltInCategory builtInCategory)
        {
            Id = new ElementId(builtInCategory);
            Name = Regex.Replace(builtInCategory.ToString().Replace("OST_", ""), "(?<=[a-z])(?=[A-Z])", " ");
        }
        public ElementId Id { get; }
        public string Name { get; }
        public static Category GetCategory(Document document, BuiltInCategory category) => document.Settings.Categories.get_Item(category);
    }

    public class Categories
    {
        private readonly Dictionary<BuiltInCategory, Category> _items = new Dictionary<BuiltInCategory, Category>();
        public Category get_Item(BuiltInCategory category)
        {
            if (category == BuiltInCategory.INVALID_VALUE || !Enum.IsDefined(typeof(BuiltInCategory), category)) return null;
            if (!_items.TryGetValue(category, out var found)) _items[category] = found = new Category(category);
            return found;
        }
    }

    public class Settings { public Categories Categories { get; } = new Categories(); }

    public class CategorySet : IEnumerable<Category>
    {
        private readonly List<Category> _items = new List<Category>();
        public bool Insert(Category category) { if (Contains(category)) return false; _items.Add(category); return true; }
        public bool Contains(Category category) => category != null && _items.Any(c => c.Id == category.Id);
        public IEnumerator<Category> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract class Binding { }
    public abstract class ElementBinding : Binding
    {
        protected ElementBinding(CategorySet categories) { Categories = categories; }
        public CategorySet Categories { get; }
    }
    public class InstanceBinding : ElementBinding { public InstanceBinding(CategorySet categories) : base(categories) { } }

    /// <summary>
    /// Binding a definition to categories gives every element of those categories the parameter,
    /// with no value yet and the storage type its spec gives, and adds a SharedParameterElement.
    /// </summary>
    public class BindingMap
    {
        internal readonly List<KeyValuePair<Definition, ElementBinding>> Items = new List<KeyValuePair<Definition, ElementBinding>>();
        private readonly Document _doc;
        internal BindingMap(Document doc) { _doc = doc; }

        public bool Contains(Definition definition) => Items.Any(i => i.Key.Name == definition.Name);
        public DefinitionBindingMapIterator ForwardIterator() => new DefinitionBindingMapIterator(Items.ToList());

        public bool Insert(Definition definition, Binding binding)
        {
            if (definition == null || !(binding is ElementBinding elementBinding) || Contains(definition)) return false;
            _doc.Modify(() =>
            {
                var item = new KeyValuePair<Definition, ElementBinding>(definition, elementBinding);
                Items.Add(item);
                return () => Items.Remove(item);
            });
            var paramElement = _doc.AddElement(new SharedParameterElement { Name = definition.Name });
            var storage = SpecTypeId.StorageOf(definition.GetDataType());
            foreach (var element in _doc.Elements.ToList())
                if (elementBinding.Categories.Contains(element.Category) && element.LookupParameter(definition.Name) == null)
                {
                    var parameter = element.AddParameter(definition, storage, paramElement.Id);
                    _doc.Modify(() => () => element.ParameterList.Remove(parameter));
                }
            return true;
        }
    }

    public class DefinitionBindingMapIterator
    {
        private readonly List<KeyValuePair<Definition, ElementBinding>> _items;
        private int _index = -1;
        internal DefinitionBindingMapIterator(List<KeyValuePair<Definition, ElementBinding>> items) { _items = items; }
        public bool MoveNext() => ++_index < _items.Count;
        public Definition Key => _items[_index].Key;
        public Binding Current => _items[_index].Value;
    }

    public class ExternalDefinitionCreationOptions
    {
        public ExternalDefinitionCreationOptions(string name, ForgeTypeId type) { Name = name; Type = type; }
        public string Name { get; }
        public ForgeTypeId Type { get; }
        public bool Visible { get; set; } = true;
    }

    /// <summary>
    /// A shared parameter file: the lines written by the add-in, then GROUP and PARAM lines that
    /// Create appends, so a file reopened later holds every definition made before.
    /// </summary>
    public class DefinitionFile
    {
        internal readonly string Path;
        internal DefinitionFile(string path)
        {
            Path = path;
            Groups = new DefinitionGroups(this);
            foreach (var cells in File.ReadAllLines(path).Select(l => l.Split('\t')))
            {
                if (cells[0] == "GROUP" && cells.Length > 2) Groups.Add(cells[2]);
                if (cells[0] == "PARAM" && cells.Length > 4)
                    Groups.get_Item(cells[4])?.Definitions.Add(new ExternalDefinition(cells[2], new ForgeTypeId(cells[3]), Guid.Parse(cells[1])));
            }
        }
        public DefinitionGroups Groups { get; }
    }

    public class DefinitionGroups : IEnumerable<DefinitionGroup>
    {
        private readonly List<DefinitionGroup> _items = new List<DefinitionGroup>();
        private readonly DefinitionFile _file;
        internal DefinitionGroups(DefinitionFile file) { _file = file; }
        public DefinitionGroup get_Item(string name) => _items.FirstOrDefault(g => g.Name == name);
        internal DefinitionGroup Add(string name) { var group = new DefinitionGroup(_file, name); _items.Add(group); return group; }
        public DefinitionGroup Create(string name)
        {
            if (get_Item(name) != null) throw new ArgumentException("A group with this name exists already.");
            File.AppendAllLines(_file.Path, new[] { $"GROUP\t{_items.Count + 1}\t{name}" });
            return Add(name);
        }
        public IEnumerator<DefinitionGroup> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class DefinitionGroup
    {
        internal DefinitionGroup(DefinitionFile file, string name) { Name = name; Definitions = new Definitions(file, this); }
        public string Name { get; }
        public Definitions Definitions { get; }
    }

    public class Definitions : IEnumerable<Definition>
    {
        private readonly List<Definition> _items = new List<Definition>();
        private readonly DefinitionFile _file;
        private readonly DefinitionGroup _group;
        internal Definitions(DefinitionFile file, DefinitionGroup group) { _file = file; _group = group; }
        public Definition get_Item(string name) => _items.FirstOrDefault(d => d.Name == name);
        internal void Add(Definition definition) => _items.Add(definition);
        public Definition Create(ExternalDefinitionCreationOptions options)
        {
            if (get_Item(options.Name) != null) throw new ArgumentException("A definition with this name exists already.");
            var definition = new ExternalDefinition(options.Name, options.Type, Guid.NewGuid());
            File.AppendAllLines(_file.Path, new[] { $"PARAM\t{definition.GUID}\t{definition.Name}\t{options.Type.TypeId}\t{_group.Name}\t{(options.Visible ? 1 : 0)}" });
            _items.Add(definition);
            return definition;
        }
        public IEnumerator<Definition> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Transaction : IDisposable
    {
        private readonly Document _doc;
        private TransactionStatus _status = TransactionStatus.Uninitialized;

        public Transaction(Document document) { _doc = document; }
        public Transaction(Document document, string name) : this(document) { }

        public TransactionStatus Start(string name) => Start();
        public TransactionStatus Start()
        {
            if (_status == TransactionStatus.Started || _doc.Open != null) throw new InvalidOperationException("A transaction is already open.");
            _doc.Open = new List<Action>();
            return _status = TransactionStatus.Started;
        }
        public TransactionStatus Commit()
        {
            if (_status != TransactionStatus.Started) throw new InvalidOperationException("The transaction has not been started.");
            _doc.Open = null;
            return _status = TransactionStatus.Committed;
        }
        public TransactionStatus RollBack()
        {
            if (_status != TransactionStatus.Started) throw new InvalidOperationException("The transaction has not been started.");
            var undo = _doc.Open;
            _doc.Open = null;
            for (int i = undo.Count - 1; i >= 0; i--) undo[i]();
            return _status = TransactionStatus.RolledBack;
        }
        public void Dispose() { if (_status == TransactionStatus.Started) RollBack(); }
    }

    public class FilteredElementCollector : IEnumerable<Element>, IDisposable
    {
        private IEnumerable<Element> _elements;

        public FilteredElementCollector(Document document)
        {
            if (document == null) throw new ArgumentNullException(nameof(document));
            _elements = document.Elements;
        }
        /// <summary>The stand-in keeps no views' contents, so a view's collector sees the whole model.</summary>
        public FilteredElementCollector(Document document, ElementId viewId) : this(document) { }

        public FilteredElementCollector OfCategory(BuiltInCategory category) { _elements = _elements.Where(e => e.BuiltInCategory == category); return this; }
        public FilteredElementCollector OfCategoryId(ElementId categoryId) => OfCategory((BuiltInCategory)categoryId.IntegerValue);
        public FilteredElementCollector OfClass(Type type) { _elements = _elements.Where(type.IsInstanceOfType); return this; }
        public FilteredElementCollector WhereElementIsNotElementType() { _elements = _elements.Where(e => !(e is ElementType)); return this; }
        public IList<Element> ToElements() => _elements.ToList();
        public IEnumerator<Element> GetEnumerator() => _elements.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public void Dispose() { }
    }

    public partial class Document
    {
        private readonly List<Element> _elements = new List<Element>();
        internal List<Action> Open;
        private int _nextId = 1;

        public Document(ApplicationServices.Application application)
        {
            Application = application;
            ParameterBindings = new BindingMap(this);
        }

        public ApplicationServices.Application Application { get; }
        public Settings Settings { get; } = new Settings();
        public BindingMap ParameterBindings { get; }
        public string PathName { get; internal set; } = "";
        public ProjectInfo ProjectInformation => _elements.OfType<ProjectInfo>().FirstOrDefault();
        internal IEnumerable<Element> Elements => _elements;

        public Element GetElement(ElementId id) => id == null ? null : _elements.FirstOrDefault(e => e.Id == id);
        public Element GetElement(string uniqueId) => _elements.FirstOrDefault(e => e.UniqueId == uniqueId);

        /// <summary>Adds an element to the model, giving it an id and a unique id when it has none.</summary>
        public T AddElement<T>(T element) where T : Element
        {
            element.Document = this;
            element.Id = element.Id ?? new ElementId(_nextId);
            _nextId = Math.Max(_nextId, element.Id.IntegerValue + 1);
            element.UniqueId = element.UniqueId ?? Guid.NewGuid().ToString();
            Modify(() => { _elements.Add(element); return () => _elements.Remove(element); });
            return element;
        }

        public ICollection<ElementId> Delete(ElementId id)
        {
            var element = GetElement(id) ?? throw new ArgumentException("The element does not exist in this document.");
            Modify(() => { int at = _elements.IndexOf(element); _elements.RemoveAt(at); return () => _elements.Insert(at, element); });
            return new List<ElementId> { id };
        }

        /// <summary>
        /// Runs a change and records how to undo it. Changes need an open transaction, as in Revit;
        /// while the model is being loaded (Loading) no transaction is needed.
        /// </summary>
        internal void Modify(Func<Action> change)
        {
            if (Open == null && !Loading) throw new InvalidOperationException("Attempt to modify the model outside of a transaction.");
            var undo = change();
            Open?.Add(undo);
        }

        internal bool Loading;
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    public class Room : SpatialElement { }

    public class Stairs : Element { }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType { NonStructural, Beam, Brace, Column, Footing, UnknownFraming }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public class Application
    {
        public CategorySet NewCategorySet() => new CategorySet();
        public InstanceBinding NewInstanceBinding(CategorySet categories) => new InstanceBinding(categories);
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    using Autodesk.Revit.DB;

    public class Application
    {
        public string SharedParametersFilename { get; set; }
        public Creation.Application Create { get; } = new Creation.Application();

        /// <summary>Reads the shared parameter file named by SharedParametersFilename; null when it is not set or missing.</summary>
        public DefinitionFile OpenSharedParameterFile() =>
            string.IsNullOrEmpty(SharedParametersFilename) || !File.Exists(SharedParametersFilename) ? null : new DefinitionFile(SharedParametersFilename);

        public Document OpenDocumentFile(string path) => Document.Load(this, path);
    }
}
