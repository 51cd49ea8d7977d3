using System.Data.SqlClient;
using System.IO;
using System.Linq;
using PluginInterface;

namespace Pos_Move.Tests
{
    /// <summary>Does the host's part as the start program does: one open connection, the host's statics set; loads the tests' rows.</summary>
    public static class Host
    {
        static SqlConnection conn;

        public static SqlConnection Conn
        {
            get
            {
                if (conn == null)
                {
                    FormPlugin.NoDialogs = true;
                    conn = HostStart.Connect(HostStart.ConnectionString());
                    // The tests' own rows (Data/seed.sql, its comment lines left out), once, next to the shipped seed.
                    string[] seed = File.ReadAllLines(Path.Combine(Path.GetDirectoryName(typeof(Host).Assembly.Location), "Data", "seed.sql"));
                    using (SqlCommand load = new SqlCommand(string.Join("\n", seed.Where(l => !l.StartsWith("--"))), conn))
                        load.ExecuteNonQuery();
                }
                return conn;
            }
        }
    }
}
