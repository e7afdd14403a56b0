/*
 * Holds one slab's general data, red flags, a validation message and its design parameters.
 * ParameterNames lists the parameter names in the same spelling as the properties.
 * SetTheValueBasedOnAttributeName finds the property with that exact name through reflection and
 * sets it. Thickness is parsed from text into a nullable int, and all other values go in
 * unchanged.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MiroVel.UI.Windows
{
    public class SlabObject
    {
        // General
        public string Remark { get; set; }
        public int ID { get; set; }
        public string TypeName { get; set; }
        public string LevelName { get; set; }

        // Validation State
        public bool IsRedSlab_Mark { get; set; }
        public bool IsRedSlab_Thickness { get; set; }
        public bool IsRedSlab_MaterialGrade { get; set; }
        public bool IsRedSlab_WindFrame { get; set; }
        public string ValidationMessage { get; set; }

        // Parameters
        public string Slab_Mark { get; set; }
        /// <summary>
        /// Nullable, so a slab with no thickness stays empty rather than showing zero.
        /// </summary>
        public int? Slab_Thickness { get; set; }
        public string Slab_SlabType { get; set; }
        public string Slab_WindFrame { get; set; }
        public string Slab_MaterialGrade { get; set; }
        public string Slab_ReferTo2DDetail { get; set; }
        public string Slab_RebarSteelGrade { get; set; }
        public string Slab_RebarBottomMain_nominal { get; set; }
        public string Slab_RebarBottomDistribution_nominal { get; set; }
        public string Slab_RebarTopMain_nominal { get; set; }
        public string Slab_RebarTopDistribution_nominal { get; set; }
        public string Slab_RebarStirrups { get; set; }
        public string Slab_RebarWeldedMesh { get; set; }
        /// <summary>
        /// The list has thirteen names, one for each parameter property. Each call builds a new
        /// list.
        /// </summary>
        public static List<string> ParameterNames()
        {
            return new List<string>() { "Slab_Mark",
                                        "Slab_Thickness",
                                        "Slab_SlabType",
                                        "Slab_WindFrame",
                                        "Slab_MaterialGrade",
                                        "Slab_ReferTo2DDetail",
                                        "Slab_RebarSteelGrade",
                                        "Slab_RebarBottomMain_nominal",
                                        "Slab_RebarBottomDistribution_nominal",
                                        "Slab_RebarTopMain_nominal",
                                        "Slab_RebarTopDistribution_nominal",
                                        "Slab_RebarStirrups",
                                        "Slab_RebarWeldedMesh"
                                        };
        }

        /// <summary>
        /// Matches attrName against the property names, matching case, and changes at most one
        /// property. It returns the same obj. An unknown name changes nothing.
        /// </summary>
        public static SlabObject SetTheValueBasedOnAttributeName(SlabObject obj, object val, string attrName)
        {
            PropertyInfo[] props = obj.GetType().GetProperties();
            foreach (var prop in props)
            {
                if (prop.Name == attrName)
                {
                    // Only a non-null val for Slab_Thickness reaches this branch. For example,
                    // "200" sets 200, while "200.0" fails TryParse and keeps the old thickness.
                    if (prop.PropertyType == typeof(int?) && val != null)
                    {
                        int tempVal;
                        if (int.TryParse(val.ToString(), out tempVal))
                            prop.SetValue(obj, tempVal);
                    }
                    else
                    {
                        // A null val clears Slab_Thickness here, and text values fill the string
                        // parameters directly.
                        prop.SetValue(obj, val);
                    }
                    break;
                }
            }

            return obj;
        }

    }
}
