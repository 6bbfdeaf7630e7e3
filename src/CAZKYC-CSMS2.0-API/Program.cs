using System;
using System.Configuration;
using System.Windows.Forms;

namespace OBREREX
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            lic licence = new lic();
            // Without a valid licence, getlic is tried once; if it is still invalid, Main returns
            // before anything serves.
            if (!licence.IsValid)
            {
                licence.getlic();
            }
            if (!licence.IsValid)
            {
                return;
            }
            new DataCaz();
            Serve();
            // Runs a message loop so that the process stays up while the server answers.
            Application.Run();
        }

        // All that follows the licence check: listens on the settings' HOST and PORT
        public static HttpServer Serve()
        {
            HttpServer server = new HttpServer();
            server.Requestrecv += server_Requestrecv;
            server.Start(ConfigurationManager.AppSettings["HOST"], ConfigurationManager.AppSettings["PORT"]);
            return server;
        }

        // One Cazkycfiles a regid; it takes the regid out of dwfile again when no data file came
        private static void server_Requestrecv(object sender, evRequest e)
        {
            lock (DataCaz.dwfile)
            {
                if (DataCaz.dwfile.ContainsKey(e.RegId))
                {
                    return;
                }
                // The null entry claims the regid, so a repeat is ignored while its files are
                // built.
                DataCaz.dwfile.Add(e.RegId, null);
                Cazkycfiles files = new Cazkycfiles(e.RegId);
                // The regid is stored only if the constructor left it in dwfile.
                if (DataCaz.dwfile.ContainsKey(e.RegId))
                {
                    DataCaz.dwfile[e.RegId] = files;
                }
            }
        }
    }
}
