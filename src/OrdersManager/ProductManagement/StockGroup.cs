using System.Collections.Generic;

namespace OrdersManager.ProductManagement
{
    /// <summary>
    /// A stock group of one shop; Enabled is its tick in the DatePicker, Items the keys of its
    /// products once they are read.
    /// </summary>
    public class StockGroup
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string ShopOrigin { get; set; }
        public bool Enabled { get; set; }
        public HashSet<string> Items { get; } = new HashSet<string>();
        public string DisplayMember => Name + " (" + ShopOrigin + ")";
    }
}
