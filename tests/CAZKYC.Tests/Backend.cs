/*
 * A base for the tests that derive from it. xUnit builds a new instance for each test, so each
 * test gets DataCaz's static settings set again and a new HttpServer on PORT, stopped in Dispose.
 * The static helpers call that server over HTTP and query PostgreSQL directly as SYSADM. They also
 * count that user's sessions, delete a client's rows and return what the log gained since a mark.
 * The assembly attribute turns off parallel runs, because the tests share DataCaz's statics, the
 * port, the database and the log file.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OBREREX.Tests
{
    // The program behind its licence check: sets what new DataCaz() would set (its settings, and the database
    // name and password that a licence would carry), then starts the server through the start's own code.
    public class Backend : IDisposable
    {
        /// <summary>
        /// This path is resolved from the test output folder, so moving the build output changes
        /// where the stub data is found.
        /// </summary>
        public static string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs"));
        public static string Folder = Path.Combine(Path.GetTempPath(), "cazkyc-tests");
        private HttpServer server;

        public Backend()
        {
            DataCaz.datareq = ConfigurationManager.AppSettings["datareq"];
            DataCaz.docreq = ConfigurationManager.AppSettings["docreq"];
            DataCaz.dbip = ConfigurationManager.AppSettings["dbip"];
            DataCaz.token = DataCaz.userid = DataCaz.password = "N";
            DataCaz.SEG = ConfigurationManager.AppSettings["SEGMENTS"];
            DataCaz.cdsldpid = ConfigurationManager.AppSettings["CDSL_DPID"];
            DataCaz.nsdldpid = ConfigurationManager.AppSettings["NSDL_DPID"];
            DataCaz._Path = Path.Combine(Folder, "cazdata");
            DataCaz._Pathdoc = Path.Combine(Folder, "kycdoc");
            Directory.CreateDirectory(DataCaz._Path);
            DataCaz.DOCS = new Dictionary<string, string>();
            // An entry A~B adds DOCS[B] = A. A duplicate B throws from Dictionary.Add, and an
            // entry without ~ throws IndexOutOfRangeException.
            foreach (string doc in ConfigurationManager.AppSettings["DOC"].Split('#'))
            {
                DataCaz.DOCS.Add(doc.Split('~')[1], doc.Split('~')[0]);
            }
            DataCaz.SqlDatabase = "cazkyc";
            DataCaz.SqlPassword = "cazkyc";
            // A new dictionary is needed because Program's handler ignores any regid already in
            // dwfile, so regids from an earlier test would otherwise block this one.
            DataCaz.dwfile = new Dictionary<string, Cazkycfiles>();
            server = Program.Serve();
        }

        public void Dispose()
        {
            server.Stop();
        }

        public static string Get(string query)
        {
            using (WebClient client = new WebClient())
            {
                // WebClient throws WebException when nothing listens on the port or the answer is
                // an error status.
                return client.DownloadString("http://127.0.0.1:" + ConfigurationManager.AppSettings["PORT"] + "/" + query);
            }
        }

        public static object Scalar(string sql)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection("Host=127.0.0.1;Database=cazkyc;Username=SYSADM;Password=cazkyc"))
            {
                connection.Open();
                // ExecuteScalar returns the first column of the first row, null when there is no
                // row and DBNull for an SQL NULL. When the text holds several statements, Npgsql
                // runs all of them, as Forget relies on.
                return new NpgsqlCommand(sql, connection).ExecuteScalar();
            }
        }

        // The database connections that the program's user holds open
        public static long Connections()
        {
            return Convert.ToInt64(Scalar("select count(*) from pg_stat_activity where usename = 'SYSADM'"));
        }

        // Takes a client out of every table that the program writes it into
        public static void Forget(string code)
        {
            // The slab tables key a client by its code with a C in front, so Forget("1001")
            // removes slb_clientcd 'C1001'.
            Scalar("delete from master_data where app_no = '" + code + "'; delete from kra_bankdetails where app_no = '" + code +
                "'; delete from ckyc_docmaster where appno = '" + code + "'; delete from slabmast where slb_clientcd = 'C" + code +
                "'; delete from fobrokslab where slb_clientcd = 'C" + code + "'; delete from cobrokslab where slb_clientcd = 'C" + code +
                "'; delete from fxbrokslab where slb_clientcd = 'C" + code + "'");
        }

        public static long LogLength()
        {
            // This gives 0 while no log exists yet, so LogSince then returns the whole file.
            return File.Exists(Logs.LogWriter.LogFile) ? new FileInfo(Logs.LogWriter.LogFile).Length : 0;
        }

        public static string LogSince(long length)
        {
            byte[] log = File.ReadAllBytes(Logs.LogWriter.LogFile);
            // The offset is in bytes, so a mark taken earlier with LogLength splits the file
            // exactly where that earlier run ended.
            return Encoding.UTF8.GetString(log, (int)length, log.Length - (int)length);
        }
    }
}
