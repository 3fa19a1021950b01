/*
 * Holds the summaries window's control names, the date formats, and English item keys, each paired
 * with a "Report" text shown in its place.
 */
namespace OrdersManager.Utilities
{
    /// <summary>
    /// Names and texts of the summaries window's controls.
    /// </summary>
    public static class Consts
    {
        public const string DateFormat = "dd.MM.yyyy";
        public const string Item = "Item";
        public const string ItemReport = "Stavka";
        public const string Net = "Net";
        public const string NetReport = "Neto";
        public const string Vat = "Vat";
        public const string VatReport = "PDV";
        public const string Gross = "Gross";
        public const string GrossReport = "Bruto";
        public const string Percentage = "Percentage";
        public const string PercentageReport = "";
        public const string SctDBValues = "sctDBValues";
        public const string DgvSettlement = "dgvSettlement";
        public const string DgvBackup = "dgvBackup";
        public const string ChkMoveRight = "chkMoveRight";
        public const string GoRightLeft = "Usporedi s drugim razdobljem >>";
        public const string LblDBRange = "lblDBRange";
        /// <summary>
        /// A composite format: argument 0 is the period's start and argument 1 its end, both
        /// written as dd.MM.yyyy like DateFormat.
        /// </summary>
        public const string RetrievedDataDateFormat = "Razdoblje: {0:dd.MM.yyyy} - {1:dd.MM.yyyy}";
        /// <summary>
        /// The same layout, used for the second period that the first one is compared with.
        /// </summary>
        public const string RetrievedDataDateFormatBck = "Drugo razdoblje: {0:dd.MM.yyyy} - {1:dd.MM.yyyy}";
    }
}
