/*
 * Holds one beam's general data, a red flag for each checked parameter, a validation message, and
 * its design parameters as properties. ParameterNames gives the parameter names, and each name is
 * spelled exactly like a property. SetTheValueBasedOnAttributeName uses reflection to write a
 * value into the property with that name, and it turns text into numbers for the nullable integer
 * sizes. A caller can walk the name list, get each value from elsewhere and pass the values in one
 * at a time.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MiroVel.UI.Windows
{
    public class BeamObject
    {
        // General
        public string Remark { get; set; }
        public int ID { get; set; }
        public string TypeName { get; set; }
        public string LevelName { get; set; }

        // Validation State
        public bool IsRedBeam_Mark { get; set; }
        public bool IsRedBeam_MaterialGrade { get; set; }
        public bool IsRedBeam_Width { get; set; }
        public bool IsRedBeam_Depth { get; set; }
        public bool IsRedBeam_MomentRestrainedLeft { get; set; }
        public bool IsRedBeam_MomentRestrainedRight { get; set; }
        public bool IsRedBeam_TorsionRestrained { get; set; }
        public bool IsRedBeam_WindFrame { get; set; }
        public bool IsRedBeam_RebarSteelGrade { get; set; }
        public string ValidationMessage { get; set; }

        // Parameters
        public string Beam_Mark { get; set; }
        public string Beam_MaterialGrade { get; set; }
        /// <summary>
        /// Width and depth are nullable so that a beam with no value can stay empty rather than
        /// showing zero.
        /// </summary>
        public int? Beam_Width { get; set; }
        public int? Beam_Depth { get; set; }
        public string Beam_MomentRestrainedLeft { get; set; }
        public string Beam_MomentRestrainedRight { get; set; }
        public string Beam_Cantilever { get; set; }
        public string Beam_Transfer { get; set; }
        public string Beam_WindFrame { get; set; }
        public string Beam_TorsionRestrained { get; set; }
        public string Beam_ReferTo2DDetail { get; set; }
        public string Beam_RebarSteelGrade { get; set; }
        public string Beam_RebarBottomLeft { get; set; }
        public string Beam_RebarBottomMiddle { get; set; }
        public string Beam_RebarBottomRight { get; set; }
        public string Beam_RebarTopLeft { get; set; }
        public string Beam_RebarTopMiddle { get; set; }
        public string Beam_RebarTopRight { get; set; }
        public string Beam_RebarStirrupsLeft { get; set; }
        public string Beam_RebarStirrupsMiddle { get; set; }
        public string Beam_RebarStirrupsRight { get; set; }
        public string Beam_RebarSideBar { get; set; }
        /// <summary>
        /// The names match the property names below in spelling and case, so each one resolves in
        /// SetTheValueBasedOnAttributeName. A new list is built on every call, so a caller may
        /// change it freely.
        /// </summary>
        public static List<string> ParameterNames()
        {
            return new List<string>() { "Beam_Mark",
                                        "Beam_MaterialGrade",
                                        "Beam_Width",
                                        "Beam_Depth",
                                        "Beam_MomentRestrainedLeft",
                                        "Beam_MomentRestrainedRight",
                                        "Beam_Cantilever",
                                        "Beam_Transfer",
                                        "Beam_WindFrame",
                                        "Beam_TorsionRestrained",
                                        "Beam_ReferTo2DDetail",
                                        "Beam_RebarSteelGrade",
                                        "Beam_RebarBottomLeft",
                                        "Beam_RebarBottomMiddle",
                                        "Beam_RebarBottomRight",
                                        "Beam_RebarTopLeft",
                                        "Beam_RebarTopMiddle",
                                        "Beam_RebarTopRight",
                                        "Beam_RebarStirrupsLeft",
                                        "Beam_RebarStirrupsMiddle",
                                        "Beam_RebarStirrupsRight",
                                        "Beam_RebarSideBar"
                                        };
        }

        /// <summary>
        /// Finds the public property whose name equals attrName exactly, matching case, and sets it
        /// on obj. It returns that same instance. An unknown name leaves obj unchanged, and a null
        /// obj throws at GetType.
        /// </summary>
        public static BeamObject SetTheValueBasedOnAttributeName(BeamObject obj, object val, string attrName)
        {
            PropertyInfo[] props = obj.GetType().GetProperties();
            foreach (var prop in props)
            {
                if (prop.Name == attrName)
                {
                    // A nullable int takes any value whose text parses as a whole number. For
                    // example, "300" sets 300, while "300.5" or "abc" fail TryParse and keep the
                    // old value. A null val skips this branch and goes to the else branch.
                    if (prop.PropertyType == typeof(int?) && val != null)
                    {
                        int tempVal;
                        if (int.TryParse(val.ToString(), out tempVal))
                            prop.SetValue(obj, tempVal);
                    }
                    else
                    {
                        // Every other property, and a nullable int given null, takes val as it is.
                        // So val must already have the property's type, such as a bool for an
                        // IsRed flag or a string for a text parameter, or SetValue throws.
                        prop.SetValue(obj, val);
                    }
                    // Property names are unique, so the first match is the only one and the loop
                    // stops there.
                    break;
                }
            }

            return obj;
        }

    }
}
