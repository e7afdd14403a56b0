/// <summary>
/// Looks up the SC_ and PR_ limit values for a building height and a site class. The constructor
/// stores both inputs, then calls the two methods in a fixed order. PermitSCPR fills twelve band
/// values: one for each class A, B and C, in _D and _ND variants. GetClassOfSite then copies the
/// values for the given class into SC_D, SC_ND, PR_D and PR_ND. The copy reads the band values, so
/// it has to run second. Changing BldgHeight or ClassofSite later recomputes nothing until both
/// methods run again in that order.
/// </summary>
public class PermittedSCPR
{
    /// <summary>
    /// Both lookups run here, so a new instance is complete. For example, a height of 20 with class
    /// "B" lands in the band up to 21 and gives SC_D 62, PR_D 4.3, SC_ND 95 and PR_ND 6.7.
    /// </summary>
    public PermittedSCPR(double iBldgHeight, string iClassOfSite)
    {
        BldgHeight = iBldgHeight;
        ClassofSite = iClassOfSite;
        PermitSCPR();
        GetClassOfSite();
    }

    /// <summary>
    /// Per-class band values are written only by PermitSCPR and stay 0 until a positive height has
    /// been processed.
    /// </summary>
    public double SC_A_D { get; set; }
    public double SC_B_D { get; set; }
    public double SC_C_D { get; set; }

    public double SC_A_ND { get; set; }
    public double SC_B_ND { get; set; }
    public double SC_C_ND { get; set; }

    public double PR_A_D { get; set; }
    public double PR_B_D { get; set; }
    public double PR_C_D { get; set; }

    public double PR_A_ND { get; set; }
    public double PR_B_ND { get; set; }
    public double PR_C_ND { get; set; }

    /// <summary>
    /// Results for the chosen class are written only by GetClassOfSite. They stay 0 on a new
    /// instance when the class is not exactly "A", "B" or "C".
    /// </summary>
    public double SC_D { get; set; }
    public double SC_ND { get; set; }
    public double PR_D { get; set; }
    public double PR_ND { get; set; }

    public double BldgHeight { get; set; }
    public string ClassofSite { get; set; }

