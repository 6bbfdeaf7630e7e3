/*
 * Loads settings from the executable's configuration into static fields, then uses them to reach
 * an Oracle database and the file system for KYC client intake. Exists and ExecuteSql each open a
 * fresh connection through GetConnection, bind positional :n values with AddParameters, and close
 * the connection again. insertrecord drives them to copy an XML client file into master_data and
 * related tables. savedocument copies an XML document file into disk files and ckyc_docmaster
 * blobs. Triple DES helpers unpack the Licence setting into a database name and password, and
 * SendRequest posts text to a configured URL with a second URL as fallback. Every member is
 * static, but the database, path, DOCS and SEG fields are filled only by the constructor, so an
 * instance must be created before the other methods are used.
 */
using CAZDOC;
using OBREREX.Logs;
using Newtonsoft.Json;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
namespace OBREREX
{
    /// <summary>
    /// All state lives in static fields, so every new instance reruns the constructor and
    /// overwrites the shared configuration for all callers; concurrent calls also share bi and the
    /// other fields below.
    /// </summary>
    public class DataCaz
    {
        /// <summary>
        /// Holds the brokinsert built for the most recent row that insertrecord processed; it is
        /// replaced for each row and left in place after the call returns.
        /// </summary>
        public static brokinsert bi = null;
        /// <summary>
        /// Filled by the constructor from the part of the decrypted Licence setting before the
        /// first comma; GetConnection places it after dbip as the service part of the data source.
        /// </summary>
        public static string SqlDatabase;
        public static string SqlUser = "SYSADM";
        /// <summary>
        /// Filled from the second comma-separated part of the decrypted Licence setting and placed
        /// in the connection string by GetConnection.
        /// </summary>
        public static string SqlPassword;
        /// <summary>
        /// Source of the Triple DES key used by every Encrypt and Decrypt overload except the one
        /// taking an encryption option; with hashing, its UTF-8 bytes are reduced to a 16-byte MD5
        /// digest.
        /// </summary>
        public static string sSecKey = "SECRET_KEY_PLACEHOLDER";
        public static string docreq = string.Empty;
        /// <summary>
        /// Maps an uppercased document name to its uppercased document id; savedocument looks up
        /// DOCUMENTTYPE here to choose the docid value it stores.
        /// </summary>
        public static Dictionary<string, string> DOCS;
        public static string datareq = string.Empty;
        public static string xmldnld = string.Empty;
        public static string _Path;
        public static string _Pathdoc;
        public static string backstatus = string.Empty;
        public static string cdsldpname = string.Empty;
        public static string cdsldpid = string.Empty;
        public static string nsdldpname = string.Empty;
        public static string nsdldpid = string.Empty;
        /// <summary>
        /// Default option for Decrypt(string, string) when the caller passes null; it is compared
        /// against the Constants option strings.
        /// </summary>
        public static string Encryption = string.Empty;
        /// <summary>
        /// Base64 text of the AES key used by Decrypt(string, string). The decoded length must be
        /// 16, 24 or 32 bytes, or the key assignment throws inside the try and that method returns
        /// null.
        /// </summary>
        public static string EncryptionKey = string.Empty;
        public static string token = string.Empty;
        public static string userid = string.Empty;
        public static string password = string.Empty;
        public static string dbip;
        /// <summary>
        /// SEGMENTS setting, "N" by default. insertrecord treats exactly "N" as "flag every
        /// activated segment at fixed positions". Any other value is read as a list whose
        /// substrings decide which positions may be flagged.
        /// </summary>
        public static string SEG;
        public static Dictionary<string, Cazkycfiles> dwfile;
        public static DateTime Validity;
        /// <summary>
        /// Numeric relation codes mapped to names; both "10" and "11" map to OTHERS.
        /// </summary>
        public static Dictionary<string, string> ngrelation = new Dictionary<string, string>{
                {"1","SPOUSE"},{"2","SON"},{"3","DAUGHTER"},{"4","FATHER"},{"5","MOTHER"},                   
                {"6","BROTHER"},{"7","SISTER"},{"8","SON-IN-LAW"},{"9","DAUTHER IN LAW"},{"10","OTHERS"},{"11","OTHERS"}
                };
        /// <summary>
        /// Lookup table for Getrelationship. Keys must match exactly after the caller's ToUpper, so
        /// the in-law key uses underscores, and a value written with spaces is not found and falls
        /// back to OTHERS.
        /// </summary>
        public static Dictionary<string, string> ngrelation1 = new Dictionary<string, string>{
                {"SPOUSE","SPOUSE" },{"SON","SON"},{"DAUGHTER","DAUGHTER"},{"FATHER","FATHER"},{"MOTHER","MOTHER"},                   
                {"BROTHER","BROTHER"},{"SISTER","SISTER"},{"SON-IN-LAW","SON-IN-LAW"},{"DAUTHER_IN_LAW","DAUTHER_IN_LAW"},
                {"OTHERS","OTHERS"},{"11","OTHERS"}
        };
        /// <summary>
        /// Reads every setting the static helpers rely on and adds defaults for TOKEN, USERID,
        /// PASSWORD, DEBUG and SEGMENTS. It then unpacks the Licence, makes sure both working
        /// directories exist and rebuilds DOCS. A missing DOC setting makes Split throw a
        /// NullReferenceException, and a Licence that is missing or not valid Base64 makes Decrypt
        /// throw; either way, construction fails.
        /// </summary>
        public DataCaz()
        {
            // get configuration values from app config
            docreq = ConfigurationManager.AppSettings["docreq"];
            datareq = ConfigurationManager.AppSettings["datareq"];
            xmldnld = ConfigurationManager.AppSettings["xmldnld"];
            dbip = ConfigurationManager.AppSettings["dbip"];
            string lic = ConfigurationManager.AppSettings["Licence"];
            _Path = ConfigurationManager.AppSettings["DATAPATH"];
            _Pathdoc = ConfigurationManager.AppSettings["DOCPATH"];
            backstatus = ConfigurationManager.AppSettings["backstatus"];
            cdsldpid = ConfigurationManager.AppSettings["CDSL_DPID"];
            nsdldpid = ConfigurationManager.AppSettings["NSDL_DPID"];
            cdsldpname = ConfigurationManager.AppSettings["CDSL_DPNAME"];
            nsdldpname = ConfigurationManager.AppSettings["NSDL_DPNAME"];
            Encryption = ConfigurationManager.AppSettings["Encryption"];//added for encryption
            EncryptionKey = ConfigurationManager.AppSettings["EncryptionKey"];//added for encryption
            // Each default is written to the executable's configuration file only when the key is
            // absent, which is why the reads that follow find "N" rather than null on a fresh
            // install.
            AddAppSettings("TOKEN", "N");
            AddAppSettings("USERID", "N");
            AddAppSettings("PASSWORD", "N");
            token = ConfigurationManager.AppSettings["TOKEN"];
            userid = ConfigurationManager.AppSettings["USERID"];
            password = ConfigurationManager.AppSettings["PASSWORD"];
            AddAppSettings("DEBUG", "N");
            AddAppSettings("SEGMENTS", "N");
            SEG = ConfigurationManager.AppSettings["SEGMENTS"];
            // The decrypted Licence is expected as "database,password". It is decrypted twice,
            // once per part, and a value with no comma makes the [1] index on the next line throw
            // IndexOutOfRangeException.
            SqlDatabase = Decrypt(lic, true).Split(Convert.ToChar(","))[0];
            SqlPassword = Decrypt(lic, true).Split(Convert.ToChar(","))[1];
            dwfile = new Dictionary<string, Cazkycfiles>();
            // Only an empty DATAPATH triggers the fallback. A missing key yields null, which skips
            // this block; Directory.Exists then returns false and CreateDirectory throws.
            if (_Path == string.Empty)
            {
                // CodeBase is a file URI, so GetDirectoryName returns something like
                // "file:\C:\app\bin". Removing the "file:\" prefix leaves a plain folder path, to
                // which the data folder name is appended.
                _Path = Path.GetDirectoryName
    (Assembly.GetExecutingAssembly().GetName().CodeBase);
                _Path = _Path.Replace(@"file:\", "");
                _Path = _Path + "\\cazdata";
            }
            if (_Pathdoc == string.Empty)
            {
                _Pathdoc = Path.GetDirectoryName
    (Assembly.GetExecutingAssembly().GetName().CodeBase);
                _Pathdoc = _Pathdoc.Replace(@"file:\", "");
                _Pathdoc = _Pathdoc + "\\kycdoc";
            }
            // Both roots are created up front, so later file writes under _Path and _Pathdoc do
            // not fail on a missing directory.
            if (!Directory.Exists(_Path))
            {
                Directory.CreateDirectory(_Path);
            }
            if (!Directory.Exists(_Pathdoc))
            {
                Directory.CreateDirectory(_Pathdoc);
            }
            // DOC is a '#'-separated list of "id~name" pairs; for example, "A1~Pan#b2~Photo" gives
            // {"PAN":"A1","PHOTO":"B2"}. A pair without '~' throws IndexOutOfRangeException, and a
            // repeated name throws from Add; both abort the constructor.
            DOCS = new Dictionary<String, String>();
            DOCS.Clear();
            foreach (string dis in ConfigurationManager.AppSettings["DOC"].Split('#'))
            {
                DOCS.Add(dis.Split('~')[1].ToUpper(), dis.Split('~')[0].ToUpper());
            }
        }
        /// <summary>
        /// Returns the table value for an exact key and "OTHERS" for anything else, including
        /// values that were not uppercased; passing null makes ContainsKey throw
        /// ArgumentNullException.
        /// </summary>
        public static string Getrelationship(string rel)
        {
            string relation = "OTHERS";
            if (ngrelation1.ContainsKey(rel))
            {
                relation = ngrelation1[rel];
            }
            return relation;
        }
        #region Encrypt &Decrypt Methods
        /// <summary>
        /// Encrypts the UTF-8 bytes of the text with Triple DES in ECB mode with PKCS7 padding and
        /// returns Base64. With hashing, the key is the 16-byte MD5 of sSecKey; without it, the raw
        /// UTF-8 bytes of sSecKey must form a valid 16- or 24-byte key or the Key setter throws.
        /// Padding rounds up to whole 8-byte blocks: a 5-byte input gives 8 cipher bytes and 12
        /// Base64 characters, and an 8-byte input gives 16 bytes and 24 characters.
        /// </summary>
        public static string Encrypt(string toEncrypt, bool useHashing)
        {
            byte[] keyArray;
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);
            string key = sSecKey;
            if (useHashing)
            {
                // MD5
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
                hashmd5.Clear();
            }
            else
                keyArray = UTF8Encoding.UTF8.GetBytes(key);
            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;
            ICryptoTransform cTransform = tdes.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray,
            0, toEncryptArray.Length);
            tdes.Clear();
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }
        /// <summary>
        /// Reverses Encrypt and succeeds only when useHashing matches the value used to encrypt.
        /// Empty text returns empty without touching the cipher. Null is not caught here and makes
        /// FromBase64String throw, and a wrong key or damaged text usually fails the PKCS7 padding
        /// check with a CryptographicException.
        /// </summary>
        public static string Decrypt(string cipherString, bool useHashing)
        {
            if (cipherString == "")
            {
                return "";
            }
            byte[] keyArray;
            byte[] toEncryptArray = Convert.FromBase64String(cipherString);
            string key = sSecKey;
            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
                hashmd5.Clear();
            }
            else
                keyArray = UTF8Encoding.UTF8.GetBytes(key);
            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;
            ICryptoTransform cTransform = tdes.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray,
                    0, toEncryptArray.Length);
            tdes.Clear();
            return UTF8Encoding.UTF8.GetString(resultArray);
        }
        /// <summary>
        /// Adds the key or overwrites its value, saves the executable's configuration file and
        /// refreshes the appSettings section, so later ConfigurationManager.AppSettings reads
        /// return the new value without a restart. Only ConfigurationErrorsException is caught, and
        /// it is reported on the console; other exception types reach the caller.
        /// </summary>
        public static void AddUpdateAppSettings(string key, string value)
        {
            try
            {
                var configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                var settings = configFile.AppSettings.Settings;
                if (settings[key] == null)
                {
                    settings.Add(key, value);
                }
                else
                {
                    settings[key].Value = value;
                }
                configFile.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection(configFile.AppSettings.SectionInformation.Name);
            }
            catch (ConfigurationErrorsException)
            {
                Console.WriteLine("Error writing app settings");
            }
        }
        /// <summary>
        /// Works like AddUpdateAppSettings but never replaces an existing value, so settings
        /// already present keep theirs; the file is saved even when nothing was added.
        /// </summary>
        public static void AddAppSettings(string key, string value)
        {
            try
            {
                var configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                var settings = configFile.AppSettings.Settings;
                if (settings[key] == null)
                {
                    settings.Add(key, value);
                }
                configFile.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection(configFile.AppSettings.SectionInformation.Name);
            }
            catch (ConfigurationErrorsException)
            {
                Console.WriteLine("Error writing app settings");
            }
        }
        /// <summary>
        /// Returns "Y" when the PAN occurs, ignoring case, in master_Data or, failing that, in
        /// partymst_combineview; otherwise it returns "N". Single quotes are doubled so the value
        /// stays one SQL string literal inside the text, and Exists is called with no values to
        /// bind. An unreachable database also yields "N", since Exists then returns false, and a
        /// null Pan throws on ToUpper.
        /// </summary>
        public static string GetPanValidate(string Pan)
        {
            string retv = "N";
            string safePan = Pan.ToUpper().Replace("'", "''");
            if (Exists("select panno data from master_Data where UPPER(panno)='" + safePan + "'"))
            {
                retv = "Y";
            }
            else
                if (Exists("SELECT ITAXNO FROM partymst_combineview WHERE upper(ITAXNO)='" + safePan + "'"))
            {
                retv = "Y";
            }
            return retv;
        }
        /// <summary>
        /// Same steps as Encrypt(toEncrypt, true): MD5-hashed sSecKey, Triple DES, ECB, PKCS7 and
        /// Base64, so output from either overload decrypts with either hashed Decrypt.
        /// </summary>
        public static string Encrypt(string toEncrypt)
        {
            byte[] keyArray;
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);
            MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
            keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(sSecKey));
            hashmd5.Clear();
            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;
            ICryptoTransform cTransform = tdes.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }
        /// <summary>
        /// Counterpart of Decrypt(cipherString, true), with the same empty-string shortcut and the
        /// same exceptions on null or malformed input.
        /// </summary>
        public static string Decrypt(string cipherString)
        {
            if (cipherString == "")
            {
                return "";
            }
            byte[] keyArray;
            byte[] toEncryptArray = Convert.FromBase64String(cipherString);
            MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
            keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(sSecKey));
            hashmd5.Clear();
            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;
            ICryptoTransform cTransform = tdes.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();
            return UTF8Encoding.UTF8.GetString(resultArray);
        }
        #endregion
        #region Request
        /// <summary>
        /// Returns its input unchanged; SendRequest and SendRequestip pass the request body through
        /// it.
        /// </summary>
        public static string GetEncrypt(string instr)
        {
            return instr;
        }
        /// <summary>
        /// Returns its input unchanged; SendRequest passes the reply text through it before
        /// returning.
        /// </summary>
        public static string GetDecrypt(string instr)
        {
            return instr;
        }
        /// <summary>
        /// Posts the text as an ASCII form body to the URL in the licreq setting and returns the
        /// part of the HTTP status description after the first "&amp;&amp;&amp;". For a status
        /// description of "OK&amp;&amp;&amp;ABC&amp;&amp;&amp;X", the result is "ABC". Any
        /// exception, including a reply without "&amp;&amp;&amp;" that makes the [1] index throw,
        /// switches to SendRequestip with the same text, and that result is returned instead.
        /// </summary>
        public static string SendRequest(string ReqString)
        {
            string StatusDescription = string.Empty;
            try
            {
                HttpWebRequest HttpWReq = (HttpWebRequest)WebRequest.Create(ConfigurationManager.AppSettings["licreq"]);
                HttpWReq.Method = "POST";
                HttpWReq.ContentType = "application/x-www-form-urlencoded";
                HttpWReq.Accept = "Accept=text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";

                using (StreamWriter streamWriter = new StreamWriter(HttpWReq.GetRequestStream(), Encoding.ASCII))
                {
                    streamWriter.Write(GetEncrypt(ReqString));
                }
                HttpWebResponse HttpWResp = (HttpWebResponse)HttpWReq.GetResponse();
                // The answer is read from the status line's description, not from the response
                // body.
                StatusDescription = HttpWResp.StatusDescription.Split(new string[] { "&&&" }, StringSplitOptions.None)[1];
            }
            catch (Exception ex)
            {
                // The fallback request runs before the first failure is logged, so a slow second
                // URL delays the log entry; its result, possibly empty, becomes the return value.
                StatusDescription = SendRequestip(ReqString);
                LogWriter.WriteLog(ex);
            }
            return GetDecrypt(StatusDescription);
        }
        /// <summary>
        /// Sends the same request as SendRequest but to the licreqip URL, with no further fallback;
        /// any failure is logged and the empty string is returned.
        /// </summary>
        public static string SendRequestip(string ReqString)
        {
            string StatusDescription = string.Empty;
            try
            {
                HttpWebRequest HttpWReq = (HttpWebRequest)WebRequest.Create(ConfigurationManager.AppSettings["licreqip"]);
                HttpWReq.Method = "POST";
                HttpWReq.ContentType = "application/x-www-form-urlencoded";
                HttpWReq.Accept = "Accept=text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";

                using (StreamWriter streamWriter = new StreamWriter(HttpWReq.GetRequestStream(), Encoding.ASCII))
                {
                    streamWriter.Write(GetEncrypt(ReqString));
                }
                HttpWebResponse HttpWResp = (HttpWebResponse)HttpWReq.GetResponse();
                StatusDescription = HttpWResp.StatusDescription.Split(new string[] { "&&&" }, StringSplitOptions.None)[1];
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog(ex);
            }
            return StatusDescription;
        }
        #endregion

        // Return False when connection is failed;
        public static bool GetConnection(ref OracleConnection conn)
        {
            // Builds an Oracle easy-connect string of host and service: with dbip "dbhost:1521"
            // and SqlDatabase "ORCL", it reads "Data Source=dbhost:1521/ORCL;User
            // Id=...;Password=...". conn is assigned before Open, so when Open throws an
            // OracleException the caller still holds a non-null, unopened connection and the
            // method returns false; other exception types are not caught here.
            string conn_str;

            conn_str = "Data Source="+dbip+"/" + SqlDatabase;
            conn_str += ";User Id=" + SqlUser;
            conn_str += ";" + "Password=" + SqlPassword;
            try
            {
                conn = new OracleConnection(conn_str);
                conn.Open();
                return true;
            }
            catch (OracleException ex)
            {
                LogWriter.Log(ex);
                return false;
            }
        }

        #region Oracle mapping functions
        /// <summary>
        /// Returns true when the query yields at least one row. It returns false when the
        /// connection cannot be opened, the query yields nothing, or the query throws, in which
        /// case the exception is logged. Each call opens and closes its own connection, so
        /// insertrecord and savedocument pay one connection per check.
        /// </summary>
        public static bool Exists(string cm, params string[] values)    // returns TRUE OR FALSE
        {
            OracleConnection con = null;
            GetConnection(ref con);
            // Callers test State rather than GetConnection's return value; this works because
            // GetConnection leaves a non-null but closed connection when Open fails.
            if (con.State != ConnectionState.Open)
            {
                con = null;
                return false;
            }
            OracleCommand cmd = con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = cm;
            AddParameters(cmd, values);
            bool ret = true;
            try
            {
                OracleDataReader rdr = cmd.ExecuteReader();
                if (!rdr.Read()) { ret = false; }
                rdr.Close();
            }
            catch (Exception ex)
            {
                ret = false;
                LogWriter.Log(ex);
            }
            con.Close();
            return ret;
        }

        // binds each value to the :1, :2, ... that the statement names
        public static void AddParameters(OracleCommand cmd, string[] values)
        {
            // BindByName lets one placeholder such as :1 appear several times in a statement while
            // being bound once. Value i is bound as parameter i+1 only when the text contains ":"
            // plus that number followed by a word boundary. Values whose number is absent from the
            // text are therefore skipped instead of being bound.
            cmd.BindByName = true;
            for (int i = 0; i < values.Length; i++)
            {
                // For text containing only :11, the checks for :1 fail because another digit
                // follows the 1, so with three values nothing is bound; a null value is bound as
                // an empty string.
                if (Regex.IsMatch(cmd.CommandText, ":" + (i + 1) + "\\b"))
                {
                    cmd.Parameters.Add(new OracleParameter((i + 1).ToString(), values[i] ?? string.Empty));
                }
            }
        }


        /// <summary>
        /// Returns true only when the statement reports at least one affected row. An update
        /// matching no row, a failed statement, and statements such as "commit" that report no rows
        /// all return false. Failures are logged together with the statement text and not rethrown,
        /// and callers in this class ignore the result.
        /// </summary>
        public static bool ExecuteSql(string stmt, params string[] values)
        {
            OracleConnection conn = null;
            // A new connection per call means no two statements share a session; each separate
            // "commit" call in insertrecord runs in a session of its own.
            GetConnection(ref conn);
            if (conn.State != ConnectionState.Open)
            {
                conn = null;
                return false;
            }
            using (OracleCommand cmd = conn.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = stmt;
                AddParameters(cmd, values);
                int rowsAffected = 0;
                try
                {
                    rowsAffected = cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    LogWriter.WriteLog(stmt);
                    LogWriter.Log(ex);
                }
                // The connection is closed after the catch, so it is released whether or not the
                // statement threw; the using block then disposes the command.
                conn.Close();
                if (rowsAffected > 0) { return true; }
                return false;
            }
        }
        /// <summary>
        /// Reads a client XML file, writes one client per row into master_data and related tables
        /// keyed by FORM.CODE, and returns the PAN of the last row that completed. It returns an
        /// empty string when nothing completed. The file on disk is rewritten before parsing.
        /// Exceptions inside the statement helpers are logged there, but one thrown here, for
        /// example by trimming a null field or parsing an unknown relation name, ends processing of
        /// all remaining rows, and rows already written stay written.
        /// </summary>
        public static string insertrecord(string vFile)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(OBREREX.CLIENTDATA));
            CLIENTDATA ff;
            // Flag strings of 25 and 9 'N' characters. They and brokdiction are created once per
            // call, so in a file with several rows the flags and broker entries of earlier rows
            // carry over into later ones.
            char[] segments = "NNNNNNNNNNNNNNNNNNNNNNNNN".ToCharArray();
            char[] bsegments = "NNNNNNNNN".ToCharArray();
            String pan = string.Empty;
            Stream reader = null;
            Dictionary<string, Brok> brokdiction = new Dictionary<string, Brok>();
            // Removes every apostrophe from the file and writes it back in place before
            // deserializing, so the change is permanent on disk and a name such as O'Neil is
            // stored as ONeil.
            File.WriteAllText(vFile, File.ReadAllText(vFile).Replace("'", ""));
            
            try
            {
                reader = new FileStream(vFile, FileMode.Open);
                if (reader.CanRead)
                {
                    ff = (CLIENTDATA)serializer.Deserialize(reader);
                    foreach (CLIENTDATAFORMROW row in ff.FORM.ROW)
                    {
                        CLIENTDATAFORMROWKYC kyc = row.KYC;
                        CLIENTDATAFORMROWTRADINGMAIN tradingmain = row.TRADING.MAIN;
                        string insp = string.Empty;
                        // Inserts only when neither app_no nor back_off_code already holds the
                        // form code. FORM.CODE is the same for every row, so at most one insert
                        // happens per file and later rows only run the updates below.
                        if (!(Exists("select app_no data from master_Data where app_no=:1", ff.FORM.CODE.Trim()) || Exists("select back_off_code data from master_data where back_off_code=:1", ff.FORM.CODE.Trim())))
                        {
                            string fulnm = kyc.CLIENT_FIRST_NAME + " " + kyc.CLIENT_MIDDLE_NAME + " " + kyc.CLIENT_LAST_NAME;
                            // BindByName lets :1 fill LEADREFNO, app_no and back_off_code with the
                            // trimmed form code. substr cuts name parts to 20 characters and
                            // address lines and city to 36. The proof date must be text in
                            // dd/MM/yyyy form, or to_date fails and the statement is only logged.
                            ExecuteSql("insert into master_data(LEADREFNO,ENTRY_USER,KRA_NAME,app_no, panno,NAME, first_name, mid_name, last_name,CADD_LINE1,CADD_LINE2,CADD_LINE3,CADD_CITY,CADD_PIN_CODE,CADD_STATE_OTHER,CADD_REF_DATE,CADD_PROOF,CADDRESS_TYPE,back_off_code)  values(:1,'ONLINE','CVL',:1,:2,:3,substr(:4,1,20),substr(:5,1,20),substr(:6,1,20),substr(:7,1,36),substr(:8,1,36),substr(:9,1,36),substr(:10,1,36),:11,:12,to_date(:13,'dd/MM/yyyy'),:14,:15,:1)", ff.FORM.CODE.Trim(), kyc.PAN, fulnm, kyc.CLIENT_FIRST_NAME, kyc.CLIENT_MIDDLE_NAME, kyc.CLIENT_LAST_NAME, kyc.CORR_ADDRESS_LINE1, kyc.CORR_ADDRESS_LINE2, kyc.CORR_ADDRESS_LINE3, kyc.CORR_ADDRESS_CITY, kyc.CORR_PIN, kyc.CORR_STATE_OTHER, kyc.CORR_ADDRESS_PROOF_DT, kyc.CORR_ADDRESS_PROOF, kyc.CORR_ADDRESS_TYPE);
                        }
                        // State and country codes are looked up in codemaster by case-insensitive
                        // description with fixed type values. If no description matches, the
                        // subquery yields NULL and the column is cleared, while source is still
                        // set to 'WEB'.
                        ExecuteSql("update master_data set CADD_STATE_CODE=(select code from codemaster where type  = '75' and upper(des)=upper(:1)),source='WEB' where app_no=:2", kyc.CORR_STATE, ff.FORM.CODE.Trim());
                        ExecuteSql("update master_data set CADD_COUNTRY=(select code from codemaster where type  = '76' and upper(des)=upper(:1)),source='WEB' where app_no=:2", kyc.CORR_COUNTRY, ff.FORM.CODE.Trim());

                        ExecuteSql("update master_data set pADD_STATE_CODE=(select code from codemaster where type  = '75' and upper(des)=upper(:1)),source='WEB' where app_no=:2", kyc.PFR_STATE, ff.FORM.CODE.Trim());
                        ExecuteSql("update master_data set PADD_COUNTRY=(select code from codemaster where type  = '76' and upper(des)=upper(:1)),source='WEB' where app_no=:2", kyc.PFR_COUNTRY, ff.FORM.CODE.Trim());
                        ExecuteSql("update master_data set statecode=(select CODE from statemst where UPPER(STATEname)=upper(:1)) ,source='WEB' where app_no=:2", kyc.PFR_STATE, ff.FORM.CODE.Trim());
                        // Commits go through ExecuteSql, which opens a new connection for each
                        // call.
                        ExecuteSql("commit");
                        ExecuteSql("update master_data set EMAIL=:1, add_flag=:2, PADD_LINE1=substr(:3,1,36), PADD_LINE2=substr(:4,1,36), PADD_LINE3=substr(:5,1,36), PADD_CITY=substr(:6,1,36), PADD_PIN_CODE=:7, PADD_STATE_OTHER=:8, PADD_PROOF=:9, BRANCH=:10, PADD_REF_DATE=to_date(:11,'dd/MM/yyyy'), PADDRESS_TYPE=:12 where app_no=:13", kyc.EMAIL_ID, kyc.SAMEASCORRADDFLAG, kyc.PFR_ADDRESS_LINE1, kyc.PFR_ADDRESS_LINE2, kyc.PFR_ADDRESS_LINE3, kyc.PFRADDRESS_CITY, kyc.PFR_PIN, kyc.PFR_STATE_OTHER, kyc.PFR_ADDRESS_PROOF, row.PRIMARYINFO.BRANCH, kyc.PFR_ADDRESS_PROOF_DT, kyc.PER_ADDRESS_TYPE, ff.FORM.CODE.Trim());
                        ExecuteSql("commit");
                        // "0" is prefixed to the income text, so "" or null becomes "0" and "5"
                        // becomes "05", keeping the bound value non-empty.
                        ExecuteSql("update master_data set FAX_NO=:1, MOBILE_NO=:2, PHONE_OFF=:3, PHONE_RES=:4, ANNUAL_INCOME=:5, NET_WORTH=:6, NET_WORTH_ASONDATE=to_date(:7,'dd/MM/yyyy'), POL_EXPO_PERSON=:8, IPV=:9, IPV_NAME=:10, IPV_DESIGNATION=:11, IPV_ORGANIZATION=:12, IPV_DATE=to_date(:13,'dd/MM/yyyy'), PAN_EXEMPTION=:14, PAN_EXEMPT_EVIDENCE=:15, ACTIVE_DATE=to_date(:16,'dd/MM/yyyy') where app_no=:17", kyc.CORR_FAX_NO, kyc.CORR_MOBILE_NO, kyc.CORR_TELEPHONE, kyc.CORR_RESIDENCE_NO, "0" + kyc.ANNUAL_INCOME, kyc.NETWORTH, kyc.NETWORTH_DT, kyc.POLITICAL_CONN, kyc.IPV_FLAG, kyc.NAME_OF_PERSON_DOING_IPV, kyc.DESIGNATION_OF_PERSON_DOING_IPV, kyc.ORGANIZATION_OF_PERSON_DOING_IPV, kyc.IPV_DATE, kyc.PAN_EXMT_CAT, kyc.PAN_EXMT_ID_PROOF, kyc.CLIENT_ACTIVATION_DT, ff.FORM.CODE.Trim());
                        ExecuteSql("commit");
                        // :8 fills three STD columns with one value, and :11 fills both
                        // back_off_code and the app_no filter, so back_off_code is set to the form
                        // code. A missing relation becomes "1". Otherwise, spaces become
                        // underscores and the text is parsed as a Relation_to name, so "A B" is
                        // read as "A_B". An unknown name throws ArgumentException, which stops the
                        // whole file.
                        ExecuteSql("update master_data set KYC_EMPCODE=:1, KYC_ORG_CODE=:2, DOD=to_date(:3,'dd/MM/yyyy'), entry_date=to_date(:4,'dd/MM/yyyy'), KYC_PLACE=:5, MOBILE_RELATION=:6, EMAIL_RELATION=:7, PHONE_OFF_STD=:8, PHONE_RES_STD=:8, FAX_STD=:8, RISKCATG=:9, UCI_CODE=:10,back_off_code= :11, CONTRACT=:12, I_TRADING=:13, SMS_FLAG=:14, POA_FLAG=:15, SH_SMS=:16, TH_SMS=:17 where app_no=:11", kyc.IPV_EMPCODE, kyc.IPV_BRANCH, kyc.DECLARATION_DATE, kyc.CLIENT_ACTIVATION_DT, kyc.DECLARATION_PLACE, ((int)(Enum.Parse(typeof(Relation_to), kyc.MOBILE_NO_RELATION == null ? "1" : kyc.MOBILE_NO_RELATION.Replace(' ', '_')))).ToString(), ((int)(Enum.Parse(typeof(Relation_to), kyc.EMAIL_ID_RELATION == null ? "1" : kyc.EMAIL_ID_RELATION.Replace(' ', '_')))).ToString(), kyc.STD_CODE, kyc.RISK_CATEGORY, tradingmain.CLIENT_CODE.Trim(), ff.FORM.CODE.Trim(), tradingmain.CONTRACT_NOTE, tradingmain.INTERNET_TRD_CLIENT, row.DPDETAILS.SMS_FLAG_I_HOLDER, row.DPDETAILS.POA_FLAG, row.DPDETAILS.SMS_FLAG_II_HOLDER, row.DPDETAILS.SMS_FLAG_III_HOLDER);
                        ExecuteSql("commit");
                        // Set after the first bank account is copied into master_data, so the loop
                        // below treats the first account differently from the rest.
                        bool updte = false;
                        if (row.TRADING.BANK_DETAILS != null && row.TRADING.BANK_DETAILS.Count() > 0)
                        {
                            // decode stores type '1' as '10', '2' as '11', and anything else,
                            // including NULL, as '12'.
                            ExecuteSql(@"update master_data set  BANK_ACNO=:1, BANK_NAME=:2, BANK_ACTYPE=decode(:3,'1','10','2','11','12'), BANK_ADD1=:4, BANK_ADD2=:5, BANK_IFSCCODE=:6, BANK_MICRCODE=:7 where app_no=:8", row.TRADING.BANK_DETAILS[0].BANK_AC_NO, row.TRADING.BANK_DETAILS[0].BANK_NAME, row.TRADING.BANK_DETAILS[0].BANK_AC_TYPEnt, row.TRADING.BANK_DETAILS[0].BRANCH_NAME, row.TRADING.BANK_DETAILS[0].BANK_BRANCH_ADDRESS, row.TRADING.BANK_DETAILS[0].IFSC_CODE, row.TRADING.BANK_DETAILS[0].BANK_MICR, ff.FORM.CODE.Trim());
                            ExecuteSql("commit");
                            updte = true;
                        }

                        // With two or more accounts, every entry is visited, including the first.
                        // Because updte starts true, the first entry takes the update branch and
                        // resets the flag. Each later entry is then inserted into kra_bankdetails
                        // unless that account number is already there. For accounts A, B and C: A
                        // updates the kra_bankdetails row for A, and B and C are inserted if
                        // absent.
                        if (row.TRADING.BANK_DETAILS != null && row.TRADING.BANK_DETAILS.Count() > 1)
                        {
                            foreach (CLIENTDATAFORMROWTRADINGROWBANKDETAIL bnkdtl in row.TRADING.BANK_DETAILS)
                            {
                                if (!updte)
                                {
                                    if (!Exists("select app_no data from kra_bankdetails where app_no=:1 and bank_acno=:2", ff.FORM.CODE.Trim(), bnkdtl.BANK_AC_NO))
                                    {
                                        ExecuteSql(@"insert into kra_bankdetails(app_no, BANK_ACNO, BANK_NAME, BANK_ACTYPE, BANK_ADD1, BANK_MICRCODE, bank_ifsccode) values(:1,:2,:3,decode(:4,'1','10','2','11','12'),:5,:6,:7)", ff.FORM.CODE, bnkdtl.BANK_AC_NO, bnkdtl.BANK_NAME, bnkdtl.BANK_AC_TYPEnt, bnkdtl.BRANCH_CODE, bnkdtl.BANK_MICR, bnkdtl.IFSC_CODE);
                                    }
                                }
                                else
                                {
                                    // BANK_ACNO is both the set value and part of the filter
                                    // through :1, so the row keeps its account number and only the
                                    // other columns change.
                                    ExecuteSql(@"update kra_bankdetails set  BANK_ACNO=:1, BANK_NAME=:2, BANK_ACTYPE=:3, BANK_ADD1=:4, bank_ifsccode=:5, BANK_MICRCODE=:6 where app_no=:7 and BANK_ACNO=:1", bnkdtl.BANK_AC_NO, bnkdtl.BANK_NAME, bnkdtl.BANK_AC_TYPEnt, bnkdtl.BRANCH_CODE, bnkdtl.IFSC_CODE, bnkdtl.BANK_MICR, ff.FORM.CODE.Trim());
                                    updte = false;
                                }
                            }
                            ExecuteSql("commit");
                        }
                        if (row.TRADING.DP_DETAILS != null && row.TRADING.DP_DETAILS.Count() > 0)
                        {
                            // A DP code starting with "IN" goes to the NSDL_* columns, and any
                            // other code, including an empty one, goes to the CDSL_* columns. A
                            // one-character code makes Substring throw, and so does a null code,
                            // which passes the empty check.
                            if (row.TRADING.DP_DETAILS[0].DP_CODE != string.Empty && row.TRADING.DP_DETAILS[0].DP_CODE.Substring(0, 2) == "IN")
                            {
                                ExecuteSql(@"update master_data set  NSDL_DPID = :1, NSDL_DPNAME = :2, NSDL_CLIENTID = :3 where app_no=:4", row.TRADING.DP_DETAILS[0].DP_CODE, row.TRADING.DP_DETAILS[0].DEPOSITORY_NAME, row.TRADING.DP_DETAILS[0].BO_ID, ff.FORM.CODE.Trim());
                            }
                            else
                            {
                                ExecuteSql(@"update master_data set  CDSL_DPID = :1, CDSL_DPNAME = :2, CDSL_CLIENTID = :3 where app_no=:4", row.TRADING.DP_DETAILS[0].DP_CODE, row.TRADING.DP_DETAILS[0].DEPOSITORY_NAME, row.TRADING.DP_DETAILS[0].BO_ID, ff.FORM.CODE.Trim());
                            }
                            ExecuteSql("commit");
                        }
                        else if (row.PRIMARYINFO.AC_TYPE != null && row.PRIMARYINFO.AC_TYPE == "3") // CDSL
                        {
                            segments[13] = 'Y';
                            ExecuteSql(@"update master_data set  CDSL_DPID = :1, CDSL_DPNAME = :2 where app_no=:3", cdsldpid, cdsldpname, ff.FORM.CODE.Trim());
                        }
                        else if (row.PRIMARYINFO.AC_TYPE == "5") // NSDL
                        {
                            segments[14] = 'Y';
                            ExecuteSql(@"update master_data set  NSDL_DPID = :1, NSDL_DPNAME = :2 where app_no=:3", nsdldpid, nsdldpname, ff.FORM.CODE.Trim());
                        }
                        // A second DP entry is routed the same way, so if both entries share a
                        // prefix, the second overwrites the columns written for the first.
                        if (row.TRADING.DP_DETAILS != null && row.TRADING.DP_DETAILS.Count() > 1)
                        {
                            if (row.TRADING.DP_DETAILS[1].DP_CODE != string.Empty && row.TRADING.DP_DETAILS[1].DP_CODE.Substring(0, 2) == "IN")
                            {
                                ExecuteSql(@"update master_data set  NSDL_DPID = :1, NSDL_DPNAME = :2, NSDL_CLIENTID = :3 where app_no=:4", row.TRADING.DP_DETAILS[1].DP_CODE, row.TRADING.DP_DETAILS[1].DEPOSITORY_NAME, row.TRADING.DP_DETAILS[1].BO_ID, ff.FORM.CODE.Trim());
                            }
                            else
                            {
                                ExecuteSql(@"update master_data set  CDSL_DPID = :1, CDSL_DPNAME = :2, CDSL_CLIENTID = :3 where app_no=:4", row.TRADING.DP_DETAILS[1].DP_CODE, row.TRADING.DP_DETAILS[1].DEPOSITORY_NAME, row.TRADING.DP_DETAILS[1].BO_ID, ff.FORM.CODE.Trim());
                            }
                            ExecuteSql("commit");
                        }
                        if (row.NOMINEE_GUARDIAN != null && row.NOMINEE_GUARDIAN.Count() > 0)
                        {
                            // A value of at most 10 characters is stored as a PAN, and a longer or
                            // null value as a UID. The chosen column name is spliced into the
                            // statement text, while :16 is always bound to NOM_GUAR_PAN_AADHAAR.
                            if (row.NOMINEE_GUARDIAN[0].NOM_GUAR_PAN_AADHAAR != null && row.NOMINEE_GUARDIAN[0].NOM_GUAR_PAN_AADHAAR.Length <= 10)
                            {
                                insp = " NOM_PANNO = :16,";
                            }
                            else
                            {
                                insp = " NOM_UIDNO = :16,";
                            }
                            // Only indicator "N" fills the nominee columns and only "G" the
                            // guardian columns; any other indicator writes nothing for the first
                            // entry. The Trim calls on name, address and city throw on null, and
                            // the relationship is uppercased and then mapped through
                            // Getrelationship.
                            if (row.NOMINEE_GUARDIAN[0].NOM_GUAR_INDICATOR == "N")
                            {
                                ExecuteSql(@"update master_data set  NG_FLAG = :1, NOM_DOB = TO_DATE(:2,'dd/MM/yyyy'), NOM_FIRSTNAME = :3, NOM_ADD1 = :4, NOM_ADD2 = :5, NOM_ADD3 = :6, NOM_CITY = :7, NOM_STATE = :8, NOM_COUNTY = :9, NOM_PINCODE = :10, NOM_PHNO = :11, NOM_MOBILENO = :12, NOM_EMAILID = :13," + insp + " nominee_req = 'Y', NOM_RELATION = :14 where app_no=:15", row.NOMINEE_GUARDIAN[0].NOM_GUAR_INDICATOR, row.NOMINEE_GUARDIAN[0].NOM_GUAR_DOB, row.NOMINEE_GUARDIAN[0].NOM_GUAR_NAME.Trim(), row.NOMINEE_GUARDIAN[0].NOM_GUAR_ADDR1.Trim(), row.NOMINEE_GUARDIAN[0].NOM_GUAR_ADDR2.Trim(), row.NOMINEE_GUARDIAN[0].NOM_GUAR_ADDR3.Trim(), row.NOMINEE_GUARDIAN[0].NOM_GUAR_CITY.Trim(), row.NOMINEE_GUARDIAN[0].NOM_GUAR_STATE, row.NOMINEE_GUARDIAN[0].NOM_GUAR_COUNTRY, row.NOMINEE_GUARDIAN[0].NOM_GUAR_PIN, row.NOMINEE_GUARDIAN[0].NOM_GUAR_RES_NO, row.NOMINEE_GUARDIAN[0].NOM_GUAR_MOBILE_NO, row.NOMINEE_GUARDIAN[0].NOM_GUAR_EMAIL_ID, Getrelationship(row.NOMINEE_GUARDIAN[0].NOM_GUAR_RELATIONSHIP.ToUpper()), ff.FORM.CODE.Trim(), row.NOMINEE_GUARDIAN[0].NOM_GUAR_PAN_AADHAAR);
                                ExecuteSql("commit");
                            }
                            else if (row.NOMINEE_GUARDIAN[0].NOM_GUAR_INDICATOR == "G")
                            {
                                ExecuteSql(@"update master_data set  NG_FIRSTNAME = :1, NG_ADD1 = :2, NG_ADD2 = :3, NG_ADD3 = :4, NG_CITY = :5, NG_STATE = :6, NG_COUNTY = :7, NG_PINCODE = :8, NG_PHNO = :9, NG_PANNO = :10 where app_no=:11", row.NOMINEE_GUARDIAN[0].NOMINEE_GUARDIAN_NAME, row.NOMINEE_GUARDIAN[0].NOMINEE_GUARDIAN_ADD1, row.NOMINEE_GUARDIAN[0].NOMINEE_GUARDIAN_ADD2, row.NOMINEE_GUARDIAN[0].NOMINEE_GUARDIAN_ADD3, row.NOMINEE_GUARDIAN[0].NOMINEE_GUARDIAN_CITY, row.NOMINEE_GUARDIAN[0].NOMINEE_GUARDIAN_STATE, row.NOMINEE_GUARDIAN[0].NOMINEE_GUARDIAN_COUNTRY, row.NOMINEE_GUARDIAN[0].NOMINEE_GUARDIAN_PIN, row.NOMINEE_GUARDIAN[0].NOMINEE_GUARDIAN_RES_NO, row.NOMINEE_GUARDIAN[0].NOMINEE_GUARDIAN_PAN, ff.FORM.CODE.Trim());
                                ExecuteSql("commit");
                            }
                            // The second and third entries are written only when their indicator
                            // is "N". Their PAN goes to NOMPANNO_n through :17 only when it is at
                            // most 10 characters. Otherwise insp is empty, :17 is absent from the
                            // text, and AddParameters skips the seventeenth value.
                            if (row.NOMINEE_GUARDIAN != null && row.NOMINEE_GUARDIAN.Count() > 1 && row.NOMINEE_GUARDIAN[1].NOM_GUAR_INDICATOR == "N")
                            {
                                if (row.NOMINEE_GUARDIAN[1].NOM_GUAR_PAN_AADHAAR != null && row.NOMINEE_GUARDIAN[1].NOM_GUAR_PAN_AADHAAR.Length <= 10)
                                {
                                    insp = " NOMPANNO_2 = :17,";
                                }
                                else
                                {
                                    insp = string.Empty; // the Aadhaar number goes to NMUIDNO_2 from NOMINEE_UID
                                }
                                // The city is stored in NADD4_2, and NOMINEE_UID in NMUIDNO_2
                                // whichever PAN branch was taken; dates must be dd/MM/yyyy text.
                                ExecuteSql(@"update master_data set  NDOB_2 = TO_DATE(:1,'dd/MM/yyyy'), NNAME_2 = :2, NADD1_2 = :3, NADD2_2 = :4, NADD3_2 = :5, NADD4_2 = :6, NSTATE_2 = :7, NCOUNTRY_2 = :8, NPINCODE_2 = :9, NOMPHNO_2 = :10, NOMMOBNO_2 = :11, NOMEMAILID_2 = :12, NMUIDNO_2 = :13, SHAREPERCENT_2 = :14," + insp + " RELATIONSHIP_2 = :15 where app_no=:16", row.NOMINEE_GUARDIAN[1].NOM_GUAR_DOB, row.NOMINEE_GUARDIAN[1].NOM_GUAR_NAME, row.NOMINEE_GUARDIAN[1].NOM_GUAR_ADDR1, row.NOMINEE_GUARDIAN[1].NOM_GUAR_ADDR2, row.NOMINEE_GUARDIAN[1].NOM_GUAR_ADDR3, row.NOMINEE_GUARDIAN[1].NOM_GUAR_CITY, row.NOMINEE_GUARDIAN[1].NOM_GUAR_STATE, row.NOMINEE_GUARDIAN[1].NOM_GUAR_COUNTRY, row.NOMINEE_GUARDIAN[1].NOM_GUAR_PIN, row.NOMINEE_GUARDIAN[1].NOM_GUAR_RES_NO, row.NOMINEE_GUARDIAN[1].NOM_GUAR_MOBILE_NO, row.NOMINEE_GUARDIAN[1].NOM_GUAR_EMAIL_ID, row.NOMINEE_GUARDIAN[1].NOMINEE_UID, row.NOMINEE_GUARDIAN[1].NOMINEE_SHARE, Getrelationship(row.NOMINEE_GUARDIAN[1].NOM_GUAR_RELATIONSHIP.ToUpper()), ff.FORM.CODE.Trim(), row.NOMINEE_GUARDIAN[1].NOM_GUAR_PAN_AADHAAR);
                                ExecuteSql("commit");
                            }
                            if (row.NOMINEE_GUARDIAN != null && row.NOMINEE_GUARDIAN.Count() > 2 && row.NOMINEE_GUARDIAN[2].NOM_GUAR_INDICATOR == "N")
                            {
                                if (row.NOMINEE_GUARDIAN[2].NOM_GUAR_PAN_AADHAAR != null && row.NOMINEE_GUARDIAN[2].NOM_GUAR_PAN_AADHAAR.Length <= 10)
                                {
                                    insp = " NOMPANNO_3 = :17,";
                                }
                                else
                                {
                                    insp = string.Empty; // the Aadhaar number goes to NMUIDNO_3 from NOMINEE_UID
                                }
                                // Same mapping as the second entry, writing the _3 columns.
                                ExecuteSql(@"update master_data set  NDOB_3 = TO_DATE(:1,'dd/MM/yyyy'), NNAME_3 = :2, NADD1_3 = :3, NADD2_3 = :4, NADD3_3 = :5, NADD4_3 = :6, NSTATE_3 = :7, NCOUNTRY_3 = :8, NPINCODE_3 = :9, NOMPHNO_3 = :10, NOMMOBNO_3 = :11, NOMEMAILID_3 = :12, NMUIDNO_3 = :13, SHAREPERCENT_3 = :14," + insp + " RELATIONSHIP_3 = :15 where app_no=:16", row.NOMINEE_GUARDIAN[2].NOM_GUAR_DOB, row.NOMINEE_GUARDIAN[2].NOM_GUAR_NAME, row.NOMINEE_GUARDIAN[2].NOM_GUAR_ADDR1, row.NOMINEE_GUARDIAN[2].NOM_GUAR_ADDR2, row.NOMINEE_GUARDIAN[2].NOM_GUAR_ADDR3, row.NOMINEE_GUARDIAN[2].NOM_GUAR_CITY, row.NOMINEE_GUARDIAN[2].NOM_GUAR_STATE, row.NOMINEE_GUARDIAN[2].NOM_GUAR_COUNTRY, row.NOMINEE_GUARDIAN[2].NOM_GUAR_PIN, row.NOMINEE_GUARDIAN[2].NOM_GUAR_RES_NO, row.NOMINEE_GUARDIAN[2].NOM_GUAR_MOBILE_NO, row.NOMINEE_GUARDIAN[2].NOM_GUAR_EMAIL_ID, row.NOMINEE_GUARDIAN[2].NOMINEE_UID, row.NOMINEE_GUARDIAN[2].NOMINEE_SHARE, Getrelationship(row.NOMINEE_GUARDIAN[2].NOM_GUAR_RELATIONSHIP.ToUpper()), ff.FORM.CODE.Trim(), row.NOMINEE_GUARDIAN[2].NOM_GUAR_PAN_AADHAAR);
                                ExecuteSql("commit");
                            }
                        }
                        //individual
                        CLIENTDATAFORMROWINDIVIDUALKYC individual = row.INDIVIDUAL.KYC;
                        // decode turns flag '01' into 'Father' and any other value into 'Spouse',
                        // and marital status '01' into 'M' and anything else into 'S'. The mother
                        // prefix is always 'MRS'. The Trim calls on the names and prefixes throw
                        // when any of them is null, ending the file.
                        ExecuteSql("update master_data set  APP_SPOUSE_FATHER_FLAG = decode(:1,'01','Father','Spouse'), GENDER = :2, MARID_STATUS = decode(:3,'01','M','S'), DOB = TO_DATE(:4,'dd/MM/yyyy'), NATIONALITY = :5, NATIONALITY_OTHER = :6, RESI_STATUS = :7, UIDNO = :8, PROOF_ID = :9, PROOF_ID_OTHER = :10, OCC_CODE = :11, NRI_ID = :12, APP_MOTHER_FNAME = :13, FATHER = :14, app_spouse_prefix = :15, APP_MAIDEN_FNAME = :16, APP_MAIDEN_PREFIX = :17, APPNAMEPREFIX = :18, APP_MOTHER_PREFIX = 'MRS'  where app_no=:19", individual.FATHER_SPOUSE_FLAG, individual.GENDER, individual.MARITAL_STATUS, individual.DOB, individual.NATIONALITY, individual.NATIONALITY_OTHER, individual.RESIDENTIAL_STATUS, individual.ADHAR_NO, individual.ID_PROOF, individual.ID_PROOF_OTHER, individual.OCCUPATION, individual.NRI_PROOF_CODE, individual.MOTHER_NAME.Trim(), individual.FATHER_OR_HUSBAND_NAME.Trim(), individual.FATHER_SPOUSE_PREFIX.Trim(), individual.MAIDEN_NAME_NAME.Trim(), individual.MAIDEN_NAME_PREFIX.Trim(), individual.APPLICANT_NAME_PREFIX.Trim(), ff.FORM.CODE.Trim());
                        ExecuteSql("commit");
                        // With SEG exactly "N", every activated segment sets its fixed positions:
                        // "EQUITY CASH" sets 0 and 2, "DERIVATIVES" 1 and 3, "CURRENCY" 5, 6 and
                        // 18, and "COMMODITY" 8 and 9. Each also sets bsegments 0, 1 or 2. For
                        // example, cash plus currency yields segments "YNYNNYYNNNNNNNNNNNYNNNNNN"
                        // and bsegments "YYNNNNNNN".
                        if (SEG == "N")
                        {
                            if (row.PRIMARYINFO.AC_TYPE == "3")// CDSL
                            {
                                segments[13] = 'Y';
                            }
                            else if (row.PRIMARYINFO.AC_TYPE == "5")
                            {
                                segments[14] = 'Y';
                            }
                            foreach (CLIENTDATAFORMROWTRADINGROWSEGMENT segment in row.TRADING.SEGMENT)
                            {
                                // Names are compared after trimming and are case-sensitive, so
                                // "Equity Cash" sets nothing.
                                if (segment.SEGMENT_ACTIVATED.TrimStart().TrimEnd() == "EQUITY CASH")
                                {
                                    segments[0] = 'Y';
                                    segments[2] = 'Y';
                                    bsegments[0] = 'Y';
                                }
                                if (segment.SEGMENT_ACTIVATED.TrimStart().TrimEnd() == "DERIVATIVES")
                                {

                                    segments[1] = 'Y';
                                    segments[3] = 'Y';
                                    bsegments[0] = 'Y';
                                }
                                if (segment.SEGMENT_ACTIVATED.TrimStart().TrimEnd() == "CURRENCY")
                                {

                                    segments[5] = 'Y';
                                    segments[6] = 'Y';
                                    segments[18] = 'Y';
                                    bsegments[1] = 'Y';
                                }
                                if (segment.SEGMENT_ACTIVATED.TrimStart().TrimEnd() == "COMMODITY")
                                {
                                    segments[8] = 'Y';
                                    segments[9] = 'Y';
                                    bsegments[2] = 'Y';
                                }
                            }
                        }
                        else
                        {
                            // Otherwise, a position is flagged only when SEG contains the matching
                            // code. Contains tests substrings, so "MCX" also matches inside
                            // "MCXEQ", "MCXFO" or "MCXCD": with SEG "MCXEQ" and a COMMODITY
                            // segment, position 9 is set. This branch looks for "EQUITY
                            // DERIVATIVE" rather than "DERIVATIVES", and bsegments is set whenever
                            // the segment name matches, whatever SEG contains.
                            if (row.PRIMARYINFO.AC_TYPE == "3")
                            {
                                if (SEG.Contains("CDSL"))
                                {
                                    segments[13] = 'Y';
                                }
                            }
                            else if (row.PRIMARYINFO.AC_TYPE == "5")
                            {
                                if (SEG.Contains("NSDL"))
                                {
                                    segments[14] = 'Y';
                                }
                            }
                            foreach (CLIENTDATAFORMROWTRADINGROWSEGMENT segment in row.TRADING.SEGMENT)
                            {
                                if (segment.SEGMENT_ACTIVATED.TrimStart().TrimEnd() == "EQUITY CASH")
                                {
                                    if (SEG.Contains("NSEEQ"))
                                    {
                                        segments[0] = 'Y';
                                    }
                                    if (SEG.Contains("BSEEQ"))
                                    {
                                        segments[2] = 'Y';
                                    }
                                    if (SEG.Contains("MCXEQ"))
                                    {
                                        segments[4] = 'Y';
                                    }
                                    bsegments[0] = 'Y';
                                }
                                if (segment.SEGMENT_ACTIVATED.TrimStart().TrimEnd() == "EQUITY DERIVATIVE")
                                {
                                    if (SEG.Contains("NSEFO"))
                                    {
                                        segments[1] = 'Y';
                                    }
                                    if (SEG.Contains("BSEFO"))
                                    {
                                        segments[3] = 'Y';
                                    }
                                    if (SEG.Contains("MCXFO"))
                                    {
                                        segments[17] = 'Y';
                                    }
                                    bsegments[0] = 'Y';
                                }
                                if (segment.SEGMENT_ACTIVATED.TrimStart().TrimEnd() == "CURRENCY")
                                {
                                    if (SEG.Contains("NSECD"))
                                    {
                                        segments[5] = 'Y';
                                    }
                                    if (SEG.Contains("MCXCD"))
                                    {
                                        segments[6] = 'Y';
                                    }
                                    if (SEG.Contains("USECD"))
                                    {
                                        segments[7] = 'Y';
                                    }
                                    if (SEG.Contains("BSECD"))
                                    {
                                        segments[18] = 'Y';
                                    }
                                    bsegments[1] = 'Y';
                                }
                                if (segment.SEGMENT_ACTIVATED.TrimStart().TrimEnd() == "COMMODITY")
                                {
                                    if (SEG.Contains("NCDEX"))
                                    {
                                        segments[8] = 'Y';
                                    }
                                    if (SEG.Contains("MCX"))
                                    {
                                        segments[9] = 'Y';
                                    }
                                    if (SEG.Contains("NMCE"))
                                    {
                                        segments[10] = 'Y';
                                    }
                                    if (SEG.Contains("ICEX"))
                                    {
                                        segments[11] = 'Y';
                                    }
                                    if (SEG.Contains("ACE"))
                                    {
                                        segments[12] = 'Y';
                                    }
                                    bsegments[2] = 'Y';
                                }
                            }

                        }
                        // The flag strings hold only 'Y' and 'N', so they are placed directly in
                        // the statement text. The same statement sets ckyc_confirm and
                        // onlineformflag to 'Y' and no_of_doc to '2'.
                        ExecuteSql("update master_data set ckyc_confirm='Y' ,no_of_doc='2',onlineformflag='Y', segments='" + new string(segments) + "', back_off_trf='" + new string(bsegments) + "' where app_no=:1", ff.FORM.CODE.Trim());
                        ExecuteSql("commit");
                        // Builds one Brok per exchange code. "Delivery" or "Option" fills delv and
                        // delvmin, and "Intraday" or "Future" fills Job and jobmin. A later entry
                        // of the same group for the same exchange overwrites the earlier code, and
                        // any other group code still creates the entry but fills nothing.
                        foreach (CLIENTDATAFORMROWTRADINGROWBROKDETAIL broker in row.TRADING.BROK_DETAILS)
                        {
                            if (brokdiction.ContainsKey(broker.EXCHCODE))
                            {
                                if (broker.GROUPCODE.TrimStart().TrimEnd() == "Delivery" || broker.GROUPCODE.TrimStart().TrimEnd() == "Option")
                                {
                                    brokdiction[broker.EXCHCODE].delv = broker.BROKCODE;
                                    brokdiction[broker.EXCHCODE].delvmin = broker.BROKCODE;
                                }
                                else if (broker.GROUPCODE.TrimStart().TrimEnd() == "Intraday" || broker.GROUPCODE.TrimStart().TrimEnd() == "Future")
                                {
                                    brokdiction[broker.EXCHCODE].Job = broker.BROKCODE;
                                    brokdiction[broker.EXCHCODE].jobmin = broker.BROKCODE;
                                }
                            }
                            else
                            {
                                Brok br = new Brok();
                                // The Brok code joins the trading client code and the form code
                                // with no separator, and its date is today in dd-MMM-yyyy form.
                                br.code = tradingmain.CLIENT_CODE.Trim() + ff.FORM.CODE.Trim();
                                br.segment = broker.EXCHCODE;
                                br.Date = DateTime.Now.ToString("dd-MMM-yyyy");
                                if (broker.GROUPCODE.TrimStart().TrimEnd() == "Delivery" || broker.GROUPCODE.TrimStart().TrimEnd() == "Option")
                                {
                                    br.delv = broker.BROKCODE;
                                    br.delvmin = broker.BROKCODE;
                                }
                                else if (broker.GROUPCODE.TrimStart().TrimEnd() == "Intraday" || broker.GROUPCODE.TrimStart().TrimEnd() == "Future")
                                {
                                    br.Job = broker.BROKCODE;
                                    br.jobmin = broker.BROKCODE;
                                }
                                brokdiction.Add(broker.EXCHCODE, br);
                            }
                        }
                        // Existing slab rows for bi.client are deleted once for each distinct
                        // segment name among the built statements, before any of them runs.
                        // Statements for a segment therefore replace that client's earlier slabs,
                        // and names other than the four listed delete nothing.
                        bi = new brokinsert(brokdiction);
                        foreach (string segs in bi.stmt.Select(x => x.segment).Distinct())
                        {
                            if (segs == "Equity Cash")
                            {
                                ExecuteSql("delete from slabmast where slb_clientcd=:1", bi.client);
                            }
                            else if(segs == "Future and Option")
                            {
                                ExecuteSql("delete from fobrokslab where slb_clientcd=:1", bi.client);
                            }
                            else if (segs == "Commodity")
                            {
                                ExecuteSql("delete from cobrokslab where slb_clientcd=:1", bi.client);
                            }
                            else if (segs == "Currency")
                            {
                                ExecuteSql("delete from fxbrokslab where slb_clientcd=:1", bi.client);
                            }
                        }
                        foreach (stmts instruction in bi.stmt)
                        {
                            // Each generated statement is run and then followed by its own commit
                            // call.
                            ExecuteSql(instruction.Statment);
                            ExecuteSql("commit");
                        }
                        ExecuteSql("commit");
                        // Overwritten on every row, so the method returns the PAN of the last row
                        // that completed.
                        pan = kyc.PAN.TrimStart().TrimEnd();
                    }
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                // Any exception ends processing of the remaining rows; the stream is closed here
                // and again after the block, which a FileStream allows.
                reader.Close();
                LogWriter.Log(ex);
            }
            reader.Close();
            return pan;
        }
        /// <summary>
        /// Treats its argument as XML text, not a path. The text is parsed, converted to JSON and
        /// back to an object that is not kept, and an empty string is always returned; malformed
        /// XML throws XmlException to the caller.
        /// </summary>
        public static string insertjson(string vFile)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(vFile);
            JsonConvert.DeserializeObject(JsonConvert.SerializeXmlNode(doc));
            return string.Empty;
        }
        /// <summary>
        /// Runs one statement with the given positional values plus a byte array bound as a binary
        /// parameter named BlobParameter, so the statement text must contain :BlobParameter. Any
        /// failure, including a closed connection or a database error, is replaced by a new
        /// Exception with a fixed message. The caller sees only that message, and the original
        /// error is not logged here.
        /// </summary>
        public static void upimage(string stmt, byte[] bt, params string[] values)
        {
            OracleConnection conn = null;
            try
            {
                GetConnection(ref conn);
                if (conn.State != ConnectionState.Open)
                {
                    conn = null;
                    throw new Exception("connection issue");
                }
                OracleParameter blobParameter = new OracleParameter();
                blobParameter.DbType = DbType.Binary;
                blobParameter.ParameterName = "BlobParameter";
                blobParameter.Value = bt;
                OracleCommand command = new OracleCommand(stmt, conn);
                AddParameters(command, values);
                command.Parameters.Add(blobParameter);

                command.ExecuteNonQuery();
                // The connection is closed through the command on success; the catch closes it on
                // failure.
                command.Connection.Close();
            }
            catch (Exception)
            {
                if (conn != null)
                {
                    conn.Close();
                }
                throw new Exception("Your file is Not in tiff");
            }
        }
        /// <summary>
        /// Reads a document XML file and, for each document, decodes its Base64 image and writes it
        /// under a folder named after the form code in _Pathdoc. It then stores the bytes in
        /// ckyc_docmaster, inserting or replacing the row for that form code and document id.
        /// Document ids come from DOCS, so a type missing from DOCS is written to disk but not
        /// stored. Any exception ends the remaining documents and is logged.
        /// </summary>
        public static void savedocument(string vFile)
        {
            XmlSerializer serializers = new XmlSerializer(typeof(CAZDOC.CLIENTDATA));
            CAZDOC.CLIENTDATA ffs;
            Stream readers = null;
            int aadhar_count = 0;
            try
            {
                readers = new FileStream(vFile, FileMode.Open);
                if (readers.CanRead)
                {
                    ffs = (CAZDOC.CLIENTDATA)serializers.Deserialize(readers);
                    foreach (CLIENTDATAFORMRow document in ffs.FORM.DOCUMENTS)
                    {
                        // The combined path is normalised and must stay below the document root
                        // followed by a separator. A DOCUMENTTYPE such as "..\x" resolves outside
                        // it and throws, which ends processing of the remaining documents.
                        if (!Path.GetFullPath(_Pathdoc + "\\" + ffs.FORM.CODE.ToString() + "\\" + document.DOCUMENTTYPE).StartsWith(Path.GetFullPath(_Pathdoc) + "\\"))
                        {
                            throw new Exception("Document path outside " + _Pathdoc);
                        }
                        if (!Directory.Exists(_Pathdoc + "\\" + ffs.FORM.CODE.ToString()))
                        {
                            Directory.CreateDirectory(_Pathdoc + "\\" + ffs.FORM.CODE.ToString());

                        }
                        // Invalid Base64 throws FormatException here and ends the loop.
                        byte[] bt = Convert.FromBase64String(document.DOCUMENTIMAGES);
                        // A PDF is saved under the bare DOCUMENTTYPE with no extension, while the
                        // database row records the name with ".pdf". It is stored only when DOCS
                        // has the "-EQ-" key, under that key's document id.
                        if (document.DOCUMENT == "PDF")
                        {
                            File.WriteAllBytes(_Pathdoc + "\\" + ffs.FORM.CODE.ToString() + "\\" + document.DOCUMENTTYPE, bt);
                            if (DOCS.ContainsKey("-EQ-"))
                            {
                                string docid = DOCS["-EQ-"];
                                if (!Exists("select appno data from ckyc_docmaster where appno=:1 and docid=:2", ffs.FORM.CODE, docid))
                                {
                                    // The date is placed in the text as a dd-MMM-yyyy literal, and
                                    // :3 fills both filename columns with one bound value.
                                    upimage("insert into ckyc_docmaster(appno, docid, recv_date , manual_recv, filename_original, filename,CKYC_UPLOAD,docdata) values(:1,:2,'" + DateTime.Now.ToString("dd-MMM-yyyy") + "','N',:3,:3,'N',:BlobParameter)", bt, ffs.FORM.CODE, docid, document.DOCUMENTTYPE + ".pdf");
                                }
                                else
                                {
                                    upimage("update ckyc_docmaster set docdata=:BlobParameter where appno=:1 and docid=:2", bt, ffs.FORM.CODE, docid);
                                }
                            }
                        }
                        else
                        {
                            // Aadhaar images are counted only when DOCS has the name, and when it
                            // does not, no Aadhaar image is written or stored. The first image is
                            // stored as ".jpeg" under its DOCS id and the second as "_back.jpeg"
                            // under the fixed id '98'. Any further image is neither written nor
                            // stored.
                            if (document.DOCUMENTTYPE.ToUpper() == "AADHAAR CARD")
                            {
                                if (DOCS.ContainsKey(document.DOCUMENTTYPE.ToUpper()))
                                {
                                    aadhar_count = aadhar_count + 1;
                                    if (aadhar_count == 2)
                                    {
                                        File.WriteAllBytes(_Pathdoc + "\\" + ffs.FORM.CODE.ToString() + "\\" + document.DOCUMENTTYPE + "_back.jpeg", bt);
                                        if (!Exists("select appno data from ckyc_docmaster where appno=:1 and docid='98'", ffs.FORM.CODE))
                                        {
                                            // Unlike the insert for the first image, this one also
                                            // sets CKYC_UPLOAD to 'N'.
                                            upimage("insert into ckyc_docmaster(appno, docid, recv_date , manual_recv, filename_original, filename,CKYC_UPLOAD,docdata) values(:1,'98','" + DateTime.Now.ToString("dd-MMM-yyyy") + "','N',:2,:2,'N',:BlobParameter)", bt, ffs.FORM.CODE, document.DOCUMENTTYPE + "_back.jpeg");
                                        }
                                        else
                                        {
                                            upimage("update ckyc_docmaster set docdata=:BlobParameter where appno=:1 and docid='98'", bt, ffs.FORM.CODE);
                                        }
                                    
                                    }
                                    else if (aadhar_count == 1)
                                    {
                                        string docid = DOCS[document.DOCUMENTTYPE.ToUpper()];
                                        File.WriteAllBytes(_Pathdoc + "\\" + ffs.FORM.CODE.ToString() + "\\" + document.DOCUMENTTYPE + ".jpeg", bt);
                                        if (!Exists("select appno data from ckyc_docmaster where appno=:1 and docid=:2", ffs.FORM.CODE, docid))
                                        {
                                            upimage("insert into ckyc_docmaster(appno, docid, recv_date , manual_recv, filename_original, filename,docdata) values(:1,:2,'" + DateTime.Now.ToString("dd-MMM-yyyy") + "','N',:3,:3,:BlobParameter)", bt, ffs.FORM.CODE, docid, document.DOCUMENTTYPE + ".jpeg");
                                        }
                                        else
                                        {
                                            upimage("update ckyc_docmaster set docdata=:BlobParameter where appno=:1 and docid=:2", bt, ffs.FORM.CODE, docid);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Every other type is written to disk first and stored in the
                                // database only when its uppercased name is in DOCS.
                                File.WriteAllBytes(_Pathdoc + "\\" + ffs.FORM.CODE.ToString() + "\\" + document.DOCUMENTTYPE + ".jpeg", bt);
                                if (DOCS.ContainsKey(document.DOCUMENTTYPE.ToUpper()))
                                {
                                    string docid = DOCS[document.DOCUMENTTYPE.ToUpper()];
                                    if (!Exists("select appno data from ckyc_docmaster where appno=:1 and docid=:2", ffs.FORM.CODE, docid))
                                    {
                                        upimage("insert into ckyc_docmaster(appno, docid, recv_date , manual_recv, filename_original, filename,docdata) values(:1,:2,'" + DateTime.Now.ToString("dd-MMM-yyyy") + "','N',:3,:3,:BlobParameter)", bt, ffs.FORM.CODE, docid, document.DOCUMENTTYPE + ".jpeg");
                                    }
                                    else
                                    {
                                        upimage("update ckyc_docmaster set docdata=:BlobParameter where appno=:1 and docid=:2", bt, ffs.FORM.CODE, docid);
                                    }
                                }
                            }
                        }
                    }
                }
                readers.Close();
            }
            catch (Exception exc)
            {
                readers.Close();
                LogWriter.Log(exc);
            }
        }
        /// <summary>
        /// Decodes aBuffer according to the option. The AES option uses the Base64 key in
        /// EncryptionKey with ECB and PKCS7 and returns null on any error; the Base64 option
        /// decodes to bytes read as ASCII; the plain option returns the text unchanged. A null
        /// aBuffer returns null, and an option matching none of the three returns an empty string.
        /// A null option falls back to Encryption, and if that is also null, Equals throws.
        /// </summary>
        public static string Decrypt(string aBuffer, string encryptionoption)
        {
            string returnstr = "";
            if (encryptionoption == null)
            {
                encryptionoption = Encryption;
            }
            if (aBuffer == null)
            {
                return null;
            }
            // Options are compared with Equals, which is ordinal and case-sensitive.
            if (encryptionoption.Equals(Constants.strAESEncryption))
            {
                try
                {
                    AesManaged aes = new AesManaged();
                    aes.Key = Convert.FromBase64String(EncryptionKey);
                    aes.Mode = CipherMode.ECB;
                    aes.Padding = PaddingMode.PKCS7;
                    ICryptoTransform cTransform = aes.CreateDecryptor();
                    byte[] toEncryptArray = Convert.FromBase64String(aBuffer);
                    byte[] resultArray = (cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length));
                    returnstr = UTF8Encoding.UTF8.GetString(resultArray);
                }
                catch (Exception e)
                {
                    LogWriter.Log(e);
                    return null;
                }
            }
            else if (encryptionoption.Equals(Constants.strBase64Encryption))
            {
                // Invalid Base64 is not caught in this branch, so FormatException reaches the
                // caller.
                byte[] tempByteArray = Convert.FromBase64String(aBuffer);
                // ASCII decoding replaces every byte above 127 with '?', so Base64 text of UTF-8
                // data loses its non-ASCII characters.
                returnstr = new ASCIIEncoding().GetString(tempByteArray, 0, tempByteArray.Length);
            }
            else if (encryptionoption.Equals(Constants.strWithoutEncryption))
            {
                returnstr = aBuffer;
            }
            return returnstr;
        }
        #endregion
    }
}
