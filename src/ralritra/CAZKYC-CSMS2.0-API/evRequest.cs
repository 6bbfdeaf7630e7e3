using System;

namespace OBREREX
{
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
