/*
 * Holds one level's name, elevation, premises location and level parameters, with red flags for
 * premises location and parent level. ParameterNames returns the parameter names.
 * SetTheValueBasedOnAttributeName assigns a value to each property that has an attribute whose
 * first named argument matches a name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace MiroVel.UI.Windows
{
    public class LevelObject
    {
        public string Remark { get; set; }
        [Display(Name = "BUD-GBP-Common-Premises_Location")]
        public string PremisesLocation { get; set; }
        public int ID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Elevation is a double, unlike the text parameters that follow.
        /// </summary>
        public Double Elevation { get; set; }
        [Display(Name = "BUD-GBP-Level-Building_Height_Restriction_under_OZP_Lease")]
        public string Building_Height_Restriction_under_OZP_Lease { get; set; }
        [Display(Name = "BUD-GBP-Level-Subfloor")]
        public string Subfloor { get; set; }
        [Display(Name = "BUD-GBP-Level-Roof_Over_highest_UFS")]
        public string Roof_Over_highest_UFS { get; set; }
        [Display(Name = "BUD-GBP-Level-Parent_Level")]
        public string Parent_Level { get; set; }
        public bool isRedPremisesLocation { get; set; }
        public bool isRedParent_Level { get; set; }

        /// <summary>
        /// Returns five names and builds a new list on every call.
        /// </summary>
        public static List<string> ParameterNames()
        {
            return new List<string>() { "BUD-GBP-Common-Premises_Location",
                                        "BUD-GBP-Level-Building_Height_Restriction_under_OZP_Lease",
                                        "BUD-GBP-Level-Subfloor",
                                        "BUD-GBP-Level-Roof_Over_highest_UFS",
                                        "BUD-GBP-Level-Parent_Level"};
        }

        /// <summary>
        /// Properties without custom attributes are skipped. Each matching property receives val
        /// unchanged, and the same instance is returned.
        /// </summary>
        public static LevelObject SetTheValueBasedOnAttributeName(LevelObject aobj, object val, string attrName)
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
