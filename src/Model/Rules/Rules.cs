/*
 * The rule lists that the rule check (MainViewModel.ExcuteCheckRules) reads, built from the option
 * labels in Parameters. Each rule pairs a GFA type with a concession type:
 * GFADefinitionRulesClassList and GFAConcessionDefinitionRulesClassList hold forbidden pairs,
 * and GFAConcessionMustContainRulesClassList the concessions that need a companion field filled.
 */
using System.Collections.Generic;
using System.Linq;

namespace MiroVel.Model.Rules
{
    public class RulesClass
    {
        public RulesClass(string gfaType, string concessionType)
        {
            GfaType = gfaType;
            ConcessionType = concessionType;
        }

        public string GfaType { get; }
        public string ConcessionType { get; }
    }

    public class Rules
    {
        /// <summary>
        /// The concessions whose companion field must be filled, each with the name of that field.
        /// </summary>
        public readonly List<RulesClass> GFAConcessionMustContainRulesClassList;
        /// <summary>
        /// An area disregarded from GFA must name the concession that disregards it, so each
        /// exempt GFA definition paired with an empty or unset (null) concession is forbidden.
        /// </summary>
        public readonly List<RulesClass> GFADefinitionRulesClassList;
        /// <summary>
        /// A second concession may not repeat the first, so each concession paired with itself is
        /// forbidden.
        /// </summary>
        public readonly List<RulesClass> GFAConcessionDefinitionRulesClassList;

        public Rules()
        {
            var parameters = new Parameters.Parameters();
            GFAConcessionMustContainRulesClassList = new List<RulesClass>
            {
                new RulesClass(parameters.BalConcessionValue, "BUD-GBP-Common-Premises_ID"),
                new RulesClass(parameters.AHUConcessionValue, "BUD-GBP-GFA-AHU_Serving_Zone"),
                new RulesClass(parameters.HotelBOHConcessionValue, "BUD-GBP-GFA-Function_of_Area")
            };
            GFADefinitionRulesClassList = parameters.DomExemptAreavalues.Concat(parameters.NonDomExemptAreavalues)
                .SelectMany(gfaType => new[] { new RulesClass(gfaType, ""), new RulesClass(gfaType, null) }).ToList();
            GFAConcessionDefinitionRulesClassList = parameters.autofillGFAConcessionDefinitionValue
                .Select(concession => new RulesClass(concession, concession)).ToList();
        }
    }
}
