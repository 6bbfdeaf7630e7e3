/*
 * Listens for HTTP requests on every local host address, plus a given base host, at one port, and
 * answers each with a short text body before raising events. Start registers the prefixes and
 * begins an asynchronous accept loop. WebRequestCallback ends each accept, arms the next one at
 * once, then passes the context to ReceiveWebRequest and ProcessRequest. ProcessRequest reads a
 * regid or a PAN query value and writes "OK", a PAN result from DataCaz, or "ERROR-10000". Only
 * after closing the response does it raise Requestrecv or Requestrecvpan. Stop closes the listener
 * and sets it to null, which makes a pending callback return early.
 */
using System;
using System.Linq;
using System.Text;

namespace OBREREX
{
    public class HttpServer
    {
        protected System.Net.HttpListener Listener;
        
        public bool IsStarted;
 
         //Occurs when receiving web request.
        public event delReceiveWebRequest ReceiveWebRequest;
        
        //Ocurs when receiving and processing web request.
        public event RequestEventHandler Requestrecv;
        public event RequestEventHandlerpan Requestrecvpan;
        protected virtual void OnevRequest(evRequest e)
        {
            if (Requestrecv != null)  
                Requestrecv(this, e);
        }
        protected virtual void OnevRequestpan(evPANRequest e)
        {
            if (Requestrecvpan != null)
                Requestrecvpan(this, e);
        }
        public HttpServer() 
        { 
        }
 
        //Run HTTP Server at specified port number and IP address.
        public void Start(string UrlBase,string port)
        {
            
            // A second Start call does nothing; Stop clears the flag, so the server can be started
            // again with a new listener.
            if (IsStarted) { return; }
            
            //HTTP Listener
            if (Listener == null) { Listener = new System.Net.HttpListener(); }

            System.Net.IPAddress[] listofhost = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName()).AddressList;
 
            for (int i = 0; i < listofhost.Length; i++)
            {
                if (listofhost[i].ToString().Length < 16 && IsValidUri("http://" + listofhost[i].ToString() + ":" + port + "/"))
                    Listener.Prefixes.Add("http://" + listofhost[i].ToString() + ":" + port + "/");
            }
            if (IsValidUri("http://" + UrlBase + ":" + port + "/"))
                Listener.Prefixes.Add("http://" + UrlBase + ":" + port + "/");

            IsStarted = true;
            Listener.Start();
            // The listener is passed as state, but the callback reads the Listener field rather
            // than this state.
            Listener.BeginGetContext(new AsyncCallback(WebRequestCallback), Listener);
        }
        private bool  IsValidUri(string uri)
        {
            try
            {
                Uri tempUri = new Uri(uri);
                return true; 

            }
            catch
            {
                //Any other error.
                return false;
            }
        }
 
        //Stop HTTP Server.
        public void Stop()
        {
            if (Listener != null)
            {
                // Closing makes any pending BeginGetContext complete; the callback then sees the
                // null field and exits.
                Listener.Close();
                Listener = null;
                IsStarted = false;
            }
        }
 
        protected void WebRequestCallback(IAsyncResult result)
        {
            try
            {
                
                // After Stop the field is null, so a callback fired during shutdown returns before
                // calling EndGetContext.
                if (Listener == null) { return; }
                System.Net.HttpListenerContext Context = Listener.EndGetContext(result);
                // The next accept is armed before this request is processed, so another client can
                // be accepted while this one is handled; without this line, requests would be
                // served one at a time.
                Listener.BeginGetContext(new AsyncCallback(WebRequestCallback), Listener);
                
                if (ReceiveWebRequest != null) { ReceiveWebRequest(Context); }
                ProcessRequest(Context);
                
              
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown by a ReceiveWebRequest handler, is logged
                // and not rethrown.
                Logs.LogWriter.Log(ex);
            }
        }
 
        
        //Proccess web request.
        protected virtual void ProcessRequest(System.Net.HttpListenerContext Context)
        {

            try
            {
                System.Net.HttpListenerRequest Request = Context.Request;
                System.Net.HttpListenerResponse Response = Context.Response;
                // This body is sent when neither key is present or when the value found is empty.
                string documentContents = "ERROR-10000";
                string Chost = Request.UserHostAddress;
                string RegId = string.Empty;
                string PAN = string.Empty;

                // regid is checked first, so a query carrying both keys is handled only as a regid
                // request. AllKeys.Contains compares exactly, so the key must be spelled exactly
                // as written here.
                if (Request.QueryString.AllKeys.Contains("regid"))
                {
                    RegId =  Request.QueryString["regid"].ToString();
                    // An empty regid keeps the error body and raises no event, because RegId stays
                    // empty.
                    if (RegId != string.Empty)
                        documentContents = "OK";
                   
                }
                else if (Request.QueryString.AllKeys.Contains("PAN"))
                {
                    PAN = Request.QueryString["PAN"].ToString();
                    if (PAN != string.Empty)
                    {

                        // The body is whatever DataCaz.GetPanValidate returns for the value.
                        documentContents = DataCaz.GetPanValidate(PAN);

                    }
                }


                    // The status is 200 for every reply, including the error body.
                    Response.StatusCode = 200;
                Response.StatusDescription = "OK";
                byte[] buffer = System.Text.Encoding.UTF8.GetBytes(documentContents);
                Response.ContentType = "text/html";
                // The length is the UTF-8 byte count, not the character count, so multibyte text
                // is framed correctly.
                Response.ContentLength64 = buffer.Length;
                System.IO.Stream ResponseStream = Response.OutputStream;
                ResponseStream.Write(buffer, 0, buffer.Length);
                ResponseStream.Close();

                // Events fire only after the stream is closed, so slow handlers do not delay the
                // client's reply.
                if (RegId != string.Empty)
                {
                    var e = new evRequest();
                    e.Host = Chost;
                    e.RegId = RegId;
                    OnevRequest(e);
                }
                if (PAN != string.Empty)
                {
                    var e = new evPANRequest();
                    e.Host = Chost;
                    e.PAN = PAN;
                    OnevRequestpan(e);
                }
               
            }
            catch (Exception ex)
            {

                // Failures while reading or writing are logged and the request is dropped without
                // rethrowing.
                Logs.LogWriter.Log(ex);
            }


        }
 

    }
}
