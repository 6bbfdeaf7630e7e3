/*
 * Downloads a KYC data file and a document file for one registration id from two remote endpoints,
 * then hands them to DataCaz to store. Creating a Cazkycfiles object does all of the work. It
 * builds two Downloaddata requests and sets the allowed TLS versions, then fetches both files
 * synchronously. If the data file exists, it calls insertrecord, and then savedocument with the
 * document file. The other classes are data holders filled with fixed values.
 */
using System;
using System.Collections.Generic;

namespace OBREREX
{
    public class Downloadxml
    {
        public string ErrorCode{get;set;}
        public string ErrorMessage{get;set;}
        public string FileName{get;set;}
    }
    /// <summary>
    /// Holds the target file name and query string for one download; the user id, password and
    /// token are copied from DataCaz statics when the object is built.
    /// </summary>
    public class Downloaddata
    {
        public string FileName{get;set;} 
        public string Token{get;set;} 
        public string Userid{get;set;} 
        public string Password{get;set;} 
        public string regid { get; set; }
        public string request{get;set;}
        public Downloaddata(string regid,string doctype)
        {
            this.Userid = DataCaz.userid;
            this.Password = DataCaz.password;
            this.Token = DataCaz.token;
           
            // A doctype other than "DATA" or "DOC" leaves FileName null.
            if (doctype == "DATA")
            {
                // The ddMMyyyyHHmmss stamp is 14 digits with one-second resolution, so two
                // requests for the same regid in the same second produce the same name.
                this.FileName = "DATA_" + regid + "_" + DateTime.Now.ToString("ddMMyyyyHHmmss") + ".xml";
            }
            else if (doctype == "DOC")
            {
                this.FileName = "AllDOC_" + regid + "_" + DateTime.Now.ToString("ddMMyyyyHHmmss") + ".xml";
            }
            // A Userid of "N" leaves the user id and password out of the query; otherwise all four
            // values are appended.
            if (Userid == "N")
                this.request =  "?regid="+regid + "&tokenid="+Token;
            else
            this.request =  ("?regid=" + regid + "&tokenid=" + Token + "&userid=" + Userid + "&password=" + Password);
            
        }
    }
    public class RequestRegId
    {
       
        public string Status { get; set; }
        public string NoOfRows{get;set;}
        public string RegId{get;set;}
        public string RequestType { get; set; }
        /// <summary>
        /// Only RegId varies; the other three properties always start with the fixed codes shown.
        /// </summary>
        public RequestRegId(string regid)
        {
          
            this.NoOfRows = "0";
           
            this.RequestType =  "1";
            this.Status = "5";
            this.RegId = regid;

        }
       
    }

    public class BackofficeStatus
    { 
        public string RegistrationID { get; set; }
        public string TerminalCode { get; set; }
        public string Panno { get; set; }
        public string UCCCode { get; set; }
        public string Status { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// RegistrationID, UCCCode and TerminalCode all receive the same _regid value.
        /// </summary>
        public BackofficeStatus(string _status, string _regid, string _msg, string _pan)
        {
           Status = _status;
        RegistrationID = _regid;
        UCCCode = _regid;
        Message = _msg;
        Panno = _pan;
        TerminalCode = _regid;
        }



       

    }
    public class RequestRegIddoc
    {
        public string Status { get; set; }
        public string NoOfRows{get;set;}
        public string RegId{get;set;}
        public string otherDetails { get; set; }
        public RequestRegIddoc(string regid)
        {
            this.NoOfRows = "0";
            this.otherDetails = "1~1";
            this.Status = "5";
            this.RegId = regid;

        }



       

    }
    
