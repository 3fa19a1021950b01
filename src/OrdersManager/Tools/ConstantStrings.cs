namespace OrdersManager.Tools
{
    /// <summary>
    /// Names of the warehouse grid's columns; AppSettings saves them joined with '-' and ';', so
    /// they hold neither.
    /// </summary>
    public static class ConstantStrings
    {
        public const string Pozice = "Pozice";
        public const string Ref = "Ref";
        public const string Ean = "Ean";
        public const string BI1 = "BI1";
        public const string ProductName = "ProductName";
        public const string Pocet = "Pocet";
        public const string Stav = "Stav";
    }
}
