/*
 * Supplies the fixed text that the add-in's checks compare against: option labels for area,
 * concession, site, greenery and sanitary-fitment classifications, parameter and family names, and
 * colour-diagram hatch names. Nothing is computed here beyond assembling lists, and every member
 * is an instance field, so a caller creates a Parameters object and reads from it. Field
 * initializers set each single string first, and the constructor then builds the lists that reuse
 * those strings. Any code that compares these values with text stored in a model depends on exact
 * spelling, including number prefixes, case, spacing and punctuation.
 */
using System.Collections.Generic;

namespace MiroVel.Model.Parameters
{
    /// <summary>
    /// Declared without an access modifier, so it is internal to the assembly. It has no static
    /// members, so each reader needs an instance, and each instance allocates its own copies of
    /// every list. readonly fixes which list object a field refers to once construction ends, but
    /// not that list's contents, so an Add or Remove by one caller changes only that instance.
    /// </summary>
    class Parameters
    {
        /// <summary>
        /// BalUPvalues and CarParkValues have no initializer and are null until the constructor
        /// assigns them. The constructor always assigns both, so they are never null on a
        /// constructed object.
        /// </summary>
        public readonly List<string> BalUPvalues;
        /// <summary>
        /// The constructor builds this from the three "01" carpark concession fields further down,
        /// so editing those fields changes this list as well.
        /// </summary>
        public readonly List<string> CarParkValues;
        public readonly string OfficeValue = "Office";
        /// <summary>
        /// The three "18 Larger lift shaft" labels differ only in the use after the dash. The
        /// constructor groups Hotel with Office in NonDomLSValues and Hotel with Domestic in
        /// DomHotelLSValues, so the hotel label belongs to both groups.
        /// </summary>
        public readonly string LSDomValue = "18 Larger lift shaft - Domestic";
        public readonly string LSOfficeValue = "18 Larger lift shaft - Office";
        public readonly string LSHotelValue = "18 Larger lift shaft - Hotel";
        /// <summary>
        /// The empty list created here is discarded when the constructor assigns a new list to this
        /// field. C# allows that because a readonly field can still be assigned inside a
        /// constructor, so callers only ever see the constructor's list. The same applies to
        /// DomHotelLSValues and the three greenery lists.
        /// </summary>
        public readonly List<string> NonDomLSValues = new List<string>();
        public readonly List<string> DomHotelLSValues = new List<string>();


        /// <summary>
        /// The four domestic labels split differently for each authority. The BD inclusion list
        /// holds plain domestic area plus the area disregarded only for LandsD, because the BD
        /// count still includes that area. For example, "Domestic area to be disregarded from
        /// LandsD GFA calculations only" is in this list and in LNDDomExemptAreavalues, but not in
        /// DomExemptAreavalues or LNDDomGFAvalues.
        /// </summary>
        public readonly List<string> DomGFAvalues = new List<string> { 
            "Domestic area", "Domestic area to be disregarded from LandsD GFA calculations only"
        };
        /// <summary>
        /// This mirrors DomGFAvalues for LandsD: plain domestic area plus the area disregarded only
        /// for BD. Together with LNDDomExemptAreavalues, it places each of the four domestic labels
        /// in exactly one of the two LandsD lists.
        /// </summary>
        public readonly List<string> LNDDomGFAvalues = new List<string> { 
            "Domestic area", "Domestic area to be disregarded from BD GFA calculations only"
        };

        /// <summary>
        /// The non-domestic counterpart of DomGFAvalues, built on the same pattern: plain area plus
        /// the area disregarded only for the other authority.
        /// </summary>
        public readonly List<string> NonDomGFAvalues = new List<string> {
            "Non-domestic area", "Non-domestic area to be disregarded from LandsD GFA calculations only"
        };
        /// <summary>
        /// The non-domestic counterpart of LNDDomGFAvalues. It includes the BD-only disregarded
        /// label because LandsD still counts that area.
        /// </summary>
        public readonly List<string> LNDNonDomGFAvalues = new List<string> {
            "Non-domestic area", "Non-domestic area to be disregarded from BD GFA calculations only"
        };
        /// <summary>
        /// The BD exemption list holds the label disregarded for both authorities plus the BD-only
        /// label. Paired with DomGFAvalues, each domestic label lands in exactly one of the two BD
        /// lists. For example, "Domestic area" is included and never exempt.
        /// </summary>
        public readonly List<string> DomExemptAreavalues = new List<string>
        {
            "Domestic area to be disregarded from GFA calculations",
            "Domestic area to be disregarded from BD GFA calculations only"
        };
        /// <summary>
        /// The LandsD exemption list holds the label disregarded for both authorities plus the
        /// LandsD-only label, which is the complement of LNDDomGFAvalues over the four domestic
        /// labels.
        /// </summary>
        public readonly List<string> LNDDomExemptAreavalues = new List<string>
        {
            "Domestic area to be disregarded from GFA calculations",
            "Domestic area to be disregarded from LandsD GFA calculations only"
        };
        /// <summary>
        /// The non-domestic BD exemption list, the complement of NonDomGFAvalues over the four
        /// non-domestic labels.
        /// </summary>
        public readonly List<string> NonDomExemptAreavalues = new List<string>
        {
            "Non-domestic area to be disregarded from GFA calculations",
            "Non-domestic area to be disregarded from BD GFA calculations only"
        };
        /// <summary>
        /// The non-domestic LandsD exemption list, the complement of LNDNonDomGFAvalues.
        /// </summary>
        public readonly List<string> LNDNonDomExemptAreavalues = new List<string>
        {
            "Non-domestic area to be disregarded from GFA calculations",
            "Non-domestic area to be disregarded from LandsD GFA calculations only"
        };
        /// <summary>
        /// These single labels repeat entries of the exemption lists above as separate literals.
        /// Changing the wording in one place does not change the other, so the two must be kept in
        /// step.
        /// </summary>
        public readonly string DomExemptAreavalue = "Domestic area to be disregarded from GFA calculations";
        public readonly string NonDomExemptAreavalue = "Non-domestic area to be disregarded from GFA calculations";
        public readonly string LandsDDomExemptAreavalue = "Domestic area to be disregarded from LandsD GFA calculations only";
        public readonly string LandsDNonDomExemptAreavalue = "Non-domestic area to be disregarded from LandsD GFA calculations only";

