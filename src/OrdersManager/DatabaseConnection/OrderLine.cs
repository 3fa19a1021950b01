using System;

namespace OrdersManager.DatabaseConnection
{
    /// <summary>
    /// One line of an order sent to a shop's database. The order date and hour are taken when the
    /// line is made.
    /// </summary>
    public class OrderLine
    {
        public int ID { get; set; }
        public int IDFirm { get; set; }
        public int IDZMNG { get; set; }
        public int IDPers { get; set; }
        public int IDTowr { get; set; }
        public decimal ILZAM { get; set; }
        public string Nazwa { get; set; }
        public string Bloz07 { get; set; }
        public DateTime Datzm { get; } = DateTime.Now;
        public string Gdzzm => Datzm.ToString("HH:mm:ss");
    }
}