    public class Cazkycfiles
    {
        /// <summary>
        /// Each FileName starts as a bare name and becomes the full path under DataCaz._Path only
        /// after its download is written.
        /// </summary>
        public Downloaddata ReqXml ;
        public Downloaddata ReqDoc;
        public  BackofficeStatus bkoff;
        /// <summary>
        /// Set by either download, so true does not show which of the two succeeded.
        /// </summary>
        public bool xmldownloded = false;
        public string RegId { get; set; }
        public string panno { get; set; }
        public string Status { get; set; }
        public string Message { get; set; }
        public Cazkycfiles(string regid)
        {
            this.RegId = regid;
            this.ReqXml = new Downloaddata(this.RegId, "DATA");
            this.ReqDoc = new Downloaddata(this.RegId, "DOC");
            

            // Sets the process-wide protocol list used by later HTTPS requests; it must run before
            // the two downloads below.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
           
            // Both downloads log their own failures instead of throwing, so the constructor always
            // continues to the file checks.
            SendDownload(ReqXml);
            SendDownloaddoc(ReqDoc);
            // After a failed download, FileName is still the bare name and is resolved against the
            // current directory.
            if (!System.IO.File.Exists(ReqXml.FileName))
            {
                OBREREX.Logs.LogWriter.WriteLog("\r\nKYC DATA File not found For regid = "+RegId );
                // The regid entry is removed from the shared dwfile dictionary when no data file
                // was obtained.
                if (DataCaz.dwfile.ContainsKey(RegId))
                {
                    DataCaz.dwfile.Remove(RegId);
                }
              
            }
            else
            {
                // panno is whatever insertrecord returns for the data file.
                panno = DataCaz.insertrecord(ReqXml.FileName);
                if (!System.IO.File.Exists(ReqDoc.FileName)) 
                {
                    OBREREX.Logs.LogWriter.WriteLog("\r\nKYC DOCUMENT File not found for Regid= " + RegId);
                    // The data record has already been inserted here; only the document step is
                    // skipped.
                    return;
                }
                DataCaz.savedocument(ReqDoc.FileName);
                
            }
            

        }
      
        public void SendDownload(Downloaddata reqdata)
        {
            try
            {

                // The URL is DataCaz.datareq followed by the query string, which starts with "?".
                System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(DataCaz.datareq + reqdata.request);
                req.Method = "GET";
                req.ContentType = "applicatioN/xml";
                req.Accept = "Accept=text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";

                System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)req.GetResponse();
                var param = (new System.IO.StreamReader(response.GetResponseStream())).ReadToEnd();
                // Every single quote is removed, and each "utf-16" text becomes "utf-8".
                // WriteAllText writes UTF-8, so an XML declaration such as encoding="utf-16" then
                // matches the bytes on disk.
                System.IO.File.WriteAllText(DataCaz._Path + "\\" + reqdata.FileName, param.Replace("'", "").Replace("utf-16", "utf-8"));
                // The path is updated only after the write succeeds, which lets the constructor's
                // File.Exists check tell success from failure.
                reqdata.FileName = DataCaz._Path + "\\" + reqdata.FileName;
                xmldownloded = true;
            }
            catch (System.Net.WebException ex)
            {

                Logs.LogWriter.Log(ex);
            }
            catch (Exception ex)
            {
                Logs.LogWriter.Log(ex);
            }

        }
        /// <summary>
        /// Same steps as SendDownload, but it uses the DataCaz.docreq endpoint and a JSON content
        /// type.
        /// </summary>
        public void SendDownloaddoc(Downloaddata reqdata)
        {
            try
            {

                System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(DataCaz.docreq + reqdata.request);
                req.Method = "GET";
                req.ContentType = "application/json";
                req.Accept = "Accept=text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";

                System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)req.GetResponse();
                var param = (new System.IO.StreamReader(response.GetResponseStream())).ReadToEnd();
                System.IO.File.WriteAllText(DataCaz._Path + "\\" + reqdata.FileName, param.Replace("'", "").Replace("utf-16", "utf-8"));
                reqdata.FileName = DataCaz._Path + "\\" + reqdata.FileName;
                xmldownloded = true;

            }
            catch (System.Net.WebException ex)
            {
                // GetResponse throws WebException for non-success status codes as well as for
                // network errors; both are logged only.
                Logs.LogWriter.Log(ex);
            }
            catch (Exception ex)
            {
                Logs.LogWriter.Log(ex);
            }
        }

        
       
    }
}
