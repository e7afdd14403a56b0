/*
 * Part of the stand-in for Revit: opens a model from a plain JSON file and saves it back in the
 * same form. The file holds levels; elements with their class, category, level, family and type,
 * structural type, rooms and parameters (a link instance names another model file, read when
 * its document is asked for); the parameter bindings; and the schedules with their fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        private class ModelDto
        {
            public List<LevelDto> Levels = new List<LevelDto>();
            public List<ElementDto> Elements = new List<ElementDto>();
            public List<BindingDto> Bindings = new List<BindingDto>();
            public List<ScheduleDto> Schedules = new List<ScheduleDto>();
        }
        private class LevelDto { public int Id; public string UniqueId; public string Name; public double Elevation; }
        private class ElementDto
        {
            public int Id; public string UniqueId; public string Class; public string Category; public string Name; public int? Level;
            public string Family; public string Type; public string StructuralType; public int? Room, FromRoom, ToRoom; public string Link;
            public List<ParameterDto> Parameters = new List<ParameterDto>();
        }
        private class ParameterDto { public string Name; public string BuiltIn; public string Storage; public object Value; public bool ReadOnly; public string Spec; }
        private class BindingDto { public string Name; public string Type; public Guid Guid; public List<string> Categories = new List<string>(); }
        private class ScheduleDto { public string Name; public string Category; public List<string> Fields = new List<string>(); }

        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.Ignore,
            ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver { NamingStrategy = new Newtonsoft.Json.Serialization.CamelCaseNamingStrategy() },
            Formatting = Formatting.Indented,
        };

        private static ForgeTypeId DefaultSpec(StorageType storage) =>
            storage == StorageType.String ? SpecTypeId.String.Text : storage == StorageType.Integer ? SpecTypeId.Int.Integer : storage == StorageType.Double ? SpecTypeId.Number : null;

        internal static Document Load(ApplicationServices.Application application, string path)
        {
            var dto = JsonConvert.DeserializeObject<ModelDto>(File.ReadAllText(path), JsonSettings);
            var doc = new Document(application) { PathName = Path.GetFullPath(path), Loading = true };
            var folder = Path.GetDirectoryName(doc.PathName);
            // Types and parameter elements made while loading take ids above every id in the file.
            doc._nextId = dto.Levels.Select(l => l.Id).Concat(dto.Elements.Select(e => e.Id)).DefaultIfEmpty(0).Max() + 1;

            foreach (var l in dto.Levels)
            {
                var level = doc.AddElement(new Level { Id = new ElementId(l.Id), UniqueId = l.UniqueId, Name = l.Name, BuiltInCategory = BuiltInCategory.OST_Levels });
                level.AddParameter(new Definition("Name", SpecTypeId.String.Text), StorageType.String, new ElementId(BuiltInParameter.DATUM_TEXT), l.Name, true);
                level.AddParameter(new Definition("Elevation", SpecTypeId.Number), StorageType.Double, new ElementId(BuiltInParameter.LEVEL_ELEV), l.Elevation, true);
            }

            foreach (var e in dto.Elements.Where(e => e.Class != nameof(SharedParameterElement)))
            {
                var type = typeof(Element).Assembly.GetTypes().FirstOrDefault(t => t.Name == e.Class && typeof(Element).IsAssignableFrom(t)) ?? typeof(Element);
                var element = (Element)Activator.CreateInstance(type);
                element.Id = new ElementId(e.Id);
                element.UniqueId = e.UniqueId;
                element.BuiltInCategory = e.Category == null ? BuiltInCategory.INVALID_VALUE : Enum.Parse<BuiltInCategory>(e.Category);
                element.LevelId = e.Level.HasValue ? new ElementId(e.Level.Value) : ElementId.InvalidElementId;
                if (!(element is SpatialElement)) element.Name = e.Name;
                doc.AddElement(element);
                if (element is FamilyInstance fi)
                {
                    fi.StructuralType = e.StructuralType == null ? default : Enum.Parse<Structure.StructuralType>(e.StructuralType);
                    fi.RoomId = new ElementId(e.Room ?? -1); fi.FromRoomId = new ElementId(e.FromRoom ?? -1); fi.ToRoomId = new ElementId(e.ToRoom ?? -1);
                }
                if (element is RevitLinkInstance link) link.LinkPath = Path.Combine(folder, e.Link);
                if (e.Family != null || e.Type != null) element.TypeId = doc.TypeFor(element, e.Family, e.Type).Id;
                foreach (var p in e.Parameters)
                {
                    var storage = Enum.Parse<StorageType>(p.Storage);
                    var value = p.Value == null ? null : storage == StorageType.ElementId ? new ElementId(Convert.ToInt32(p.Value)) : storage == StorageType.Integer ? Convert.ToInt32(p.Value) : storage == StorageType.Double ? Convert.ToDouble(p.Value) : (object)p.Value.ToString();
                    var spec = p.Spec == null ? DefaultSpec(storage) : new ForgeTypeId(p.Spec);
                    var id = p.BuiltIn != null ? new ElementId(Enum.Parse<BuiltInParameter>(p.BuiltIn)) : ElementId.InvalidElementId;
                    element.AddParameter(new Definition(p.Name, spec), storage, id, value, p.ReadOnly);
                }
            }

            foreach (var b in dto.Bindings)
            {
                var definition = new ExternalDefinition(b.Name, new ForgeTypeId(b.Type), b.Guid);
                var categories = new CategorySet();
                foreach (var c in b.Categories) categories.Insert(doc.Settings.Categories.get_Item(Enum.Parse<BuiltInCategory>(c)));
                // The file's values of a bound parameter are kept across the binding, which adds it anew.
                var saved = doc._elements.Where(el => categories.Contains(el.Category)).Select(el => el.LookupParameter(b.Name)).Where(p => p != null).ToList();
                foreach (var p in saved) p.Element.ParameterList.Remove(p);
                doc.ParameterBindings.Insert(definition, new InstanceBinding(categories));
                foreach (var p in saved) p.Element.LookupParameter(b.Name).Value = p.Value;
            }

            foreach (var s in dto.Schedules)
            {
                var schedule = ViewSchedule.CreateSchedule(doc, new ElementId(Enum.Parse<BuiltInCategory>(s.Category)), ElementId.InvalidElementId);
                schedule.Name = s.Name;
                var available = schedule.Definition.GetSchedulableFields();
                foreach (var f in s.Fields)
                    schedule.Definition.AddField(available.FirstOrDefault(a => a.Name == f) ?? new SchedulableField(ElementId.InvalidElementId, f));
            }
            doc.Loading = false;
            return doc;
        }

        /// <summary>The family type an element of this class uses, made once per family and type name.</summary>
        private ElementType TypeFor(Element element, string family, string type)
        {
            var existing = _elements.OfType<ElementType>().FirstOrDefault(t => t.FamilyName == family && t.Name == type && t.BuiltInCategory == element.BuiltInCategory);
            if (existing != null) return existing;
            ElementType made = element is Wall ? new WallType() : element is Floor ? new FloorType() : (ElementType)new FamilySymbol { Family = AddElement(new Family { Name = family }) };
            made.FamilyName = family; made.Name = type; made.BuiltInCategory = element.BuiltInCategory;
            return AddElement(made);
        }

        /// <summary>Writes the model to a JSON file in the form Load reads.</summary>
        public void SaveAs(string path)
        {
            var dto = new ModelDto();
            var bound = ParameterBindings.Items.Select(i => i.Key.Name).ToHashSet();
            foreach (var e in _elements)
            {
                if (e is Level level) { dto.Levels.Add(new LevelDto { Id = e.Id.IntegerValue, UniqueId = e.UniqueId, Name = e.Name, Elevation = level.Elevation }); continue; }
                if (e is ElementType || e is Family || e is ParameterElement || e is ViewSchedule) continue;
                var type = GetElement(e.TypeId) as ElementType;
                var fi = e as FamilyInstance;
                var item = new ElementDto
                {
                    Id = e.Id.IntegerValue, UniqueId = e.UniqueId, Class = e.GetType().Name, Name = e is SpatialElement ? null : e.Name,
                    Category = e.BuiltInCategory == BuiltInCategory.INVALID_VALUE ? null : e.BuiltInCategory.ToString(),
                    Level = e.LevelId == ElementId.InvalidElementId ? (int?)null : e.LevelId.IntegerValue,
                    Family = type?.FamilyName, Type = type?.Name, StructuralType = fi?.StructuralType.ToString(),
                    Room = Ref(fi?.RoomId), FromRoom = Ref(fi?.FromRoomId), ToRoom = Ref(fi?.ToRoomId),
                    Link = (e as RevitLinkInstance)?.LinkPath == null ? null : Path.GetRelativePath(Path.GetDirectoryName(Path.GetFullPath(path)), ((RevitLinkInstance)e).LinkPath),
                };
                foreach (var p in e.ParameterList)
                {
                    var builtIn = p.Id.IntegerValue < -1 ? ((BuiltInParameter)p.Id.IntegerValue).ToString() : null;
                    item.Parameters.Add(new ParameterDto
                    {
                        Name = p.Definition.Name, BuiltIn = builtIn, Storage = p.StorageType.ToString(), ReadOnly = p.IsReadOnly,
                        Value = p.Value is ElementId id ? id.IntegerValue : p.Value,
                        Spec = bound.Contains(p.Definition.Name) || p.Definition.DataType == DefaultSpec(p.StorageType) ? null : p.Definition.DataType?.TypeId,
                    });
                }
                dto.Elements.Add(item);
            }
            foreach (var b in ParameterBindings.Items)
                dto.Bindings.Add(new BindingDto { Name = b.Key.Name, Type = b.Key.GetDataType().TypeId, Guid = (b.Key as ExternalDefinition)?.GUID ?? Guid.Empty, Categories = b.Value.Categories.Select(c => ((BuiltInCategory)c.Id.IntegerValue).ToString()).ToList() });
            foreach (var s in _elements.OfType<ViewSchedule>())
                dto.Schedules.Add(new ScheduleDto { Name = s.Name, Category = ((BuiltInCategory)s.Definition.CategoryId.IntegerValue).ToString(), Fields = s.Definition.Fields.Select(f => f.GetName()).ToList() });
            // An existing file at this path is simply overwritten here, whereas Revit's
            // SaveAs(string) throws when the file already exists, since overwriting must be
            // allowed through SaveAsOptions.
            File.WriteAllText(path, JsonConvert.SerializeObject(dto, JsonSettings));
            PathName = Path.GetFullPath(path);
        }

        private static int? Ref(ElementId id) => id == null || id == ElementId.InvalidElementId ? (int?)null : id.IntegerValue;
    }
}
