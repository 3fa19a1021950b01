// Replaces Oracle.ManagedDataAccess.Client.OracleCommand: hands the statement and its parameters to PostgreSQL through
// Npgsql, which takes the same ":name" placeholders. Like Oracle's provider, the Async calls do their work before they
// return and hand back finished tasks.
using Npgsql;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Threading.Tasks;

namespace Oracle.ManagedDataAccess.Client
{
    public class OracleCommand : IDisposable
    {
        private NpgsqlCommand command;

        public string CommandText { get; set; }
        public OracleConnection Connection { get; set; }

        /// <summary>
        /// Placeholders are always matched by name; the statements name their parameters in the order they are added.
        /// </summary>
        public bool BindByName { get; set; }
        public List<OracleParameter> Parameters { get; } = new List<OracleParameter>();

        public OracleCommand()
        {
        }

        public OracleCommand(string commandText, OracleConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public Task<DbDataReader> ExecuteReaderAsync()
        {
            return Task.FromResult<DbDataReader>(ToNpgsql().ExecuteReader());
        }

        public Task<int> ExecuteNonQueryAsync()
        {
            return Task.FromResult(ToNpgsql().ExecuteNonQuery());
        }

        private NpgsqlCommand ToNpgsql()
        {
            command?.Dispose();
            command = new NpgsqlCommand(CommandText, Connection.Connection);
            foreach (OracleParameter parameter in Parameters)
            {
                command.Parameters.AddWithValue(parameter.Name, parameter.Value ?? DBNull.Value);
            }
            return command;
        }

        public void Dispose()
        {
            command?.Dispose();
        }
    }
}
