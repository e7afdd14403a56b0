/*
 * Checks the GFA formulas on fixed inputs. One group checks that PermittedSCPR picks a height band
 * and a site class. Another checks that LiftShaft computes exempt lift shaft area for offices
 * across its GFA bands, while the domestic and hotel results stay fixed.
 */
using MiroVel.Model.Formula.GFA;
using Xunit;

namespace MiroVel.Tests
{
    public class FormulaTests
    {
        /// <summary>
        /// The first two rows sit on either side of 15: a height of 15 still takes the first band,
        /// while 15.01 moves to the next one.
        /// </summary>
        [Theory]
        [InlineData(15, "A", 66.6, 100, 3.3, 5)]
        [InlineData(15.01, "A", 60, 97.5, 3.6, 5.8)]
        [InlineData(61, "C", 41, 65, 8, 13)]
        [InlineData(61.5, "B", 37.5, 62.5, 9, 15)]
        public void PermittedSCPR_TakesTheFirstBandWhoseUpperEdgeIsNotBelowTheHeight(double height, string siteClass, double scD, double scND, double prD, double prND)
        {
            var scpr = new PermittedSCPR(height, siteClass);
            Assert.Equal(new[] { scD, scND, prD, prND }, new[] { scpr.SC_D, scpr.SC_ND, scpr.PR_D, scpr.PR_ND });
        }

        [Fact]
        public void PermittedSCPR_UnknownSiteClassKeepsZero()
        {
            // With the lower-case "b" no class matches, so the four class-dependent values keep
            // their default of 0; SC_B_D is still 62, so it does not depend on the class argument.
            var scpr = new PermittedSCPR(20, "b");
            Assert.Equal(62, scpr.SC_B_D);
            Assert.Equal(new double[] { 0, 0, 0, 0 }, new[] { scpr.SC_D, scpr.SC_ND, scpr.PR_D, scpr.PR_ND });
        }

        [Theory]
        [InlineData(9000, 600, 150)]    // below 10000: 5% accountable, excess capped at 3%
        [InlineData(11000, 1000, 300)]  // 10000 to 12000: the 300 cap instead of 3%
        [InlineData(12000, 800, 200)]   // 12000 is still in the capped band
        [InlineData(20000, 1500, 500)]  // above 12000: 3.5% accountable, excess capped at 2.5%
        [InlineData(20000, 600, 0)]     // shaft within the accountable part
        public void LiftShaft_OfficeExemptAreaFollowsItsBand(double officeGfa, double shaftArea, double exempt)
        {
            // A worked check of the band comments: for 9000, 5% gives 450 accountable, so 600 −
            // 450 = 150 is in excess, below the 3% cap of 270. For 20000, 3.5% gives 700, so 1500
            // − 700 = 800 is in excess and is capped at 2.5%, which is 500.
            var liftShaft = new LiftShaft(1000, 0, officeGfa, 70, 50, shaftArea);
            // The comparison is rounded to 3 decimal places, so small floating-point differences
            // do not fail it.
            Assert.Equal(exempt, liftShaft.OfficeLiftShaftExemArea, 3);
            Assert.Equal(35, liftShaft.DomLiftShaftExemArea, 3);
            Assert.Equal(0, liftShaft.HotelLiftShaftExemArea);
        }
    }
}
