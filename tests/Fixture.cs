using System.Data.SqlClient;
using PluginInterface;

namespace Pos_Move.Tests
{
    /// <summary>Does the host's part as the start program does: one open connection, the host's statics set.</summary>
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
                }
                return conn;
            }
        }
    }
}
