/*
 * One row of an autofill sheet: a room name and the GFA definition and concession definition that
 * the areas whose names contain that room name as a whole word should get.
 */
namespace MiroVel.Model.Rules
{
    public class AutoFillClass
    {
        public AutoFillClass(string roomName, string gfaType, string concessionType)
        {
            RoomName = roomName;
            GfaType = gfaType;
            ConcessionType = concessionType;
        }

        public string RoomName { get; }
        public string GfaType { get; }
        public string ConcessionType { get; }
    }
}
