/*
 * Tests the PAN lookup by sending query strings through the inherited Get: requests without a
 * usable PAN answer ERROR-10000, seeded PANs answer Y and others N. Other checks cover connection
 * reuse and a logged OracleException.
 */
using System.Net;
using Xunit;

namespace OBREREX.Tests
{
    public class RequestTests : Backend
    {
        [Fact]
        public void AnyOtherRequestAnswersError()
        {
            Assert.Equal("ERROR-10000", Get(string.Empty));
            Assert.Equal("ERROR-10000", Get("?client=1001"));
            Assert.Equal("ERROR-10000", Get("?regid="));
            Assert.Equal("ERROR-10000", Get("?PAN="));
        }

        [Fact]
        public void PanIsFoundInMasterDataOrPartyMaster()
        {
            // Clearing first lets reruns seed the same rows again.
            Scalar("delete from master_data where app_no = 'PANTEST'; delete from partymst_combineview where itaxno = 'PQRSX2222B'");
            Scalar("insert into master_data(app_no, panno) values('PANTEST', 'pqrsx1111a'); insert into partymst_combineview(itaxno) values('PQRSX2222B')");

            // Seeded values differ in case from the queries, so matching ignores case in both
            // tables.
            Assert.Equal("Y", Get("?PAN=PQRSX1111A"));
            Assert.Equal("Y", Get("?PAN=pqrsx2222b"));
            Assert.Equal("N", Get("?PAN=PQRSX3333C"));
            long connections = Connections();
            for (int i = 0; i < 20; i++)
            {
                Get("?PAN=PQRSX3333C");
            }
            // Twenty more lookups may open at most two new connections.
            Assert.True(Connections() - connections < 3);
        }

        [Fact]
        public void PanIsNotFoundWhenTheDatabaseIsUnreachable()
        {
            DataCaz.dbip = "127.0.0.2";
            // Only log text written after this point is searched below.
            long log = LogLength();

            Assert.Equal("N", Get("?PAN=PQRSX1111A"));
            Assert.Contains("OracleException", LogSince(log));
        }
    }
}
