/*
 * Holds one floor's general data and fire-rating fields. FRR is the only property with a Display
 * attribute, so SetTheValueBasedOnAttributeName can set FRR alone, and only when given the name
 * that ParameterNames returns.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace MiroVel.UI.Windows
{
    public class FloorObject
    {
        private string _frr;
        public string Remark { get; set; }
        public int ID { get; set; }
        public string TypeName { get; set; }
        public string LevelName { get; set; }
        public string FireRating { get; set; }
        public string FRCvalue { get; set; }
        public bool isRedFRCvalue { get; set; }
        [Display(Name = "BUD-GBP-FS-FRC_FRR", Description = "FRR")]
        public string FRR
        {
            get { return _frr; }
            set { _frr = value; }
        }

        public static List<string> ParameterNames()
        {
            // This single name is FRR's Display Name, so it is the only text the setter resolves
            // for a floor.
            return new List<string>() { "BUD-GBP-FS-FRC_FRR"};
        }

        /// <summary>
        /// Sets every property whose first attribute argument equals attrName, then returns the
        /// same instance. Any other name changes nothing.
        /// </summary>
        public static FloorObject SetTheValueBasedOnAttributeName(FloorObject aobj, object val, string attrName)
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
