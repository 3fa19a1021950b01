// Replaces Oracle.ManagedDataAccess.Client.OracleConnection, Oracle's client, which is not served for net48 and has no
// server here: it reads the connection string in Oracle's form (host, port, service name, user, password) and opens
// the database of that name on PostgreSQL through Npgsql.
using Npgsql;
using System;
using System.Data.Common;
using System.Text.RegularExpressions;

namespace Oracle.ManagedDataAccess.Client
{
    public class OracleConnection : IDisposable
    {
        internal NpgsqlConnection Connection { get; }

        public OracleConnection(string connectionString)
        {
            DbConnectionStringBuilder oracle = new DbConnectionStringBuilder { ConnectionString = connectionString };
            string dataSource = (string)oracle["Data Source"];
            Connection = new NpgsqlConnection(new NpgsqlConnectionStringBuilder
            {
                Host = Part(dataSource, "HOST"),
                Port = int.Parse(Part(dataSource, "PORT")),
                Database = Part(dataSource, "SERVICE_NAME"),
                Username = (string)oracle["User Id"],
                Password = (string)oracle["Password"]
            }.ConnectionString);
        }

        /// <summary>
        /// The value of "(name=value)" in the data source's description.
        /// </summary>
        private static string Part(string dataSource, string name)
        {
            return Regex.Match(dataSource, @"\(\s*" + name + @"\s*=\s*([^)]*?)\s*\)", RegexOptions.IgnoreCase).Groups[1].Value;
        }

        public void Open()
        {
            Connection.Open();
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }
}