        //Concessions
        public readonly string BalConcessionValue = "05 Balcony";
        /// <summary>
        /// The constructor combines the balcony and utility-platform labels with their "covered
        /// area underneath" variants to form BalUPvalues. "05 Balcony" and "12 Utility platform"
        /// also appear as separate literals in ConcessionsWithCap, SCstobeModified and
        /// autofillGFAConcessionDefinitionValue.
        /// </summary>
        public readonly string UPConcessionValue = "12 Utility platform";
        public readonly string UnderBalConcessionValue = "05 Covered area underneath Balcony";
        public readonly string UnderUPConcessionValue = "12 Covered area underneath Utility Platform";
        /// <summary>
        /// Unlike the numbered labels, these three are short phrases beginning with "in". None of
        /// them contains another as a substring, so a containment test for one never also matches
        /// another.
        /// </summary>
        public readonly string InBalcony = "in Balcony";
        public readonly string InUP = "in Utility Platform";
        public readonly string InBalconyUP = "in combined Balcony and Utility Platform";

        //Site Area
        public readonly string SiteAreaValue = "Site Area";
        /// <summary>
        /// This deduction label is the second entry of Sitevalues.
        /// </summary>
        public readonly string SiteAreaDeductValue = "Area to be deducted from site area under B(P)R 23(2)(a)";
        /// <summary>
        /// Written as literals rather than references to SiteAreaValue and SiteAreaDeductValue,
        /// because a C# field initializer cannot read another instance field. That is also why
        /// every list built from other fields is filled in the constructor instead.
        /// </summary>
        public readonly List<string> Sitevalues = new List<string> { "Site Area", "Area to be deducted from site area under B(P)R 23(2)(a)" };

        //Site Setback
        public readonly List<string> SiteSetBackvalues = new List<string> { "Setback for domestic buildings under PNAP APP-132", "Setback for non-domestic buildings under PNAP APP-132" };

        //Site Coverage
        public readonly string NonDomSCvalue = "Area for non-domestic site coverage calculations";
        /// <summary>
        /// The four site-coverage labels are not capitalised the same way: this one has
        /// "Non-Domestic" while NonDomSCvalue has "non-domestic". An exact, case-sensitive
        /// comparison must use each label as written.
        /// </summary>
        public readonly string NonDomSCDeductvalue = "Non-Domestic site coverage deducted from calculations";
        public readonly string DomSCvalue = "Area for domestic site coverage calculations";
        public readonly string DomSCDeductvalue = "Domestic site coverage deducted from calculations";
        /// <summary>
        /// Starts empty and receives 25 literal labels from Add calls in the constructor. Some of
        /// them match fields here (for example the 02.3 rooms, the lift shafts, 05, 12 and 26), and
        /// others exist only in this list, so editing a field does not update its copy here.
        /// </summary>
        public readonly List<string> ConcessionsWithCap = new List<string>();

        //BPR42
        public readonly string MiCvalue = "38 MiC floor area - 10% concession";
        /// <summary>
        /// The BPR42 group holds the MiC concession label, used in Concessions2WithCap, and the
        /// dedication labels numbered 35 and 37.
        /// </summary>
        public readonly string Dedicationvalue = "35 Dedication for use as public passage with GFA exemption";
        /// <summary>
        /// The two "37" labels differ only in floor level: ground floor, including surrendered
        /// area, versus other floor levels.
        /// </summary>
        public readonly string BonusGFvalue = "37 Dedication or surrendered area for use as public passage at G/F with bonus";
        public readonly string BonusOthervalue = "37 Dedication for use as public passage at other floor levels with bonus";
        /// <summary>
        /// Filled in the constructor with the 05 balcony, 12 utility platform and 28 A/C platform
        /// labels, written as literals.
        /// </summary>
        public readonly List<string> SCstobeModified = new List<string>();

        //Concession for UFA check
        public readonly string WiderCorridorValue = "06 Wider common corridor and lift lobby for residential buildings";

        /// <summary>
        /// These are bare terms, not full option labels. Among the labels in this class, only
        /// MiCvalue contains one of them with the same case and spacing: "Skygarden" and "Podium
        /// garden" do not appear in the 07 and 08 labels as written.
        /// </summary>
        public readonly List<string> FloorPlateAreavalues = new List<string>
        {
            "MiC", "Skygarden", "Podium garden"
        };

        //UFA and ASA
        public readonly List<string> UFSvalues = new List<string> {
            "Non-Domestic (Office and Shopping Arcade)", "Non-Domestic (Industrial)", "Non-Domestic (Others)", "Domestic", "UFS (Kitchen)"
        };
        /// <summary>
        /// The same four categories as UFSvalues, without "UFS (Kitchen)". The single-label fields
        /// below hold the same text as separate literals.
        /// </summary>
        public readonly List<string> UFAvalues = new List<string> {
            "Non-Domestic (Office and Shopping Arcade)", "Non-Domestic (Industrial)", "Non-Domestic (Others)", "Domestic"
        };
        /// <summary>
        /// The domestic subset of UFSvalues: the domestic category plus the kitchen entry.
        /// </summary>
        public readonly List<string> DomUFSvalues = new List<string>
        {
            "Domestic", "UFS (Kitchen)"
        };
        /// <summary>
        /// Each of these five single labels equals one entry of UFSvalues.
        /// </summary>
        public readonly string UFANonDomOfficeShopValue = "Non-Domestic (Office and Shopping Arcade)";
        public readonly string UFANonDomIndustrialValue = "Non-Domestic (Industrial)";
        public readonly string UFANonDomOtherValue = "Non-Domestic (Others)";
        public readonly string UFADomValue = "Domestic";
        public readonly string UFSDomKitchenValue = "UFS (Kitchen)";

        /// <summary>
        /// These two labels equal the entries of SiteSetBackvalues, where the domestic label comes
        /// first.
        /// </summary>
        public readonly string SetbackNonDomValue = "Setback for non-domestic buildings under PNAP APP-132";
        public readonly string SetbackDomValue = "Setback for domestic buildings under PNAP APP-132";

        /// <summary>
        /// The "16" concession label, also listed in autofillGFAConcessionDefinitionValue.
        /// </summary>
        public readonly string CoverPlaygroundValue = "16 Covered landscaped and play area";

        //Hotel + BOH/FOH
        public readonly string HotelBoHValue = "04 Hotel BOH";
        /// <summary>
        /// HotelBoHValue is the "04" concession label, and HotelBOHConcessionValue holds the same
        /// text. The three labels from here on are function-of-area values that reappear as
        /// literals in FunctionOfArea, and the FOH and accountable BOH labels also appear in
        /// CheckCaseFunctionofArea.
        /// </summary>
        public readonly string HotelBoHAccGFAValue = "Hotel BOH (GFA accountable)";
        public readonly string HotelFoHValue = "Hotel FOH";
        public readonly string HotelDomAcmValue = "Hotel Accountable GFA (Domestic accommodation)";

