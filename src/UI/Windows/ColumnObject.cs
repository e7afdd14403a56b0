/*
 * Holds one column's general data, red flags, a validation message and its design parameters,
 * which include starting and end storey and either width and depth or a diameter. ParameterNames
 * lists the parameter names in the same spelling as the properties.
 * SetTheValueBasedOnAttributeName uses that spelling to find the property by reflection and fill
 * it. The three nullable integer sizes are parsed from text, and all other properties take the
 * value unchanged.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MiroVel.UI.Windows
{
    public class ColumnObject
    {
        // General
        public string Remark { get; set; }
        public int ID { get; set; }
        public string TypeName { get; set; }
        public string LevelName { get; set; }

        // Validation State
        public bool IsRedColumn_Mark { get; set; }
        public bool IsRedColumn_MaterialGrade { get; set; }
        public bool IsRedColumn_MomentRestrainedBottom { get; set; }
        public bool IsRedColumn_MomentRestrainedTop { get; set; }
        public bool IsRedColumn_WindFrame { get; set; }
        public bool IsRedColumn_StartingStorey { get; set; }
        public bool IsRedColumn_EndStorey { get; set; }
        public bool IsRedColumn_Diameter { get; set; }
        public bool IsRedColumn_Width { get; set; }
        public bool IsRedColumn_Depth { get; set; }
        public string ValidationMessage { get; set; }

        // Parameters
        public string Column_Mark { get; set; }
        public string Column_StartingStorey { get; set; }
        public string Column_EndStorey { get; set; }
        public string Column_MaterialGrade { get; set; }
        /// <summary>
        /// Depth, width and diameter are nullable, so a round column can leave width and depth
        /// empty, and a rectangular one can leave the diameter empty.
        /// </summary>
        public int? Column_Depth { get; set; }
        public int? Column_Width { get; set; }
        public int? Column_Diameter { get; set; }
        public string Column_MomentRestrainedBottom { get; set; }
        public string Column_MomentRestrainedTop { get; set; }
        public string Column_WindFrame { get; set; }
        public string Column_Hanger { get; set; }
        public string Column_RebarSteelGrade { get; set; }
        public string Column_ReferTo2DDetail { get; set; }
        public string Column_MainRebar { get; set; }
        public string Column_BinderNormalRegion { get; set; }
        public string Column_BinderCriticalRegion { get; set; }
        public string Column_BinderLapRegion { get; set; }

        /// <summary>
        /// Returns a fresh list on every call. The order follows the list, not the order in which
        /// the properties are declared.
        /// </summary>
        public static List<string> ParameterNames()
        {
            return new List<string>() { "Column_Mark",
                                        "Column_StartingStorey",
                                        "Column_EndStorey",
                                        "Column_MaterialGrade",
                                        "Column_Depth",
                                        "Column_Width",
                                        "Column_Diameter",
                                        "Column_MomentRestrainedBottom",
                                        "Column_MomentRestrainedTop",
                                        "Column_WindFrame",
                                        "Column_Hanger",
                                        "Column_RebarSteelGrade",
                                        "Column_ReferTo2DDetail",
                                        "Column_MainRebar",
                                        "Column_BinderNormalRegion",
                                        "Column_BinderCriticalRegion",
                                        "Column_BinderLapRegion"
                                        };
        }

        /// <summary>
        /// Compares attrName with each public property name, matching case, and sets the first
        /// match. It returns the same instance it was given. If no property matches, nothing
        /// changes.
        /// </summary>
        public static ColumnObject SetTheValueBasedOnAttributeName(ColumnObject obj, object val, string attrName)
        {
            PropertyInfo[] props = obj.GetType().GetProperties();
            foreach (var prop in props)
            {
                if (prop.Name == attrName)
                {
                    // Any text that int.TryParse accepts fills a size. For example, "600" becomes
                    // 600. Text such as "600mm" or "6.5" fails, and the size keeps its previous
                    // value with no error.
                    if (prop.PropertyType == typeof(int?) && val != null)
                    {
                        int tempVal;
                        if (int.TryParse(val.ToString(), out tempVal))
                            prop.SetValue(obj, tempVal);
                    }
                    else
                    {
                        // For strings, flags and a null size, val is passed through unchanged, so
                        // it must already have the property's type or SetValue throws.
                        prop.SetValue(obj, val);
                    }
                    
                    // Only one property can have the name, so the search ends at the first hit.
                    break;
                }
            }

            return obj;
        }
    }
}
