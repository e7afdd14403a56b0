/*
 * Holds one wall's general data, length, red flags, structural parameters and fire-rating fields.
 * Unlike the beam and column records, the parameter properties carry a Display attribute whose
 * Name repeats the parameter name. SetTheValueBasedOnAttributeName matches on that attribute value
 * rather than on the property name. FRR is reached the same way through its own Display Name,
 * which differs from the property name. ParameterNames lists the structural names that the setter
 * can resolve.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace MiroVel.UI.Windows
{
    public class WallObject
    {
        /// <summary>
        /// Backing store for FRR; no other member reads or writes it.
        /// </summary>
        private string _frr;

        // General
        public string Remark { get; set; }
        public int ID { get; set; }
        public string TypeName { get; set; }
        public string LevelName { get; set; }
        public Double Length { get; set; }

        // Validation State
        public bool IsRedWall_Mark { get; set; }
        public bool IsRedWall_Thickness { get; set; }
        public bool IsRedWall_MaterialGrade { get; set; }
        public bool IsRedWall_WindFrame { get; set; }
        public bool IsRedWall_StartingStorey { get; set; }
        public bool IsRedWall_EndStorey { get; set; }
        public string ValidationMessage { get; set; }

        // Parameters
        [Display(Name = "Wall_Mark")]
        public string Wall_Mark { get; set; }

        [Display(Name = "Wall_StartingStorey")]
        public string Wall_StartingStorey { get; set; }

        [Display(Name = "Wall_EndStorey")]
        public string Wall_EndStorey { get; set; }

        /// <summary>
        /// Thickness is a nullable int, and the setter does not parse it, so the value passed must
        /// already be an int or null.
        /// </summary>
        [Display(Name = "Wall_Thickness")]
        public int? Wall_Thickness { get; set; }

        [Display(Name = "Wall_MaterialGrade")]
        public string Wall_MaterialGrade { get; set; }

        [Display(Name = "Wall_WindFrame")]
        public string Wall_WindFrame { get; set; }

        [Display(Name = "Wall_ReferTo2DDetail")]
        public string Wall_ReferTo2DDetail { get; set; }

        [Display(Name = "Wall_RebarSteelGrade")]
        public string Wall_RebarSteelGrade { get; set; }

        [Display(Name = "Wall_NonConfinedBoundaryElement_VerticalRebar")]
        public string Wall_NonConfinedBoundaryElement_VerticalRebar { get; set; }

        [Display(Name = "Wall_NonConfinedBoundaryElement_HorizontalRebar")]
        public string Wall_NonConfinedBoundaryElement_HorizontalRebar { get; set; }

        [Display(Name = "Wall_NonConfinedBoundaryElement_Links")]
        public string Wall_NonConfinedBoundaryElement_Links { get; set; }

        [Display(Name = "Wall_ConfinedBoundaryElementType")]
        public string Wall_ConfinedBoundaryElementType { get; set; }

        [Display(Name = "Wall_ConfinedBoundaryElement_VerticalRebar")]
        public string Wall_ConfinedBoundaryElement_VerticalRebar { get; set; }

        [Display(Name = "Wall_ConfinedBoundaryElement_HorizontalRebar")]
        public string Wall_ConfinedBoundaryElement_HorizontalRebar { get; set; }

        [Display(Name = "Wall_ConfinedBoundaryElement_Links")]
        public string Wall_ConfinedBoundaryElement_Links { get; set; }

        /// <summary>
        /// FireRating and FRCvalue have no Display attribute, so the setter cannot reach them by
        /// name.
        /// </summary>
        public string FireRating { get; set; }
        public string FRCvalue { get; set; }
        public bool isRedFRCvalue { get; set; }
        /// <summary>
        /// Only the full Name string sets FRR. The Description is not read by the setter.
        /// </summary>
        [Display(Name = "BUD-GBP-FS-FRC_FRR", Description = "FRR")]
        public string FRR
        {
            get { return _frr; }
            set { _frr = value; }
        }

        /// <summary>
        /// Each name equals a Display Name above, so passing it to the setter fills that property.
        /// </summary>
        public static List<string> ParameterNames()
        {
            return new List<string>() { "Wall_Mark",
                                        "Wall_StartingStorey",
                                        "Wall_EndStorey",
                                        "Wall_Thickness",
                                        "Wall_MaterialGrade",
                                        "Wall_WindFrame",
                                        "Wall_ReferTo2DDetail",
                                        "Wall_RebarSteelGrade",
                                        "Wall_NonConfinedBoundaryElement_VerticalRebar",
                                        "Wall_NonConfinedBoundaryElement_HorizontalRebar",
                                        "Wall_NonConfinedBoundaryElement_Links",
                                        "Wall_ConfinedBoundaryElementType",
                                        "Wall_ConfinedBoundaryElement_VerticalRebar",
                                        "Wall_ConfinedBoundaryElement_HorizontalRebar",
                                        "Wall_ConfinedBoundaryElement_Links"
                                        };
        }

        /// <summary>
        /// Scans every public property, and sets val on each property that has an attribute whose
        /// first named argument reads as attrName. Properties with no attributes are skipped. There
        /// is no break, so every property with the same Display Name would be set. It returns the
        /// same instance.
        /// </summary>
        public static WallObject SetTheValueBasedOnAttributeName(WallObject aobj, object val, string attrName)
        {
            var properties = aobj.GetType().GetProperties();
            foreach (var property in properties)
            {
                // FirstOrDefault reads only the first named argument, which here is Name because
                // Name is written first in each Display attribute.
                var attributeList = property.CustomAttributes.Where(s => s.NamedArguments.FirstOrDefault().TypedValue.Value.ToString() == attrName);
                if (attributeList.Any())
                {
                    // val is stored without conversion, so a string passed for Wall_Thickness
                    // makes SetValue throw.
                    property.SetValue(aobj, val);
                }
            }


            return aobj;
        }
    }
}
