/*
 * Declares the delegate types and event-argument classes HttpServer uses to report a raw listener
 * context, a regid request or a PAN request, each with the caller's host address.
 */
using System;

namespace OBREREX
{
    public delegate void delReceiveWebRequest(System.Net.HttpListenerContext Context);
    public delegate void RequestEventHandler(object sender, evRequest e);
    public delegate void RequestEventHandlerpan(object sender, evPANRequest e);
     public class evRequest : System.EventArgs
        {
            public string RegId {get;set;}
            public string Host {get;set;}
             

        }
    public class evPANRequest : System.EventArgs
    {
        public string PAN { get; set; }
        public string Host { get; set; }


    }
}
