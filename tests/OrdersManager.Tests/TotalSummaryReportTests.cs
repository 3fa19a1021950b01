/*
 * Checks the derived figures of one shop's totals report against sums worked out by hand, and
 * checks that an empty report gives a zero margin.
 */
using OrdersManager.Summaries;
using Xunit;

namespace OrdersManager.Tests
{
    public class TotalSummaryReportTests
    {
        /// <summary>
        /// Job 9: the figures shown for a shop's totals, against sums worked out by hand.
        /// </summary>
        [Fact]
        public void FiguresEqualSumsByHand()
        {
            // VAT is gross less net (920 - 800 = 120, 1150 - 1000 = 150); profit is selling less
            // buying (200, 30, 230); margins divide profit by buying (200 / 800 = 0.25) or by
            // selling (200 / 1000 = 0.2); refunds are selling gross less what customers paid, 1150
            // - 1000.
            var report = new TotalSummaryReport { NetBuying = 800m, GrossBuying = 920m, NetSelling = 1000m, GrossSelling = 1150m, CustomerPaid = 1000m };

            Assert.Equal(120m, report.VATBuying);
            Assert.Equal(150m, report.VATSelling);
            Assert.Equal(200m, report.NetProfit);
            Assert.Equal(30m, report.VATProfit);
            Assert.Equal(230m, report.GrossProfit);
            Assert.Equal(0.25m, report.NetMarginFromBuying);
            Assert.Equal(0.25m, report.VATMarginFromBuying);
            Assert.Equal(0.25m, report.GrossMarginFromBuying);
            Assert.Equal(0.2m, report.NetMarginFromSelling);
            Assert.Equal(0.2m, report.VATMarginFromSelling);
            Assert.Equal(0.2m, report.GrossMarginFromSelling);
            Assert.Equal(150m, report.NFZRefunds);
            Assert.Equal(0m, new TotalSummaryReport().GrossMarginFromSelling);
        }
    }
}
