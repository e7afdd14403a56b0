/*
 * Holds one room's or area's plan values for the regulation checkers, and moves values in and out
 * by label rather than by property name. Each labelled property carries a Display attribute whose
 * Name is the shared-parameter label and whose Description is the column header. The static
 * helpers use reflection over those attributes: setting matches an attribute's first named
 * argument (the label), and reading matches its last (the header). The IsRed flags and the Updated
 * fields sit beside the values for the checkers to mark and fill. Static helpers also read a Revit
 * element's parameter, list the distinct levels of a set of items in elevation order, and total
 * exempted area for a concession number, scaling by storey count.
 */
namespace MiroVel.Model.Report
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;

    using MiroVel.Model.Revit_Bridge;

    using Autodesk.Revit.DB;

    using Newtonsoft.Json;
    using System.Reflection;
    using System.Collections.Generic;
    using System;
    using System.Linq;

    /// <summary>
    /// One instance per room or area. Every instance gets its own SharedParameters list from the
    /// constructor, and the static helpers take instances as arguments rather than working on this
    /// one.
    /// </summary>
    public class AreaObject : INotifyPropertyChanged
    {
        
        #region Fields
        /// <summary>
        /// Backing fields for the properties below. Strings start as null and numbers as zero until
        /// a value is assigned, so a fresh instance reads null or 0, not an empty string.
        /// </summary>
        private bool isHighlighted;
        /// <summary>
        /// PremisesID [shared parameter]
        /// </summary> 
        private string _premisesID;
        /// <summary>
        /// MultiplexID [shared parameter]
        /// </summary> 
        private string _multiplexID;
        /// <summary>
        /// PermiseLocation [shared parameter]
        /// </summary> 
        private string _permiseLocation;
        /// <summary>
        /// ShoppingArcadeLocation [shared parameter]
        /// </summary> 
        private string _ShoppingArcadeLocation;
        /// <summary>
        /// General_Area_ID [shared parameter]
        /// </summary> 
        private string _general_Area_ID;
        /// <summary>
        /// FlatCount[shared parameter]
        /// </summary> 
        private double _flatCount;
        /// <summary>
        /// Function_of_Area [shared parameter]
        /// </summary> 
        private string _function_of_Area;
        /// <summary>
        /// Floor_Plate_Area [shared parameter]
        /// </summary> 
        private string _floor_Plate_Area;
        /// <summary>
        /// GFA_Concession_Definition [shared parameter]
        /// </summary> 
        private string _gFA_Concession_Definition;
        /// <summary>
        /// GFA_Definition [shared parameter]
        /// </summary> 
        private string _gFA_Definition;
        /// <summary>
        /// GFA_Trellis_Location [shared parameter]
        /// </summary> 
        private string _gFA_Trellis_Location;
        /// <summary>
        /// GFA_Trellis_Location_Type [shared parameter]
        /// </summary> 
        private string _gFA_Trellis_Location_Type;
        /// <summary>
        /// GFA_Trellis_Garden [shared parameter]
        /// </summary> 
        private string _gFA_Trellis_Garden;
        /// <summary>
        /// GFA_Trellis_Roof [shared parameter]
        /// </summary> 
        private string _gFA_Trellis_Roof;
        /// <summary>
        /// Carpark Zone [shared parameter]
        /// </summary> 
        private string _carpark_zone;
        /// <summary>
        /// UFA_Definition [shared parameter]
        /// </summary>
        private string _uFA_Definition;
        /// <summary>
        /// Apportionment_Factor [shared parameter]
        /// </summary>
        private double _apportionment_Factor;
        /// <summary>
        /// GFA_Concession_2_Definition [shared parameter]
        /// </summary>
        private string _gFA_Concession_2_Definition;
        /// <summary>
        /// Site_Area_Defination [shared parameter]
        /// </summary>
        private string _site_Area_Defination;
        /// <summary>
        /// Building_Heigh [shared parameter]
        /// </summary>
        private double _building_Heigh;
        /// <summary>
        /// StreetLevel [shared parameter]
        /// </summary>
        private double _StreetLevel;
        /// <summary>
        /// SiteCoverageDefinition [shared parameter]
        /// </summary>
        private string _SiteCoverageDefinition;
        /// <summary>
        /// SiteSetback [shared parameter]
        /// </summary>
        private string _SiteSetback;
        /// <summary>
        /// SiteSetBackPass [shared parameter]
        /// </summary>
        private int _SiteSetBackPass;
        /// <summary>
        /// GreeneryDefinition [shared parameter]
        /// </summary>
        private string _GreeneryDefinition;
        /// <summary>
        /// PrimaryZone [shared parameter]
        /// </summary>
        private string _PrimaryZone;
        /// <summary>
        /// ClassOfSite [shared parameter]
        /// </summary>
        private string _ClassOfSite;
        /// <summary>
        /// Combined AC Platform [shared parameter]
        /// </summary>
        private string _combined_AC_Platform;
        /// <summary>
        /// Air Handling Unit Serving Zone [shared parameter]
        /// </summary>
        private string _air_Handling_Unit_Serving_Zone;
        /// <summary>
        /// Flexible SiteCoverage [shared parameter]
        /// </summary>
        private double _FlexibleSiteCoverageSimplifiedHeight;


        /// <summary>
        /// Use_1 [shared parameter]
        /// </summary>
        private string _use_1;
        /// <summary>
        /// Use_2 [shared parameter]
        /// </summary>
        private string _use_2;
        /// <summary>
        /// sf_zone [shared parameter]
        /// </summary>
        private string _sf_zone;
        /// <summary>
        /// toilet_type [shared parameter]
        /// </summary>
        private string _toilet_type;

        /// <summary>
        /// sf_overriding_person_count [shared parameter]
        /// </summary>
        private double _sf_overriding_person_count;
        /// <summary>
        /// sf_overriding_occupancy_factor [shared parameter]
        /// </summary>
        private double _sf_overriding_occupancy_factor;
        /// <summary>
        /// sf_overriding_male_female_ratio [shared parameter]
        /// </summary>
        private string _sf_overriding_male_to_female_ratio;
        /// <summary>
        /// moe_overriding_person_count [shared parameter]
        /// </summary>
        private double _moe_overriding_person_count;
        /// <summary>
        /// frc_compartment [shared parameter]
        /// </summary>
        private string _frc_compartment;
        /// <summary>
        /// moe_exit_route_width [shared parameter]
        /// </summary>
        private double _moe_exit_route_width;
        /// <summary>
        /// moe_staircase_id [shared parameter]
        /// </summary>
        private string _moe_staircase_id;
        /// <summary>
        /// stair_scissors_stair [shared parameter]
        /// </summary>
        private string _stair_scissors_stair;
        /// <summary>
        /// stair_pressurised_staircase [shared parameter]
        /// </summary>
        private string _stair_pressurised_staircase;
        /// <summary>
        /// stair_firefighting_and_rescue_staircase [shared parameter]
        /// </summary>
        private string _stair_firefighting_and_rescue_staircase;
        #endregion Fields


        #region Contructor
        /// <summary>
        /// The setter compares first and raises PropertyChanged only when the value really changes,
        /// so assigning the same value twice sends one notification, not two.
        /// </summary>
        public bool IsHighlighted
        {
            get
            {
                return isHighlighted;
            }
            set
            {
                if (isHighlighted != value)
                {
                    isHighlighted = value;
                    OnPropertyChanged(nameof(IsHighlighted));
                }
            }
        }

        /// <summary>
        /// Raised by IsHighlighted only. No other property in this class notifies, so a listener
        /// sees changes to highlighting and nothing else.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null-conditional call means raising with no subscribers does nothing. Because the
        /// method is virtual, a derived class can add its own handling around the notification.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion Contructor

        /// <summary>
        /// Storey multiplier used by Total_MiC and by ExemptArea for every concession except 18. It
        /// starts at 1, so an item that is never given a storey count keeps its single-floor area.
        /// </summary>
        [Display(Description = "No. of storeys")]
        public double NoofStory { get; set; } = 1;

        /// <summary>
        /// Has no Display attribute, so GetTheColumnHeaderNames returns null for it and the
        /// label-based helpers never match it; ID and the other plain properties behave the same.
        /// </summary>
        public double FinalSC { get; set; } = 0;

        /// <summary>
        /// Each instance builds its own copy of the label list, so changing one item's
        /// SharedParameters leaves other items untouched.
        /// </summary>
        public AreaObject()
        {
            SharedParameters = ParameterNames();
        }

        /// <summary>
        /// Returns the label itself, not a value. An exact, case-sensitive match against
        /// SharedParameters gives back the same string, and anything else gives null. For example,
        /// this["BUD-GBP-UFA-Use_1"] returns that string, while this["Use_1"] returns null.
        /// </summary>
        public string this[string i]
        {
            get
            {
                // FirstOrDefault over strings yields null when nothing matches. If
                // SharedParameters has been set to null, this line throws instead.
                return this.SharedParameters.FirstOrDefault(pr => pr == i);
            }
        }

        /// <summary>
        /// Filled by the constructor from ParameterNames. The indexer reads it, so replacing it
        /// changes which labels the indexer recognises.
        /// </summary>
        public List<string> SharedParameters { get; set; }

        /// <summary>
        /// IsRedGFADefinition is used for if the use type is count and not updated
        /// </summary>
        public bool IsRedGFADefinition { get; set; } = false;

        /// <summary>
        /// IsRedFunctionOfArea is used for the identifing the red text in column level for that function of area
        /// </summary>
        public bool IsRedFunctionOfArea { get; set; } = false;

        /// <summary>
        /// IsRedGFAConcession2Definition is used for if the use type is count and not updated
        /// </summary>
        public bool IsRedGFAConcession2Definition { get; set; } = false;

        /// <summary>
        /// IsRedCarparkZone is used for the identifing the red text in column level for that Carpark_Zone
        /// </summary>
        public bool IsRedCarparkZone { get; set; } = false;

        /// <summary>
        /// IsRedAHU_Serving_Zone is used for the identifing the red text in column level for that Combined_AC_Platform
        /// </summary>
        public bool IsRedAHU_Serving_Zone { get; set; } = false;
        /// <summary>
        /// IsRedPremises_ID is used for the identifing the red text in column level for that premise id
        /// </summary>
        public bool IsRedPremises_ID { get; set; } = false;
        /// <summary>
        /// IsRedCarpark_Zone is used for the identifing the red text in column level for that Carpark_Zone
        /// </summary>
        public bool IsRedCarpark_Zone { get; set; } = false;
        /// <summary>
        /// IsRedMultiplex_ID is used for the identifing the red text in column level for that multiplex id
        /// </summary>
        public bool IsRedMultiplex_ID { get; set; } = false;

        /// <summary>
        /// IsRedApportionment_Factor is used for the identifing the red text in column level for that Apportionment Factor
        /// </summary>
        public bool IsRedApportionment_Factor { get; set; } = false;

        /// <summary>
        /// IsRedPremisesLocation is used for the identifing the red text in column level for that PremisesLocation
        /// </summary>
        public bool IsRedPremisesLocation { get; set; } = false;
        /// <summary>
        /// IsRedUFA_Definition
        /// </summary>
        public bool IsRedUFA_Definition { get; set; } = false;
        /// <summary>
        /// IsRedFloor_Plate_Area
        /// </summary>
        public bool IsRedFloor_Plate_Area { get; set; } = false;
        /// <summary>
        /// IsRedTrellis_Location
        /// </summary>
        public bool IsRedTrellis_Location { get; set; } = false;
        /// <summary>
        /// IsRedTrellis_Location_Type
        /// </summary>
        public bool IsRedTrellis_Location_Type { get; set; } = false;
        /// <summary>
        /// IsRedCombined_AC_Platform
        /// </summary>
        public bool IsRedCombined_AC_Platform { get; set; } = false;
        
        /// <summary>
        /// GFA_Concession_Definition
        /// </summary>
        public string UpdatedGFA_Concession_Definition { get; set; }

        // GFA_Definition
        public string UpdatedGFA_Definition { get; set; }
        public string UpdatedFunction_of_Area { get; set; }

        // Used in Environmental compliance checker
        public string RedDetail { get; set; }
        public bool isUpdateAutoFill { get; set; } = false;

        // SanFit Checker
        public bool IsRedSFZone { get; set; } = false;
        public bool IsRedToiletType { get; set; } = false;
        public bool IsRedSFOverride { get; set; } = false;

        // UFA Checker
        public bool IsRedUse1 { get; set; } = false;

        // FS Checckert
        public bool IsRedFSRoomName { get; set; } = false;
        public bool IsRedFSOverride { get; set; } = false;
        public bool IsRedFSStaircaseID { get; set; } = false;
        public bool IsRedFSStairFirefightingRescueStairway { get; set; } = false;
        public bool IsRedFSStairPressurised_Staircase { get; set; } = false;
        public bool IsRedFSStairScissorsStair { get; set; } = false;
        public bool IsRedFS_FRC_Compartment { get; set; } = false;


        public string AreaplanName { get; set; }

        [Display(Description = "Name")]
        public string Name { get; set; }

        /// <summary>
        /// Revit element kept with the plan values; no member of this class reads it.
        /// </summary>
        public Element room { get; set; }
        public int ID { get; set; }

        /// <summary>
        /// The setter ignores null and empty input, so once a location is set it can only be
        /// replaced by another non-empty value, never cleared through this property.
        /// ShoppingArcadeLocation, General_Area_ID and Combined_AC_Platform follow the same rule.
        /// </summary>
        [Display(Name = "BUD-GBP-Common-Premises_Location", Description = "Premise Location")]
        public string PermiseLocation
        {
            get { return _permiseLocation; }
            set
            {
                if (value != null && value != string.Empty)
                {
                    _permiseLocation = value;
                }
            }
        }

        [Display(Name = "BUD-GBP-GFA-Shopping_Arcade_Location", Description = "Shopping Arcade Location")]
        public string ShoppingArcadeLocation
        {
            get
            {
                return _ShoppingArcadeLocation;
            }
            set
            {
                if (value != null && value != string.Empty)
                {
                    _ShoppingArcadeLocation = value;
                }
                else
                {
                }
            }
        }
        [Display(Name = "BUD-GBP-Common-Area_ID", Description = "Area ID")]
        public string General_Area_ID
        {
            get
            {
                return _general_Area_ID;
            }
            set
            {
                if (value != null && value != string.Empty)
                {
                    _general_Area_ID = value;
                }
            }
        }


        [Display(Name = "BUD-GBP-GFA-Combined_AC_Platform", Description = "Combined AC Platform")]
        public string Combined_AC_Platform
        {
            get
            {
                return _combined_AC_Platform;
            }
            set
            {
                if (value != null && value != string.Empty)
                {
                    _combined_AC_Platform = value;
                }
            }
        }

        /// <summary>
        /// Unlike the guarded location and ID properties above, this setter takes any value, so
        /// null or empty clears it; MultiplexID behaves the same.
        /// </summary>
        [Display(Name = "BUD-GBP-Common-Premises_ID", Description = "Premise ID")]
        public string PremiseID
        {
            get { return _premisesID; }
            set
            {
                _premisesID = value;
            }
        }


        [Display(Name = "BUD-GBP-Common-Multiplex_ID", Description = "Multiplex ID")]
        public string MultiplexID
        {
            get { return _multiplexID; }
            set
            {
                _multiplexID = value;
            }
        }


        [Display(Name = "BUD-GBP-GFA-Function_of_Area", Description = "Function of Area")]
        public string Function_of_Area
        {
            get { return _function_of_Area; }
            set { _function_of_Area = value; }
        }

        /// <summary>
        /// Typed double, so SetTheValueBasedOnAttributeName with this label needs a boxed double. A
        /// string, such as one from GetParameterValue, must be converted first or SetValue throws.
        /// </summary>
        [Display(Name = "BUD-GBP-GFA-Bonus_GFA_Apportionment_Factor", Description = "Apportionment Factor")]
        public double Apportionment_Factor
        {
            get { return _apportionment_Factor; }
            set { _apportionment_Factor = value; }
        }

        [Display(Name = "BUD-GBP-GFA-Floor_Plate_Area", Description = "Floor Plate Area")]
        public string Floor_Plate_Area
        {
            get { return _floor_Plate_Area; }
            set { _floor_Plate_Area = value; }
        }

        [Display(Name = "BUD-GBP-GFA-GFA_Concession_Definition", Description = "GFA Concession Definition")]
        public string GFA_Concession_Definition
        {
            get { return _gFA_Concession_Definition; }
            set { _gFA_Concession_Definition = value; }
        }


        [Display(Name = "BUD-GBP-GFA-GFA_Concession_2_Definition", Description = "GFA Concession 2 Definition")]
        public string GFA_Concession_2_Definition
        {
            get { return _gFA_Concession_2_Definition; }
            set { _gFA_Concession_2_Definition = value; }
        }


        /// <summary>
        /// Only a Name is given, so the first and last named arguments are the same. The label
        /// therefore also serves as the header for GetTheValueOfParameter and
        /// GetTheColumnHeaderNames. The same holds for the next five properties.
        /// </summary>
        [Display(Name = "BUD-GBP-GFA-GFA_Definition")]
        public string GFA_Definition
        {
            get { return _gFA_Definition; }
            set { _gFA_Definition = value; }
        }


        [Display(Name = "BUD-GBP-UFA-UFA_Definition")]
        public string UFA_Definition
        {
            get { return _uFA_Definition; }
            set { _uFA_Definition = value; }
        }

        [Display(Name = "BUD-GBP-Site-Site_Area_Definition")]
        public string Site_Area_Defination
        {
            get { return _site_Area_Defination; }
            set { _site_Area_Defination = value; }
        }

        [Display(Name = "BUD-GBP-Site-Class_of_Site")]
        public string ClassofSite
        {
            get { return _ClassOfSite; }
            set { _ClassOfSite = value; }
        }

        [Display(Name = "BUD-GBP-Site-Building_Height")]
        public double Building_Heigh
        {
            get { return _building_Heigh; }
            set { _building_Heigh = value; }
        }

        [Display(Name = "BUD-GBP-Site-Mean_Street_Level")]
        public double StreetLevel
        {
            get { return _StreetLevel; }
            set { _StreetLevel = value; }
        }

        [Display(Name = "BUD-GBP-Site-Site_Setback", Description = "Site Setback")]
        public string SiteSetback
        {
            get { return _SiteSetback; }
            set { _SiteSetback = value; }
        }

        /// <summary>
        /// An int, unlike the other numeric values, so a value set by label must be a boxed int.
        /// </summary>
        [Display(Name = "BUD-GBP-Site-Site_Setback_Pass", Description = "Site Setback Pass")]
        public int SiteSetbackPass
        {
            get { return _SiteSetBackPass; }
            set { _SiteSetBackPass = value;}
        }

        [Display(Name = "BUD-GBP-Greenery-Greenery_Definition", Description = "Greenery Definition")]
        public string GreeneryDefinition
        {
            get { return _GreeneryDefinition; }
            set { _GreeneryDefinition = value; }
        }

        [Display(Name = "BUD-GBP-Greenery-Primary_Zone", Description = "Primary Zone")]
        public string PrimaryZone
        {
            get { return _PrimaryZone; }
            set { _PrimaryZone = value; }
        }

        [Display(Name = "BUD-GBP-SC-Site_Coverage_Definition", Description = "Site Coverage Definition")]
        public string SiteCoverageDefinition
        {
            get { return _SiteCoverageDefinition; }
            set { _SiteCoverageDefinition = value; }
        }

        [Display(Name = "BUD-GBP-GFA-Trellis_Location", Description = "Trellis Location")]
        public string GFA_Trellis_Location
        {
            get { return _gFA_Trellis_Location; }
            set { _gFA_Trellis_Location = value; }
        }

        [Display(Name = "BUD-GBP-GFA-Trellis_Location_Type", Description = "Trellis Location Type")]
        public string GFA_Trellis_Location_Type
        {
            get { return _gFA_Trellis_Location_Type; }
            set { _gFA_Trellis_Location_Type = value; }
        }

        /// <summary>
        /// This label is absent from ParameterNames, so the indexer returns null for it even though
        /// SetTheValueBasedOnAttributeName finds this property. GFA_Trellis_Location_Type and
        /// SiteSetbackPass are the same.
        /// </summary>
        [Display(Name = "BUD-GBP-GFA-Carpark_Zone", Description = "Carpark Zone")]
        public string Carpark_Zone
        {
            get { return _carpark_zone; }
            set { _carpark_zone = value; }
        }

        [Display(Name = "BUD-GBP-GFA-Trellis_Garden", Description = "Trellis Garden")]
        public string GFA_Trellis_Garden
        {
            get { return _gFA_Trellis_Garden; }
            set { _gFA_Trellis_Garden = value; }
        }

        [Display(Name = "BUD-GBP-GFA-Trellis_Roof", Description = "Trellis Roof")]
        public string GFA_Trellis_Roof
        {
            get { return _gFA_Trellis_Roof; }
            set { _gFA_Trellis_Roof = value; }
        }
        /// <summary>
        /// The attribute is separated from the property by a blank line but still applies to it;
        /// the same is true of the other attributes written this way.
        /// </summary>
        [Display(Name = "BUD-GBP-GFA-AHU_Serving_Zone", Description = "Air Handling Unit Serving Zone")]

        public string Air_Handling_Unit_Serving_Zone
        {
            get
            {
                return _air_Handling_Unit_Serving_Zone;
            }
            set
            {
                _air_Handling_Unit_Serving_Zone = value;
            }

        }

        /// <summary>
        /// The label lookup uses this Name exactly as written, and it is not one of the
        /// ParameterNames entries.
        /// </summary>
        [Display(Name = "FlexibleSiteCoverageSimpliedHeight", Description = "Flexible SiteCoverage Simplified Height")]

        public double FlexibleSiteCoverageSimplifiedHeight
        {
            get
            {
                return _FlexibleSiteCoverageSimplifiedHeight;
            }
            set
            {
                _FlexibleSiteCoverageSimplifiedHeight = value;
            }
        }

        /// <summary>
        /// GetLevelwAObj reads this level and its Elevation, so it must be set on every item passed
        /// there.
        /// </summary>
        public Level Level { get; set; }

        /// <summary>
        /// LevelName and Elevation share the header "Level". GetTheValueOfParameter("Level")
        /// returns whichever of the two reflection lists first, and SetTheValueBasedOnAttributeName
        /// with "Level" targets both.
        /// </summary>
        [Display(Description = "Level")]

        public string LevelName { get; set; }

        [Display(Description = "Level")]
        public double Elevation { get; set; }

        public double NoofFlat { get; set; }
        [Display(Description = "Flat Count")]
        public double FlatCount
        {
            get; set;
        }

        [Display(Description = "Area (m²)")]
        public double RoomArea { get; set; }

        [Display(Description = "Accountable GFA area (m²)")]
        public double AccountableGFA { get; set; }

        /// <summary>
        /// ExemptArea sums this value per concession number, multiplied by NoofStory except for
        /// concession 18.
        /// </summary>
        [Display(Description = "Exempted GFA area (m²)")]
        public double ExemptedGFAarea { get; set; }

        /// <summary>
        /// Storeys times room area, worked out on each read: 2 storeys of 123.45 m² give 246.9 m².
        /// It has no setter, so the label helpers can read it but not set it.
        /// </summary>
        [Display(Description = "total MiC floor area (m²)")]
        public double Total_MiC
        {
            get { return this.NoofStory * RoomArea; }
        }

        /// <summary>
        /// A tenth of Total_MiC, rounded to three decimals with Math.Round's default
        /// round-half-to-even rule. For 246.9 m² it gives 24.69.
        /// </summary>
        [Display(Description = "10% of the MiC Floor Area (m²)")]
        public double Total_MiC10PercntageVal
        {
            get { return Math.Round(0.1 * Total_MiC, 3); }
        }



        [Display(Name = "BUD-GBP-UFA-Use_1", Description = "Use 1")]
        public string Use_1
        {
            get { return _use_1; }
            set { _use_1 = value; }
        }

        [Display(Name = "BUD-GBP-UFA-Use_2", Description = "Use 2")]
        public string Use_2
        {
            get { return _use_2; }
            set { _use_2 = value; }
        }

        [Display(Name = "BUD-GBP-SanFit-SF_Zone", Description = "SF Zone")]
        public string SF_zone
        {
            get { return _sf_zone; }
            set { _sf_zone = value; }
        }

        [Display(Name = "BUD-GBP-SanFit-Toilet_Type", Description = "Toilet Type")]
        public string Toilet_Type
        {
            get { return _toilet_type; }
            set { _toilet_type = value; }
        }

        [Display(Name = "BUD-GBP-SanFit-Overriding_Person_Count", Description = "SanFit Overriding Person Count")]
        public double SF_Overriding_Person_Count
        {
            get { return _sf_overriding_person_count; }
            set { _sf_overriding_person_count = value; }
        }

        [Display(Name = "BUD-GBP-SanFit-Overriding_Occupancy_Factor", Description = "SanFit Overriding Occupancy Factor")]
        public double SF_Overriding_Occupancy_Factor
        {
            get { return _sf_overriding_occupancy_factor; }
            set { _sf_overriding_occupancy_factor = value; }
        }

        [Display(Name = "BUD-GBP-SanFit-Overriding_Male_to_Female_Ratio", Description = "SanFit Overriding Male to Female Ratio")]
        public string SF_Overriding_Male_to_Female_Ratio
        {
            get { return _sf_overriding_male_to_female_ratio; }
            set { _sf_overriding_male_to_female_ratio = value; }
        }

        [Display(Name = "BUD-GBP-FS-MOE-Overriding_Person_Count", Description = "MOE Overriding Person Count")]
        public double FS_MOE_Overriding_Person_Count
        {
            get { return _moe_overriding_person_count; }
            set { _moe_overriding_person_count = value; }
        }

        [Display(Name = "BUD-GBP-FS-FRC-Compartment", Description = "FRC Compartment")]
        public string FS_FRC_Compartment
        {
            get { return _frc_compartment; }
            set { _frc_compartment = value; }
        }

        [Display(Name = "BUD-GBP-FS-MOE-Exit_Route_Width", Description = "MOE Exit Route Width")]
        public double FS_MOE_Exit_Route_Width
        {
            get { return _moe_exit_route_width; }
            set { _moe_exit_route_width = value; }
        }

        [Display(Name = "BUD-GBP-FS-MOE-Staircase_ID", Description = "MOE Staircase ID")]
        public string FS_MOE_Staircase_ID
        {
            get { return _moe_staircase_id; }
            set { _moe_staircase_id = value; }
        }
        [Display(Name = "BUD-GBP-FS-Stair-Scissors_Staircase", Description = "Stair Scissors Stair")]

        public string FS_Stair_Scissors_Stair
        {
            get
            {
                return _stair_scissors_stair;
            }
            set
            {
                _stair_scissors_stair = value;
            }
        }
        [Display(Name = "BUD-GBP-FS-Stair-Pressurised_Staircase", Description = "Stair Pressurised Staircase")]

        public string FS_Stair_Pressurised_Staircase
        {
            get
            {
                return _stair_pressurised_staircase;
            }
            set
            {
                _stair_pressurised_staircase = value;
            }
        }
        [Display(Name = "BUD-GBP-FS-Stair-Firefighting_and_Rescue_Stairway", Description = "Stair Firefighting and Rescue Staircase")]

        public string FS_Stair_Firefighting_and_Rescue_Staircase
        {
            get
            {
                return _stair_firefighting_and_rescue_staircase;
            }
            set
            {
                _stair_firefighting_and_rescue_staircase = value;
            }
        }

        /// <summary>
        /// Builds a new list on every call, so callers may add or remove entries freely. The list
        /// is kept apart from the Display names: some entries here, such as the Exit_Door and
        /// Sprinkler labels, belong to no property of this class.
        /// </summary>
        public static List<string> ParameterNames()
        {
            List<string> paraNames = new List<string>()
            {
               "BUD-GBP-Common-Premises_ID",
                "BUD-GBP-Common-Multiplex_ID",
                "BUD-GBP-Common-Area_ID",
                "BUD-GBP-Common-Premises_Location",
                "BUD-GBP-GFA-Function_of_Area",
                "BUD-GBP-GFA-Floor_Plate_Area",
                "BUD-GBP-GFA-GFA_Definition",
                "BUD-GBP-GFA-GFA_Concession_Definition",
                "BUD-GBP-GFA-Trellis_Location",
                "BUD-GBP-GFA-Trellis_Garden",
                "BUD-GBP-GFA-Trellis_Roof",
                "BUD-GBP-UFA-UFA_Definition",
                "BUD-GBP-GFA-GFA_Concession_2_Definition",
                "BUD-GBP-GFA-Bonus_GFA_Apportionment_Factor",
                "BUD-GBP-Site-Site_Area_Definition",
                "BUD-GBP-Site-Building_Height",
                "BUD-GBP-GFA-Combined_AC_Platform",
                "BUD-GBP-GFA-AHU_Serving_Zone",
                "BUD-GBP-Site-Class_of_Site",
                "BUD-GBP-Site-Mean_Street_Level",
                "BUD-GBP-SC-Site_Coverage_Definition",
                "BUD-GBP-SC-Application_of_PNAP_APP-132",
                "BUD-GBP-GFA-Shopping_Arcade_Location",
                "BUD-GBP-Site-Site_Setback",
                "BUD-GBP-Greenery-Greenery_Definition",
                "BUD-GBP-Greenery-Primary_Zone",
                "BUD-GBP-SanFit-SF_Zone",
                "BUD-GBP-SanFit-Toilet_Type",
                "BUD-GBP-SanFit-Overriding_Person_Count",
                "BUD-GBP-SanFit-Overriding_Occupancy_Factor",
                "BUD-GBP-SanFit-Overriding_Male_to_Female_Ratio",
                "BUD-GBP-UFA-Use_1",
                "BUD-GBP-UFA-Use_2",
                "BUD-GBP-FS-MOE-Overriding_Person_Count",
                "BUD-GBP-FS-FRC-Compartment",
                "BUD-GBP-FS-MOE-Exit_Route_Width",
                "BUD-GBP-FS-MOE-Exit_Door",
                "BUD-GBP-FS-FRC-Sprinkler_Protected",
                "BUD-GBP-FS-MOE-Staircase_ID",
                "BUD-GBP-FS-FRC-Sprinkler_Both_Side",
                "BUD-GBP-FS-FRC-FRC-Fire_Rated_Paint",
                "BUD-GBP-FS-MOE-Exit_Door_Smoke_Seal",
                "BUD-GBP-FS-MOE-Exit_Door_Vision_Panel",
                "BUD-GBP-FS-Stair-Scissors_Staircase",
                "BUD-GBP-FS-Stair-Pressurised_Staircase",
                "BUD-GBP-FS-Stair-Firefighting_and_Rescue_Stairway",
                "BUD-GBP-FS-FRC_FRR",
            };

            return paraNames;
        }
        /// <summary>
        /// SetTheValueBasedOnAttributeName
        /// </summary>
        /// <param name="aobj"></param>
        /// <param name="val"></param>
        /// <param name="attrName"></param>
        /// <returns></returns>
        public static AreaObject SetTheValueBasedOnAttributeName(AreaObject aobj, object val, string attrName)
        {
            // Walks every public property and assigns val to each one whose attribute's first
            // named argument equals attrName. With a Name-and-Description Display attribute, the
            // first is the Name, so this matches the shared-parameter label; for example,
            // "BUD-GBP-UFA-Use_1" sets Use_1.
            //use reflection to read all the properties
            System.Reflection.PropertyInfo[] properties = aobj.GetType().GetProperties();
            foreach (PropertyInfo prop in properties)
            {

                // FirstOrDefault on an attribute with no named arguments yields a default argument
                // whose value is null, and ToString on it throws. Every attribute placed on a
                // property of this class therefore needs at least one named argument. Properties
                // with no attributes simply never match.
                IEnumerable<CustomAttributeData> dis = prop.CustomAttributes.Where(s =>
                    s.NamedArguments.FirstOrDefault().TypedValue.Value.ToString() == attrName);

                if (dis.Any())
                {
                    // There is no break, so every matching property gets val, and val must fit
                    // each property's type or SetValue throws. An unmatched label changes nothing
                    // and still returns the same instance.
                    prop.SetValue(aobj, val);
                    
                }
            }
            return aobj;
        }

        /// <summary>
        /// Reads by header rather than by label: it compares the last named argument, which is the
        /// Description when both are given, so "Use 1" returns Use_1's value. It stops at the first
        /// match in reflection order.
        /// </summary>
        public static string GetTheValueOfParameter(AreaObject aobj, string HeaderNames)
        {
            //use reflection to read all the properties
            System.Reflection.PropertyInfo[] properties = aobj.GetType().GetProperties();
            foreach (PropertyInfo prop in properties)
            {

                IEnumerable<CustomAttributeData> dis = prop.CustomAttributes.Where(s =>
                    s.NamedArguments.LastOrDefault().TypedValue.Value.ToString() == HeaderNames);

                if (dis.Any())
                {
                    // A matching property whose value is null yields null here, while no match at
                    // all yields an empty string, so callers can tell the two apart.
                    return prop.GetValue(aobj)?.ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// Maps property names to their headers index by index, so the result has one entry per
        /// input name, in the same order.
        /// </summary>
        public static List<string> GetTheColumnHeaderNames(List<string> PropertyNames)
        {
            List<string> ColumnHeaderNames = new List<string>();

            foreach (string prop in PropertyNames)
            {
                // GetProperty returns null for a name that is not on AreaObject, and the next call
                // then throws, so every input must be an exact public property name. A fresh
                // AreaObject is created per name only to reach its type.
                IEnumerable<string> dis = new AreaObject().GetType().GetProperty(prop).CustomAttributes.Select(s => s.NamedArguments?.LastOrDefault().TypedValue.Value.ToString());

                // Takes the first attribute's last named argument: the Description, or the Name
                // when it is the only one. A property with no attribute, such as ID or FinalSC,
                // adds null.
                ColumnHeaderNames.Add(dis?.FirstOrDefault());
            }
            return ColumnHeaderNames;
        }


        /// <summary>
        /// Returns the first named argument of the first attribute on the named property, which is
        /// the Display Name wherever one is given.
        /// </summary>
        public static string GetTheValueOfDisplayAttribute(AreaObject aobj, string NameofTheProperty)
        {
            //use reflection to read all the properties
            IEnumerable<PropertyInfo> propertyinfo = aobj.GetType().GetProperties().Where(s => s.Name == NameofTheProperty);
            foreach (PropertyInfo prop in propertyinfo)
            {

                IEnumerable<CustomAttributeNamedArgument> dis = prop.CustomAttributes.Select(s => s.NamedArguments.FirstOrDefault());
                if (dis.Any())
                {
                    var NamedVal = dis.FirstOrDefault();
                    // The bare value of the argument, such as the label itself, not the
                    // Name = "..." form that ToString on the argument gives. An unknown property
                    // name, or a property with no attributes, falls through to an empty string.
                    return NamedVal.TypedValue.Value?.ToString();
                }
            }
            return "";
        }
        /// <summary>
        /// To get Levels from the Area Object objects
        /// </summary>
        /// <param name="AObjs"></param>
        /// <returns></returns>
        public static IEnumerable<Level> GetLevelwAObj(IEnumerable<AreaObject> AObjs) 
        {
            // RevitLvComparer decides which levels count as the same for Distinct.
            RevitLvComparer comparer = new RevitLvComparer();

            // A lazy query: nothing is read until the result is enumerated, so changes to the
            // items before then are seen. Levels come out lowest elevation first.
            return AObjs.Select(n => n.Level).Distinct(comparer).OrderBy(y => y.Elevation);
            
        }
        /// <summary>
        /// To get parameter values
        /// </summary>
        /// <param name="Ele"></param>
        /// <param name="ParaName"></param>
        /// <param name="ParaExist"></param>
        /// <returns></returns>
        public static string GetParameterValue(Element Ele, string ParaName, bool ParaExist = true) 
        {
            // With ParaExist false, the element is not touched and an empty string comes back, so
            // a caller that already knows the parameter is absent skips the lookup.
            if (ParaExist)
            {
                // LookupParameter finds the parameter by name and gives null when the element has
                // none, so the result is null rather than empty in that case.
                return Ele.LookupParameter(ParaName)?.AsString();
            }
            else
            {
               return "";
            }
        }


        /// <summary>
        /// To get the exempted area for a GFA concession number
        /// </summary>
        /// <param name="ExemptAreas"></param>
        /// <param name="ConcessionNo"></param>
        /// <returns></returns>
        public static double ExemptArea(IEnumerable<AreaObject> ExemptAreas, string ConcessionNo)
        {
            // A null or empty collection returns 0 before ConcessionNo is examined, so a null
            // ConcessionNo throws only when there are items.
            if (ExemptAreas != null && ExemptAreas.Any())
            {
                var leadingNumber = ConcessionNo;
                char dot = '.';

                // Normalises the number to a two-digit form. Only the part before the first dot is
                // measured, and when it is one character a 0 is put in front of the whole string:
                // "5" becomes "05" and "5.1" becomes "05.1", while "12" and "12.3" stay as they
                // are. An empty string has length 0 and stays unpadded.
                if (ConcessionNo.Contains(dot))
                {
                    leadingNumber = ConcessionNo.Split(dot)[0];
                }

                if (leadingNumber.Length==1)
                {
                    ConcessionNo = "0" + ConcessionNo;
                }

                // Matches on the text before the first space of GFA_Concession_Definition, so a
                // definition starting "05.1 " matches "5.1". Every item must have a non-null
                // definition or Split throws. The query is lazy, so Any and Sum each run it again.
                var SelectedAObjs = ExemptAreas.Where(n=>n.GFA_Concession_Definition.Split(' ').FirstOrDefault()==ConcessionNo);
                if (SelectedAObjs.Any())
                {
                    // Only the exact string "18" takes this branch, so "18.1" is still multiplied
                    // by storeys.
                    if (ConcessionNo=="18")
                    {
                       return SelectedAObjs.Sum(n => n.ExemptedGFAarea);
                    }
                    else
                    {
                       // Example: items of 10 m² over 3 storeys and 5 m² over 1 storey give 10 × 3
                       // + 5 × 1 = 35 m². Under concession 18, the same items give 15 m².
                       return SelectedAObjs.Sum(n => n.ExemptedGFAarea * n.NoofStory);
                    }
                }
                else
                {
                    // No item with this number gives 0, the same result as an empty collection.
                    return 0;
                }
                
            }
            else
            {
                return 0;
            }
        }


    }

}