        //Concession for setback
        public readonly string Concession09AcousticFinValue = "09 Acoustic fin";
        /// <summary>
        /// The setback concession group pairs the 09 acoustic fin and 13 noise barrier labels with
        /// two "17 Trellis" labels that differ only in Common or Private.
        /// </summary>
        public readonly string Concession13NoiseBarrierValue = "13 Noise barrier";
        public readonly string Concession17TrellisCommonValue = "17 Trellis - Common";
        public readonly string Concession17TrellisPrivateValue = "17 Trellis - Private";

        //Cross Check 16
        public readonly string Concession24VoidArcadeValue = "24 High headroom/void in shopping arcade";
        /// <summary>
        /// A single long label. Any comparison needs the whole sentence, including every comma, to
        /// match exactly.
        /// </summary>
        public readonly string Concession24VoidOtherValue = "24 High headroom/void in front of cinema and theatre balcony, in banking hall, cockloft for storage within ground storey in single-staircase building, auditorium, sporting hall, school hall and religious institution having operational justifications";

        //Cross checking on Green Concessions2
        public readonly string Concession28ACPlatformValue = "28 A/C platform in/underneath combined Balcony and/or UP";
        /// <summary>
        /// The two "26" void labels also appear as literals in ConcessionsWithCap. The "28" label
        /// just above reads "in/underneath", which is different text from the "28 A/C platform in
        /// combined Balcony and/or UP" entries in SCstobeModified and the autofill list.
        /// </summary>
        public readonly string Concession26VoidDuplexValue = "26 Void in duplex domestic flat";
        public readonly string Concession26VoidHouseValue = "26 Void in house";
        public readonly string Concession29OtherProjectionValue = "29 Other projection not covered in paragraph 3(b) and (c) of PNAP APP-19";
        public readonly string Concession15ResidentRecreationalFacilitiesValue = "15 Residential recreational facilities including void, plant room, swimming pool filtration plant room, covered walkway, etc. serving solely the recreational facilities";
        /// <summary>
        /// The 07 and 08 garden concessions each come as a greenery and a non-greenery label that
        /// differ only in the bracketed suffix.
        /// </summary>
        public readonly string Concession07SkyGardenNonGreeneryValue = "07 Communal sky garden (non-greenery area)";
        public readonly string Concession07SkyGardenGreeneryValue = "07 Communal sky garden (greenery area)";
        public readonly string Concession08PodiumGardenNonGreeneryValue = "08 Communal podium garden for non-residential buildings (non-greenery area)";
        public readonly string Concession08PodiumGardenGreeneryValue = "08 Communal podium garden for non-residential buildings (greenery area)";
        public readonly string Concession023ACPlantRoomValue = "02.3 A/C plant room";
        /// <summary>
        /// The same text as AHUConcessionValue. Both 02.3 room labels are also in
        /// ConcessionsWithCap and the autofill list.
        /// </summary>
        public readonly string Concession023AHURoomValue = "02.3 AHU room";

        //CarPark Cross Check Under A24
        public readonly string Concession023NonMandatoryPlantRoomValue = "02.3 other Non-mandatory/non-essential plant rooms disregarded under B(P)R 23(3)(b)";
        /// <summary>
        /// These three "01" labels become CarParkValues in the constructor. The 02.3 non-mandatory
        /// plant room label just above also appears as a literal in ConcessionsWithCap.
        /// </summary>
        public readonly string Concession01Carpark100PercentValue = "01 carpark, loading/unloading areas and driveway that are 100% disregarded";
        public readonly string Concession01Carpark50PercentValue = "01 carpark, loading/unloading areas and driveway that are 50% disregarded";
        public readonly string Concession01CarparkProRataPercentValue = "01 driveway/carpark ancillary areas that are disregarded on pro rata";

        //Greenery
        public readonly string GreeneryPrimaryZoneValue = "Primary Zone";
        /// <summary>
        /// The zone labels combine primary or non-primary zone with a second condition.
        /// </summary>
        public readonly string GreeneryNonPrimaryZoneValue = "Non Primary Zone";
        public readonly string GreeneryNonPrimaryZoneandUncoveredCommunalRoofValue = "Non Primary Zone and uncovered communal roof";
        public readonly string GreeneryNonPrimaryZoneandnonUncoveredCommunalRoofValue = "Non Primary Zone and non uncovered communal roof";
        /// <summary>
        /// The escaped quotes mean the stored label itself contains double-quote characters around
        /// "carpark spaces or loading/unloading areas", and a matching value must include them.
        /// </summary>
        public readonly string GreeneryPrimaryZoneandCarParkValue = "Primary Zone and \"carpark spaces or loading/unloading areas\"";
        public readonly string GreeneryNonPrimaryZoneandCarParkValue = "Non Primary Zone and \"carpark spaces or loading/unloading areas\"";
        public readonly string GreeneryPrimaryZoneandExceptCarParkValue = "Primary Zone and except \"carpark spaces or loading/unloading areas\"";
        public readonly string GreeneryNonPrimaryZoneandExceptCarParkValue = "Non Primary Zone and except \"carpark spaces or loading/unloading areas\"";
        /// <summary>
        /// These eight greenery kinds are the pool from which the constructor builds the three
        /// greenery lists below.
        /// </summary>
        public readonly string GreeneryValueUncoveredGreeneryArea = "Uncovered Greenery Area";
        public readonly string GreeneryValueCoveredGreeneryArea = "Covered Greenery Area accessible to public, occupiers or visitors from adjoining open space";
        public readonly string GreeneryValueWaterFeatures = "Water Features";
        public readonly string GreeneryValueGrassPaving = "Grass Paving";
        public readonly string GreeneryValuePlantersalongtheperimeterofanInaccessibleRoof = "Planters on an inaccessible roof";
        public readonly string GreeneryValueVerticalGreening = "Vertical Greening";
        public readonly string GreeneryValueLandscapetreatedGreeningonSlopesRetainingStructureswithGradientsteeperthan45degree = "Landscape-treated Greening on slopes/retaining structures with gradient steeper than 45 degree";
        public readonly string GreeneryValueProjectingplanters = "Projecting planters meeting the criteria under paragraphs 1(ii) or 1(iii) in Appendix D of PNAP APP-152";
        /// <summary>
        /// The constructor fills this with all eight greenery kinds.
        /// </summary>
        public readonly List<string> GreeneryValues = new List<string>();
        /// <summary>
        /// The constructor fills this with four kinds: covered greenery, water features, grass
        /// paving and inaccessible-roof planters. Vertical greening, slope greening, projecting
        /// planters and uncovered greenery are absent.
        /// </summary>
        public readonly List<string> Greenery50Values = new List<string>();
        /// <summary>
        /// The constructor fills this with six kinds: every greenery kind except uncovered greenery
        /// area and projecting planters. For example, vertical greening is in this list and in
        /// GreeneryValues, but not in Greenery50Values.
        /// </summary>
        public readonly List<string> GreeningFeatureValues = new List<string>();

