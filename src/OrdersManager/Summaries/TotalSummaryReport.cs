namespace OrdersManager.Summaries
{
    /// <summary>
    /// A shop's sales totals for a period; VAT is gross - net, profit is selling - buying, and the
    /// margins are fractions of the buying or selling figure (0 when that figure is 0).
    /// </summary>
    public class TotalSummaryReport
    {
        public decimal NetBuying { get; set; }
        public decimal GrossBuying { get; set; }
        public decimal NetSelling { get; set; }
        public decimal GrossSelling { get; set; }
        public decimal CustomerPaid { get; set; }

        public decimal VATBuying => GrossBuying - NetBuying;
        public decimal VATSelling => GrossSelling - NetSelling;
        public decimal NetProfit => NetSelling - NetBuying;
        public decimal VATProfit => VATSelling - VATBuying;
        public decimal GrossProfit => GrossSelling - GrossBuying;
        public decimal NetMarginFromBuying => Fraction(NetProfit, NetBuying);
        public decimal VATMarginFromBuying => Fraction(VATProfit, VATBuying);
        public decimal GrossMarginFromBuying => Fraction(GrossProfit, GrossBuying);
        public decimal NetMarginFromSelling => Fraction(NetProfit, NetSelling);
        public decimal VATMarginFromSelling => Fraction(VATProfit, VATSelling);
        public decimal GrossMarginFromSelling => Fraction(GrossProfit, GrossSelling);
        /// <summary>
        /// What the customers did not pay of the gross sale.
        /// </summary>
        public decimal NFZRefunds => GrossSelling - CustomerPaid;

        private static decimal Fraction(decimal part, decimal whole)
        {
            return whole == 0 ? 0 : part / whole;
        }
    }
}
