// Stand-in for the host program's start: shows the errors event handlers let out, opens the connection, sets the host's statics and shows PMain.
using System;
using System.Windows.Forms;
using PluginInterface;

namespace PosMoveStart
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            HostStart.ShowHandlerErrors();
            var conn = HostStart.Connect(HostStart.ConnectionString());
            var main = new Pos_Move.PMain();
            main.Conn = conn;
            Application.Run(main);
        }
    }
}