        /// <summary>
        /// The first three entries equal HotelFoHValue, HotelBoHAccGFAValue and HotelDomAcmValue.
        /// The non-domestic accommodation entry has no single-label field of its own.
        /// </summary>
        public readonly List<string> FunctionOfArea = new List<string>
        {
            "Hotel FOH", "Hotel BOH (GFA accountable)", "Hotel Accountable GFA (Domestic accommodation)","Hotel Accountable GFA (Non-Domestic accommodation)"
        };
        /// <summary>
        /// Another function-of-area label, outside the hotel list above.
        /// </summary>
        public readonly string FunctionofAreaShopValue = "Shopping Arcade";

        /// <summary>
        /// These are parameter names rather than option labels, and all of them carry the
        /// "BUD-GBP-" prefix.
        /// </summary>
        public readonly string NameBUDGBPLevelRoofOverhighestUFS = "BUD-GBP-Level-Roof_Over_highest_UFS";
        public readonly string NameBUDGBPLevelInvalidLevel = "BUD-GBP-Level-Invalid_Level";
        public readonly string NameBUDGBPCommonPremisesLocation = "BUD-GBP-Common-Premises_Location";
        public readonly string NameBUDGBPLevelBuildingHeightRestrictionunderOZPLease = "BUD-GBP-Level-Building_Height_Restriction_under_OZP_Lease";

        //Concession Domestic
        public readonly string Concession14CounterDomValue = "14 Counters, Kiosks, Offices, Stores, Guard Rooms, and Lavatories for Watchmen and Management Staff (serving domestic)";
        /// <summary>
        /// The two "14 Counters" labels differ only in whether they serve domestic or non-domestic
        /// use. Both, and the caretakers' and owners' corporation labels, are also literals in
        /// ConcessionsWithCap.
        /// </summary>
        public readonly string Concession14CounterNonDomValue = "14 Counters, Kiosks, Offices, Stores, Guard Rooms, and Lavatories for Watchmen and Management Staff (serving non-domestic)";
        public readonly string Concession14CareTakerQuarterValue = "14 Caretakers' Quarters";
        public readonly string Concession14OwnerOfficeValue = "14 Owners' Corporation Office";

        /// <summary>
        /// The name of the bonus site coverage parameter. The four values that follow are its
        /// option texts.
        /// </summary>
        public readonly string BUDGBPSCBonusSiteCoverageParaName = "BUD-GBP-SC-Bonus_Site_Coverage";
        public readonly string BUDGBPSCBonusSiteCoverageParaValueNoclaim = "No claim";
        public readonly string BUDGBPSCBonusSiteCoverageParaValueBonusNonDomesticSC = "Bonus SC Non-Domestic SC";
        /// <summary>
        /// The two domestic bonus options are not worded in parallel: one has "Bonus SC Domestic SC
        /// NOT EXCEEDING", the other "Bonus Domestic SC EXCEEDING". A match needs the exact wording
        /// of each.
        /// </summary>
        public readonly string BUDGBPSCBonusSiteCoverageParaValueBonusDomesticSCNOTEXCEEDING15m = "Bonus SC Domestic SC NOT EXCEEDING 15m";
        public readonly string BUDGBPSCBonusSiteCoverageParaValueBonusDomesticSCEXCEEDING15m = "Bonus Domestic SC EXCEEDING 15m";
        /// <summary>
        /// The text forms of a yes/no parameter, for code that reads such a parameter as a string.
        /// </summary>
        public readonly string RevitBoolParaYesValue = "Yes";
        public readonly string RevitBoolParaNoValue = "No";


        //Sanitary Fitment
        public readonly string BUDGBPUFAUse_1_5a_Cinemas_Seating_areas = "5a_Cinemas (Seating areas)";
        public readonly string BUDGBPUFAUse_1_5a_Sportsfacilities_fixed_seating_bench_seating = "5a_Sports facilities (fixed seating/ bench seating)";
        public readonly string BUDGBPUFAUse_1_5d_Public_halls_fixed_seating = "5d_Public halls (fixed seating)";

        /// <summary>
        /// These four uses make up DomesticListForSF. Single family house and hostels or hotels
        /// also appear in ActualCountUse1ListFS.
        /// </summary>
        public readonly string BUDGBPUFAUse_1_1a_Single_family_house = "1a_Single family house";
        public readonly string BUDGBPUFAUse_1_1b_Flats = "1b_Flats";
        public readonly string BUDGBPUFAUse_1_2_Hostels_or_hotels = "2_Hostels or hotels";
        public readonly string BUDGBPUFAUse_1_2_Dormitories = "2_Dormitories";

        //NAU
        public readonly string BUDGBPUFAUse_1_1_Domestic_KitchenUFS = "1_Domestic Kitchen (UFS)";

        /// <summary>
        /// From here to the plant rooms label, together with the domestic kitchen label, these uses
        /// form NAUse1ListSF in the constructor.
        /// </summary>
        public readonly string BUDGBPUFAUse_1_3a_Day_care_centres = "3a_Day care centres";
        /// <summary>
        /// Both the child care and the patient care labels are also in ActualCountUse1ListFS.
        /// </summary>
        public readonly string BUDGBPUFAUse_1_3a_Child_Care_Centre_actual_counting = "3a_Child Care Centre (actual counting)";

        public readonly string BUDGBPUFAUse_1_3a_Hospitals_excluding_patient_care_areas = "3a_Hospitals excluding patient care areas";

        public readonly string BUDGBPUFAUse_1_3a_Patient_care_areas = "3a_Patient care areas";

        /// <summary>
        /// This label differs from BUDGBPUFAUse_1_3b_Detention_and_Correctional_Centres only in
        /// letter case. This one goes into NAUse1ListSF and the other into ActualCountUse1ListFS,
        /// so a case-sensitive comparison treats them as different uses.
        /// </summary>
        public readonly string BUDGBPUFAUse_1_3b_Detention_and_correctional_centres = "3b_Detention and correctional centres";

