/*
 * Holds one window's general data: ID, type, level, width, height and a fire-rating text with a
 * flag that marks that text red.
 */
using System;

namespace MiroVel.UI.Windows
{
    public class WindowObject
    {
        // General
        public string Remark { get; set; }
        public int ID { get; set; }
        public string TypeName { get; set; }
        public string LevelName { get; set; }
        public Double Width { get; set; }
        public Double Height { get; set; }
        public string FRCvalue { get; set; }
        public bool isRedFRCvalue { get; set; }
    }
}
