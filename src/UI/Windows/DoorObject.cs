/*
 * Holds one door's rooms, level, exit-door data, red flags and fire-rating text. It also holds the
 * two AreaObject references named From and To. ParameterNames returns a fixed list of parameter
 * names. SetTheValueBasedOnAttributeName looks for properties with an attribute whose first named
 * argument matches the given name, and assigns the value to them unchanged.
 */
using MiroVel.Model.Report;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;

namespace MiroVel.UI.Windows
{
    public class DoorObject
    {
        public string Remark { get; set; }
        public int ID { get; set; }
        public string FromRoom { get; set; }
        public string ToRoom { get; set; }
        public string LevelName { get; set; }
        /// <summary>
        /// Exit_Door is a bool and Exit_Route_Width is a double, unlike the text parameters, so
        /// values for them must already have those types. Exit_Door carries no label: a yes/no
        /// parameter comes to the setter as the text Yes or No, so it is read from the integer
        /// value where the door is built.
        /// </summary>
        public bool Exit_Door { get; set; }
        [Display(Name = "BUD-GBP-FS-MOE-Exit_Door_Smoke_Seal")]
        public string Exit_Door_Smoke_Seal { get; set; }
        [Display(Name = "BUD-GBP-FS-MOE-Exit_Door_Vision_Panel")]
        public string Exit_Door_Vision_Panel { get; set; }
        [Display(Name = "BUD-GBP-FS-MOE-Exit_Route_Width")]
        public double Exit_Route_Width { get; set; }
        /// <summary>
        /// There is one isRed flag for each room and each exit field shown.
        /// </summary>
        public bool isRedFromRoom { get; set; }
        public bool isRedToRoom { get; set; }

        public bool isRedExit_Door { get; set; }
        public bool isRedExit_Door_Smoke_Seal { get; set; }
        public bool isRedExit_Door_Vision_Panel { get; set; }
        public bool isRedExit_Route_Width { get; set; }

        public string FRCvalue { get; set; }
        public bool isRedFRCvalue { get; set; }

        public AreaObject FromRoomObj { get; set; }
        public AreaObject ToRoomObj { get; set; }

        /// <summary>
        /// A new list is built on every call, so a caller can change the returned list without
        /// affecting later calls.
        /// </summary>
        public static List<string> ParameterNames()
        {
            return new List<string>() { "BUD-GBP-Common-Premises_Location",
                                        "BUD-GBP-FS-MOE-Exit_Door",
                                        "BUD-GBP-FS-MOE-Exit_Door_Smoke_Seal",
                                        "BUD-GBP-FS-MOE-Exit_Door_Vision_Panel",
                                        "BUD-GBP-FS-MOE-Exit_Route_Width",
                                        "",
                                        "",
                                        ""};
        }

        /// <summary>
        /// Checks each public property's custom attributes against attrName, sets every match to
        /// val, and returns the same instance.
        /// </summary>
        public static DoorObject SetTheValueBasedOnAttributeName(DoorObject aobj, object val, string attrName)
        {
            var properties = aobj.GetType().GetProperties();
            foreach (var property in properties)
            {
                var attributeList = property.CustomAttributes.Where(s => s.NamedArguments.FirstOrDefault().TypedValue.Value.ToString() == attrName);
                if (attributeList.Any())
                {
                    property.SetValue(aobj, val);
                }
            }


            return aobj;
        }
    }
}
