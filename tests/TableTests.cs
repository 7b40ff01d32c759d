/*
 * Checks that the stage table parses tab-separated rows under a culture that uses a decimal comma.
 * The assembly attribute turns off parallel runs for the whole test assembly, which keeps tests
 * that share global singletons and the current culture from running at once.
 */
using System.Globalization;
using System.Text;
using SydaTia.Game;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SydaTia.Game.Tests
{
    public class TableTests
    {
        /// <summary>
        /// A header, then four rows. The Enemies column holds ';'-separated types, so row 103's
        /// "3;1" gives types 3 then 1.
        /// </summary>
        private const string StageRows =
            "ID\tStageID\tPeriodID\tEnemyPower\tEnemies\tKillReward\tStageReward\tRevenueEffect\tOccupyValue\n" +
            "101\t1\t1\t10\t1;2\t1\t50\t1\t100\n" +
            "102\t1\t2\t12\t2\t1\t60\t2\t120\n" +
            "103\t1\t3\t14\t3;1\t1\t70\t3\t140\n" +
            "201\t2\t1\t20\t4\t2\t80\t4.5\t200\n";

        [Fact]
        public void StageTableParsesTabSeparatedRows()
        {
            // Table numbers have a decimal point on a device of any language.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                TDStageTable.Parse(Encoding.UTF8.GetBytes(StageRows));
            }
            finally
            {
                // The culture is restored in finally, so other tests in the same process don't
                // parse under German settings.
                CultureInfo.CurrentCulture = culture;
            }

            // Level 1 has periods 1 to 3, and level 2 only period 1.
            Assert.Equal(3, TDStageTable.GetMaxPeriodInLevel(1, 1));
            Assert.Equal(1, TDStageTable.GetMaxPeriodInLevel(2, 1));
            Assert.Equal(new[] { (SoldierType)3, (SoldierType)1 }, TDStageTable.GetEnemyTypeList(1, 3));
            Assert.Equal(3, TDStageTable.GetAllIncomePerSec(1, 3));
            Assert.Equal(140, TDStageTable.GetData(103).enemyCampHP);
            Assert.Equal(4.5, TDStageTable.GetData(201).offlineRevenueEffect);
            // An id with no row gives null rather than an exception.
            Assert.Null(TDStageTable.GetData(301));
        }
    }
}
