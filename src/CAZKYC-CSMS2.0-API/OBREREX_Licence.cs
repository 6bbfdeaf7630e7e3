/*
 * Checks a licence stored in app settings and opens a licence-update dialog when the check fails.
 * DataCaz.Decrypt turns the Licence value into comma-separated fields: the database name, the
 * password and a dd-MMM-yyyy validity date. checkvalidity tests the date, and then checkoracle
 * opens an Oracle connection with those fields, setting DataCaz's database statics on the way. The
 * constructor and getlic follow the same steps; getlic also sets IsValid back to true on success.
 * Each copies the dialog's dbip into ipdb.
 */
using System;

namespace OBREREX
{
    public class lic
    {
        /// <summary>
        /// The constructor sets this to true first, so only a failing branch clears it.
        /// </summary>
        private bool _IsValid = false;
        public string Validity { get; set; }
        private string licno = string.Empty;
        private string licence = string.Empty;
        private string UncruptedString;
        private string ipdb;
        /// <summary>
        /// Replaced by the Split result; checkoracle reads indexes 0 and 1 from it.
        /// </summary>
        string[] TokniseString = new string[4];
        public lic()
        {
            // An exception inside the decrypt block below is logged and leaves this true.
            IsValid = true;

            try
            {
                // A missing key gives null rather than an exception, and null passes the !=
                // string.Empty tests below; the licence != null check then handles a null licence.
                licno = System.Configuration.ConfigurationManager.AppSettings["LICNO"];
            }
            catch (Exception ex)
            {
                licno = string.Empty;
                Logs.LogWriter.Log(ex);
            }
            try
            {
                licence = System.Configuration.ConfigurationManager.AppSettings["Licence"];
            }
            catch (Exception ex)
            {
                Logs.LogWriter.Log(ex);
                licence = string.Empty;
            }
            ipdb = System.Configuration.ConfigurationManager.AppSettings["dbip"];
            // A licence number of "N", or an empty number or licence, marks the licence invalid
            // without decrypting.
            if (licno != "N" && licno != string.Empty && licence != string.Empty)
            {
                try
                {


                    // A licence of five characters or fewer skips every check and leaves IsValid
                    // unchanged.
                    if (licence != null && licence.Length > 5)
                    {
                        TokniseString = DataCaz.Decrypt(licence).Split(',');
                        // Exactly three fields are needed; a comma inside any field gives four or
                        // more, and the licence fails.
                        if (TokniseString.Length == 3)
                        {

                            Validity = TokniseString[2];
                            if (!checkvalidity())
                                IsValid = false;
                        }
                        else
                        {
                            IsValid = false;


                        }
                    }

                }
                catch (Exception ex)
                {
                    Logs.LogWriter.Log(ex);

                }

            }
            else
                IsValid = false;
            if (!IsValid)
            {
                // The modal dialog blocks until it is closed; IsValid stays false, because nothing
                // re-runs the check afterwards.
                frmUpdateLic fm = new frmUpdateLic(licno);
                fm.FormClosing += Lc_FormClosing;
                fm.ShowDialog();
                fm.Close();
             }
        }

       

        /// <summary>
        /// The form's own FormClosing handler is subscribed first in InitializeComponent, so
        /// fm.dbip already holds the IP box text when this one runs.
        /// </summary>
        private void Lc_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            frmUpdateLic fm = sender as frmUpdateLic;
            ipdb = fm.dbip;
        }

