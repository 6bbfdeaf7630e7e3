/*
 * Classes that XmlSerializer fills from the KYC data XML. The root CLIENTDATA holds FORM, and FORM
 * holds a CODE and repeated ROW elements. Each ROW nests KYC, TRADING, PRIMARYINFO, DPDETAILS and
 * INDIVIDUAL, plus repeated NOMINEE_GUARDIAN elements. Each leaf is a string that keeps the
 * element's text exactly, so no date, amount or flag is parsed here. The namespace keeps these
 * classes apart from the same-named classes in CAZDOC, which read the documents XML.
 */
using System.Xml.Serialization;

namespace OBREREX
{
    // The KYC data file that the KYC server sends for a regid (DataCaz.insertrecord)
    public class CLIENTDATA
    {
        /// <summary>
        /// An element without an attribute binds to the child of the same name, so FORM stays null
        /// when the XML has no FORM element.
        /// </summary>
        public CLIENTDATAFORM FORM { get; set; }
    }

    public class CLIENTDATAFORM
    {
        /// <summary>
        /// XmlElement on an array makes each ROW a direct child of FORM, with no element wrapping
        /// the list.
        /// </summary>
        [XmlElement]
        public CLIENTDATAFORMROW[] ROW { get; set; }
        public string CODE { get; set; }
    }

    public class CLIENTDATAFORMROW
    {
        /// <summary>
        /// KYC, TRADING, PRIMARYINFO, DPDETAILS and INDIVIDUAL each bind to at most one child
        /// element of ROW and stay null when that child is absent.
        /// </summary>
        public CLIENTDATAFORMROWKYC KYC { get; set; }
        public CLIENTDATAFORMROWTRADING TRADING { get; set; }
        public CLIENTDATAFORMROWPRIMARYINFO PRIMARYINFO { get; set; }
        public CLIENTDATAFORMROWDPDETAILS DPDETAILS { get; set; }
        public CLIENTDATAFORMROWINDIVIDUAL INDIVIDUAL { get; set; }
        /// <summary>
        /// Each NOMINEE_GUARDIAN child of ROW becomes one entry, in document order.
        /// </summary>
        [XmlElement]
        public CLIENTDATAFORMROWNOMINEEGUARDIAN[] NOMINEE_GUARDIAN { get; set; }
    }

    /// <summary>
    /// The client's personal, contact, IPV, declaration and two address groups (CORR_ and PFR_) as
    /// raw text.
    /// </summary>
    public class CLIENTDATAFORMROWKYC
    {
        public string ANNUAL_INCOME { get; set; }
        public string CLIENT_ACTIVATION_DT { get; set; }
        public string CLIENT_FIRST_NAME { get; set; }
        public string CLIENT_LAST_NAME { get; set; }
        public string CLIENT_MIDDLE_NAME { get; set; }
        public string CORR_ADDRESS_CITY { get; set; }
        public string CORR_ADDRESS_LINE1 { get; set; }
        public string CORR_ADDRESS_LINE2 { get; set; }
        public string CORR_ADDRESS_LINE3 { get; set; }
        public string CORR_ADDRESS_PROOF { get; set; }
        public string CORR_ADDRESS_PROOF_DT { get; set; }
        public string CORR_ADDRESS_TYPE { get; set; }
        public string CORR_COUNTRY { get; set; }
        public string CORR_FAX_NO { get; set; }
        public string CORR_MOBILE_NO { get; set; }
        public string CORR_PIN { get; set; }
        public string CORR_RESIDENCE_NO { get; set; }
        public string CORR_STATE { get; set; }
        public string CORR_STATE_OTHER { get; set; }
        public string CORR_TELEPHONE { get; set; }
        public string DECLARATION_DATE { get; set; }
        public string DECLARATION_PLACE { get; set; }
        public string DESIGNATION_OF_PERSON_DOING_IPV { get; set; }
        public string EMAIL_ID { get; set; }
        public string EMAIL_ID_RELATION { get; set; }
        public string IPV_BRANCH { get; set; }
        public string IPV_DATE { get; set; }
        public string IPV_EMPCODE { get; set; }
        public string IPV_FLAG { get; set; }
        public string MOBILE_NO_RELATION { get; set; }
        public string NAME_OF_PERSON_DOING_IPV { get; set; }
        public string NETWORTH { get; set; }
        public string NETWORTH_DT { get; set; }
        public string ORGANIZATION_OF_PERSON_DOING_IPV { get; set; }
        public string PAN { get; set; }
        public string PAN_EXMT_CAT { get; set; }
        public string PAN_EXMT_ID_PROOF { get; set; }
        public string PER_ADDRESS_TYPE { get; set; }
        /// <summary>
        /// XmlSerializer matches property names exactly, so this property fills only from an
        /// element spelled PFRADDRESS_CITY, without the underscore its siblings have; renaming the
        /// property changes which element fills it.
        /// </summary>
        public string PFRADDRESS_CITY { get; set; }
        public string PFR_ADDRESS_LINE1 { get; set; }
        public string PFR_ADDRESS_LINE2 { get; set; }
        public string PFR_ADDRESS_LINE3 { get; set; }
        public string PFR_ADDRESS_PROOF { get; set; }
        public string PFR_ADDRESS_PROOF_DT { get; set; }
        public string PFR_COUNTRY { get; set; }
        public string PFR_PIN { get; set; }
        public string PFR_STATE { get; set; }
        public string PFR_STATE_OTHER { get; set; }
        public string POLITICAL_CONN { get; set; }
        public string RISK_CATEGORY { get; set; }
        public string SAMEASCORRADDFLAG { get; set; }
        public string STD_CODE { get; set; }
    }

