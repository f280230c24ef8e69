/*
 * Tests the UID02212AM business logic directly against the rebuilt database. Logic gives each call
 * its own writeable context as user ADMIN in live block DEMO by default. Done commits only when
 * the entity carries no exceptions and then closes, so failed calls leave nothing behind. Error
 * reduces the first exception to "Name:Logistic" for assertions.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
	public class UID02212AMTests
	{
		// The business logic as the screen joins it.
		private static UID02212AM Logic(string user = "ADMIN")
		{
			StreamContext trans = new StreamContext(ZZGeneral.DbName());
			trans.Writeable = true;
			UID02212AM logic = new UID02212AM { Trans = trans, ZZLOGON_ID = user, ZZLiveBlock = "DEMO" };
			logic.Initialize();
			return logic;
		}

		private static UID02212AE Done(UID02212AM logic, UID02212AE entity)
		{
			// Close rolls back whatever was not committed, so a call that raised exceptions writes
			// nothing.
			if (entity.Exceptions.Count == 0)
				logic.Trans.Commit();
			logic.Trans.Close();
			return entity;
		}

		/// <summary>
		/// code is a retrieve event such as FIRST or NEXT, current is the code to move from, and
		/// for LOOKUP column and data go into the event data.
		/// </summary>
		private static UID02212AE Retrieve(string code, string current = "", string column = "", string data = "")
		{
			UID02212AM logic = Logic();
			XEventArgs args = new XEventArgs { UDEF_CODE = code };
			if (code == "LOOKUP")
			{
				args.Data["LOOKUP_DATA"] = data;
				args.Data["LOOKUP_COLUMN_NAME"] = column;
			}
			return Done(logic, logic.Retrieves(args, new UID02212AE { PN_NET_CODE = current }));
		}

		private static string Error(UID02212AE entity)
		{
			// For example "PN_NET_CODE:DataExist", or "" when the call succeeded.
			return entity.Exceptions.Count == 0 ? "" : entity.Exceptions[0].Name + ":" + entity.Exceptions[0].Logistic;
		}

		[Fact]
		public void SearchGivesTheStatementRowsWithTheirKeys()
		{
			TestDb.Reset(TestDb.NetCode("N1") + TestDb.NetCode("N2"));
			UID02212AM logic = Logic();
			DataTable rows = Done(logic, logic.Search(new XEventArgs { Top = 100 }, new UID02212AE())).Wxf.Table;
			Assert.Equal(2, rows.Rows.Count);
			Assert.Equal("Name of N1", rows.Rows[0]["PN_NET_NAME01"]);
			// PK_DATA holds the row key in base64, decoded here to compare with its text.
			Assert.Equal("PN_NET_CODE=N2", Encoding.UTF8.GetString(Convert.FromBase64String((string)rows.Rows[1]["PK_DATA"])));

			logic = Logic();
			XEventArgs args = new XEventArgs { Top = 100 };
			// T1 names the column and V1 the text to find. "of N2" matches only the second row's
			// name.
			args.Data["T1"] = "PNNCDTM.PN_NET_NAME01";
			args.Data["V1"] = "of N2";
			rows = Done(logic, logic.Search(args, new UID02212AE())).Wxf.Table;
			Assert.Equal("N2", Assert.Single(rows.Rows.Cast<DataRow>())["PN_NET_CODE"]);
		}

		[Fact]
		public void AddNewVerifiesAndWritesTheAuditAndSecurityColumns()
		{
			TestDb.Reset();
			UID02212AM logic = Logic();
			// The code is sent with spaces around it, and the row is then found under the trimmed
			// "N1".
			Assert.Equal("", Error(Done(logic, logic.AddNew(new UID02212AE { PN_NET_CODE = " N1 ", PN_TP_CODE = "WAN", PN_NET_NAME01 = "First" }))));
			Assert.Equal("ADMIN|HQ|50|WAN", TestDb.Execute("SELECT ZADD_USER || '|' || ZSECURITY_CODE1 || '|' || ZSECURITY_RIGHT || '|' || PN_TP_CODE FROM PNNCDTM WHERE PN_NET_CODE = 'N1'"));

			// The closed context reads on, with a connection for each statement.
			Assert.Equal("PN_NET_CODE:DataExist", Error(Done(logic, logic.AddNew(new UID02212AE { PN_NET_CODE = "N1", PN_TP_CODE = "WAN" }))));
			// A new context is taken for each later call, so each AddNew stands alone.
			logic = Logic();
			Assert.Equal("PN_NET_CODE:DataMiss", Error(Done(logic, logic.AddNew(new UID02212AE { PN_NET_CODE = "  ", PN_TP_CODE = "WAN" }))));
			logic = Logic();
			Assert.Equal("PN_TP_CODE:DataNotFd", Error(Done(logic, logic.AddNew(new UID02212AE { PN_NET_CODE = "N2", PN_TP_CODE = "XXX" }))));
			// Only the first, valid insert was committed.
			Assert.Equal(1L, TestDb.Execute("SELECT COUNT(*) FROM PNNCDTM"));
		}

		[Fact]
		public void RetrievesWalkTheCodesInOrder()
		{
			TestDb.Reset();
			// On an empty table FIRST reports DataBlank rather than returning a row.
			Assert.Equal("PN_NET_CODE:DataBlank", Error(Retrieve("FIRST")));
			// Rows go in out of order, so FIRST and LAST follow code order, not insertion order.
			TestDb.Execute(TestDb.NetCode("N2") + TestDb.NetCode("N1") + TestDb.NetCode("N3"));
			Assert.Equal("N1", Retrieve("FIRST").PN_NET_CODE);
			Assert.Equal("N3", Retrieve("LAST").PN_NET_CODE);
			Assert.Equal("N3", Retrieve("NEXT", "N2").PN_NET_CODE);
			Assert.Equal("N1", Retrieve("PREV", "N2").PN_NET_CODE);
			Assert.Equal("PN_NET_CODE:DataEOF", Error(Retrieve("NEXT", "N3")));
			Assert.Equal("PN_NET_CODE:DataBOF", Error(Retrieve("PREV", "N1")));
			// The column list begins with ";", and the lowercase "of n2" still finds "Name of N2".
			Assert.Equal("N2", Retrieve("LOOKUP", "", ";PNNCDTM.PN_NET_CODE;PNNCDTM.PN_NET_NAME01", "of n2").PN_NET_CODE);
			// A lookup on a column that does not match leaves the entity Unproven.
			Assert.Equal("Unproven", Retrieve("LOOKUP", "", ";PNNCDTM.PN_NET_RMKS", "of n2").DATA_STATUS_CODE);
		}

		[Fact]
		public void RightsAndDataAuthorityLimitTheUser()
		{
			// CLERK has only the ACCESS right and data authority for BR, and N1 is HQ while N2 is
			// BR.
			TestDb.Reset("INSERT INTO ZZDOCS_RIGHT VALUES ('UID02212A', 'CLERK', 'ACCESS'); INSERT INTO ZZDATA_AUTH VALUES ('CLERK', 'BR', '', '', '', '', '', 10);"
				+ TestDb.NetCode("N1", "HQ") + TestDb.NetCode("N2", "BR"));
			UID02212AM logic = Logic("CLERK");
			Assert.Equal("UID02212A:NotAddnewRight", Error(Done(logic, logic.AddNew(new UID02212AE { PN_NET_CODE = "N9", PN_TP_CODE = "LAN" }))));
			Assert.Equal(2L, TestDb.Execute("SELECT COUNT(*) FROM PNNCDTM"));

			logic = Logic("CLERK");
			// With no code given, the first record CLERK may see is N2, since N1 is outside the
			// authority.
			Assert.Equal("N2", Done(logic, logic.Retrieves(new XEventArgs(), new UID02212AE { PN_NET_CODE = "" })).PN_NET_CODE);
			logic = Logic("CLERK");
			Assert.Equal("Unproven", Done(logic, logic.Retrieves(new XEventArgs(), new UID02212AE { PN_NET_CODE = "N1" })).DATA_STATUS_CODE);
			logic = Logic("NOBODY");
			// A user with no right row cannot even retrieve.
			Assert.Equal("UID02212A:NotAccessRight", Error(Done(logic, logic.Retrieves(new XEventArgs(), new UID02212AE()))));
		}
	}
}
