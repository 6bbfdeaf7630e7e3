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
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
namespace OBREREX
{
    public class DataCaz
    {
        public static brokinsert bi = null;
        public static string SqlDatabase;
        public static string SqlUser = "SYSADM";
        public static string SqlPassword;
        public static string sSecKey = "SECRET_KEY_PLACEHOLDER";
        public static string docreq = string.Empty;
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
        public static string Encryption = string.Empty;
        public static string EncryptionKey = string.Empty;
        public static string token = string.Empty;
        public static string userid = string.Empty;
        public static string password = string.Empty;
        public static string dbip;
        public static string SEG;
        public static Dictionary<string, Cazkycfiles> dwfile;
        public static DateTime Validity;
        public static Dictionary<string, string> ngrelation = new Dictionary<string, string>{
                {"1","SPOUSE"},{"2","SON"},{"3","DAUGHTER"},{"4","FATHER"},{"5","MOTHER"},                   
                {"6","BROTHER"},{"7","SISTER"},{"8","SON-IN-LAW"},{"9","DAUTHER IN LAW"},{"10","OTHERS"},{"11","OTHERS"}
                };
        public static Dictionary<string, string> ngrelation1 = new Dictionary<string, string>{
                {"SPOUSE","SPOUSE" },{"SON","SON"},{"DAUGHTER","DAUGHTER"},{"FATHER","FATHER"},{"MOTHER","MOTHER"},                   
                {"BROTHER","BROTHER"},{"SISTER","SISTER"},{"SON-IN-LAW","SON-IN-LAW"},{"DAUTHER_IN_LAW","DAUTHER_IN_LAW"},
                {"OTHERS","OTHERS"},{"11","OTHERS"}
        };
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
            AddAppSettings("TOKEN", "N");
            AddAppSettings("USERID", "N");
            AddAppSettings("PASSWORD", "N");
            token = ConfigurationManager.AppSettings["TOKEN"];
            userid = ConfigurationManager.AppSettings["USERID"];
            password = ConfigurationManager.AppSettings["PASSWORD"];
            AddAppSettings("DEBUG", "N");
            AddAppSettings("SEGMENTS", "N");
            SEG = ConfigurationManager.AppSettings["SEGMENTS"];
            SqlDatabase = Decrypt(lic, true).Split(Convert.ToChar(","))[0];
            SqlPassword = Decrypt(lic, true).Split(Convert.ToChar(","))[1];
            dwfile = new Dictionary<string, Cazkycfiles>();
            if (_Path == string.Empty)
            {
                _Path = Path.GetDirectoryName
    (Assembly.GetExecutingAssembly().GetName().CodeBase);
                _Path = _Path.Replace(@"file:\", "");
                _Path = _Path + "\\cazdata";
            }
            if (_Pathdoc == string.Empty)
            {
                _Path = Path.GetDirectoryName
    (Assembly.GetExecutingAssembly().GetName().CodeBase);
                _Path = _Path.Replace(@"file:\", "");
                _Pathdoc = _Path + "\\kycdoc";
            }
            if (!Directory.Exists(_Path))
            {
                Directory.CreateDirectory(_Path);
            }
            if (!Directory.Exists(_Pathdoc))
            {
                Directory.CreateDirectory(_Pathdoc);
            }
            DOCS = new Dictionary<String, String>();
            DOCS.Clear();
            string[] dl_doc = ConfigurationManager.AppSettings["DOC"].ToString().Split('#');
            foreach (string dis in dl_doc)
            {
                DOCS.Add(dis.Split('~')[1].ToUpper(), dis.Split('~')[0].ToUpper());
            }
        }
        public static string Getrelationship(string rel)
        {
            string relation = "OTHERS";
            if (ngrelation1.ContainsKey(rel))
            {
                relation = ngrelation1[rel].ToString();
            }
            return relation;
        }
        #region Encrypt &Decrypt Methods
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
        public static string GetEncrypt(string instr)
        {
            return instr;
        }
        public static string GetDecrypt(string instr)
        {
            return instr;
        }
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
                StatusDescription = HttpWResp.StatusDescription.Split(new string[] { "&&&" }, StringSplitOptions.None)[1];
            }
            catch (Exception ex)
            {
                StatusDescription = SendRequestip(ReqString);
                LogWriter.WriteLog(ex);
            }
            return GetDecrypt(StatusDescription);
        }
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
        public static bool Exists(string cm)    // returns TRUE OR FALSE
        {
            OracleConnection con = null;
            GetConnection(ref con);
            if (con.State != ConnectionState.Open)
            {
                con = null;
                return false;
            }
            OracleCommand cmd = con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = cm;
            bool ret = true;
            try
            {
                OracleDataReader rdr = cmd.ExecuteReader();
                if (!rdr.Read()) { ret = false; }
            }
            catch (Exception ex)
            {
                ret = false;
                LogWriter.Log(ex);
            }
            return ret;
        }


