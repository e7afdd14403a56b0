/*
 * Holds the data gathered for one placed fixture: its ids, its level and elevation, its room, and
 * several text attributes used for later checks and reports.
 */
namespace MiroVel.Model.Object
{
    public class FamilyInstanceObj
    {
        public string Name { get; set; }
        public string FamilyName { get; set; }
        public int Element_Id { get; set; }
        public bool IsLinkedFamily { get; set; }
        public int Room_Id { get; set; }
        public int Level_Id { get; set; }
        public string LevelName { get; set; }
        public double Elevation { get; set; }
        public int Symbol_Id { get; set; }
        public int RevitLinkInstanceId { get; set; }
        /// <summary>
        /// These text fields default to empty rather than null, so code that reads them can compare
        /// or join them without null checks.
        /// </summary>
        public string ToiltetType { get; set; } = string.Empty;
        public string Doc_SF_Zone { get; set; } = string.Empty;
        public string Obj_SF_Zone { get; set; } = string.Empty;
        /// <summary>
        /// BenchWidth starts at zero, and this class fixes no unit for it.
        /// </summary>
        public double BenchWidth { get; set; } = 0;
        public string RoomName { get; set; } = string.Empty;
        public string Carpark_Carpark_Provision { get; set; } = string.Empty;
        public string PermiseLocation { get; set; } = string.Empty;
        public string PremiseID { get; set; } = string.Empty;
        public string MultiplexID { get; set; } = string.Empty;
    }
}
