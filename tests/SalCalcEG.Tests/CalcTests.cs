/*
 * Checks the salary rules in Class_calc.calc directly, without the phone screens: tax brackets for
 * 2019 and July 2020, the 2019 insurance split, the 2020 insured-wage limits and the
 * gross-from-net search. The rules read and write static fields, so the constructor resets the
 * ones these tests depend on before each test, and each test sets its inputs before calling the
 * method it checks.
 */
using Xunit;
using calc = Class_calc.calc;

namespace SalCalcEG.Tests
{
    public class CalcTests
    {
        private readonly calc rules = new calc();

        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every row. Without
        /// it, a wage or auto flag set by one test would still be in the static fields for the
        /// next.
        /// </summary>
        public CalcTests()
        {
            calc.si_allowed_Auto = false;
            calc.asasiTemp = 0;
            calc.motaghairTemp = 0;
            calc.asasi = 0;
            calc.motaghair = 0;
            rules.intialiseCalcValues();
        }

        [Theory]
        [InlineData(1000, 0, 0)]
        [InlineData(2000, 180, 0.8)]
        [InlineData(4000, 2310, 0.4)]
        [InlineData(10000, 17147.5, 0.05)]
        [InlineData(20000, 42875, 0)]
        public void Brackets2019TakeTheirDiscount(double monthly, double yearlyTax, double discount)
        {
            calc.currentYear = "2019";
            rules.Calc_Net_Sal(monthly, 0);

            // Tax is compared to six decimals, but the discount rate is compared exactly.
            Assert.Equal(yearlyTax, calc.final_yearly_tax, 6);
            Assert.Equal(discount, calc.discount_applied);
        }

        [Theory]
        [InlineData(2000, 0)]
        [InlineData(2500, 150)]
        [InlineData(6000, 4725)]
        [InlineData(20000, 39100)]
        [InlineData(50000, 124875)]
        [InlineData(100000, 287750)]
        public void July2020BandsTaxLowAndHighIncomes(double monthly, double yearlyTax)
        {
            calc.currentYear = "7-2020";
            rules.Calc_Net_Sal(monthly, 0);

            Assert.Equal(yearlyTax, calc.final_yearly_tax, 6);
            // Net is expected to be the monthly amount less a twelfth of the yearly tax, e.g. 2500
            // with 150 a year gives 2487.5.
            Assert.Equal(monthly - yearlyTax / 12, calc.Net_sal, 6);
        }

        [Theory]
        [InlineData(800, 800, 0, 112)]
        [InlineData(1200, 1000, 200, 162)]
        [InlineData(2000, 1000, 500, 195)]
        public void Insurance2019FillsTheBasicPartFirst(double gross, double basic, double variable, double share)
        {
            // With caps of 1000 basic and 500 variable, the rows expect the basic part to be
            // filled first and the worker to pay 14% of it plus 11% of the variable part: gross
            // 1200 gives 1000 and 200, so 140 + 22 = 162.
            calc.asasi = 1000;
            calc.motaghair = 500;
            rules.Calc_soc_Ins2019(gross);

            Assert.Equal(new[] { basic, variable, share }, new[] { calc.asasiCurrent, calc.motaghairCurrent, Math.Round(calc.workers_share, 6) });
        }

        [Theory]
        [InlineData(5000, 900, false, 0)]
        [InlineData(5000, 3000, false, 3000)]
        [InlineData(9000, 10000, false, 7000)]
        [InlineData(500, 3000, false, 1000)]
        [InlineData(7000, 5000, true, 4000)]
        [InlineData(7000, 20000, true, 7000)]
        [InlineData(7000, 1100, true, 1000)]
        public void InsuredWage2020IsZeroedCappedAtGrossAndDefaultThenClampedOrAuto(double entered, double gross, bool auto, double insured)
        {
            // Rows with auto off expect 0 when gross is 900, the entered wage capped at gross
            // (3000) or at 7000, and 500 raised to 1000. Rows with auto on expect gross less 20%,
            // e.g. 5000 gives 4000, held between 1000 and 7000.
            calc.asasiTemp = entered;
            calc.si_allowed_Auto = auto;
            rules.validate_si2020(gross, calc.si2020_Default, calc.si2020_Min);

            Assert.Equal(insured, calc.asasi, 6);
        }

        [Fact]
        public void GrossFromNetConvergesToTheWantedNet()
        {
            calc.currentYear = "7-2020";
            calc.asasiTemp = 7000;
            rules.Calc_Gross_Sal(20000, 0);

            Assert.True(calc.gross_sal > 20000);
            // The search is expected to land within half a cent of the wanted net.
            Assert.InRange(calc.Net_sal, 19999.995, 20000.005);
        }
    }
}
