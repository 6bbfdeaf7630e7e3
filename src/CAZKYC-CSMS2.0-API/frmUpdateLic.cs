/*
 * Dialog that collects a licence number, a database IP and an encryption key, fetches licence
 * details through DataCaz.SendRequest, encrypts them and saves four app settings. Load fills the
 * boxes from the current settings. Update validates the input and closes the form only on a
 * three-part reply. FormClosing copies the IP box into dbip on every close, and lic reads that
 * value afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace OBREREX
{
    public class frmUpdateLic : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtlicno;
        private System.Windows.Forms.TextBox txtip;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private TextBox txtenckey;
        public string dbip { get; set; }
        string Lic = string.Empty;
        public frmUpdateLic(string param)
        {
            InitializeComponent();
            this.Lic = param;
        }

       

        private void frmUpdateLic_Load(object sender, EventArgs e)
        {
           
            txtlicno.Text = this.Lic;
            txtip.Text = System.Configuration.ConfigurationManager.AppSettings["dbip"];
            txtenckey.Text = System.Configuration.ConfigurationManager.AppSettings["EncryptionKey"];
        }

        private void button1_Click(object sender, EventArgs e)
        {
            

           // The dots are unescaped and the pattern is unanchored, so any text containing four
           // groups of one to three digits separated by any character matches, for example
           // "1a2b3c4".
           const string ValidIpAddressRegex = @"\d{1,3}.\d{1,3}.\d{1,3}.\d{1,3}";
            System.Text.RegularExpressions.Regex ipValidator2 = new System.Text.RegularExpressions.Regex(ValidIpAddressRegex);
            bool isValidIp = ipValidator2.IsMatch(txtip.Text);
            if (!isValidIp)
            {
                MessageBox.Show("Ip Address is not valid");
                return;
            }
            int db = 0;
            // Taken together, these tests need "OLK" at the start followed by six characters
            // int.TryParse accepts; OLK001234 gives db = 1234, with the leading zeros dropped.
            if (txtlicno.Text.Contains("OLK") && txtlicno.Text.Length == 9 && int.TryParse(txtlicno.Text.Substring(3, 6), out db))
            {
                // db is appended as an integer, so the request carries 1234 rather than 001234.
                var rs = DataCaz.SendRequest("4.05$$$GetPasswordAndValidDate$CAZCLOUDKYC$" + db);
                var arr = rs.Split('$');
                // A reply that does not split into exactly three $-separated parts leaves the form
                // open with no message.
                if (arr.Length == 3)
                {

                   // "a$b$c" becomes "a,b,c" before encryption, which is the three-field comma
                   // format lic splits after Decrypt.
                   rs= DataCaz.Encrypt(rs.Replace("$", ","));
                    DataCaz.AddUpdateAppSettings("LICNO", txtlicno.Text);
                    DataCaz.AddUpdateAppSettings("Licence", rs);
                    DataCaz.AddUpdateAppSettings("dbip", txtip.Text);
                    DataCaz.AddUpdateAppSettings("EncryptionKey", txtenckey.Text);
                    this.dbip = txtip.Text;
                    // Close raises FormClosing, which sets dbip again from the same box.
                    this.Close();
                }

            }
            else
            {

                MessageBox.Show("Invalid Licence no ");
                txtlicno.Focus();

            }
        }

        private void frmUpdateLic_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This runs on every close, including the title-bar close without a successful update,
            // so the caller always receives the box text.
            this.dbip = txtip.Text;
        }

        
        private void label2_Click(object sender, EventArgs e)
        {

        }

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtlicno = new System.Windows.Forms.TextBox();
            this.txtip = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtenckey = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 189);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(190, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Please fill Licence No  OLK<XXXXXX>";
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(88, 146);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 6;
            this.button1.Text = "Update";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Licence No";
            // 
            // txtlicno
            // 
            this.txtlicno.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtlicno.Location = new System.Drawing.Point(88, 22);
            this.txtlicno.Name = "txtlicno";
            this.txtlicno.Size = new System.Drawing.Size(108, 20);
            this.txtlicno.TabIndex = 4;
            // 
            // txtip
            // 
            this.txtip.Location = new System.Drawing.Point(88, 50);
            this.txtip.Name = "txtip";
            this.txtip.Size = new System.Drawing.Size(106, 20);
            this.txtip.TabIndex = 8;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "DataBase IP";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(38, 92);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(200, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Encryption Key (provided by  Kyc Vanue)";
            // 
            // txtenckey
            // 
            this.txtenckey.Location = new System.Drawing.Point(20, 108);
            this.txtenckey.Name = "txtenckey";
            this.txtenckey.Size = new System.Drawing.Size(238, 20);
            this.txtenckey.TabIndex = 11;
            // 
            // frmUpdateLic
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(268, 228);
            this.Controls.Add(this.txtenckey);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtip);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtlicno);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUpdateLic";
            this.Text = "Update Licence";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmUpdateLic_FormClosing);
            this.Load += new System.EventHandler(this.frmUpdateLic_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
       



       
        #endregion

       
    }
}