        public readonly string BUDGBPUFAUse_1_5a_Cinemas_Foyer_areas = "5a_Cinemas (Foyer areas)";
        public readonly string BUDGBPUFAUse_1_5a_Sports_facilities_activity_areas_ = "5a_Sports facilities (activity areas)";
        public readonly string BUDGBPUFAUse_1_5b_Libraries = "5b_Libraries";
        public readonly string BUDGBPUFAUse_1_5b_Reading_rooms = "5b_Reading rooms";
        /// <summary>
        /// The classrooms and transport labels are added to both NAUse1ListSF and
        /// ActualCountUse1ListFS.
        /// </summary>
        public readonly string BUDGBPUFAUse_1_5b_Classrooms_not_covered_by_the_Education_Ordinance_lecture_rooms = "5b_Classrooms not covered by the Education Ordinance, lecture rooms";
        public readonly string BUDGBPUFAUse_1_5c_Transport_facilities = "5c_Transport facilities";
        public readonly string BUDGBPUFAUse_1_5d_Gymnasia_in_educational_establishments = "5d_Gymnasia in educational establishments";

        public readonly string BUDGBPUFAUse_1_6a_Commercial_Kitchens_Restaurant_not_more_than_300_persons = "6a_Commercial Kitchens (Restaurant not more than 300 persons)";

        //Others
        public readonly string BUDGBPUFAUse_1_7_Carparks = "7_Carparks";
        /// <summary>
        /// The last member of NAUse1ListSF in constructor order.
        /// </summary>
        public readonly string BUDGBPUFAUse_1_8_Plant_rooms = "8_Plant rooms";

        //Actual counting
        public readonly string BUDGBPUFAUse_1_2_Boarding_houses = "2_Boarding houses";

        /// <summary>
        /// From here down to the funeral parlours label, these uses are added only to
        /// ActualCountUse1ListFS.
        /// </summary>
        public readonly string BUDGBPUFAUse_1_3b_Detention_and_Correctional_Centres = "3b_Detention and Correctional Centres";

        public readonly string BUDGBPUFAUse_1_5a_Sports_facilities_fixed_seating_bench_seating = "5a_Sports facilities (fixed seating/ bench seating)";

        public readonly string BUDGBPUFAUse_1_5b_Educational_establishments_actual_counting_determined_by_BA = "5b_Educational establishments (actual counting/determined by BA)";

        public readonly string BUDGBPUFAUse_1_5b_Kindergarten_actual_counting = "5b_Kindergarten (actual counting)";

        public readonly string BUDGBPUFAUse_1_5d_Religious_institutions = "5d_Religious institutions";

        public readonly string BUDGBPUFAUse_1_5d_Funeral_parlours = "5d_Funeral parlours";

        /// <summary>
        /// The constructor fills this with the bench family name, then the fixed-seat family name.
        /// </summary>
        public readonly List<string> funritureSanFitFamilies = new List<string>();
        /// <summary>
        /// Family names with the "FUR-SIT-" prefix, gathered into funritureSanFitFamilies.
        /// </summary>
        public readonly string funritureSeatsbSanFitFamily = "FUR-SIT-FixedSeat";
        public readonly string funritureBenchsbSanFitFamily = "FUR-SIT-Bench";

        /// <summary>
        /// The constructor fills this with eleven room-name terms in mixed case, some of them
        /// abbreviations with punctuation, such as "W.c" and "lav.". Which room names count as
        /// matches therefore depends on whether a caller compares with or without regard to case
        /// and by whole name or by substring.
        /// </summary>
        public readonly List<string> toiletName = new List<string>();
        /// <summary>
        /// Filled in the constructor with the four domestic uses declared above.
        /// </summary>
        public readonly List<string> DomesticListForSF = new List<string>();
        /// <summary>
        /// Filled in the constructor with sixteen uses: the domestic kitchen label followed by the
        /// 3a-to-8 labels.
        /// </summary>
        public readonly List<string> NAUse1ListSF = new List<string>();

        /// <summary>
        /// A separate label that belongs to none of the use lists.
        /// </summary>
        public readonly string BUDGBPUFAUse_2_DischargePoint = "Discharge point";

        //BD GBP PARAMETERS
        public readonly string BUDGBPRoomName_UPS = "UPS";
        public readonly string BUDGBPRoomName_EVA = "EVA";
        public readonly string BUDGBPRoomName_ProtectedLobby = "Protected Lobby";
        public readonly string BUDGBPRoomName_ProtectedCorridor = "Protected Corridor";
        public readonly string BUDGBPSchemaName_EVA = "BUD-GBP-EVA";
        public readonly string BUDGBPSchemaName_Compartmentation = "BUD-GBP-Compartmentation";

        /// <summary>
        /// Filled in the constructor with fifteen uses. Several of them, such as child care,
        /// patient care and classrooms, also appear in NAUse1ListSF or DomesticListForSF.
        /// </summary>
        public readonly List<string> ActualCountUse1ListFS = new List<string>();

        /// <summary>
        /// Plain colour names. Several hatch names below begin with these same words, so a
        /// starts-with test on "DEEP BLUE" or "RED" also matches the hatched and stippled variants.
        /// </summary>
        public readonly string OrangeColor = "ORANGE";
        public readonly string RedColor = "RED";
        public readonly string PurpleColor = "PURPLE";
        public readonly string WoodColor = "WOOD";
        public readonly string DeepBlueColor = "DEEP BLUE";
        public readonly string LightBlueColor = "LIGHT BLUE";
        /// <summary>
        /// Two colour-diagram parameter names, one with the "BUD-" prefix and one with the "LND-"
        /// prefix.
        /// </summary>
        public readonly string ColoringDigramProperty = "BUD-GBP-GFA-ColourDiagram";
        public readonly string ColoringDigramPropertyLandsD = "LND-GBP-GFA-ColourDiagram";

        /// <summary>
        /// The names of the GFA definition, the two concession definition and the function-of-area
        /// parameters. The option texts elsewhere in this class are values of parameters like
        /// these.
        /// </summary>
        public readonly string GFADefinitionParaName = "BUD-GBP-GFA-GFA_Definition";
        public readonly string GFAConcessionDefinitionParaName = "BUD-GBP-GFA-GFA_Concession_Definition";
        public readonly string GFAConcession2DefinitionParaName = "BUD-GBP-GFA-GFA_Concession_2_Definition";
        public readonly string GFAFunctionofAreaParaName = "BUD-GBP-GFA-Function_of_Area";

