using System.Xml.Serialization;

namespace CAZDOC
{
    // The documents file that the KYC server sends for a regid (DataCaz.savedocument)
    public class CLIENTDATA
    {
        public CLIENTDATAFORM FORM { get; set; }
    }

    public class CLIENTDATAFORM
    {
        /// <summary>
        /// [XmlElement] makes each DOCUMENTS element repeat directly under FORM, with no wrapper
        /// element.
        /// </summary>
        [XmlElement]
        public CLIENTDATAFORMRow[] DOCUMENTS { get; set; }
        public string CODE { get; set; }
    }

    public class CLIENTDATAFORMRow
    {
        public string DOCUMENT { get; set; }
        public string DOCUMENTTYPE { get; set; }
        public string DOCUMENTIMAGES { get; set; }
    }
}
