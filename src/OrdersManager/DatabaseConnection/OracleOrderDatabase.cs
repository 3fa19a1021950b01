/*
 * Reads and writes order data in an Oracle database picked by a key into
 * DatabaseConnectionInfo.ConnStrings, with SQL text and parameter names taken from StringTable.
 * Each method opens its own connection and closes it when its using block ends, so calls share no
 * connection state. PrepareOrderLines fills in the ID, IDFirm and Nazwa of each OrderLine from
 * database queries, and CreateOrderLinesWith binds those same fields when it inserts the lines, so
 * running the prepare step first supplies them.
 */
using App.Localization;
using Oracle.ManagedDataAccess.Client;
using OrdersManager.OrderManagement;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Threading.Tasks;

namespace OrdersManager.DatabaseConnection
{
    public class OracleOrderDatabase : IOrderDatabase
    {
        /// <summary>
        /// Builds one ExistingOrder per row, reading the id from column 0 as an int and the symbol
        /// and supplier from columns 1 and 2 as text; a query with no rows gives an empty list.
        /// </summary>
        public async Task<List<ExistingOrder>> GetActiveOrdersWith(string dbConName)
        {
            List<ExistingOrder> orders = new List<ExistingOrder>();
            using (OracleConnection conn = new OracleConnection(DatabaseConnectionInfo.ConnStrings[dbConName]))
            {
                conn.Open();
                OracleCommand cmd = new OracleCommand();

                cmd.CommandText = StringTable.GetText535();
                cmd.Connection = conn;
                DbDataReader reader = await cmd.ExecuteReaderAsync();
                while(reader.Read())
                {
                    int id = reader.GetInt32(0);
                    // A database NULL in these columns becomes an empty string, since DBNull
                    // converts to empty text.
                    string symbol = reader.GetValue(1).ToString();
                    string supplier = reader.GetValue(2).ToString();

                    ExistingOrder existingOrder = new ExistingOrder
                    {
                        Id = id,
                        Symbol = symbol,
                        Supplier = supplier
                    };
                    orders.Add(existingOrder);
                }
                cmd.Dispose();
                reader.Dispose();
            }
            return orders;
        }

        /// <summary>
        /// Passes the login as a bound parameter and reads only column 0 of the first row as the
        /// user id.
        /// </summary>
        public async Task<int> GetKamsoftUserIDWith(string login, string dbConName)
        {
            using (OracleConnection conn = new OracleConnection(DatabaseConnectionInfo.ConnStrings[dbConName]))
            {
                var cmd = new OracleCommand(StringTable.GetText536(), conn);
                cmd.Parameters.Add(new OracleParameter(StringTable.GetText537(), login));

                conn.Open();
                DbDataReader dreader = await cmd.ExecuteReaderAsync();
                if (dreader.Read())
                {
                    int id = dreader.GetInt32(0);

                    dreader.Dispose();
                    cmd.Dispose();

                    return id;
                }
                dreader.Dispose();
                cmd.Dispose();
            }

            // Reached when the query returns no row, so -1 tells callers that no user matched the
            // login.
            return -1;
        }

        /// <summary>
        /// Changes the given lines in place and returns nothing; the company id is read once before
        /// the loop and shared by every line.
        /// </summary>
        public async Task PrepareOrderLines(List<OrderLine> orderLines, string dbConName)
        {
            using (OracleConnection conn = new OracleConnection(DatabaseConnectionInfo.ConnStrings[dbConName]))
            {
                conn.Open();
                OracleCommand cmd = new OracleCommand(StringTable.GetText538(), conn);

                DbDataReader dreader = await cmd.ExecuteReaderAsync();
                dreader.Read();
                int companyId = dreader.GetInt32(0);
                dreader.Dispose();
                cmd.Dispose();

                foreach(OrderLine line in orderLines)
                {
                    // This query runs again for each line, so each line gets the id from its own
                    // execution; three lines mean three executions.
                    cmd = new OracleCommand(StringTable.GetText539(), conn);
                    dreader = await cmd.ExecuteReaderAsync();
                    dreader.Read();
                    int orderId = dreader.GetInt32(0);
                    dreader.Dispose();
                    cmd.Dispose();

                    // The line's IDTowr is written into the query text with String.Format, and
                    // column 0 of the first row becomes the line's name.
                    cmd = new OracleCommand(String.Format(StringTable.GetText540(), line.IDTowr), conn);
                    dreader = await cmd.ExecuteReaderAsync();
                    dreader.Read();
                    string towar_nazwa = dreader.GetString(0);
                    dreader.Dispose();
                    cmd.Dispose();

                    line.Nazwa = towar_nazwa;
                    line.IDFirm = companyId;
                    line.ID = orderId;

                }

            }
        }

        /// <summary>
        /// Inserts each line with its own command on one shared connection and adds up the
        /// affected-row counts. Two lines that each write one row return 2, and an empty list
        /// returns 0 without running any command.
        /// </summary>
        public async Task<int> CreateOrderLinesWith(List<OrderLine> orderLines, string dbConName)
        {
            int rowsWritten = 0;
            using (OracleConnection conn = new OracleConnection(DatabaseConnectionInfo.ConnStrings[dbConName]))
            {
                conn.Open();
                foreach (OrderLine line in orderLines)
                {
                    using (var cmd = new OracleCommand(StringTable.GetText524(), conn))
                    {
                        // With BindByName, Oracle matches each parameter to a placeholder by its
                        // name, not by its position, so the order of the Add calls below does not
                        // decide which value goes where.
                        cmd.BindByName = true;
                        cmd.Parameters.Add(new OracleParameter(StringTable.GetText525(), line.ID));
                        cmd.Parameters.Add(new OracleParameter(StringTable.GetText525(), line.ID));
                        cmd.Parameters.Add(new OracleParameter(StringTable.GetText526(), line.IDFirm));
                        cmd.Parameters.Add(new OracleParameter(StringTable.GetText527(), line.IDZMNG));
                        cmd.Parameters.Add(new OracleParameter(StringTable.GetText528(), line.IDPers));
                        cmd.Parameters.Add(new OracleParameter(StringTable.GetText529(), line.IDTowr));
                        cmd.Parameters.Add(new OracleParameter(StringTable.GetText529(), line.IDTowr));
                        // Datzm is sent as text in a format from StringTable, not as a date value.
                        cmd.Parameters.Add(new OracleParameter(StringTable.GetText530(), line.Datzm.ToString(StringTable.GetText531())));
                        cmd.Parameters.Add(new OracleParameter(StringTable.GetText532(), line.Gdzzm));
                        cmd.Parameters.Add(new OracleParameter(StringTable.GetText533(), line.ILZAM));
                        cmd.Parameters.Add(new OracleParameter(StringTable.GetText534(), line.Nazwa));
                        cmd.Parameters.Add(new OracleParameter(StringTable.StringAt30(), line.Bloz07));

                        rowsWritten += await cmd.ExecuteNonQueryAsync();
                    }
                }
            }

            return rowsWritten;
        }

    }
}