        /// <summary>
        /// Repeats the constructor's check, but sets IsValid true explicitly on success and reads
        /// dbip from the form after ShowDialog instead of through the closing event.
        /// </summary>
        public void getlic()
        {
            try
            {
                licno = System.Configuration.ConfigurationManager.AppSettings["LICNO"];
            }
            catch (Exception ex)
            {
                licno = string.Empty;
                Logs.LogWriter.Log(ex);
            }
            try
            {
                licence = System.Configuration.ConfigurationManager.AppSettings["Licence"];
            }
            catch (Exception ex)
            {
                Logs.LogWriter.Log(ex);
                licence = string.Empty;
            }
            ipdb = System.Configuration.ConfigurationManager.AppSettings["dbip"];
            if (licno != "N" && licno != string.Empty && licence != string.Empty)
            {
                try
                {


                    if (licence != null && licence.Length > 5)
                    {
                        TokniseString = DataCaz.Decrypt(licence).Split(',');
                        if (TokniseString.Length == 3)
                        {

                            Validity = TokniseString[2];
                            if (!checkvalidity())
                                IsValid = false;
                            else
                                IsValid = true;
                        }
                        else
                        {
                            IsValid = false;


                        }
                    }

                }
                catch (Exception ex)
                {
                    Logs.LogWriter.Log(ex);

                }

            }
            else
                IsValid = false;
            if (!IsValid)
            {
                frmUpdateLic fm = new frmUpdateLic(licno);
                fm.ShowDialog();
                
                this.ipdb = fm.dbip;
            }

        }
        /// <summary>
        /// The equality test only skips a redundant assignment; setting the value has no other
        /// effect.
        /// </summary>
        public bool IsValid
        {
            get { return _IsValid; }
            set
            {
                if (_IsValid == value)
                    return;
                _IsValid = value;
            }
        }
        //Returns the remaining days of validity, or -1 when expired or not activated
        private int ValidateDate(string date)
        {
            if (Validity == "01-JAN-2000")
            {
                System.Windows.Forms.MessageBox.Show("CAZKYC INTERFACE NOT ACTIVATED ON THIS LICENCE");
                return -1;
            }
            //input validity stored as dd-MMM-yyyy
            DataCaz.Validity = DateTime.ParseExact(date, "dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
            // The date is compared with today's date, so a validity of today still passes. Days
            // truncates whole days against the current time: at 10:00, a validity of tomorrow
            // gives 14 hours, which is 0 days.
            if (DataCaz.Validity >= System.DateTime.Now.Date)
            {
                return (DataCaz.Validity.Subtract(System.DateTime.Now)).Days;

            }
            return -1;
        }
        private bool checkvalidity()
        {
            int rem = ValidateDate(Validity);
            if (Validity == "01-JAN-2000")
            {
                System.Windows.Forms.MessageBox.Show("CAZKYC INTERFACE NOT ACTIVATED ON THIS LICENCE");
                return false;
            }
            // A remainder of 0 passes silently; 1 to 10 days shows a warning but still passes.
            if (rem < 0)
            {
                System.Windows.Forms.MessageBox.Show("Validity Expire Please Contact Vendor for Validity");
                return false;
            }
            else if (rem <= 10 && rem > 0)
            {
                System.Windows.Forms.MessageBox.Show("Your Validity will Expire after " + rem + " days. Please Contact Vendor for Validity");
            }
            // The database check runs only after the date passes, and it decides the final result.
            if (!checkoracle())
                return false;

            return true;
        }
        private bool checkoracle()
        {
            DataCaz.SqlDatabase = TokniseString[0];
            DataCaz.SqlPassword = TokniseString[1];
            DataCaz.dbip = ipdb;
            // Builds a host/service style Data Source from the configured IP and the decrypted
            // database name.
            string loConnString = "Data Source=" + DataCaz.dbip + "/" + DataCaz.SqlDatabase + ";User Id=" + DataCaz.SqlUser + ";Password=" + DataCaz.SqlPassword;
            try
            {
                Oracle.ManagedDataAccess.Client.OracleConnection con = new
                Oracle.ManagedDataAccess.Client.OracleConnection(loConnString);
                con.Open();
                return true;
            }
            catch (Oracle.ManagedDataAccess.Client.OracleException ex)
            {
                Logs.LogWriter.Log(ex);
                return false;
            }

        }
    }
}
