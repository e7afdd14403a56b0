/*
 * Gathers Revit elements from the document in ExportCommand.doc and from every loaded linked
 * model. Four static lists are filled once, when the class is first touched. After that, only the
 * RoomsAndAreas getter refills them (all four) and the RoomsFromRvt getter refills rooms only, so
 * readers of the lists see whatever the last refresh captured. Linked-model lookups walk the
 * host's RevitLinkInstance elements and query each one's link document. GetFamilyInstancesObjs
 * matches fixture instances by family name, linked models first and then the host, and flattens
 * each into a FamilyInstanceObj with its room, level and zone details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;
using MiroVel.Core.Commands;
using MiroVel.Model.Object;
using MiroVel.Model.Report;
namespace MiroVel.Service {
  public class Collector {
    /// <summary>
    /// Static initializers run once, on first use of the class, so these lists reflect the model at
    /// that moment and need ExportCommand.doc to be set before then.
    /// </summary>
    public static List<Element> RoomsFromRevit { get; set; } = new FilteredElementCollector (ExportCommand.doc).OfCategory (BuiltInCategory.OST_Rooms).WhereElementIsNotElementType ().ToList ();
    public static List<Element> AreasFromRevit { get; set; } = new FilteredElementCollector (ExportCommand.doc).OfCategory (BuiltInCategory.OST_Areas).WhereElementIsNotElementType ().ToList ();
    public static List<Element> SharedParameters { get; set; } = new FilteredElementCollector (ExportCommand.doc).OfClass (typeof(SharedParameterElement)).ToElements ().ToList ();
    /// <summary>
    /// The type check drops anything in the levels category that is not a Level object, so Cast
    /// never meets a foreign type.
    /// </summary>
    public static List<Level> LevelsFromRevit { get; set; } = new FilteredElementCollector (ExportCommand.doc).OfCategory (BuiltInCategory.OST_Levels).WhereElementIsNotElementType ().Where (e=>e is Level).Cast <Level> ().ToList ();
    /// <summary>
    /// Each read runs a fresh collection pass rather than caching, and overwrites all four static
    /// lists above as a side effect.
    /// </summary>
    public static List<Element> RoomsAndAreas {
      get => GetRoomsAndAreas ();
    }
    /// <summary>
    /// Each read re-collects host rooms and refreshes only RoomsFromRevit; areas, shared parameters
    /// and levels keep their old values.
    /// </summary>
    public static List<Element> RoomsFromRvt {
      get => GetRooms ();
    }
    private static List<Element> GetRoomsAndAreas () {
      AreasFromRevit = new FilteredElementCollector (ExportCommand.doc).OfCategory (BuiltInCategory.OST_Areas).WhereElementIsNotElementType ().ToList ();
      RoomsFromRevit = new FilteredElementCollector (ExportCommand.doc).OfCategory (BuiltInCategory.OST_Rooms).WhereElementIsNotElementType ().ToList ();
      SharedParameters = new FilteredElementCollector (ExportCommand.doc).OfClass (typeof(SharedParameterElement)).ToElements ().ToList ();
      LevelsFromRevit = new FilteredElementCollector (ExportCommand.doc).OfCategory (BuiltInCategory.OST_Levels).WhereElementIsNotElementType ().Where (e => e is Level).Cast <Level> ().ToList ();
      // The order is host rooms, then host areas, then linked rooms and areas, so host elements
      // always come first.
      List <Element> elements = new List <Element> ();
      elements.AddRange (RoomsFromRevit);
      elements.AddRange (AreasFromRevit);
      elements.AddRange (GetRooms_AreasFile ());
      return elements;
    }
    private static List<Element> GetRooms () {
      RoomsFromRevit = new FilteredElementCollector (ExportCommand.doc).OfCategory (BuiltInCategory.OST_Rooms).WhereElementIsNotElementType ().ToList ();
      List <Element> elements = new List <Element> ();
      elements.AddRange (RoomsFromRevit);
      elements.AddRange (GetRoomsFile ());
      return elements;
    }
    /// <summary>
    /// Returns rooms and areas from every loaded link, grouped per link with rooms before areas. A
    /// link whose document is not loaded returns null from GetLinkDocument and is skipped. A model
    /// linked by several instances is read once per instance, so its elements repeat.
    /// </summary>
    public static List<Element> GetRooms_AreasFile () {
      var ele = new FilteredElementCollector (ExportCommand.doc).OfCategory (BuiltInCategory.OST_RvtLinks).WhereElementIsNotElementType ().ToElements ();
      List <Element> rooms = new List <Element> ();
      foreach (var item in ele.OfType <RevitLinkInstance> ()) {
        Document doc = item.GetLinkDocument ();
        if (doc!=null) {
          // The collectors are IDisposable; the using blocks release them once both loops have
          // copied their elements into the list.
          using (var roomCollector = new FilteredElementCollector (doc).OfCategory (BuiltInCategory.OST_Rooms).WhereElementIsNotElementType ()) {
            using (var areaCollector = new FilteredElementCollector (doc).OfCategory (BuiltInCategory.OST_Areas).WhereElementIsNotElementType ()) {
              foreach (var room in roomCollector) {
                rooms.Add (room);
              }
              foreach (var area in areaCollector) {
                rooms.Add (area);
              }
            }
          }
        }
      }
      return rooms;
    }
    /// <summary>
    /// Same walk as GetRooms_AreasFile, but it collects rooms only.
    /// </summary>
    public static List<Element> GetRoomsFile () {
      var ele = new FilteredElementCollector (ExportCommand.doc).OfCategory (BuiltInCategory.OST_RvtLinks).WhereElementIsNotElementType ().ToElements ();
      List <Element> rooms = new List <Element> ();
      foreach (var item in ele.Where (e => e is RevitLinkInstance).Cast <RevitLinkInstance> ()) {
        Document doc = item.GetLinkDocument ();
        if (doc!=null) {
          using (var roomCollector = new FilteredElementCollector (doc).OfCategory (BuiltInCategory.OST_Rooms).WhereElementIsNotElementType ()) {
            foreach (var room in roomCollector) {
              rooms.Add (room);
            }
          }
        }
      }
      return rooms;
    }
    /// <summary>
    /// Scans linked models first, then the host. An instance is added once for each FamilyNames
    /// entry it matches, so overlapping names yield duplicate records.
    /// </summary>
    public static List<FamilyInstanceObj> GetFamilyInstancesObjs (List<string> FamilyNames,List<AreaObject> rooms) {
      List <FamilyInstanceObj> instances = new List <FamilyInstanceObj> ();
      foreach (var item in new FilteredElementCollector (ExportCommand.doc).OfClass (typeof(RevitLinkInstance)).Where (e => e is RevitLinkInstance).Cast <RevitLinkInstance> ()) {
        Document doc = item.GetLinkDocument ();
        if (doc!=null) {
          var familyInstances = new FilteredElementCollector (doc).OfClass (typeof(FamilyInstance)).WhereElementIsNotElementType ().Where (e => e is FamilyInstance).Cast <FamilyInstance> ().ToList ();
          List <FamilyInstance> families = new List <FamilyInstance> ();
          foreach (var fi in familyInstances) {
            foreach (var fn in FamilyNames) {
              string _re = "";
              // A name with three or more dash-separated parts needs its first two parts joined by
              // a dash, followed later by the third part; any further parts are ignored. For
              // example, "BUD-WC-Pan" gives ^.*(?i)BUD-WC.*(?i)Pan.*$, which matches "bud-wc Floor
              // PAN" in any case. A name with fewer parts must appear whole as a substring.
              var f_name = fn.Split ('-');
              if (f_name.Length>2) {
                _re = @"^.*(?i)"+f_name [0]+@"-"+f_name [1]+@".*(?i)"+f_name [2]+@".*$";
              } else {
                _re = $"^.*(?i){fn}.*$";
              }
              // Matching uses the family name of the instance's type, not the instance name.
              if (Regex.IsMatch (fi.Symbol.FamilyName,_re)) {
                families.Add (fi);
              }
            }
          }
          foreach (var familyInstance in families) {
            FamilyInstanceObj obj = new FamilyInstanceObj ()
              { Name=familyInstance.Name,
                LevelName=familyInstance.Room?.Level?.Name,
                FamilyName=familyInstance.Symbol.Family?.Name,
                Element_Id=familyInstance.Id.IntegerValue,
                Room_Id=familyInstance.Room?.Id?.IntegerValue ?? 0,
                Level_Id=familyInstance.Room?.Level?.Id?.IntegerValue ?? 0,
                Symbol_Id=familyInstance.Symbol.Id.IntegerValue,
                IsLinkedFamily=true,
                RevitLinkInstanceId=item.Id.IntegerValue,
                Doc_SF_Zone=item?.LookupParameter ("BUD-GBP-SanFit-SF_Zone")?.AsString (),
                RoomName=familyInstance?.Room?.Name.Substring (0,familyInstance.Room.Name.LastIndexOf (familyInstance.Room.Number)),
                PermiseLocation=familyInstance?.Room?.LookupParameter ("BUD-GBP-Common-Premises_Location")?.AsString (),
                PremiseID=familyInstance?.Room?.LookupParameter ("BUD-GBP-Common-Premises_ID")?.AsString (),
                MultiplexID=familyInstance?.Room?.LookupParameter ("BUD-GBP-Common-Multiplex_ID")?.AsString (),
                Elevation=familyInstance?.Room?.Level?.Elevation ?? 0,
                Obj_SF_Zone=familyInstance?.Room?.LookupParameter ("BUD-GBP-SanFit-SF_Zone")?.AsString (),
                ToiltetType=familyInstance?.Room?.LookupParameter ("BUD-GBP-SanFit-Toilet_Type")?.AsString ()
              };
            // Total Width is read from the type. AsDouble returns Revit internal units (feet), and
            // BenchWidth stays unset when the type lacks the parameter.
            if (familyInstance?.Symbol?.LookupParameter ("Total Width") != null) {
              obj.BenchWidth = familyInstance.Symbol.LookupParameter ("Total Width").AsDouble ();
            }
            instances.Add (obj);
          }
        }
      }
      // The host pass uses the same matching rules as the linked pass above.
      var hostFamilyInstances = new FilteredElementCollector (ExportCommand.doc).OfClass (typeof(FamilyInstance)).WhereElementIsNotElementType ().Where (e => e is FamilyInstance).Cast <FamilyInstance> ().ToList ();
      List <FamilyInstance> hostFamilies = new List <FamilyInstance> ();
      foreach (var item in hostFamilyInstances) {
        foreach (var fn in FamilyNames) {
          string _re = "";
          var f_name = fn.Split ('-');
          if (f_name.Length>2) {
            _re = @"^.*(?i)"+f_name [0]+@"-"+f_name [1]+@".*(?i)"+f_name [2]+@".*$";
          } else {
            _re = $"^.*(?i){fn}.*$";
          }
          if (Regex.IsMatch (item.Symbol.FamilyName,_re)) {
            hostFamilies.Add (item);
          }
        }
      }
      foreach (var familyInstance in hostFamilies) {
        FamilyInstanceObj obj = new FamilyInstanceObj () {
          Name=familyInstance.Name,
          LevelName=familyInstance.Room?.Level?.Name,
          FamilyName=familyInstance.Symbol.Family?.Name,
          Element_Id=familyInstance.Id.IntegerValue,
          Room_Id=familyInstance.Room?.Id?.IntegerValue ?? 0,
          Level_Id=familyInstance.Room?.Level?.Id?.IntegerValue ?? 0,
          Symbol_Id=familyInstance.Symbol.Id.IntegerValue,
          RoomName=familyInstance.Room?.Name.Substring (0,familyInstance.Room.Name.LastIndexOf (familyInstance.Room.Number)),
          PermiseLocation=familyInstance?.Room?.LookupParameter ("BUD-GBP-Common-Premises_Location")?.AsString (),
          PremiseID=familyInstance?.Room?.LookupParameter ("BUD-GBP-Common-Premises_ID")?.AsString (),
          MultiplexID=familyInstance?.Room?.LookupParameter ("BUD-GBP-Common-Multiplex_ID")?.AsString (),
          Elevation=familyInstance?.Room?.Level?.Elevation ?? 0,
          Doc_SF_Zone=ExportCommand.doc.ProjectInformation?.LookupParameter ("BUD-GBP-SanFit-SF_Zone")?.AsString (),
          Obj_SF_Zone=familyInstance?.Room?.LookupParameter ("BUD-GBP-SanFit-SF_Zone")?.AsString (),
          IsLinkedFamily=false,
          ToiltetType=familyInstance?.Room?.LookupParameter ("BUD-GBP-SanFit-Toilet_Type")?.AsString ()
        };
        if (familyInstance?.Symbol?.LookupParameter ("Total Width") != null) {
          obj.BenchWidth = familyInstance.Symbol.LookupParameter ("Total Width").AsDouble ();
        }
        instances.Add (obj);
      }
      return instances;
    }
    /// <summary>
    /// Builds a new list on every call, so callers may change it freely. Entries keep the order
    /// written here, which is not sorted by their numeric prefixes.
    /// </summary>
    public static List<String> GetNamesofGFADefiniations () {
      var list = new List <string> {
        "01 carpark and loading/unloading areas that are 100% disregarded (to be reviewed)","01 carpark and loading/unloading areas that are 50% disregarded (to be reviewed)",
        "01 driveway/carpark ancillary areas that are disregarded on pro rata (to be reviewed)","02.1 Mandatory feature or essential plant room, area of which is limited by respective PNAP or regulation, such as lift machine room, TBE room, refuse storage chamber etc.",
        "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc.","02.3 A/C plant room","02.3 AHU room",
        "02.3 other Non-mandatory/non-essential plant rooms disregarded under B(P)R 23(3)(b)","05 Balcony","05 Covered area underneath Balcony",
        "06 Wider common corridor and lift lobby for residential buildings","07 Communal sky garden (non-greenery area)","07 Communal sky garden (greenery area)",
        "09 Acoustic fin","10 Wing wall, wind catcher and funnel","11 Non-structural prefabricated external wall",
        "12 Utility platform","12 Covered area underneath Utility Platform","13 Noise barrier",
        "14 Counters, Kiosks, Offices, Stores, Guard Rooms, and Lavatories for Watchmen and Management Staff (serving domestic)","14 Counters, Kiosks, Offices, Stores, Guard Rooms, and Lavatories for Watchmen and Management Staff (serving non-domestic)","14 Caretakers' Quarters",
        "14 Owners' Corporation Office","15 Residential recreational facilities including void, plant room, swimming pool filtration plant room, covered walkway, etc. serving solely the recreational facilities","16 Covered landscaped and play area",
        "17 Horizontal screen/covered walkway subject to 10% overall cap","17 Horizontal screen/covered walkway with the provision of greenery not subject to 10% overall cap","17 Trellis - Private",
        "17 Trellis - Common","18 Larger lift shaft - Domestic","19 Chimney shaft",
        "20 Non-mandatory/non-essential plant room exempted under B(P)R 23(3)(a) such as boiler room, SMATV, filtration plant room","21 Pipe duct, air duct for mandatory feature or essential plant room","22 Pipe duct, air duct for non-mandatory or non-essential plant room",
        "23 Plant room, pipe duct, air duct exempted under B(P)R 23(3)(a) for environmental system such as rainwater harvesting/grey water recycling system, battery rooms for solar panels","26 Void in duplex domestic flat","26 Void in house",
        "27 Sunshade and reflector","28 A/C platform in combined Balcony and/or UP","29 Other projection not covered in paragraph 3(b) and (c) of PNAP APP-19",
        "30 Refuge floor including refuge floor cum sky garden","31 Covered area under large projecting/overhanging feature","33 Party structure and common staircase",
        "34 Horizontal area of staircase, lift shaft and vertical duct solely serving floor accepted as not being accountable for GFA","36 Covered set back area","A1 Other GFA concession of BD subject to 10% cap",
        "A2 Other GFA concession of BD not subject to 10% cap","37 Dedication or surrendered area for use as public passage at G/F with bonus","37 Dedication for use as public passage at other floor levels with bonus",
        "38 MiC floor area - 10% concession","24 High headroom/void in shopping arcade","08 Communal podium garden for non-residential buildings (greenery area)",
        "08 Communal podium garden for non-residential buildings (non-greenery area)","18 Larger lift shaft - Office"
      };
      return list;
    }
  }
}