        public static bool ExecuteSql(string stmt)
        {
            OracleConnection conn = null;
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
                if (rowsAffected > 0) { return true; }
                return false;
            }
        }
        public static string insertrecord(string vFile)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(OBREREX.CLIENTDATA));
            CLIENTDATA ff;
            char[] segments = "NNNNNNNNNNNNNNNNNNNNNNNNN".ToCharArray();
            char[] bsegments = "NNNNNNNNN".ToCharArray();
            string rettest = string.Empty;
            String pan = string.Empty;
            Stream reader = null;
            Dictionary<string, Brok> brokdiction = new Dictionary<string, Brok>();
            File.WriteAllText(vFile, File.ReadAllText(vFile).Replace("'", ""));
            
            try
            {
                reader = new FileStream(vFile, FileMode.Open);
                if (reader.CanRead)
                {
                    ff = (CLIENTDATA)serializer.Deserialize(reader);
                    foreach (CLIENTDATAFORMROW samname in ff.FORM.ROW)
                    {
                        CLIENTDATAFORMROWKYC xxx = samname.KYC;
                        CLIENTDATAFORMROWTRADINGMAIN yyy = samname.TRADING.MAIN;
                        string insp = string.Empty;
                        if (!(Exists("select app_no data from master_Data where app_no='" + ff.FORM.CODE.Trim() + "'") || Exists("select back_off_code data from master_data where back_off_code='" + ff.FORM.CODE.Trim() + "'")))
                        {
                            string fulnm = xxx.CLIENT_FIRST_NAME + " " + xxx.CLIENT_MIDDLE_NAME + " " + xxx.CLIENT_LAST_NAME;
                            ExecuteSql("insert into master_data(LEADREFNO,ENTRY_USER,KRA_NAME,app_no, panno,NAME, first_name, mid_name, last_name,CADD_LINE1,CADD_LINE2,CADD_LINE3,CADD_CITY,CADD_PIN_CODE,CADD_STATE_OTHER,CADD_REF_DATE,CADD_PROOF,CADDRESS_TYPE,back_off_code)  values('" + ff.FORM.CODE.Trim() + "','ONLINE','CVL','" + ff.FORM.CODE.Trim() + "','" + xxx.PAN + "','" + fulnm + "',substr('" + xxx.CLIENT_FIRST_NAME + "',1,20),substr('" + xxx.CLIENT_MIDDLE_NAME + "',1,20),substr('" + xxx.CLIENT_LAST_NAME + "',1,20),substr('" + xxx.CORR_ADDRESS_LINE1 + "',1,36),substr('" + xxx.CORR_ADDRESS_LINE2 + "',1,36),substr('" + xxx.CORR_ADDRESS_LINE3 + "',1,36),substr('" + xxx.CORR_ADDRESS_CITY + "',1,36),'" + xxx.CORR_PIN + "','" + xxx.CORR_STATE_OTHER + "',to_date('" + xxx.CORR_ADDRESS_PROOF_DT + "','dd/MM/yyyy'),'" + xxx.CORR_ADDRESS_PROOF + "','" + xxx.CORR_ADDRESS_TYPE + "','" + ff.FORM.CODE.Trim() + "')");
                        }
                        ExecuteSql("update master_data set CADD_STATE_CODE=(select code from codemaster where type  = '75' and upper(des)=upper('" + xxx.CORR_STATE + "')),source='WEB' where app_no='" + ff.FORM.CODE.Trim() + "'");
                        ExecuteSql("update master_data set CADD_COUNTRY=(select code from codemaster where type  = '76' and upper(des)=upper('" + xxx.CORR_COUNTRY + "')),source='WEB' where app_no='" + ff.FORM.CODE.Trim() + "'");

                        ExecuteSql("update master_data set pADD_STATE_CODE=(select code from codemaster where type  = '75' and upper(des)=upper('" + xxx.PFR_STATE + "')),source='WEB' where app_no='" + ff.FORM.CODE.Trim() + "'");
                        ExecuteSql("update master_data set PADD_COUNTRY=(select code from codemaster where type  = '76' and upper(des)=upper('" + xxx.PFR_COUNTRY + "')),source='WEB' where app_no='" + ff.FORM.CODE.Trim() + "'");
                        ExecuteSql("update master_data set statecode=(select CODE from statemst where UPPER(STATEname)=upper('" + xxx.PFR_STATE + "')) ,source='WEB' where app_no='" + ff.FORM.CODE.Trim() + "'");
                        ExecuteSql("commit");
                        ExecuteSql("update master_data set EMAIL='" + xxx.EMAIL_ID + "', add_flag='" + xxx.SAMEASCORRADDFLAG  + "', PADD_LINE1=substr('" + xxx.PFR_ADDRESS_LINE1 + "',1,36), PADD_LINE2=substr('" + xxx.PFR_ADDRESS_LINE2 + "',1,36), PADD_LINE3=substr('" + xxx.PFR_ADDRESS_LINE3 + "',1,36), PADD_CITY=substr('" + xxx.PFRADDRESS_CITY + "',1,36), PADD_PIN_CODE='" + xxx.PFR_PIN + "', PADD_STATE_OTHER='" + xxx.PFR_STATE_OTHER + "', PADD_PROOF='" + xxx.PFR_ADDRESS_PROOF + "', BRANCH='" + samname.PRIMARYINFO.BRANCH + "', PADD_REF_DATE=to_date('" + xxx.PFR_ADDRESS_PROOF_DT + "','dd/MM/yyyy'), PADDRESS_TYPE='" + xxx.PER_ADDRESS_TYPE + "' where app_no='" + ff.FORM.CODE.Trim() + "'");
                        ExecuteSql("commit");
                        ExecuteSql("update master_data set FAX_NO='" + xxx.CORR_FAX_NO + "', MOBILE_NO='" + xxx.CORR_MOBILE_NO + "', PHONE_OFF='" + xxx.CORR_TELEPHONE + "', PHONE_RES='" + xxx.CORR_RESIDENCE_NO + "', ANNUAL_INCOME='0" + xxx.ANNUAL_INCOME + "', NET_WORTH='" + xxx.NETWORTH + "', NET_WORTH_ASONDATE=to_date('" + xxx.NETWORTH_DT + "','dd/MM/yyyy'), POL_EXPO_PERSON='" + xxx.POLITICAL_CONN + "', IPV='" + xxx.IPV_FLAG + "', IPV_NAME='" + xxx.NAME_OF_PERSON_DOING_IPV + "', IPV_DESIGNATION='" + xxx.DESIGNATION_OF_PERSON_DOING_IPV + "', IPV_ORGANIZATION='" + xxx.ORGANIZATION_OF_PERSON_DOING_IPV + "', IPV_DATE=to_date('" + xxx.IPV_DATE + "','dd/MM/yyyy'), PAN_EXEMPTION='" + xxx.PAN_EXMT_CAT + "', PAN_EXEMPT_EVIDENCE='" + xxx.PAN_EXMT_ID_PROOF + "', ACTIVE_DATE=to_date('" + xxx.CLIENT_ACTIVATION_DT + "','dd/MM/yyyy') where app_no='" + ff.FORM.CODE.Trim() + "'");
                        ExecuteSql("commit");
                        ExecuteSql("update master_data set KYC_EMPCODE='" + xxx.IPV_EMPCODE + "', KYC_ORG_CODE='" + xxx.IPV_BRANCH + "', DOD=to_date('" + xxx.DECLARATION_DATE + "','dd/MM/yyyy'), entry_date=to_date('" + xxx.CLIENT_ACTIVATION_DT + "','dd/MM/yyyy'), KYC_PLACE='" + xxx.DECLARATION_PLACE + "', MOBILE_RELATION='" + (int)(Enum.Parse(typeof(Relation_to), xxx.MOBILE_NO_RELATION == null ? "1" : xxx.MOBILE_NO_RELATION.Replace(' ', '_'))) + "', EMAIL_RELATION='" + (int)(Enum.Parse(typeof(Relation_to), xxx.EMAIL_ID_RELATION == null ? "1" : xxx.EMAIL_ID_RELATION.Replace(' ', '_'))) + "', PHONE_OFF_STD='" + xxx.STD_CODE + "', PHONE_RES_STD='" + xxx.STD_CODE + "', FAX_STD='" + xxx.STD_CODE + "', RISKCATG='" + xxx.RISK_CATEGORY + "', UCI_CODE='" + yyy.CLIENT_CODE.Trim() + "',back_off_code= '" + ff.FORM.CODE.Trim() + "', CONTRACT='" + yyy.CONTRACT_NOTE + "', I_TRADING='" + yyy.INTERNET_TRD_CLIENT + "', SMS_FLAG='" + samname.DPDETAILS.SMS_FLAG_I_HOLDER + "', POA_FLAG='" + samname.DPDETAILS.POA_FLAG + "', SH_SMS='" + samname.DPDETAILS.SMS_FLAG_II_HOLDER + "', TH_SMS='" + samname.DPDETAILS.SMS_FLAG_III_HOLDER + "' where app_no='" + ff.FORM.CODE.Trim() + "'");
                        ExecuteSql("commit");
                        bool updte = false;
                        if (samname.TRADING.BANK_DETAILS != null && samname.TRADING.BANK_DETAILS.Count() > 0)
                        {
                            ExecuteSql(@"update master_data set  BANK_ACNO='" + samname.TRADING.BANK_DETAILS[0].BANK_AC_NO + "', BANK_NAME='" + samname.TRADING.BANK_DETAILS[0].BANK_NAME + "', BANK_ACTYPE=decode('" + samname.TRADING.BANK_DETAILS[0].BANK_AC_TYPEnt + "','1','10','2','11','12'), BANK_ADD1='" + samname.TRADING.BANK_DETAILS[0].BRANCH_NAME + "', BANK_ADD2='" + samname.TRADING.BANK_DETAILS[0].BANK_BRANCH_ADDRESS + "', BANK_IFSCCODE='" + samname.TRADING.BANK_DETAILS[0].IFSC_CODE + "', BANK_MICRCODE='" + samname.TRADING.BANK_DETAILS[0].BANK_MICR + "' where app_no='" + ff.FORM.CODE.Trim() + "'");
                            ExecuteSql("commit");
                            updte = true;
                        }

                        if (samname.TRADING.BANK_DETAILS != null && samname.TRADING.BANK_DETAILS.Count() > 1)
                        {
                            foreach (CLIENTDATAFORMROWTRADINGROWBANKDETAIL bnkdtl in samname.TRADING.BANK_DETAILS)
                            {
                                if (!updte)
                                {
                                    if (!Exists("select app_no data from kra_bankdetails where app_no='" + ff.FORM.CODE.Trim() + "' and bank_acno='" + bnkdtl.BANK_AC_NO + "'"))
                                    {
                                        ExecuteSql(@"insert into kra_bankdetails(app_no, BANK_ACNO, BANK_NAME, BANK_ACTYPE, BANK_ADD1, BANK_MICRCODE, bank_ifsccode) values('" + ff.FORM.CODE + "','" + bnkdtl.BANK_AC_NO + "','" + bnkdtl.BANK_NAME + "',decode('" + bnkdtl.BANK_AC_TYPEnt + "','1','10','2','11','12'),'" + bnkdtl.BRANCH_CODE + "','" + bnkdtl.BANK_MICR + "','" + bnkdtl.IFSC_CODE + "')");
                                    }
                                }
                                else
                                {
                                    ExecuteSql(@"update kra_bankdetails set  BANK_ACNO='" + bnkdtl.BANK_AC_NO + "', BANK_NAME='" + bnkdtl.BANK_NAME + "', BANK_ACTYPE='" + bnkdtl.BANK_AC_TYPEnt + "', BANK_ADD1='" + bnkdtl.BRANCH_CODE + "', bank_ifsccode='" + bnkdtl.IFSC_CODE + "', BANK_MICRCODE='" + bnkdtl.BANK_MICR + "' where app_no='" + ff.FORM.CODE.Trim() + "' and BANK_ACNO='"+bnkdtl.BANK_AC_NO+"'");
                                    updte = false;
                                }
                            }
                            ExecuteSql("commit");
                        }
                        if (samname.TRADING.DP_DETAILS != null && samname.TRADING.DP_DETAILS.Count() > 0)
                        {
                            if (samname.TRADING.DP_DETAILS[0].DP_CODE != string.Empty && samname.TRADING.DP_DETAILS[0].DP_CODE.Substring(0, 2) == "IN")
                            {
                                ExecuteSql(@"update master_data set  NSDL_DPID = '" + samname.TRADING.DP_DETAILS[0].DP_CODE + "', NSDL_DPNAME = '" + samname.TRADING.DP_DETAILS[0].DEPOSITORY_NAME + "', NSDL_CLIENTID = '" + samname.TRADING.DP_DETAILS[0].BO_ID + "' where app_no='" + ff.FORM.CODE.Trim() + "'");
                            }
                            else
                            {
                                ExecuteSql(@"update master_data set  CDSL_DPID = '" + samname.TRADING.DP_DETAILS[0].DP_CODE + "', CDSL_DPNAME = '" + samname.TRADING.DP_DETAILS[0].DEPOSITORY_NAME + "', CDSL_CLIENTID = '" + samname.TRADING.DP_DETAILS[0].BO_ID + "' where app_no='" + ff.FORM.CODE.Trim() + "'");
                            }
                            ExecuteSql("commit");
                        }
                        else if (samname.PRIMARYINFO.AC_TYPE != null && samname.PRIMARYINFO.AC_TYPE == "3") // CDSL
                        {
                            string ssg = @"update master_data set  CDSL_DPID = '" + cdsldpid + "', CDSL_DPNAME = '" + cdsldpname + "' where app_no='" + ff.FORM.CODE.Trim() + "'";
                            segments[13] = 'Y';
                            ExecuteSql(ssg);
                        }
                        else if (samname.PRIMARYINFO.AC_TYPE == "5") // NSDL
                        {
                            string ssg = @"update master_data set  NSDL_DPID = '" + nsdldpid + "', NSDL_DPNAME = '" + nsdldpname + "' where app_no='" + ff.FORM.CODE.Trim() + "'";
                            segments[14] = 'Y';
                            ExecuteSql(ssg);
                        }
                        if (samname.TRADING.DP_DETAILS != null && samname.TRADING.DP_DETAILS.Count() > 1)
                        {
                            if (samname.TRADING.DP_DETAILS[0].DP_CODE != string.Empty && samname.TRADING.DP_DETAILS[0].DP_CODE.Substring(0, 2) == "IN")
                            {
                                ExecuteSql(@"update master_data set  NSDL_DPID = '" + samname.TRADING.DP_DETAILS[1].DP_CODE + "', NSDL_DPNAME = '" + samname.TRADING.DP_DETAILS[1].DEPOSITORY_NAME + "', NSDL_CLIENTID = '" + samname.TRADING.DP_DETAILS[1].BO_ID + "' where app_no='" + ff.FORM.CODE.Trim() + "'");
                            }
                            else
                            {
                                ExecuteSql(@"update master_data set  CDSL_DPID = '" + samname.TRADING.DP_DETAILS[1].DP_CODE + "', CDSL_DPNAME = '" + samname.TRADING.DP_DETAILS[1].DEPOSITORY_NAME + "', CDSL_CLIENTID = '" + samname.TRADING.DP_DETAILS[1].BO_ID + "' where app_no='" + ff.FORM.CODE.Trim() + "'");
                            }
                            ExecuteSql("commit");
                        }
                        if (samname.NOMINEE_GUARDIAN != null && samname.NOMINEE_GUARDIAN.Count() > 0)
                        {
                            if (samname.NOMINEE_GUARDIAN[0].NOM_GUAR_PAN_AADHAAR != null && samname.NOMINEE_GUARDIAN[0].NOM_GUAR_PAN_AADHAAR.Length <= 10)
                            {
                                insp = " NOM_PANNO = '" + samname.NOMINEE_GUARDIAN[0].NOM_GUAR_PAN_AADHAAR + "',";
                            }
                            else
                            {
                                insp = " NOM_UIDNO = '" + samname.NOMINEE_GUARDIAN[0].NOM_GUAR_PAN_AADHAAR + "',";
                            }
                            if (samname.NOMINEE_GUARDIAN[0].NOM_GUAR_INDICATOR == "N")
                            {
                                ExecuteSql(@"update master_data set  NG_FLAG = '" + samname.NOMINEE_GUARDIAN[0].NOM_GUAR_INDICATOR + "', NOM_DOB = TO_DATE('" + samname.NOMINEE_GUARDIAN[0].NOM_GUAR_DOB + "','dd/MM/yyyy'), NOM_FIRSTNAME = '" + samname.NOMINEE_GUARDIAN[0].NOM_GUAR_NAME.Trim() + "', NOM_ADD1 = '" + samname.NOMINEE_GUARDIAN[0].NOM_GUAR_ADDR1.Trim() + "', NOM_ADD2 = '" + samname.NOMINEE_GUARDIAN[0].NOM_GUAR_ADDR2.Trim() + "', NOM_ADD3 = '" + samname.NOMINEE_GUARDIAN[0].NOM_GUAR_ADDR3.Trim() + "', NOM_CITY = '" + samname.NOMINEE_GUARDIAN[0].NOM_GUAR_CITY.Trim() + "', NOM_STATE = '" + samname.NOMINEE_GUARDIAN[0].NOM_GUAR_STATE + "', NOM_COUNTY = '" + samname.NOMINEE_GUARDIAN[0].NOM_GUAR_COUNTRY + "', NOM_PINCODE = '" + samname.NOMINEE_GUARDIAN[0].NOM_GUAR_PIN + "', NOM_PHNO = '" + samname.NOMINEE_GUARDIAN[0].NOM_GUAR_RES_NO + "', NOM_MOBILENO = '" + samname.NOMINEE_GUARDIAN[0].NOM_GUAR_MOBILE_NO + "', NOM_EMAILID = '" + samname.NOMINEE_GUARDIAN[0].NOM_GUAR_EMAIL_ID + "'," + insp + " nominee_req = 'Y', NOM_RELATION = '" + Getrelationship(samname.NOMINEE_GUARDIAN[0].NOM_GUAR_RELATIONSHIP.ToUpper()) + "' where app_no='" + ff.FORM.CODE.Trim() + "'");
                                ExecuteSql("commit");
                            }
                            else if (samname.NOMINEE_GUARDIAN[0].NOM_GUAR_INDICATOR == "G")
                            {
                                ExecuteSql(@"update master_data set  NG_FIRSTNAME = '" + samname.NOMINEE_GUARDIAN[0].NOMINEE_GUARDIAN_NAME + "', NG_ADD1 = '" + samname.NOMINEE_GUARDIAN[0].NOMINEE_GUARDIAN_ADD1 + "', NG_ADD2 = '" + samname.NOMINEE_GUARDIAN[0].NOMINEE_GUARDIAN_ADD2 + "', NG_ADD3 = '" + samname.NOMINEE_GUARDIAN[0].NOMINEE_GUARDIAN_ADD3 + "', NG_CITY = '" + samname.NOMINEE_GUARDIAN[0].NOMINEE_GUARDIAN_CITY + "', NG_STATE = '" + samname.NOMINEE_GUARDIAN[0].NOMINEE_GUARDIAN_STATE + "', NG_COUNTY = '" + samname.NOMINEE_GUARDIAN[0].NOMINEE_GUARDIAN_COUNTRY + "', NG_PINCODE = '" + samname.NOMINEE_GUARDIAN[0].NOMINEE_GUARDIAN_COUNTRY + "', NG_PHNO = '" + samname.NOMINEE_GUARDIAN[0].NOMINEE_GUARDIAN_RES_NO + "', NG_PANNO = '" + samname.NOMINEE_GUARDIAN[0].NOMINEE_GUARDIAN_PAN + "' where app_no='" + ff.FORM.CODE.Trim() + "'");
                                ExecuteSql("commit");
                            }
                            if (samname.NOMINEE_GUARDIAN != null && samname.NOMINEE_GUARDIAN.Count() > 1 && samname.NOMINEE_GUARDIAN[1].NOM_GUAR_INDICATOR == "N")
                            {
                                if (samname.NOMINEE_GUARDIAN[1].NOM_GUAR_PAN_AADHAAR != null && samname.NOMINEE_GUARDIAN[1].NOM_GUAR_PAN_AADHAAR.Length <= 10)
                                {
                                    insp = " NOMPANNO_2 = '" + samname.NOMINEE_GUARDIAN[1].NOM_GUAR_PAN_AADHAAR + "',";
                                }
                                else
                                {
                                    insp = " nmuidno_2 = '" + samname.NOMINEE_GUARDIAN[1].NOM_GUAR_PAN_AADHAAR + "',";
                                }
                                ExecuteSql(@"update master_data set  NDOB_2 = TO_DATE('" + samname.NOMINEE_GUARDIAN[1].NOM_GUAR_DOB + "','dd/MM/yyyy'), NNAME_2 = '" + samname.NOMINEE_GUARDIAN[1].NOM_GUAR_NAME + "', NADD1_2 = '" + samname.NOMINEE_GUARDIAN[1].NOM_GUAR_ADDR1 + "', NADD2_2 = '" + samname.NOMINEE_GUARDIAN[1].NOM_GUAR_ADDR2 + "', NADD3_2 = '" + samname.NOMINEE_GUARDIAN[1].NOM_GUAR_ADDR3 + "', NADD4_2 = '" + samname.NOMINEE_GUARDIAN[1].NOM_GUAR_CITY + "', NSTATE_2 = '" + samname.NOMINEE_GUARDIAN[1].NOM_GUAR_STATE + "', NCOUNTRY_2 = '" + samname.NOMINEE_GUARDIAN[1].NOM_GUAR_COUNTRY + "', NPINCODE_2 = '" + samname.NOMINEE_GUARDIAN[1].NOM_GUAR_PIN + "', NOMPHNO_2 = '" + samname.NOMINEE_GUARDIAN[1].NOM_GUAR_RES_NO + "', NOMMOBNO_2 = '" + samname.NOMINEE_GUARDIAN[1].NOM_GUAR_MOBILE_NO + "', NOMEMAILID_2 = '" + samname.NOMINEE_GUARDIAN[1].NOM_GUAR_EMAIL_ID + "', NMUIDNO_2 = '" + samname.NOMINEE_GUARDIAN[1].NOMINEE_UID + "', SHAREPERCENT_2 = '" + samname.NOMINEE_GUARDIAN[1].NOMINEE_SHARE + "'," + insp + " RELATIONSHIP_2 = '" + Getrelationship(samname.NOMINEE_GUARDIAN[1].NOM_GUAR_RELATIONSHIP.ToUpper()) + "' where app_no='" + ff.FORM.CODE.Trim() + "'");
                                ExecuteSql("commit");
                            }
                            if (samname.NOMINEE_GUARDIAN != null && samname.NOMINEE_GUARDIAN.Count() > 2 && samname.NOMINEE_GUARDIAN[2].NOM_GUAR_INDICATOR == "N")
                            {
                                if (samname.NOMINEE_GUARDIAN[2].NOM_GUAR_PAN_AADHAAR != null && samname.NOMINEE_GUARDIAN[2].NOM_GUAR_PAN_AADHAAR.Length <= 10)
                                {
                                    insp = " NOMPANNO_3 = '" + samname.NOMINEE_GUARDIAN[2].NOM_GUAR_PAN_AADHAAR + "',";
                                }
                                else
                                {
                                    insp = " nmuidno_3 = '" + samname.NOMINEE_GUARDIAN[2].NOM_GUAR_PAN_AADHAAR + "',";
                                }
                                ExecuteSql(@"update master_data set  NDOB_3 = TO_DATE('" + samname.NOMINEE_GUARDIAN[2].NOM_GUAR_DOB + "','dd/MM/yyyy'), NNAME_3 = '" + samname.NOMINEE_GUARDIAN[2].NOM_GUAR_NAME + "', NADD1_3 = '" + samname.NOMINEE_GUARDIAN[2].NOM_GUAR_ADDR1 + "', NADD2_3 = '" + samname.NOMINEE_GUARDIAN[2].NOM_GUAR_ADDR2 + "', NADD3_3 = '" + samname.NOMINEE_GUARDIAN[2].NOM_GUAR_ADDR3 + "', NADD4_3 = '" + samname.NOMINEE_GUARDIAN[2].NOM_GUAR_CITY + "', NSTATE_3 = '" + samname.NOMINEE_GUARDIAN[2].NOM_GUAR_STATE + "', NCOUNTRY_3 = '" + samname.NOMINEE_GUARDIAN[2].NOM_GUAR_COUNTRY + "', NPINCODE_3 = '" + samname.NOMINEE_GUARDIAN[2].NOM_GUAR_PIN + "', NOMPHNO_3 = '" + samname.NOMINEE_GUARDIAN[2].NOM_GUAR_RES_NO + "', NOMMOBNO_3 = '" + samname.NOMINEE_GUARDIAN[2].NOM_GUAR_MOBILE_NO + "', NOMEMAILID_3 = '" + samname.NOMINEE_GUARDIAN[2].NOM_GUAR_EMAIL_ID + "', NMUIDNO_3 = '" + samname.NOMINEE_GUARDIAN[2].NOMINEE_UID + "', SHAREPERCENT_3 = '" + samname.NOMINEE_GUARDIAN[2].NOMINEE_SHARE + "'," + insp + " RELATIONSHIP_3 = '" + Getrelationship(samname.NOMINEE_GUARDIAN[2].NOM_GUAR_RELATIONSHIP.ToUpper()) + "' where app_no='" + ff.FORM.CODE.Trim() + "'");
                                ExecuteSql("commit");
                            }
                        }
                        //individual
                        CLIENTDATAFORMROWINDIVIDUALKYC abc = samname.INDIVIDUAL.KYC;
                        ExecuteSql("update master_data set  APP_SPOUSE_FATHER_FLAG = decode('" + abc.FATHER_SPOUSE_FLAG + "','01','Father','Spouse'), GENDER = '" + abc.GENDER + "', MARID_STATUS = decode('" + abc.MARITAL_STATUS + "','01','M','S'), DOB = TO_DATE('" + abc.DOB + "','dd/MM/yyyy'), NATIONALITY = '" + abc.NATIONALITY + "', NATIONALITY_OTHER = '" + abc.NATIONALITY_OTHER + "', RESI_STATUS = '" + abc.RESIDENTIAL_STATUS + "', UIDNO = '" + abc.ADHAR_NO + "', PROOF_ID = '" + abc.ID_PROOF + "', PROOF_ID_OTHER = '" + abc.ID_PROOF_OTHER + "', OCC_CODE = '" + abc.OCCUPATION + "', NRI_ID = '" + abc.NRI_PROOF_CODE + "', APP_MOTHER_FNAME = '" + abc.MOTHER_NAME.Trim() + "', FATHER = '" + abc.FATHER_OR_HUSBAND_NAME.Trim() + "', app_spouse_prefix = '" + abc.FATHER_SPOUSE_PREFIX.Trim() + "', APP_MAIDEN_FNAME = '" + abc.MAIDEN_NAME_NAME.Trim() + "', APP_MAIDEN_PREFIX = '" + abc.MAIDEN_NAME_PREFIX.Trim() + "', APPNAMEPREFIX = '" + abc.APPLICANT_NAME_PREFIX.Trim() + "', APP_MOTHER_PREFIX = 'MRS'  where app_no='" + ff.FORM.CODE.Trim() + "'");
                        ExecuteSql("commit");
                        if (SEG == "N")
                        {
                            if (samname.PRIMARYINFO.AC_TYPE == "3")// CDSL
                            {
                                segments[13] = 'Y';
                            }
                            else if (samname.PRIMARYINFO.AC_TYPE == "5")
                            {
                                segments[14] = 'Y';
                            }
                            foreach (CLIENTDATAFORMROWTRADINGROWSEGMENT temd in samname.TRADING.SEGMENT)
                            {
                                if (temd.SEGMENT_ACTIVATED.TrimStart().TrimEnd() == "EQUITY CASH")
                                {
                                    segments[0] = 'Y';
                                    segments[2] = 'Y';
                                    bsegments[0] = 'Y';
                                }
                                if (temd.SEGMENT_ACTIVATED.TrimStart().TrimEnd() == "DERIVATIVES")
                                {

                                    segments[1] = 'Y';
                                    segments[3] = 'Y';
                                    bsegments[0] = 'Y';
                                }
                                if (temd.SEGMENT_ACTIVATED.TrimStart().TrimEnd() == "CURRENCY")
                                {

                                    segments[5] = 'Y';
                                    segments[6] = 'Y';
                                    segments[18] = 'Y';
                                    bsegments[1] = 'Y';
                                }
                                if (temd.SEGMENT_ACTIVATED.TrimStart().TrimEnd() == "COMMODITY")
                                {
                                    segments[8] = 'Y';
                                    segments[9] = 'Y';
                                    bsegments[2] = 'Y';
                                }
                            }
                        }
                        else
                        {
                            if (samname.PRIMARYINFO.AC_TYPE == "3")
                            {
                                if (SEG.Contains("CDSL"))
                                {
                                    segments[13] = 'Y';
                                }
                            }
                            else if (samname.PRIMARYINFO.AC_TYPE == "5")
                            {
                                if (SEG.Contains("NSDL"))
                                {
                                    segments[14] = 'Y';
                                }
                            }
                            foreach (CLIENTDATAFORMROWTRADINGROWSEGMENT temd in samname.TRADING.SEGMENT)
                            {
                                if (temd.SEGMENT_ACTIVATED.TrimStart().TrimEnd() == "EQUITY CASH")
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
                                if (temd.SEGMENT_ACTIVATED.TrimStart().TrimEnd() == "EQUITY DERIVATIVE")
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
                                if (temd.SEGMENT_ACTIVATED.TrimStart().TrimEnd() == "CURRENCY")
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
                                if (temd.SEGMENT_ACTIVATED.TrimStart().TrimEnd() == "COMMODITY")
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
                        ExecuteSql("update master_data set ckyc_confirm='Y' ,no_of_doc='2',onlineformflag='Y', segments='" + new string(segments) + "', back_off_trf='" + new string(bsegments) + "' where app_no='" + ff.FORM.CODE.Trim() + "'");
                        ExecuteSql("commit");
                        foreach (CLIENTDATAFORMROWTRADINGROWBROKDETAIL broker in samname.TRADING.BROK_DETAILS)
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
                                br.code = yyy.CLIENT_CODE.Trim() + ff.FORM.CODE.Trim();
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
                        bi = new brokinsert(brokdiction);
                        foreach (string segs in bi.stmt.Select(x => x.segment).Distinct())
                        {
                            if (segs == "Equity Cash")
                            {
                                ExecuteSql("delete from slabmast where slb_clientcd='" + bi.client + "'");
                            }
                            else if(segs == "Future and Option")
                            {
                                ExecuteSql("delete from fobrokslab where slb_clientcd='" + bi.client  + "'");
                            }
                            else if (segs == "Commodity")
                            {
                                ExecuteSql("delete from cobrokslab where slb_clientcd='" + bi.client + "'");
                            }
                            else if (segs == "Currency")
                            {
                                ExecuteSql("delete from fxbrokslab where slb_clientcd='" + bi.client + "'");
                            }
                        }
                        foreach (stmts instruction in bi.stmt)
                        {
                            ExecuteSql(instruction.Statment);
                            ExecuteSql("commit");
                        }
                        ExecuteSql("commit");
                        pan = xxx.PAN.TrimStart().TrimEnd();
                    }
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                reader.Close();
                LogWriter.Log(ex);
            }
            reader.Close();
            return pan;
        }
        public static string insertjson(string vFile)
        {
            string rettest = string.Empty;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(vFile);
            JsonConvert.DeserializeObject(JsonConvert.SerializeXmlNode(doc));
            return rettest;
        }
        public static void upimage(string stmt, byte[] bt)
        {
            try
            {
                OracleConnection conn = null;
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
                command.Parameters.Add(blobParameter);

                command.ExecuteNonQuery();
                command.Connection.Close();
            }
            catch (Exception)
            {
                throw new Exception("Your file is Not in tiff");
            }
        }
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
                    foreach (CLIENTDATAFORMRow saad in ffs.FORM.DOCUMENTS)
                    {
                        if (!Directory.Exists(_Pathdoc + "\\" + ffs.FORM.CODE.ToString()))
                        {
                            Directory.CreateDirectory(_Pathdoc + "\\" + ffs.FORM.CODE.ToString());

                        }
                        byte[] bt = Convert.FromBase64String(saad.DOCUMENTIMAGES);
                        if (saad.DOCUMENT == "PDF")
                        {
                            File.WriteAllBytes(_Pathdoc + "\\" + ffs.FORM.CODE.ToString() + "\\" + saad.DOCUMENTTYPE, bt);
                            if (DOCS.ContainsKey("-EQ-"))
                            {
                                string docid = DOCS["-EQ-"].ToString();
                                if (!Exists("select appno data from ckyc_docmaster where appno='" + ffs.FORM.CODE + "' and docid='" + docid + "'"))
                                {
                                    upimage("insert into ckyc_docmaster(appno, docid, recv_date , manual_recv, filename_original, filename,CKYC_UPLOAD,docdata) values('" + ffs.FORM.CODE + "','" + docid + "','" + DateTime.Now.ToString("dd-MMM-yyyy") + "','N','" + saad.DOCUMENTTYPE + ".pdf','" + saad.DOCUMENTTYPE + ".pdf','N',:BlobParameter)", bt);
                                }
                                else
                                {
                                    upimage("update ckyc_docmaster set docdata=:BlobParameter where appno='" + ffs.FORM.CODE + "' and docid='" + docid + "'", bt);
                                }
                            }
                        }
                        else
                        {
                            if (saad.DOCUMENTTYPE.ToUpper() == "AADHAAR CARD")
                            {
                                if (DOCS.ContainsKey(saad.DOCUMENTTYPE.ToUpper()))
                                {
                                    aadhar_count = aadhar_count + 1;
                                    if (aadhar_count == 2)
                                    {
                                        File.WriteAllBytes(_Pathdoc + "\\" + ffs.FORM.CODE.ToString() + "\\" + saad.DOCUMENTTYPE + "_back.jpeg", bt);
                                        if (!Exists("select appno data from ckyc_docmaster where appno='" + ffs.FORM.CODE + "' and docid='98'"))
                                        {
                                            upimage("insert into ckyc_docmaster(appno, docid, recv_date , manual_recv, filename_original, filename,CKYC_UPLOAD,docdata) values('" + ffs.FORM.CODE + "','98','" + DateTime.Now.ToString("dd-MMM-yyyy") + "','N','" + saad.DOCUMENTTYPE + "_back.jpeg','" + saad.DOCUMENTTYPE + "_back.jpeg','N',:BlobParameter)", bt);
                                        }
                                        else
                                        {
                                            upimage("update ckyc_docmaster set docdata=:BlobParameter where appno='" + ffs.FORM.CODE + "' and docid='98'", bt);
                                        }
                                    
                                    }
                                    else if (aadhar_count == 1)
                                    {
                                        string docid = DOCS[saad.DOCUMENTTYPE.ToUpper()].ToString();
                                        File.WriteAllBytes(_Pathdoc + "\\" + ffs.FORM.CODE.ToString() + "\\" + saad.DOCUMENTTYPE + ".jpeg", bt);
                                        if (!Exists("select appno data from ckyc_docmaster where appno='" + ffs.FORM.CODE + "' and docid='" + docid + "'"))
                                        {
                                            upimage("insert into ckyc_docmaster(appno, docid, recv_date , manual_recv, filename_original, filename,docdata) values('" + ffs.FORM.CODE + "','" + docid + "','" + DateTime.Now.ToString("dd-MMM-yyyy") + "','N','" + saad.DOCUMENTTYPE + ".jpeg','" + saad.DOCUMENTTYPE + ".jpeg',:BlobParameter)", bt);
                                        }
                                        else
                                        {
                                            upimage("update ckyc_docmaster set docdata=:BlobParameter where appno='" + ffs.FORM.CODE + "' and docid='" + docid + "'", bt);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                File.WriteAllBytes(_Pathdoc + "\\" + ffs.FORM.CODE.ToString() + "\\" + saad.DOCUMENTTYPE + ".jpeg", bt);
                                if (DOCS.ContainsKey(saad.DOCUMENTTYPE.ToUpper()))
                                {
                                    string docid = DOCS[saad.DOCUMENTTYPE.ToUpper()].ToString();
                                    if (!Exists("select appno data from ckyc_docmaster where appno='" + ffs.FORM.CODE + "' and docid='" + docid + "'"))
                                    {
                                        upimage("insert into ckyc_docmaster(appno, docid, recv_date , manual_recv, filename_original, filename,docdata) values('" + ffs.FORM.CODE + "','" + docid + "','" + DateTime.Now.ToString("dd-MMM-yyyy") + "','N','" + saad.DOCUMENTTYPE + ".jpeg','" + saad.DOCUMENTTYPE + ".jpeg',:BlobParameter)", bt);
                                    }
                                    else
                                    {
                                        upimage("update ckyc_docmaster set docdata=:BlobParameter where appno='" + ffs.FORM.CODE + "' and docid='" + docid + "'", bt);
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
            if (encryptionoption.Equals(0))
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
            else if (encryptionoption.Equals(Encryption))
            {
                byte[] tempByteArray = Convert.FromBase64String(aBuffer);
                returnstr = new ASCIIEncoding().GetString(tempByteArray, 0, tempByteArray.Length);
            }
            else if (encryptionoption.Equals(Encryption))
            {
                returnstr = aBuffer;
            }
            return returnstr;
        }
        #endregion
    }
}
