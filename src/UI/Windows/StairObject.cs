/*
 * Holds one stair's name, base and top levels, fire-rating text, and the name and ID of a related
 * room.
 */
namespace MiroVel.UI.Windows
{
    public class StairObject
    {
        public string Remark { get; set; }
        public int ID { get; set; }
        public string Name { get; set; }
        public string BaseLevelName { get; set; }
        public string TopLevelName { get; set; }
        public string FRCvalue { get; set; }
        public string RelatedRoomName { get; set; }
        public int RelatedRoomid { get; set; }
    }
}