        /// <summary>
        /// Each hatch name is a base colour, then a pattern word (HATCHED, CROSS HATCHED or
        /// STIPPLED), then a line colour.
        /// </summary>
        public readonly string DEEPBLUEHATCHEDWHITEColor = "DEEP BLUE HATCHED WHITE";
        public readonly string DEEPBLUECROSSHATCHEDWHITEColor = "DEEP BLUE CROSS HATCHED WHITE";
        public readonly string DEEPBLUECROSSHATCHEDBLACKColor = "DEEP BLUE CROSS HATCHED BLACK";
        public readonly string DEEPBLUESTIPPLEDWHITEColor = "DEEP BLUE STIPPLED WHITE";
        public readonly string DEEPBLUESTIPPLEDBLACKColor = "DEEP BLUE STIPPLED BLACK";
        public readonly string REDCROSSHATCHEDWHITEColor = "RED CROSS HATCHED WHITE";
        public readonly string REDCROSSHATCHEDBLACKColor = "RED CROSS HATCHED BLACK";
        public readonly string REDSTIPPLEDWHITEColor = "RED STIPPLED WHITE";
        public readonly string WOODHATCHEDBLACKColor = "WOOD HATCHED BLACK";
        public readonly string WOODHATCHEDWHITEColor = "WOOD HATCHED WHITE";
        public readonly string WHITEHATCHEDBLACKColor = "WHITE HATCHED BLACK";
        public readonly string PURPLEHATCHEDBLACKColor = "PURPLE HATCHED BLACK";

        //LndLease-Req
        public readonly string LND_Lease_Req_Domestic_Max_SC_Area = "LND-Lease-Req-Domestic_Max_SC_Area";
        /// <summary>
        /// Every lease requirement name starts with "LND-Lease-Req-". Most come in domestic and
        /// non-domestic pairs, while the NOFA, greenery, open space and general ad hoc names stand
        /// alone.
        /// </summary>
        public readonly string LND_Lease_Req_Non_Domestic_Max_SC_Area = "LND-Lease-Req-Non_Domestic_Max_SC_Area";
        public readonly string LND_Lease_Req_Domestic_Min_SC_Area = "LND-Lease-Req-Domestic_Min_SC_Area";
        public readonly string LND_Lease_Req_Non_Domestic_Min_SC_Area = "LND-Lease-Req-Non_Domestic_Min_SC_Area";
        public readonly string LND_Lease_Req_Domestic_SC_Ad_Hoc_Items_Area = "LND-Lease-Req-Domestic_SC_Ad_Hoc_Items_Area";
        public readonly string LND_Lease_Req_Non_Domestic_SC_Ad_Hoc_Items_Area = "LND-Lease-Req-Non_Domestic_SC_Ad_Hoc_Items_Area";
        public readonly string LND_Lease_Req_Domestic_Max_GFA_Area = "LND-Lease-Req-Domestic_Max_GFA_Area";
        public readonly string LND_Lease_Req_Non_Domestic_Max_GFA_Area = "LND-Lease-Req-Non_Domestic_Max_GFA_Area";
        public readonly string LND_Lease_Req_Domestic_Min_GFA_Area = "LND-Lease-Req-Domestic_Min_GFA_Area";
        public readonly string LND_Lease_Req_Non_Domestic_Min_GFA_Area = "LND-Lease-Req-Non_Domestic_Min_GFA_Area";
        public readonly string LND_Lease_Req_Domestic_Caretakers_Watchmens_Office_Area = "LND-Lease-Req-Domestic_Caretakers_Watchmens_Office_Area";
        public readonly string LND_Lease_Req_Domestic_Owners_Corporation_Owners_Committee_Office_Area = "LND-Lease-Req-Domestic_Owners_Corporation_Owners_Committee_Office_Area";
        public readonly string LND_Lease_Req_Domestic_Caretakers_Watchmens_Quarters_Area = "LND-Lease-Req-Domestic_Caretakers_Watchmens_Quarters_Area";
        public readonly string LND_Lease_Req_Domestic_Covered_Walkways_Required_Under_Lease_Area = "LND-Lease-Req-Domestic_Covered_Walkways_Required_Under_Lease_Area";
        public readonly string LND_Lease_Req_Non_Domestic_Covered_Walkways_Required_Under_Lease_Area = "LND-Lease-Req-Non_Domestic_Covered_Walkways_Required_Under_Lease_Area";
        public readonly string LND_Lease_Req_Domestic_Residential_Care_Homes_For_The_Elderly_Area = "LND-Lease-Req-Domestic_Residential_Care_Homes_For_The_Elderly_Area";
        public readonly string LND_Lease_Req_Non_Domestic_Residential_Care_Homes_For_The_Elderly_Area = "LND-Lease-Req-Non_Domestic_Residential_Care_Homes_For_The_Elderly_Area";
        public readonly string LND_Lease_Req_Domestic_Government_Accommodation_Area = "LND-Lease-Req-Domestic_Government_Accommodation_Area";
        public readonly string LND_Lease_Req_Non_Domestic_Government_Accommodation_Area = "LND-Lease-Req-Non_Domestic_Government_Accommodation_Area";
        public readonly string LND_Lease_Req_Domestic_Public_Transport_Terminus_Area = "LND-Lease-Req-Domestic_Public_Transport_Terminus_Area";
        public readonly string LND_Lease_Req_Non_Domestic_Public_Transport_Terminus_Area = "LND-Lease-Req-Non_Domestic_Public_Transport_Terminus_Area";
        public readonly string LND_Lease_Req_Domestic_Public_Vehicle_Park_Area = "LND-Lease-Req-Domestic_Public_Vehicle_Park_Area";
        public readonly string LND_Lease_Req_Non_Domestic_Public_Vehicle_Park_Area = "LND-Lease-Req-Non_Domestic_Public_Vehicle_Park_Area";
        public readonly string LND_Lease_Req_Domestic_Other_Concession_Items_Ad_Hoc_Items_Under_Lease_Area = "LND-Lease-Req-Domestic_Other_Concession_Items_Ad_Hoc_Items_Under_Lease_Area";
        public readonly string LND_Lease_Req_Non_Domestic_Other_Concession_Items_Ad_Hoc_Items_Under_Lease_Area = "LND-Lease-Req-Non_Domestic_Other_Concession_Items_Ad_Hoc_Items_Under_Lease_Area";
        /// <summary>
        /// The NOFA, greenery and open space names have no domestic or non-domestic variant.
        /// </summary>
        public readonly string LND_Lease_Req_NOFA_Area = "LND-Lease-Req-NOFA_Area";
        public readonly string LND_Lease_Req_NOFA_Ad_Hoc_Items_Under_Lease_Area = "LND-Lease-Req-NOFA_Ad_Hoc_Items_Under_Lease_Area";
        public readonly string LND_Lease_Req_Total_Greenery_Area = "LND-Lease-Req-Total_Greenery_Area";
        public readonly string LND_Lease_Req_Primary_Greenery_Area = "LND-Lease-Req-Primary_Greenery_Area";
        public readonly string LND_Lease_Req_Area_For_Water_Feature_Green_Paver_And_Other_50_Percent_Accountable_Green_Areas_Calculations = "LND-Lease-Req-Area_For_Water_Feature_Green_Paver_And_Other_50_Percent_Accountable_Green_Areas_Calculations";
        public readonly string LND_Lease_Req_Area_For_Green_Roof_Calculations = "LND-Lease-Req-Area_For_Green_Roof_Calculations";
        public readonly string LND_Lease_Req_Greenery_Ad_Hoc_Items_Under_Lease_Area = "LND-Lease-Req-Greenery_Ad_Hoc_Items_Under_Lease_Area";
        public readonly string LND_Lease_Req_Total_Open_Space_Area = "LND-Lease-Req-Total_Open_Space_Area";
        public readonly string LND_Lease_Req_Ad_Hoc_Items_Under_Lease_Area = "LND-Lease-Req-Ad_Hoc_Items_Under_Lease_Area";