    /// <summary>
    /// Takes the first height band whose upper limit is not below BldgHeight, so every limit is
    /// inclusive: exactly 15 uses the first band, and 15.01 uses the second.
    /// </summary>
    public void PermitSCPR()
    {
        // A zero or negative height assigns nothing, leaving the earlier values in place (all 0 on
        // a new instance).
        if (BldgHeight > 0)
        {
            if (BldgHeight <= 15)
            {
                SC_A_D = 66.6; SC_B_D = 75.0; SC_C_D = 80.0;
                SC_A_ND = 100.0; SC_B_ND = 100.0; SC_C_ND = 100.0;
                PR_A_D = 3.3; PR_B_D = 3.75; PR_C_D = 4.0;
                PR_A_ND = 5.0; PR_B_ND = 5.0; PR_C_ND = 5.0;
            }
            else if (BldgHeight <= 18)
            {
                SC_A_D = 60; SC_B_D = 67; SC_C_D = 72;
                SC_A_ND = 97.5; SC_B_ND = 97.5; SC_C_ND = 97.5;
                PR_A_D = 3.6; PR_B_D = 4.0; PR_C_D = 4.3;
                PR_A_ND = 5.8; PR_B_ND = 5.8; PR_C_ND = 5.8;
            }
            else if (BldgHeight <= 21)
            {
                SC_A_D = 56; SC_B_D = 62; SC_C_D = 67;
                SC_A_ND = 95; SC_B_ND = 95; SC_C_ND = 95;
                PR_A_D = 3.9; PR_B_D = 4.3; PR_C_D = 4.7;
                PR_A_ND = 6.7; PR_B_ND = 6.7; PR_C_ND = 6.7;
            }
            else if (BldgHeight <= 24)
            {
                SC_A_D = 52; SC_B_D = 58; SC_C_D = 63;
                SC_A_ND = 92; SC_B_ND = 92; SC_C_ND = 92;
                PR_A_D = 4.2; PR_B_D = 4.6; PR_C_D = 5.0;
                PR_A_ND = 7.4; PR_B_ND = 7.4; PR_C_ND = 7.4;
            }
            else if (BldgHeight <= 27)
            {
                SC_A_D = 49; SC_B_D = 55; SC_C_D = 59;
                SC_A_ND = 89; SC_B_ND = 90; SC_C_ND = 90;
                PR_A_D = 4.4; PR_B_D = 4.9; PR_C_D = 5.3;
                PR_A_ND = 8.0; PR_B_ND = 8.1; PR_C_ND = 8.1;
            }
            else if (BldgHeight <= 30)
            {
                SC_A_D = 46; SC_B_D = 52; SC_C_D = 55;
                SC_A_ND = 85; SC_B_ND = 87; SC_C_ND = 88;
                PR_A_D = 4.6; PR_B_D = 5.2; PR_C_D = 5.5;
                PR_A_ND = 8.5; PR_B_ND = 8.7; PR_C_ND = 8.8;
            }
            else if (BldgHeight <= 36)
            {
                SC_A_D = 42; SC_B_D = 47.5; SC_C_D = 50;
                SC_A_ND = 80; SC_B_ND = 82.5; SC_C_ND = 85;
                PR_A_D = 5.0; PR_B_D = 5.7; PR_C_D = 6.0;
                PR_A_ND = 9.5; PR_B_ND = 9.9; PR_C_ND = 10.2;
            }
            else if (BldgHeight <= 43)
            {
                SC_A_D = 39; SC_B_D = 44; SC_C_D = 47;
                SC_A_ND = 75; SC_B_ND = 77.5; SC_C_ND = 80;
                PR_A_D = 5.4; PR_B_D = 6.1; PR_C_D = 6.5;
                PR_A_ND = 10.5; PR_B_ND = 10.8; PR_C_ND = 11.2;
            }
            else if (BldgHeight <= 49)
            {
                SC_A_D = 37; SC_B_D = 41; SC_C_D = 44;
                SC_A_ND = 69; SC_B_ND = 72.5; SC_C_ND = 75;
                PR_A_D = 5.9; PR_B_D = 6.5; PR_C_D = 7.0;
                PR_A_ND = 11.0; PR_B_ND = 11.6; PR_C_ND = 12.0;
            }
            else if (BldgHeight <= 55)
            {
                SC_A_D = 35; SC_B_D = 39; SC_C_D = 42;
                SC_A_ND = 64; SC_B_ND = 67.5; SC_C_ND = 70;
                PR_A_D = 6.3; PR_B_D = 7.0; PR_C_D = 7.5;
                PR_A_ND = 11.5; PR_B_ND = 12.1; PR_C_ND = 12.6;
            }
            else if (BldgHeight <= 61)
            {
                SC_A_D = 34; SC_B_D = 38; SC_C_D = 41;
                SC_A_ND = 60; SC_B_ND = 62.5; SC_C_ND = 65;
                PR_A_D = 6.8; PR_B_D = 7.6; PR_C_D = 8.0;
                PR_A_ND = 12.2; PR_B_ND = 12.5; PR_C_ND = 13.0;
            }
            else
            {
                // Any height above 61 falls through to this band, which has no upper bound.
                SC_A_D = 33.33; SC_B_D = 37.5; SC_C_D = 40;
                SC_A_ND = 60; SC_B_ND = 62.5; SC_C_ND = 65;
                PR_A_D = 8.0; PR_B_D = 9.0; PR_C_D = 10.0;
                PR_A_ND = 15; PR_B_ND = 15; PR_C_ND = 15;
            }
        }
    }

    /// <summary>
    /// The class is matched by exact, case-sensitive string comparison, so "a", " A" or null select
    /// nothing and the four result properties keep their previous values.
    /// </summary>
    public void GetClassOfSite()
    {
        if (ClassofSite == "A")
        {
            SC_D = SC_A_D; PR_D = PR_A_D; SC_ND = SC_A_ND; PR_ND = PR_A_ND;
        }
        else if (ClassofSite == "B")
        {
            SC_D = SC_B_D; PR_D = PR_B_D; SC_ND = SC_B_ND; PR_ND = PR_B_ND;
        }
        else if (ClassofSite == "C")
        {
            SC_D = SC_C_D; PR_D = PR_C_D; SC_ND = SC_C_ND; PR_ND = PR_C_ND;
        }
    }
}
