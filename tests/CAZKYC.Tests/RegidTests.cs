/*
 * End-to-end tests of the regid path. Each test inherits Backend, so it starts with a new server
 * and fresh DataCaz settings, and each first clears its clients with Forget so that reruns start
 * from no rows. The first test goes through HTTP and waits for the background download to reach
 * the database and the log. The others call DataCaz.insertrecord, savedocument and brokinsert
 * directly, on copies of the stub KYC server's XML files or on brokerage values built in the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace OBREREX.Tests
{
    public class RegidTests : Backend
    {
        private static void WaitFor(Func<bool> done)
        {
            // This waits at most 120 tries of 500 ms, 60 seconds in all, and returns quietly on
            // timeout, so the asserts that follow report the failure.
            for (int i = 0; i < 120 && !done(); i++)
            {
                Thread.Sleep(500);
            }
        }

        private static string Copy(string file)
        {
            string copy = Path.Combine(Folder, file);
            // The copy overwrites the one from any earlier run, and the stub's own file is never
            // handed to the program.
            File.Copy(Path.Combine(Stubs, "KycServer/data", file), copy, true);
            return copy;
        }

        [Fact]
        public void RegidStoresEachClientAndItsDocuments()
        {
            Forget("1001");
            Forget("1002");

            long log = LogLength();
            long connections = Connections();

            // Each GET answers OK before any download, including 9999, for which the stub has no
            // file.
            Assert.Equal("OK", Get("?regid=1001"));
            Assert.Equal("OK", Get("?regid=1002"));
            Assert.Equal("OK", Get("?regid=9999"));
            // Waits until six document rows for 1001 and 1002 hold data.
            WaitFor(() => Convert.ToInt64(Scalar("select count(*) from ckyc_docmaster where appno in ('1001', '1002') and length(docdata) > 0")) == 6);
            // Waits until the missing-data path has both logged and taken 9999 out of dwfile.
            WaitFor(() => LogSince(log).Contains("KYC DATA File not found For regid = 9999") && !DataCaz.dwfile.ContainsKey("9999"));

            // segments is a string of 25 Y/N flags and back_off_trf one of 9.
            Assert.Equal("Rahul  Kumar|ABCPK1234F|1985-02-14|10|12081600|00012345|IN301234|10012345|Priya Kumar|BCDPK2345G|Arjun Kumar|XXXXXXXX5678|SON|4|YYYYNYYNYYNNNYNNNNYNNNNNN|YYYNNNNNN",
                Scalar("select concat_ws('|', name, panno, dob, bank_actype, cdsl_dpid, cdsl_clientid, nsdl_dpid, nsdl_clientid, nom_firstname, nom_panno, nname_2, nmuidno_2, relationship_2, mobile_relation, segments, back_off_trf) from master_data where app_no = '1001'"));
            Assert.Equal("00112233445", Scalar("select string_agg(bank_acno, ',') from kra_bankdetails where app_no = '1001'"));
            // These are the rows in slabmast, fobrokslab, cobrokslab and fxbrokslab, the same 20,
            // 8, 4 and 6 that brokinsert builds for each segment in the next test.
            Assert.Equal("20 8 4 6", Scalar("select (select count(*) from slabmast where slb_clientcd = 'C1001') || ' ' || (select count(*) from fobrokslab where slb_clientcd = 'C1001') || ' ' || (select count(*) from cobrokslab where slb_clientcd = 'C1001') || ' ' || (select count(*) from fxbrokslab where slb_clientcd = 'C1001')"));
            Assert.Equal("0.03|0.03", Scalar("select slb_fixedbrk || '|' || slb_minbrok from slabmast where slb_clientcd = 'C1001' and slb_stn = 'NN' and slb_broktype = 'NN'"));
            Assert.True(File.Exists(DataCaz._Pathdoc + "\\1001\\PAN CARD.jpeg"));
            // The apostrophes in this name and in the file name below check that text with a quote
            // reaches the database intact.
            Assert.Equal("Meena  D'Souza|DEFPM4567J|IN300000|60200098765|400001", Scalar("select concat_ws('|', name, panno, nsdl_dpid, bank_acno, ng_pincode) from master_data where app_no = '1002'"));
            Assert.Equal("Meena's KYC form.pdf", Scalar("select filename from ckyc_docmaster where appno = '1002' and docid = '05'"));
            Assert.True(File.Exists(DataCaz._Pathdoc + "\\1002\\PAN CARD.jpeg"));
            // The count is checked again because WaitFor never fails by itself.
            Assert.Equal(6L, Scalar("select count(*) from ckyc_docmaster where appno in ('1001', '1002') and length(docdata) > 0"));
            // Fewer than five new SYSADM sessions means the program's connections are not piling
            // up; pooled ones may still remain open.
            Assert.True(Connections() - connections < 5);
            Assert.Equal(0L, Scalar("select count(*) from master_data where app_no = '9999'"));
            Assert.Contains("KYC DATA File not found For regid = 9999", LogSince(log));
            // Stored regids stay in dwfile, so a repeated GET for them returns early, while the
            // failed 9999 is gone.
            Assert.Equal(new[] { "1001", "1002" }, DataCaz.dwfile.Keys.OrderBy(k => k));
        }

        [Fact]
        public void BrokerageStatementsFollowTheSegment()
        {
            // The code O'K1 carries a quote to test escaping. Commodity and Currency have no Date,
            // jobmin or delvmin.
            Dictionary<string, Brok> brokerage = new Dictionary<string, Brok>
            {
                { "Equity Cash", new Brok { segment = "Equity Cash", code = "O'K1", Job = "0.03", jobmin = "0.04", delv = "0.3", delvmin = "0.5", Date = "01-Dec-2026" } },
                { "Future and Option", new Brok { segment = "Future and Option", code = "O'K1", Job = "0.02", delv = "50", Date = "01-Dec-2026" } },
                { "Commodity", new Brok { segment = "Commodity", code = "O'K1", Job = "0.02", delv = "40" } },
                { "Currency", new Brok { segment = "Currency", code = "O'K1", Job = "0.01", delv = "20" } }
            };

            List<stmts> statements = new brokinsert(brokerage).stmt;

            // 20 statements for Equity Cash, 8 for Future and Option, 4 for Commodity and 6 for
            // Currency.
            Assert.Equal(new[] { 20, 8, 4, 6 }, new[] { "Equity Cash", "Future and Option", "Commodity", "Currency" }.Select(s => statements.Count(x => x.segment == s)));
            // Every statement doubles the quote, turning O'K1 into 'O''K1'.
            Assert.All(statements, x => Assert.Contains("'O''K1'", x.Statment));
            Assert.Contains(statements, x => x.Statment.Contains("values('NN','O''K1','NN','0.03','0.04'"));
            Assert.Contains(statements, x => x.Statment.Contains("values('BR','O''K1','DL','0.3','0.5'"));
            Assert.Contains(statements, x => x.Statment.Contains("values('NA','O''K1','NN','0.3','0.5'"));
            // In option rows, delv 50 fills one column and the Job columns are null. In future
            // rows, Job 0.02 fills four columns and 50 follows it.
            Assert.Contains(statements, x => x.Statment.Contains("'INDOPTSENSEX', 'NN',null,null,null,null, 0, 0, '50',  0, 'BSE'"));
            Assert.Contains(statements, x => x.Statment.Contains("'FUTIDXNIFTY', 'NN','0.02','0.02','0.02','0.02', '50',  0, 0, 0, 'NSE'"));
            // Commodity and Currency rows take their delv, 40 and 20, as the rate.
            Assert.Contains(statements, x => x.Statment.Contains("'NCDEX', 'OPTFUT', '40',0)"));
            Assert.Contains(statements, x => x.Statment.Contains("'MCXSE', 'OPTCUR', '20',0)"));
        }

        [Fact]
        public void SegmentFlagsFollowTheSegmentsSetting()
        {
            Forget("1002");

            // The first insert uses the configured SEGMENTS. The second runs with only BSEEQ and
            // NSDL, and Backend's constructor restores SEG for the next test.
            DataCaz.insertrecord(Copy("1002_DATA.xml"));
            string everySegment = (string)Scalar("select segments || back_off_trf from master_data where app_no = '1002'");
            DataCaz.SEG = "BSEEQ,NSDL";
            DataCaz.insertrecord(Copy("1002_DATA.xml"));

            // Between the two inserts, only the first segment flag changes, from Y to N, and
            // back_off_trf stays the same.
            Assert.Equal("YNYNNNNNNNNNNNYNNNNNNNNNN" + "YNNNNNNNN", everySegment);
            Assert.Equal("NNYNNNNNNNNNNNYNNNNNNNNNN" + "YNNNNNNNN", Scalar("select segments || back_off_trf from master_data where app_no = '1002'"));
        }

        [Fact]
        public void DocumentsAreStoredOnceEachAadhaarFrontAndBackAndPdf()
        {
            Forget("1001");

            // Saving the same file twice must leave one row for each docid.
            DataCaz.savedocument(Copy("1001_DOC.xml"));
            DataCaz.savedocument(Copy("1001_DOC.xml"));

            // The back of the Aadhaar card gets docid 98 and a _back file name, and the PDF and
            // the back carry ckyc_upload N where the others carry none.
            Assert.Equal("01 PAN CARD.jpeg ,02 AADHAAR CARD.jpeg ,05 KYC FORM.pdf N,98 AADHAAR CARD_back.jpeg N",
                Scalar("select string_agg(docid || ' ' || filename || ' ' || coalesce(ckyc_upload, ''), ',' order by docid) from ckyc_docmaster where appno = '1001'"));
            // The stored bytes equal the file written to disk.
            Assert.Equal(File.ReadAllBytes(DataCaz._Pathdoc + "\\1001\\AADHAAR CARD_back.jpeg"), Scalar("select docdata from ckyc_docmaster where appno = '1001' and docid = '98'"));
            // The PDF is also written under its document name with no extension, and it begins
            // with the PDF header.
            Assert.StartsWith("%PDF", File.ReadAllText(DataCaz._Pathdoc + "\\1001\\KYC FORM"));
        }
    }
}