        /// <summary>
        /// A list of 23 literal concession labels in number-prefix order. Several equal fields of
        /// this class, such as the 02.3 rooms, 05, 06, 12 and 16, but they are written out here, so
        /// changing a field does not change this list.
        /// </summary>
        public readonly List<string> autofillGFAConcessionDefinitionValue = new List<string>
        {
            "02.1 Mandatory feature or essential plant room, area of which is limited by respective PNAP or regulation, such as lift machine room, TBE room, refuse storage chamber etc.",
            "02.2 Mandatory feature or essential plant room, areas of which is NOT limited by any PNAP or regulation, such as room occupied solely by FSI and equipment, meter room, transformer room, potable and flushing water tank, etc.",
            "02.3 A/C plant room",
            "02.3 AHU room",
            "05 Balcony",
            "06 Wider common corridor and lift lobby for residential buildings",
            "09 Acoustic fin",
            "10 Wing wall, wind catcher and funnel",
            "11 Non-structural prefabricated external wall",
            "12 Utility platform",
            "13 Noise barrier",
            "14 Caretakers' Quarters",
            "14 Owners' Corporation Office",
            "15 Residential recreational facilities including void, plant room, swimming pool filtration plant room, covered walkway, etc. serving solely the recreational facilities",
            "16 Covered landscaped and play area",
            "19 Chimney shaft",
            "20 Non-mandatory/non-essential plant room exempted under B(P)R 23(3)(a) such as boiler room, SMATV, filtration plant room",
            "22 Pipe duct, air duct for non-mandatory or non-essential plant room",
            "23 Plant room, pipe duct, air duct exempted under B(P)R 23(3)(a) for environmental system such as rainwater harvesting/grey water recycling system, battery rooms for solar panels",
            "27 Sunshade and reflector",
            "28 A/C platform in combined Balcony and/or UP",
            "30 Refuge floor including refuge floor cum sky garden",
            "28 A/C platform in combined Balcony and/or UP",
        };
        /// <summary>
        /// The constructor fills this with MiCvalue as its only entry.
        /// </summary>
        public readonly List<string> Concessions2WithCap = new List<string>();
        /// <summary>
        /// These two fields hold the same text as Concession023AHURoomValue and HotelBoHValue
        /// respectively.
        /// </summary>
        public readonly string AHUConcessionValue = "02.3 AHU room";
        public readonly string HotelBOHConcessionValue = "04 Hotel BOH";

        /// <summary>
        /// Two of the four FunctionOfArea labels, written as literals.
        /// </summary>
        public readonly List<string> CheckCaseFunctionofArea = new List<string>
        {
            "Hotel BOH (GFA accountable)", "Hotel FOH"
        };

