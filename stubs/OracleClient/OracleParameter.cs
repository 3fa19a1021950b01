// Replaces Oracle.ManagedDataAccess.Client.OracleParameter: a named value that OracleCommand hands to Npgsql.
namespace Oracle.ManagedDataAccess.Client
{
    public class OracleParameter
    {
        internal string Name { get; }
        internal object Value { get; }

        public OracleParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }
    }
}
