/*
 * Holds one basket line (a name, a Bloz07 code, a key and two per-name dictionaries) and moves
 * lists of such lines to and from files. ToString flattens an item into one delimited line.
 * SaveAsCSV writes one such line per item, and ReadFromCSV parses lines back by splitting on ';'
 * and '='. SaveAsXLSX runs on a background task and builds a spreadsheet. That spreadsheet has a
 * header row, one column per entry of DatabaseConnectionInfo.Names, and a formula column per row.
 * It saves the file and then tries to open it with the system's default program.
 */
using App.Localization;
using ClosedXML.Excel;
using OrdersManager.DatabaseConnection;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace OrdersManager.Forms
{
    public class BasketItem
    {
        /// <summary>
        /// Each new instance gets a fresh Guid, and ReadFromCSV overwrites it with the stored one.
        /// </summary>
        private Guid myID = Guid.NewGuid();
        private String myName;
        private String myBloz07;
        private String myKey;
        /// <summary>
        /// Keyed by the names in DatabaseConnectionInfo.Names; SaveAsXLSX looks up every one of
        /// those names here.
        /// </summary>
        private Dictionary<string, decimal> myQuantities;
        private Dictionary<string, int> myTworIDInShops;

        /// <summary>
        /// Leaves Quantities and TworIDInShops null, so callers must assign both before ToString,
        /// SaveAsCSV or SaveAsXLSX, which enumerate or index them.
        /// </summary>
        public BasketItem()
        {
        }

        #region Properties

        public Guid ID
        {
            get
            {
                return myID;
            }
            set
            {
                myID = value;
            }
        }
        public string Name
        {
            get
            {
                return myName;
            }
            set
            {
                myName = value;
            }
        }
        public string Bloz07
        {
            get
            {
                return myBloz07;
            }
            set
            {
                myBloz07 = value;
            }
        }
        public string Key
        {
            get
            {
                return myKey;
            }
            set
            {
                myKey = value;
            }
        }
        public Dictionary<string, decimal> Quantities
        {
            get
            {
                return myQuantities;
            }
            set
            {
                myQuantities = value;
            }
        }
        public Dictionary<string, int> TworIDInShops
        {
            get
            {
                return myTworIDInShops;
            }
            set
            {
                myTworIDInShops = value;
            }
        }
        #endregion

        /// <summary>
        /// Emits the fields in the order ID, Name, Bloz07, Key, quantity entries, TworIDInShops
        /// entries, which is the field order ReadFromCSV reads back by index. Each dictionary entry
        /// is written as key, separator, value, terminator.
        /// </summary>
        public override string ToString()
        {
            StringBuilder buffer = new StringBuilder();

            buffer.Append(ID.ToString()).Append(StringTable.StringAt39());
            buffer.Append(Name).Append(StringTable.StringAt39());
            buffer.Append(Bloz07).Append(StringTable.StringAt39());
            buffer.Append(Key).Append(StringTable.StringAt39());
            // Throws NullReferenceException if Quantities was never assigned; an empty dictionary
            // just contributes nothing before the next field separator.
            foreach (KeyValuePair<string, decimal> item in Quantities)
            {
                buffer.Append(item.Key).Append(StringTable.StringAt96()).Append(item.Value).Append(StringTable.StringAt97());
            }
            buffer.Append(StringTable.StringAt39());
            foreach (KeyValuePair<string, int> item in TworIDInShops)
            {
                buffer.Append(item.Key).Append(StringTable.StringAt96()).Append(item.Value).Append(StringTable.StringAt97());
            }

            return buffer.ToString();
        }

        /// <summary>
        /// The returned task faults instead of throwing to the caller, for example when an item
        /// lacks a quantity for one of the connection names.
        /// </summary>
        public static Task SaveAsXLSX(String savePath, List<BasketItem> items)
        {
            return Task.Factory.StartNew(() =>
            {
                var workbook = new XLWorkbook();
                var ws = workbook.Worksheets.Add(String.Format(StringTable.GetText427(), DateTime.Now));

                ws.Style.Alignment.SetWrapText(true);
                ws.Style.Alignment.SetHorizontal(XLAlignmentHorizontalValues.Left);
                ws.Style.Alignment.SetVertical(XLAlignmentVerticalValues.Center);

                int nextRow = 1;
                int nextColumn = 1;

                ws.Cell(nextRow, nextColumn).Value = StringTable.GetText428();
                nextColumn += 1;
                ws.Cell(nextRow, nextColumn).Value = StringTable.StringAt75();
                nextColumn += 1;
                ws.Cell(nextRow, nextColumn).Value = StringTable.StringAt60();
                nextColumn += 1;

                // Captured before the per-connection headers are written, so it is the letter of
                // the first connection column. With two names, this is D (column 4).
                String totalQuantityLetter = ws.Cell(nextRow, nextColumn).WorksheetColumn().ColumnLetter();

                foreach (String item in DatabaseConnectionInfo.Names)
                {
                    ws.Cell(nextRow, nextColumn).Value = item;
                    nextColumn += 1;
                }

                // Captured after the loop, so it is the column just past the last connection
                // column. With two names, nextColumn is 6 and the letter is F.
                String totalPriceLetter = ws.Cell(nextRow, nextColumn).WorksheetColumn().ColumnLetter();

                ws.SheetView.FreezeRows(1);
                nextRow += 1;

                foreach (BasketItem item in items)
                {
                    nextColumn = 1; //reset columns
                    ws.Cell(nextRow, nextColumn).Value = item.Bloz07;
                    nextColumn += 1;
                    ws.Cell(nextRow, nextColumn).Value = item.Name;
                    nextColumn += 1;
                    // The formula in column 3 is built from the two captured letters and the
                    // current row number. For the first data row with two names, the arguments are
                    // D, 2, F, 2.
                    ws.Cell(nextRow, nextColumn).FormulaA1 = String.Format(StringTable.GetText429(), totalQuantityLetter, nextRow, totalPriceLetter, nextRow);
                    nextColumn += 1;

                    foreach (String serverName in DatabaseConnectionInfo.Names)
                    {
                        // Indexes the dictionary directly, so a missing name throws
                        // KeyNotFoundException and aborts the whole export.
                        ws.Cell(nextRow, nextColumn).Value = item.Quantities[serverName];
                        nextColumn += 1;
                    }

                    nextRow += 1;
                }

                // Runs after all rows are filled, so column widths account for every header and
                // value.
                ws.Columns().AdjustToContents();

                // A failed save still releases the workbook, and the file is not opened.
                try { workbook.SaveAs(savePath); }
                finally { workbook.Dispose(); }

                // Where the system can't open it, the workbook stays saved.
                try { System.Diagnostics.Process.Start(savePath); } catch (System.ComponentModel.Win32Exception) { }
            });
        }

        /// <summary>
        /// The StreamWriter overwrites any existing file at savePath; an empty list produces an
        /// empty file.
        /// </summary>
        public static void SaveAsCSV(String savePath, List<BasketItem> items)
        {
            using (StreamWriter sw = new StreamWriter(savePath))
            {
                foreach (BasketItem item in items)
                {
                    sw.WriteLine(item.ToString());
                }
            }
        }

        /// <summary>
        /// Streams the file line by line. Every line must have at least six ';'-separated fields
        /// with a valid Guid first, otherwise the read stops with an exception and nothing is
        /// returned.
        /// </summary>
        public static List<BasketItem> ReadFromCSV(string path)
        {
            var basket = new List<BasketItem>();
            foreach (var line in File.ReadLines(path))
            {
                string[] args = line.Split(';');

                var basketItem = new BasketItem();

                basketItem.ID = Guid.Parse(args[0]);
                basketItem.Name = args[1];
                basketItem.Bloz07 = args[2];
                basketItem.Key = args[3];
                basketItem.Quantities = new Dictionary<string, decimal>();

                // RemoveEmptyEntries drops empty pieces, so an empty quantity field gives an empty
                // dictionary. A trailing terminator adds no bogus entry.
                string[] quantityArgs = args[4].Split(new string[] { StringTable.StringAt97() }, StringSplitOptions.RemoveEmptyEntries);
                foreach (String item in quantityArgs)
                {
                    string[] serverQuantityArg = item.Split('=');
                    // For example, an entry "A=2.5" becomes key A with 2.5 under the current
                    // culture's number format. A repeated key throws ArgumentException from Add.
                    basketItem.Quantities.Add(serverQuantityArg[0], decimal.Parse(serverQuantityArg[1]));
                }

                basketItem.TworIDInShops = new Dictionary<string, int>();

                string[] tworIDInShopArgs = args[5].Split(new string[] { StringTable.StringAt97() }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var item in tworIDInShopArgs)
                {
                    string[] shopNrArg = item.Split('=');
                    // The value after '=' must parse as an int, so a decimal or empty value raises
                    // FormatException.
                    basketItem.TworIDInShops.Add(shopNrArg[0], int.Parse(shopNrArg[1]));
                }

                basket.Add(basketItem);
            }
            return basket;
        }
    }
}
