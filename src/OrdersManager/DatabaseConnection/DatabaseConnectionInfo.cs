/*
 * Loads saved database connections from a file under the user's application-data folder into
 * shared static collections. The list keeps every distinct connection entry, and the dictionary
 * maps each in-use name to a built connection string. LoadConnectionStringsFrom clears both
 * collections before refilling them, so readers of Names, ConnStrings or _ConnectionsInfo see the
 * last load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.Localization;

namespace OrdersManager.DatabaseConnection
{
    public class DatabaseConnectionInfo
    {
        /// <summary>
        /// Keys are connection names, and values are the strings built in the loader. Only entries
        /// marked in use are added.
        /// </summary>
        private static readonly Dictionary<string, string> _ConnStrings = new Dictionary<string, string>();

        public static List<DatabaseConnectionInfo> _ConnectionsInfo = new List<DatabaseConnectionInfo>();

        public static Dictionary<string, string> ConnStrings { get => _ConnStrings; }


        private string _ConnName;
        private string _ip;
        private string _Port;
        private string _Alias;
        private string _User;
        private string _Password;
        private bool _InUse;

        /// <summary>
        /// Builds a new list from the dictionary keys on each read, so it names only in-use
        /// connections, and edits to the list leave the dictionary unchanged.
        /// </summary>
        public static List<string> Names { get => ConnStrings.Keys.ToList(); }
        public string ConnName { get => _ConnName; set => _ConnName = value; }
        public string IP { get => _ip; set => _ip = value; }
        public string Port { get => _Port; set => _Port = value; }
        public string Alias { get => _Alias; set => _Alias = value; }
        public string User { get => _User; set => _User = value; }
        public string Password { get => _Password; set => _Password = value; }
        public bool InUse { get => _InUse; set => _InUse = value; }

        public static void LoadConnectionStringsFrom()
        {
            string connectionsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), StringTable.StringAt18());

            // Returns before the clearing step, so a missing folder leaves whatever the previous
            // load put in both collections.
            if (!Directory.Exists(connectionsPath)) return;

            //Limpa os dicionários antes de ler o arquivo para evitar colocar conexões duplicadas
            ConnStrings.Clear();
            _ConnectionsInfo.Clear();

            string filePath = Path.Combine(connectionsPath, StringTable.StringAt127());

            // When the folder exists but the file does not, both collections stay empty after the
            // clear above.
            if (File.Exists(filePath))
            {
                foreach (string line in File.ReadAllLines(filePath))
                {
                    // A line with fewer than six '|'-separated fields, such as a blank one, is
                    // skipped; a field containing '|' shifts every later one.
                    var parameters = line.Split('|');
                    if (parameters.Length < 6) continue;

                    DatabaseConnectionInfo conn = new DatabaseConnectionInfo();

                    conn.ConnName = parameters[0];
                    conn.IP = parameters[1];
                    conn.Port = parameters[2];
                    conn.Alias = parameters[3];
                    conn.User = parameters[4];
                    conn.Password = parameters[5];
                    // A line with exactly six fields counts as in use.
                    conn.InUse = true;

                    if (parameters.Length > 6)
                    {
                        // Only "true" or "false" in any letter case parse. Other text throws
                        // FormatException and ends the load with the collections partly filled.
                        conn.InUse = bool.Parse(parameters[6]);
                    }

                    // A name already read, in use or not, is skipped.
                    if (!_ConnectionsInfo.Any(c => c.ConnName == conn.ConnName))
                    { 
                        //Adiciona a conexão na lista de ConnectionsInfo
                        _ConnectionsInfo.Add(conn);

                        if (conn.InUse) //É colocado em uso?
                        {
                            // Concatenates fixed pieces with the IP, port, alias, user and
                            // password, in that order, inserting each field exactly as read.
                            string connectionString = StringTable.GetText403() + conn.IP + StringTable.GetText404() + conn.Port + StringTable.GetText405() + conn.Alias + StringTable.GetText406() + conn.User + StringTable.GetText407() + conn.Password + StringTable.StringAt39();

                            // Cannot hit a duplicate key, because the name check above keeps list
                            // names unique and the dictionary was cleared with the list.
                            ConnStrings.Add(conn.ConnName, connectionString);
                        }
                    }
                }
            }
        }
    }
}