    /// <summary>
    /// MAIN appears once, and the four arrays each collect their repeated elements directly under
    /// TRADING.
    /// </summary>
    public class CLIENTDATAFORMROWTRADING
    {
        public CLIENTDATAFORMROWTRADINGMAIN MAIN { get; set; }
        [XmlElement]
        public CLIENTDATAFORMROWTRADINGROWBANKDETAIL[] BANK_DETAILS { get; set; }
        [XmlElement]
        public CLIENTDATAFORMROWTRADINGROWDPDETAIL[] DP_DETAILS { get; set; }
        [XmlElement]
        public CLIENTDATAFORMROWTRADINGROWBROKDETAIL[] BROK_DETAILS { get; set; }
        [XmlElement]
        public CLIENTDATAFORMROWTRADINGROWSEGMENT[] SEGMENT { get; set; }
    }

    public class CLIENTDATAFORMROWTRADINGMAIN
    {
        public string CLIENT_CODE { get; set; }
        public string CONTRACT_NOTE { get; set; }
        public string INTERNET_TRD_CLIENT { get; set; }
    }

    public class CLIENTDATAFORMROWTRADINGROWBANKDETAIL
    {
        public string BANK_AC_NO { get; set; }
        /// <summary>
        /// This property binds only to an element named BANK_AC_TYPEnt, letter case included.
        /// </summary>
        public string BANK_AC_TYPEnt { get; set; }
        public string BANK_BRANCH_ADDRESS { get; set; }
        public string BANK_MICR { get; set; }
        public string BANK_NAME { get; set; }
        public string BRANCH_CODE { get; set; }
        public string BRANCH_NAME { get; set; }
        public string IFSC_CODE { get; set; }
    }

    public class CLIENTDATAFORMROWTRADINGROWDPDETAIL
    {
        public string BO_ID { get; set; }
        public string DEPOSITORY_NAME { get; set; }
        public string DP_CODE { get; set; }
    }

    public class CLIENTDATAFORMROWTRADINGROWBROKDETAIL
    {
        public string BROKCODE { get; set; }
        public string EXCHCODE { get; set; }
        public string GROUPCODE { get; set; }
    }

    /// <summary>
    /// Each SEGMENT element carries a single SEGMENT_ACTIVATED value, so one entry exists for each
    /// segment listed.
    /// </summary>
    public class CLIENTDATAFORMROWTRADINGROWSEGMENT
    {
        public string SEGMENT_ACTIVATED { get; set; }
    }

    public class CLIENTDATAFORMROWPRIMARYINFO
    {
        public string AC_TYPE { get; set; }
        public string BRANCH { get; set; }
    }

    public class CLIENTDATAFORMROWDPDETAILS
    {
        public string POA_FLAG { get; set; }
        public string SMS_FLAG_III_HOLDER { get; set; }
        public string SMS_FLAG_II_HOLDER { get; set; }
        public string SMS_FLAG_I_HOLDER { get; set; }
    }