        /// <summary>
        /// Field initializers run before this body, so every string field read here already holds
        /// its text when it is placed into a list. The body assigns the two uninitialized lists,
        /// replaces the lists that were created empty, and appends to the lists filled with Add, so
        /// every list is complete once construction returns.
        /// </summary>
        public Parameters()
        {
            // The order is balcony, utility platform, then their covered-area-underneath variants.
            BalUPvalues = new List<string>
            {
                BalConcessionValue, UPConcessionValue, UnderBalConcessionValue, UnderUPConcessionValue
            };
            // The hotel lift shaft label is first in both groupings, paired with office for
            // non-domestic use and with domestic for the domestic-and-hotel group.
            NonDomLSValues = new List<string>
            {
                LSHotelValue, LSOfficeValue
            };
            DomHotelLSValues = new List<string>
            {
                LSHotelValue, LSDomValue
            };
            CarParkValues = new List<string>
            {
                Concession01Carpark100PercentValue, Concession01Carpark50PercentValue, Concession01CarparkProRataPercentValue
            };
            // All eight greenery kinds in their declaration order.
            GreeneryValues = new List<string>
            {
                GreeneryValueUncoveredGreeneryArea,
                GreeneryValueCoveredGreeneryArea,
                GreeneryValueWaterFeatures,
                GreeneryValueGrassPaving,
                GreeneryValuePlantersalongtheperimeterofanInaccessibleRoof,
                GreeneryValueVerticalGreening,
                GreeneryValueLandscapetreatedGreeningonSlopesRetainingStructureswithGradientsteeperthan45degree,
                GreeneryValueProjectingplanters
            };
            // Leaves out uncovered greenery area and projecting planters.
            GreeningFeatureValues= new List<string>
            {
                GreeneryValueCoveredGreeneryArea,
                GreeneryValueWaterFeatures,
                GreeneryValueGrassPaving,
                GreeneryValuePlantersalongtheperimeterofanInaccessibleRoof,
                GreeneryValueVerticalGreening,
                GreeneryValueLandscapetreatedGreeningonSlopesRetainingStructureswithGradientsteeperthan45degree
            };
            // The first four entries of GreeningFeatureValues.
            Greenery50Values = new List<string>
            {
                GreeneryValueCoveredGreeneryArea,
                GreeneryValueWaterFeatures,
                GreeneryValueGrassPaving,
                GreeneryValuePlantersalongtheperimeterofanInaccessibleRoof
            };
            // All of these are literals rather than field references. The "17 Horizontal screen"
            // and "25 Void over main common entrance" labels exist only here.
            ConcessionsWithCap.Add("02.3 A/C plant room");
            ConcessionsWithCap.Add("02.3 AHU room");
            ConcessionsWithCap.Add("02.3 other Non-mandatory/non-essential plant rooms disregarded under B(P)R 23(3)(b)");
            ConcessionsWithCap.Add("11 Non-structural prefabricated external wall");
            ConcessionsWithCap.Add("14 Counters, Kiosks, Offices, Stores, Guard Rooms, and Lavatories for Watchmen and Management Staff (serving non-domestic)");
            ConcessionsWithCap.Add("14 Owners' Corporation Office");
            ConcessionsWithCap.Add("15 Residential recreational facilities including void, plant room, swimming pool filtration plant room, covered walkway, etc. serving solely the recreational facilities");
            ConcessionsWithCap.Add("17 Horizontal screen/covered walkway subject to 10% overall cap");
            ConcessionsWithCap.Add("18 Larger lift shaft - Office");
            ConcessionsWithCap.Add("18 Larger lift shaft - Hotel");
            ConcessionsWithCap.Add("19 Chimney shaft");
            ConcessionsWithCap.Add("20 Non-mandatory/non-essential plant room exempted under B(P)R 23(3)(a) such as boiler room, SMATV, filtration plant room");
            ConcessionsWithCap.Add("22 Pipe duct, air duct for non-mandatory or non-essential plant room");
            ConcessionsWithCap.Add("25 Void over main common entrance (prestige entrance) in non-domestic development");
            ConcessionsWithCap.Add("29 Other projection not covered in paragraph 3(b) and (c) of PNAP APP-19");
            ConcessionsWithCap.Add("05 Balcony");
            ConcessionsWithCap.Add("05 Covered area underneath Balcony");
            ConcessionsWithCap.Add("06 Wider common corridor and lift lobby for residential buildings");
            ConcessionsWithCap.Add("12 Utility platform");
            ConcessionsWithCap.Add("12 Covered area underneath Utility Platform");
            ConcessionsWithCap.Add("14 Counters, Kiosks, Offices, Stores, Guard Rooms, and Lavatories for Watchmen and Management Staff (serving domestic)");
            ConcessionsWithCap.Add("14 Caretakers' Quarters");
            ConcessionsWithCap.Add("18 Larger lift shaft - Domestic");
            ConcessionsWithCap.Add("26 Void in duplex domestic flat");
            ConcessionsWithCap.Add("26 Void in house");

            // The 28 label added here is the "in combined" wording, not
            // Concession28ACPlatformValue.
            SCstobeModified.Add("05 Balcony");
            SCstobeModified.Add("12 Utility platform");
            SCstobeModified.Add("28 A/C platform in combined Balcony and/or UP");
            Concessions2WithCap.Add(MiCvalue);
            funritureSanFitFamilies.Add(funritureBenchsbSanFitFamily);
            funritureSanFitFamilies.Add(funritureSeatsbSanFitFamily);

            // The terms are added in this order, with their casing as written.
            toiletName.Add("Toilet");
            toiletName.Add("W.c");
            toiletName.Add("WC");
            toiletName.Add("Water Closet");
            toiletName.Add("powder");
            toiletName.Add("bath");
            toiletName.Add("LAV");
            toiletName.Add("lav.");
            toiletName.Add("lavatory");
            toiletName.Add("lavatories");
            toiletName.Add("restroom");

            DomesticListForSF.Add(BUDGBPUFAUse_1_1a_Single_family_house);
            DomesticListForSF.Add(BUDGBPUFAUse_1_1b_Flats);
            DomesticListForSF.Add(BUDGBPUFAUse_1_2_Hostels_or_hotels);
            DomesticListForSF.Add(BUDGBPUFAUse_1_2_Dormitories);
            // The domestic kitchen label is added first, before the 3a-to-8 labels.
            NAUse1ListSF.Add(BUDGBPUFAUse_1_1_Domestic_KitchenUFS);
            NAUse1ListSF.Add(BUDGBPUFAUse_1_3a_Day_care_centres);
            NAUse1ListSF.Add(BUDGBPUFAUse_1_3a_Child_Care_Centre_actual_counting);
            NAUse1ListSF.Add(BUDGBPUFAUse_1_3a_Hospitals_excluding_patient_care_areas);
            NAUse1ListSF.Add(BUDGBPUFAUse_1_3a_Patient_care_areas);
            NAUse1ListSF.Add(BUDGBPUFAUse_1_3b_Detention_and_correctional_centres);
            NAUse1ListSF.Add(BUDGBPUFAUse_1_5a_Cinemas_Foyer_areas);
            NAUse1ListSF.Add(BUDGBPUFAUse_1_5a_Sports_facilities_activity_areas_);
            NAUse1ListSF.Add(BUDGBPUFAUse_1_5b_Libraries);
            NAUse1ListSF.Add(BUDGBPUFAUse_1_5b_Reading_rooms);
            NAUse1ListSF.Add(BUDGBPUFAUse_1_5b_Classrooms_not_covered_by_the_Education_Ordinance_lecture_rooms);
            NAUse1ListSF.Add(BUDGBPUFAUse_1_5c_Transport_facilities);
            NAUse1ListSF.Add(BUDGBPUFAUse_1_5d_Gymnasia_in_educational_establishments);
            NAUse1ListSF.Add(BUDGBPUFAUse_1_6a_Commercial_Kitchens_Restaurant_not_more_than_300_persons);
            NAUse1ListSF.Add(BUDGBPUFAUse_1_7_Carparks);
            NAUse1ListSF.Add(BUDGBPUFAUse_1_8_Plant_rooms);

            // Uses 1a and 2 come first, followed by the 3, 5c and 5d labels in that order.
            ActualCountUse1ListFS.Add(BUDGBPUFAUse_1_1a_Single_family_house);
            ActualCountUse1ListFS.Add(BUDGBPUFAUse_1_2_Boarding_houses);
            ActualCountUse1ListFS.Add(BUDGBPUFAUse_1_2_Hostels_or_hotels);
            ActualCountUse1ListFS.Add(BUDGBPUFAUse_1_3a_Child_Care_Centre_actual_counting);
            ActualCountUse1ListFS.Add(BUDGBPUFAUse_1_3a_Patient_care_areas);
            ActualCountUse1ListFS.Add(BUDGBPUFAUse_1_3b_Detention_and_Correctional_Centres);
            ActualCountUse1ListFS.Add(BUDGBPUFAUse_1_5a_Cinemas_Seating_areas);
            ActualCountUse1ListFS.Add(BUDGBPUFAUse_1_5a_Sports_facilities_fixed_seating_bench_seating);
            ActualCountUse1ListFS.Add(BUDGBPUFAUse_1_5b_Classrooms_not_covered_by_the_Education_Ordinance_lecture_rooms);
            ActualCountUse1ListFS.Add(BUDGBPUFAUse_1_5b_Educational_establishments_actual_counting_determined_by_BA);
            ActualCountUse1ListFS.Add(BUDGBPUFAUse_1_5b_Kindergarten_actual_counting);
            ActualCountUse1ListFS.Add(BUDGBPUFAUse_1_5c_Transport_facilities);
            ActualCountUse1ListFS.Add(BUDGBPUFAUse_1_5d_Public_halls_fixed_seating);
            ActualCountUse1ListFS.Add(BUDGBPUFAUse_1_5d_Religious_institutions);
            ActualCountUse1ListFS.Add(BUDGBPUFAUse_1_5d_Funeral_parlours);
        }
    }
}
