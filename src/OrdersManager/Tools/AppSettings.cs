/*
 * Holds user settings in static properties with built-in defaults and stores them as a text file
 * under the application data folder, one setting per line. SaveToFile writes the lines in a fixed
 * order, and ReadFromFile reads them back in that same order. A new setting must therefore take
 * the same position in both, most easily at the end. Reading stops at the first missing line and
 * leaves the remaining settings at their current values, so a shorter file still loads. The column
 * order is stored in the DGVColumnOrder string form and parsed back by BaseOrder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using OrdersManager.DatabaseConnection;

namespace OrdersManager.Tools
{
    public static class AppSettings
    {
        private static int warehouseFontSize = 10;
        public static int WarehouseFontSize { get => warehouseFontSize; set => warehouseFontSize = value; }
        private static string mainShop;
        public static string MainShop { get => mainShop; set => mainShop = value; }
        private static int rowsInDatagridLimit=200;
        public static int DgvRowsLimit { get => rowsInDatagridLimit; set => rowsInDatagridLimit = value; }
        private static int maxColumnWidth = 60;
        public static int MaxColumnWidth { get => maxColumnWidth; set => maxColumnWidth = value; }
        private static bool showWrongBlozes=true;
        public static bool ShowWrongBlozes { get => showWrongBlozes; set => showWrongBlozes = value; }
        /// <summary>
        /// The default checks all seven values, 0 through 6. An empty saved line restores this
        /// default.
        /// </summary>
        private static int[] checkedDays= new[] {0,1,2,3,4,5,6};
        public static int[] CheckedDays { get => checkedDays; set => checkedDays = value; }
        /// <summary>
        /// The default column order comes from parsing ConstantValues.BaseOrder through BaseOrder.
        /// </summary>
        private static List<DGVColumnOrder> columnOrder = BaseOrder(ConstantValues.BaseOrder);
        public static List<DGVColumnOrder> ColumnOrder { get => columnOrder; set => columnOrder = value; }
        private static int nameColumnWidth = 400;
        public static int NameColumnWidth { get => nameColumnWidth; set => nameColumnWidth = value; }
        private static int decimalPlaces = 2;
        public static int DecimalPlaces { get => decimalPlaces; set => decimalPlaces = value; }
        private static Size warehouseSize = new Size(900,500);
        public static Size WarehouseSize { get => warehouseSize; set => warehouseSize = value; }
        /// <summary>
        /// By default every connection name in DatabaseConnectionInfo.Names is selected.
        /// </summary>
        private static List<string> selectedConnections = DatabaseConnectionInfo.Names.ToList();
        public static List<string> SelectedConnections { get => selectedConnections; set => selectedConnections = value; }

        public static void SaveToFile()
        {
            var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ConstantValues.ApplicationDirectoryName);
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            // StreamWriter replaces the whole file on each save.
            using (var writer = new StreamWriter(Path.Combine(dir, ConstantValues.FilePath)))
            {
                writer.WriteLine(WarehouseFontSize);
                // A null MainShop writes an empty line, which reads back as an empty string rather
                // than null.
                writer.WriteLine(MainShop);
                writer.WriteLine(DgvRowsLimit);
                writer.WriteLine(ShowWrongBlozes);
                // Lists are joined with ConstantValues.Joiner onto one line and split on the same
                // joiner when read.
                writer.WriteLine(string.Join(ConstantValues.Joiner, CheckedDays));
                writer.WriteLine(MaxColumnWidth);
                writer.WriteLine(string.Join(ConstantValues.Joiner, ColumnOrder.Select(c=>c.ToString())));
                writer.WriteLine(NameColumnWidth);
                writer.WriteLine(DecimalPlaces);
                // The size is stored as Width-Height, for example "900-500" for the default, and
                // is split on '-' when read.
                writer.WriteLine($"{WarehouseSize.Width}-{WarehouseSize.Height}");
                writer.WriteLine(string.Join(ConstantValues.Joiner, SelectedConnections));
            }
        }
        /// <summary>
        /// Parses a saved column order. An empty argument returns the seven default columns, Pozice
        /// through Stav, with Order 0 to 6.
        /// </summary>
        public static List<DGVColumnOrder> BaseOrder(string raw = "")
        {
            if (string.IsNullOrEmpty(raw))
                return new List<DGVColumnOrder>()
                {
                    new DGVColumnOrder() { Name=ConstantStrings.Pozice , AfterData = false, Order = 0 },
                    new DGVColumnOrder() { Name=ConstantStrings.Ref , AfterData = false, Order = 1 },
                    new DGVColumnOrder() { Name=ConstantStrings.Ean , AfterData = false, Order = 2 },
                    new DGVColumnOrder() { Name=ConstantStrings.BI1 , AfterData = false, Order = 3 },
                    new DGVColumnOrder() { Name=ConstantStrings.ProductName , AfterData = false, Order = 4 },
                    new DGVColumnOrder() { Name=ConstantStrings.Pocet , AfterData = false, Order = 5 },
                    new DGVColumnOrder() { Name =ConstantStrings.Stav, AfterData = false, Order = 6}
                };
            var output = new List<DGVColumnOrder>();
            try
            {
                var rawColumns = raw.Split(new[] { ConstantValues.Joiner }, StringSplitOptions.None);
                // An entry count below ConstantValues.FirstDataColumn counts as invalid, and the
                // method falls back to the constant default order.
                if (rawColumns.Length < ConstantValues.FirstDataColumn)
                    return BaseOrder(ConstantValues.BaseOrder);

                foreach (var column in rawColumns)
                {
                    // Each entry has the form Name;AfterData;Order. For example, "Ref;False;1"
                    // gives Name Ref, AfterData false and Order 1. A missing part or an unparsable
                    // value throws and is caught below.
                    var splitted = column.Split(';');
                    output.Add
                    (
                        new DGVColumnOrder()
                        {
                            Name = splitted[0],
                            AfterData = bool.Parse(splitted[1]),
                            Order = int.Parse(splitted[2])
                        }
                    );
                }

            }
            catch (Exception)
            {
                // Any parse error discards the partial list and falls back to the constant default
                // order.
                return BaseOrder(ConstantValues.BaseOrder);
            }
            return output;
        }
        public static void ReadFromFile()
        {
            var appDataLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ConstantValues.ApplicationDirectoryName);
            // A missing folder, a missing file or an empty file leaves every setting at its
            // current value.
            if (!Directory.Exists(appDataLocation))
                return;
            var fileLocation = Path.Combine(appDataLocation, ConstantValues.FilePath);
            if (!File.Exists(fileLocation))
                return;
            var content = new Queue<string>(File.ReadAllLines(fileLocation));
            if (!content.Any())
                return;
            var item = content.Dequeue();
            // Values are parsed directly. A malformed number or boolean throws FormatException out
            // of this method, and by then the earlier settings are already assigned while the
            // later ones keep their current values.
            WarehouseFontSize = int.Parse(item);
            if (!content.Any())
                return;
            item = content.Dequeue();
            MainShop = item;
            if (!content.Any())
                return;
            item = content.Dequeue();
            DgvRowsLimit = int.Parse(item);
            if (!content.Any())
                return;
            item = content.Dequeue();
            ShowWrongBlozes = bool.Parse(item);
            if (!content.Any())
                return;
            item = content.Dequeue();
            // An empty line restores all seven values. Otherwise each joiner-separated part goes
            // through int.Parse.
            CheckedDays = string.IsNullOrEmpty(item)?new[] { 0, 1, 2, 3, 4, 5, 6 } : Array.ConvertAll(item.Split(new[] { ConstantValues.Joiner }, StringSplitOptions.None), int.Parse);
            if (!content.Any())
                return;
            item = content.Dequeue();
            MaxColumnWidth = int.Parse(item);
            if (!content.Any())
                return;
            item = content.Dequeue();
            // A bad column line does not stop reading, because BaseOrder catches parse errors and
            // returns the default order.
            ColumnOrder = BaseOrder(item);
            if (!content.Any())
                return;
            item = content.Dequeue();
            NameColumnWidth = int.Parse(item);
            if (!content.Any())
                return;
            item = content.Dequeue();
            DecimalPlaces = int.Parse(item);
            if (!content.Any())
                return;
            item = content.Dequeue();
            var spl = item.Split(new[] { "-" }, StringSplitOptions.None);
            // "900-500" becomes Size(900, 500). A line without '-' makes spl[1] throw.
            WarehouseSize = new Size(int.Parse(spl[0]), int.Parse(spl[1]));
            if (!content.Any())
                return;
            item = content.Dequeue();
            var conns = item.Split(new[] { ConstantValues.Joiner }, StringSplitOptions.None);
            // An empty last line yields a list holding one empty string, not an empty list,
            // because Split with StringSplitOptions.None keeps the empty field.
            SelectedConnections = conns.ToList();
        }
    }

    /// <summary>
    /// Saved placement of one grid column: its name, an AfterData flag and its position. ToString
    /// produces the form BaseOrder parses, for example "Ean;False;2", and bool.Parse accepts the
    /// "True" or "False" text it writes.
    /// </summary>
    public class DGVColumnOrder
    {
        private int order;
        public int Order { get => order; set => order = value; }
        private string name;
        public string Name { get => name; set => name = value; }
        private bool afterData;
        public bool AfterData { get => afterData; set => afterData = value; }

        public override string ToString()
        {
            return $"{Name};{AfterData};{Order}";
        }
    }
}
