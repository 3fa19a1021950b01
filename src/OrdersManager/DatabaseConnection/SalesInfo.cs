namespace OrdersManager.DatabaseConnection
{
    /// <summary>
    /// What a shop sold of one product in a period: the quantity and its net and gross selling value.
    /// </summary>
    public class SalesInfo
    {
        public decimal Quantity { get; set; }
        public decimal NetSelling { get; set; }
        public decimal GrossSelling { get; set; }
    }

    /// <summary>
    /// What one person (a user of the shop, by login) sold of one product in a period.
    /// </summary>
    public class SalesForPerson : SalesInfo
    {
        public string Person { get; set; }
    }
}
