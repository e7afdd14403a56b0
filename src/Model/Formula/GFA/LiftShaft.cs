/*
 * Works out how much lift shaft area may be left out of the domestic, hotel and office floor
 * areas. The constructor stores the six inputs and then sets the three exempt-area properties
 * through ExemptArea. Changing a floor-area or shaft-area property later does not recompute those
 * results.
 */
using System;
using System.Linq;

namespace MiroVel.Model.Formula.GFA
{
    public class LiftShaft
    {
        public LiftShaft(double DomGFA, double HotelGFA, double OfficeGFA, double DomLiftShaftArea, double HotelLiftShaftArea, double OfficeLiftShaftArea)
        {
            this.DomGFA = DomGFA;
            this.HotelGFA = HotelGFA;
            this.OfficeGFA = OfficeGFA;
            this.DomLiftShaftArea = DomLiftShaftArea;
            this.HotelLiftShaftArea = HotelLiftShaftArea;
            this.OfficeLiftShaftArea = OfficeLiftShaftArea;
            DomLiftShaftExemArea = ExemptArea(DomGFA, DomLiftShaftArea, 2.5, 3.5);
            HotelLiftShaftExemArea = ExemptArea(HotelGFA, HotelLiftShaftArea, 2.5, 3.5);
            // Office rates depend on its floor area. Below 10000 they are 5% and 3%. From 10000 to
            // 12000 inclusive, a flat 300 cap replaces the 3% limit. Above 12000 they are 3.5% and
            // 2.5%.
            if (OfficeGFA < 10000)
            {
                OfficeLiftShaftExemArea = ExemptArea(OfficeGFA, OfficeLiftShaftArea, 5, 3);
            }
            else if (OfficeGFA <= 12000)
            {
                OfficeLiftShaftExemArea = ExemptArea(OfficeGFA, OfficeLiftShaftArea, 5, 3, 300);
            }
            else
            {
                OfficeLiftShaftExemArea = ExemptArea(OfficeGFA, OfficeLiftShaftArea, 3.5, 2.5);
            }
            
        }

        public double DomGFA { get; set; }
        public double HotelGFA { get; set; }
        public double OfficeGFA { get; set; }
        public double DomLiftShaftArea { get; set; }
        public double HotelLiftShaftArea { get; set; }
        public double OfficeLiftShaftArea { get; set; }
        public double DomLiftShaftGFA { get; set; }
        public double HotelLiftShaftGFA { get; set; }
        public double OfficeLiftShaftGFA { get; set; }
        public double DomLiftShaftExemArea { get; set; }
        public double HotelLiftShaftExemArea { get; set; }
        public double OfficeLiftShaftExemArea { get; set; }

        /// <summary>
        /// Shaft area up to AccountablePercentage of the floor area still counts, and only the
        /// excess is exempt. The excess is capped by MaxExemptArea when that is positive, otherwise
        /// by ExtraExemptPercentage of the floor area. Both limits are rounded to three decimals,
        /// and a zero or negative input returns 0.
        /// </summary>
        public double ExemptArea(double GFA, double LiftShaftArea, double AccountablePercentage, double ExtraExemptPercentage, double MaxExemptArea =0)
        {
            if (GFA > 0 && LiftShaftArea > 0)
            {
                double AccountableArea = Math.Round(GFA * AccountablePercentage / 100, 3);
                double ExtraExemptArea = Math.Round(GFA * ExtraExemptPercentage / 100, 3);
                if (LiftShaftArea > AccountableArea)
                {
                    // Example: a floor area of 1000 and a shaft of 70 at 2.5% and 3.5% give limits
                    // of 25 and 35, so the excess of 45 is capped to 35.
                    double ExemptArea = LiftShaftArea - AccountableArea;
                    if (MaxExemptArea > 0)
                    {
                        ExemptArea = Math.Min(ExemptArea, MaxExemptArea);
                    }
                    else
                    {
                        ExemptArea = Math.Min(ExemptArea, ExtraExemptArea);
                    }
                    return ExemptArea;
                }
                
            }
            return 0;
        }
    }
}