    /// <summary>
    /// The NOMINEE_GUARDIAN_ and NOM_GUAR_ groups bind independently, so a row fills whichever
    /// group its XML uses and leaves the other null.
    /// </summary>
    public class CLIENTDATAFORMROWNOMINEEGUARDIAN
    {
        public string NOMINEE_GUARDIAN_ADD1 { get; set; }
        public string NOMINEE_GUARDIAN_ADD2 { get; set; }
        public string NOMINEE_GUARDIAN_ADD3 { get; set; }
        public string NOMINEE_GUARDIAN_CITY { get; set; }
        public string NOMINEE_GUARDIAN_COUNTRY { get; set; }
        public string NOMINEE_GUARDIAN_NAME { get; set; }
        public string NOMINEE_GUARDIAN_PAN { get; set; }
        public string NOMINEE_GUARDIAN_PIN { get; set; }
        public string NOMINEE_GUARDIAN_RES_NO { get; set; }
        public string NOMINEE_GUARDIAN_STATE { get; set; }
        public string NOMINEE_SHARE { get; set; }
        public string NOMINEE_UID { get; set; }
        public string NOM_GUAR_ADDR1 { get; set; }
        public string NOM_GUAR_ADDR2 { get; set; }
        public string NOM_GUAR_ADDR3 { get; set; }
        public string NOM_GUAR_CITY { get; set; }
        public string NOM_GUAR_COUNTRY { get; set; }
        public string NOM_GUAR_DOB { get; set; }
        public string NOM_GUAR_EMAIL_ID { get; set; }
        public string NOM_GUAR_INDICATOR { get; set; }
        public string NOM_GUAR_MOBILE_NO { get; set; }
        public string NOM_GUAR_NAME { get; set; }
        public string NOM_GUAR_PAN_AADHAAR { get; set; }
        public string NOM_GUAR_PIN { get; set; }
        public string NOM_GUAR_RELATIONSHIP { get; set; }
        public string NOM_GUAR_RES_NO { get; set; }
        public string NOM_GUAR_STATE { get; set; }
    }

    /// <summary>
    /// INDIVIDUAL wraps a second KYC element of its own class, separate from the KYC element
    /// directly under ROW.
    /// </summary>
    public class CLIENTDATAFORMROWINDIVIDUAL
    {
        public CLIENTDATAFORMROWINDIVIDUALKYC KYC { get; set; }
    }

    public class CLIENTDATAFORMROWINDIVIDUALKYC
    {
        public string ADHAR_NO { get; set; }
        public string APPLICANT_NAME_PREFIX { get; set; }
        public string DOB { get; set; }
        public string FATHER_OR_HUSBAND_NAME { get; set; }
        public string FATHER_SPOUSE_FLAG { get; set; }
        public string FATHER_SPOUSE_PREFIX { get; set; }
        public string GENDER { get; set; }
        public string ID_PROOF { get; set; }
        public string ID_PROOF_OTHER { get; set; }
        public string MAIDEN_NAME_NAME { get; set; }
        public string MAIDEN_NAME_PREFIX { get; set; }
        public string MARITAL_STATUS { get; set; }
        public string MOTHER_NAME { get; set; }
        public string NATIONALITY { get; set; }
        public string NATIONALITY_OTHER { get; set; }
        public string NRI_PROOF_CODE { get; set; }
        public string OCCUPATION { get; set; }
        public string RESIDENTIAL_STATUS { get; set; }
    }

    // Relation of the mobile and email to the client: the numbers of DataCaz.ngrelation, a space written as _
    public enum Relation_to
    {
        /// <summary>
        /// The numbering starts at 1, so default(Relation_to), which is 0, is none of the named
        /// relations.
        /// </summary>
        SPOUSE = 1,
        SON = 2,
        DAUGHTER = 3,
        FATHER = 4,
        MOTHER = 5,
        BROTHER = 6,
        SISTER = 7,
        SON_IN_LAW = 8,
        /// <summary>
        /// Enum.Parse and ToString use this exact spelling, so text must read DAUTHER_IN_LAW to
        /// match.
        /// </summary>
        DAUTHER_IN_LAW = 9,
        OTHERS = 10
    }
}
