/*
 * Drives the UID02212AUI screen through whole ASP.NET requests inside the test process and checks
 * the HTML it writes. Page builds an HttpContext around a StringWriter with all values in the
 * query string. Value, Messages and GridRows read fields, the message list and grid rows out of
 * that HTML with regular expressions. Posted marks a request as a postback in the DEMO live block.
 * Each test resets the database first, so the tests share no rows.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
	public class UID02212AUITests
	{
		/// <summary>
		/// Requests without this prefix are handled as a first open of the screen, as in the tests
		/// that pass only ZZLiveBlock.
		/// </summary>
		private const string Posted = "ZZLiveBlock=DEMO&IsPostBack=YES&";

		// One request through the screen's handler, as the web server runs it; form values go in the query string.
		private static string Page(string query)
		{
			StringWriter writer = new StringWriter();
			// As Mono's ASP.NET host marks the application, so that its configuration is read from Web.config (App.config).
			AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/");
			// The virtual root "/" is set together with the physical path above.
			AppDomain.CurrentDomain.SetData(".appVPath", "/");
			AppDomain.CurrentDomain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
			// HttpContext.Current is set so that code reading the static context sees this
			// request.
			HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/UID02212A.aspx", query), new HttpResponse(writer));
			new UID02212AUI().ProcessRequest(HttpContext.Current);
			return writer.ToString();
		}

		private static string Value(string page, string name)
		{
			// Takes the first input whose value directly follows its name. A failed match gives
			// "", and entities such as &amp; are decoded.
			return HttpUtility.HtmlDecode(Regex.Match(page, "name=\"" + Regex.Escape(name) + "\" value=\"([^\"]*)\"").Groups[1].Value);
		}

		private static string Messages(string page)
		{
			// Singleline lets the lazy match span lines up to the first closing tag. A page with
			// no message list gives "".
			return Regex.Match(page, "<ul class=\"messages\">(.*?)</ul>", RegexOptions.Singleline).Groups[1].Value;
		}

		private static int GridRows(string page)
		{
			// Counts rows whose first cell starts with a button, whether marked current or not.
			return Regex.Matches(page, "<tr( class=\"current\")?><td><button").Count;
		}

		private static string Form(string code, string type, string name)
		{
			// Every call posts the same start date and an active flag of YES, with only code, type
			// and name changing.
			return "Txt_PNNCDTM_PN_NET_CODE=" + code + "&Txt_PNNCDTM_PN_TP_CODE=" + type + "&Txt_PNNCDTM_PN_NET_NAME01=" + name
				+ "&Txt_PNNCDTM_PN_NET_START_DATE=2026-12-01&Txt_PNNCDTM_PN_NET_ATV_YN=YES";
		}

		[Fact]
		public void OpenShowsTheFormToolbarGridAndFirstRecord()
		{
			TestDb.Reset(TestDb.NetCode("N1") + TestDb.NetCode("N2"));
			// A first open with no event shows the first record by code.
			string page = Page("ZZLiveBlock=DEMO");
			Assert.Contains("<th>Network code *</th>", page);
			Assert.Contains("<th>Security code 1</th>", page);
			Assert.Contains(">New</button>", page);
			Assert.Contains(">Next</button>", page);
			Assert.Equal(2, GridRows(page));
			Assert.Equal("N1", Value(page, "Txt_PNNCDTM_PN_NET_CODE"));
			// The grid row of the shown record carries the "current" class, and its pickup button
			// posts RETRIEVE:PICKUP back to this screen.
			Assert.Contains("<tr class=\"current\"><td><button type=\"submit\" formaction=\"UID02212A.aspx?ZZEventArgs=RETRIEVE%3aPICKUP&amp;ZZEventStatus=VIEW&amp;ZZEventOpts=UE5fTkVUX0NPREU9TjE%3d\" class=\"cell\">N1<", page);
			// A lnk_ value for the code opens that record directly.
			Assert.Equal("Name of N2", Value(Page("ZZLiveBlock=DEMO&lnk_PNNCDTM_PN_NET_CODE=N2"), "Txt_PNNCDTM_PN_NET_NAME01"));
		}

		[Fact]
		public void NewGivesAnEmptyFormWithTheDefaults()
		{
			TestDb.Reset(TestDb.NetCode("N1"));
			// The posted form values are ignored in ADDNEW: the code is cleared and type and
			// active flag take their defaults.
			string page = Page(Posted + "ZZEventArgs=DEFAULT&ZZEventStatus=ADDNEW&" + Form("N1", "WAN", "Old"));
			Assert.Equal("ADDNEW", Value(page, "ZZVIEW_STATUS_CODE"));
			Assert.Equal("", Value(page, "Txt_PNNCDTM_PN_NET_CODE"));
			Assert.Equal("LAN", Value(page, "Txt_PNNCDTM_PN_TP_CODE"));
			Assert.Contains("name=\"Txt_PNNCDTM_PN_NET_ATV_YN\" value=\"YES\" checked>", page);
			// In ADDNEW the code field must be editable, not readonly.
			Assert.DoesNotContain("name=\"Txt_PNNCDTM_PN_NET_CODE\" value=\"\" maxlength=\"32\" readonly", page);
		}

		[Fact]
		public void SaveNewWritesTheRowOrShowsWhatIsMissing()
		{
			TestDb.Reset();
			// A blank code gives one message, keeps the screen in ADDNEW and writes no row.
			string page = Page(Posted + "ZZVIEW_STATUS_CODE=ADDNEW&ZZEventArgs=ADDNEW&ZZEventStatus=VIEW&" + Form("", "WAN", "Backbone"));
			Assert.Equal("Network code: is required.", Messages(page).Replace("<li>", "").Replace("</li>", ""));
			Assert.Equal("ADDNEW", Value(page, "ZZVIEW_STATUS_CODE"));
			Assert.Equal(0L, TestDb.Execute("SELECT COUNT(*) FROM PNNCDTM"));

			// A valid save returns to VIEW, shows the adding user and narrows the grid to the new
			// row.
			page = Page(Posted + "ZZVIEW_STATUS_CODE=ADDNEW&ZZEventArgs=ADDNEW&ZZEventStatus=VIEW&" + Form("N7", "WAN", "Backbone"));
			Assert.Equal("", Messages(page));
			Assert.Equal("VIEW", Value(page, "ZZVIEW_STATUS_CODE"));
			Assert.Equal("ADMIN", Regex.Match(page, "id=\"Txt_PNNCDTM_UZADD_USER\">([^<]*)<").Groups[1].Value);
			Assert.Equal(1, GridRows(page));
			// The date is stored as text with a zero time, and YES is stored as 1.
			Assert.Equal("WAN|Backbone|2026-12-01 00:00:00|1", TestDb.Execute("SELECT PN_TP_CODE || '|' || PN_NET_NAME01 || '|' || PN_NET_START_DATE || '|' || PN_NET_ATV_YN FROM PNNCDTM WHERE PN_NET_CODE = 'N7'"));
		}

		[Fact]
		public void EditAndSaveChangesTheRow()
		{
			TestDb.Reset(TestDb.NetCode("N1"));
			// RETRIEVE with status UPDATE only opens the record for editing.
			string page = Page(Posted + "ZZEventArgs=RETRIEVE&ZZEventStatus=UPDATE&" + Form("N1", "LAN", "Name of N1"));
			Assert.Equal("UPDATE", Value(page, "ZZVIEW_STATUS_CODE"));
			// The save sets ZCHG_USER to the signed-in user.
			page = Page(Posted + "ZZVIEW_STATUS_CODE=UPDATE&ZZEventArgs=UPDATE&ZZEventStatus=VIEW&" + Form("N1", "VPN", "Renamed"));
			Assert.Equal("", Messages(page));
			Assert.Equal("VPN|Renamed|ADMIN", TestDb.Execute("SELECT PN_TP_CODE || '|' || PN_NET_NAME01 || '|' || ZCHG_USER FROM PNNCDTM"));
		}

		[Fact]
		public void DeleteRemovesTheRowAndShowsTheNext()
		{
			// N1 has child rows in three tables, and N2 has one in PNACDTM.
			TestDb.Reset(TestDb.NetCode("N1") + TestDb.NetCode("N2") + "INSERT INTO PNPCDTM (PN_NET_CODE, PN_PC_CODE) VALUES ('N1', 'P1');"
				+ "INSERT INTO PNTCDTM (PN_NET_CODE, PN_TC_CODE) VALUES ('N1', 'T1'); INSERT INTO PNACDTM (PN_NET_CODE, PN_AC_CODE) VALUES ('N1', 'A1'), ('N2', 'A2');");
			string page = Page(Posted + "ZZEventArgs=DELETE&ZZEventStatus=VIEW&" + Form("N1", "LAN", "Name of N1"));
			Assert.Equal("N2", Value(page, "Txt_PNNCDTM_PN_NET_CODE"));
			// N1's child rows go with it, N2's stay, and the next record is shown.
			Assert.Equal("N2|0|0|A2", TestDb.Execute("SELECT group_concat(PN_NET_CODE) || '|' || (SELECT COUNT(*) FROM PNPCDTM) || '|' || (SELECT COUNT(*) FROM PNTCDTM) || '|' || (SELECT group_concat(PN_AC_CODE) FROM PNACDTM) FROM PNNCDTM"));
			// Deleting a code that is gone reports it as not found.
			Assert.Contains("Network code: was not found.", Messages(Page(Posted + "ZZEventArgs=DELETE&ZZEventStatus=VIEW&" + Form("N1", "LAN", ""))));
			// A database failure is shown, and nothing is deleted.
			TestDb.Execute("ALTER TABLE PNACDTM RENAME TO PNACDTM_OLD;");
			// The renamed child table makes the delete fail, and the message carries the master
			// table caption.
			Assert.Contains("Network code master: ", Messages(Page(Posted + "ZZEventArgs=DELETE&ZZEventStatus=VIEW&" + Form("N2", "LAN", ""))));
			// N2 is still there, so none of the failed delete was kept.
			Assert.Equal(1L, TestDb.Execute("SELECT COUNT(*) FROM PNNCDTM"));
		}

		[Fact]
		public void NextPastTheLastShowsDataEOF()
		{
			TestDb.Reset(TestDb.NetCode("N1"));
			// NEXT from the last code reports the DataEOF message.
			string page = Page(Posted + "ZZEventArgs=RETRIEVE:NEXT&ZZEventStatus=VIEW&" + Form("N1", "LAN", "Name of N1"));
			Assert.Contains("This is the last record.", Messages(page));
		}

		[Fact]
		public void LookupShowsTheFirstMatchAndNarrowsTheGrid()
		{
			TestDb.Reset(TestDb.NetCode("A1") + TestDb.NetCode("B1") + TestDb.NetCode("B2") + "UPDATE PNNCDTM SET PN_NET_RMKS = 'core' WHERE PN_NET_CODE = 'B2';");
			// ZZLOOKUP_ANY_COLUMN searches every column, and "CORE" matches the remark "core"
			// regardless of case.
			string page = Page(Posted + "ZZEventArgs=RETRIEVE:LOOKUP&ZZEventStatus=VIEW&Txt_Quick_Lookup=CORE&Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN&" + Form("A1", "LAN", "Name of A1"));
			Assert.Equal("B2", Value(page, "Txt_PNNCDTM_PN_NET_CODE"));
			Assert.Equal(1, GridRows(page));
			// The lookup text is carried in a panel field for the next request.
			Assert.Equal("CORE", Value(page, "ZZPANEL.UID02212A.lookup"));
		}

		[Fact]
		public void PickupAndActiveTabShowTheirRecord()
		{
			TestDb.Reset(TestDb.NetCode("N1") + TestDb.NetCode("N2") + TestDb.NetCode("N3") + "INSERT INTO ZZTAB VALUES ('UID02212A', 'UID02212B', 'Other', 2);");
			// ZZEventOpts is URL-encoded because base64 text can hold characters that break a
			// query string.
			string page = Page(Posted + "ZZEventArgs=RETRIEVE:PICKUP&ZZEventStatus=VIEW&ZZEventOpts=" + HttpUtility.UrlEncode("UE5fTkVUX0NPREU9TjM=") + "&" + Form("N1", "LAN", "Name of N1"));
			Assert.Equal("N3", Value(page, "Txt_PNNCDTM_PN_NET_CODE"));
			// The ZZTAB row adds a tab that posts to UID02212B.
			Assert.Contains("formaction=\"UID02212B.aspx?ZZEventArgs=RETRIEVE%3aACTIVETAB&amp;ZZEventStatus=VIEW\" class=\"tab\">Other<", page);

			// ACTIVETAB takes its record from the panel value XPN_NET_CODE, not from the posted
			// code field.
			page = Page(Posted + "ZZEventArgs=RETRIEVE:ACTIVETAB&ZZEventStatus=VIEW&ZZPANEL.UID02212A.XPN_NET_CODE=N2&" + Form("N1", "LAN", "Name of N1"));
			Assert.Equal("Name of N2", Value(page, "Txt_PNNCDTM_PN_NET_NAME01"));
		}

		[Fact]
		public void GridPagesGoThroughTheUserEventAndAreKept()
		{
			string rows = "";
			// Sixteen rows, N10 to N25.
			for (int i = 10; i < 26; i++)
				rows += TestDb.NetCode("N" + i);
			TestDb.Reset(rows);
			// The first grid page holds 15 rows.
			Assert.Equal(15, GridRows(Page("ZZLiveBlock=DEMO")));
			// Page 2 holds the one remaining row, while the typed name and the VIEW status are
			// kept from the form.
			string page = Page(Posted + "ZZEventArgs=Wxf:2&ZZEventStatus=VIEW&" + Form("N12", "LAN", "Typed"));
			Assert.Equal(1, GridRows(page));
			Assert.Equal("Typed|VIEW", Value(page, "Txt_PNNCDTM_PN_NET_NAME01") + "|" + Value(page, "ZZVIEW_STATUS_CODE"));
			// The view_status panel value read from the page is posted back, and this keeps the
			// grid on page 2 through the NEXT event.
			page = Page(Posted + "ZZEventArgs=RETRIEVE:NEXT&ZZEventStatus=VIEW&ZZPANEL.UID02212A.view_status=" + HttpUtility.UrlEncode(Value(page, "ZZPANEL.UID02212A.view_status")) + "&" + Form("N12", "LAN", ""));
			Assert.Equal("N13|1", Value(page, "Txt_PNNCDTM_PN_NET_CODE") + "|" + GridRows(page));
		}

		[Fact]
		public void AnUnknownLiveBlockHasNoAccessAndChangesNothing()
		{
			TestDb.Reset(TestDb.NetCode("N1"));
			// An unknown live block gives no access on the first open.
			Assert.Contains("You have no right to open this screen.", Messages(Page("ZZLiveBlock=NONE")));
			// Delete is refused without the right, the form is not rendered, and the row stays.
			string page = Page("ZZLiveBlock=NONE&IsPostBack=YES&ZZEventArgs=DELETE&" + Form("N1", "LAN", ""));
			Assert.Contains("You have no right to delete records.", Messages(page));
			Assert.DoesNotContain("Security code 1", page);
			Assert.Equal(1L, TestDb.Execute("SELECT COUNT(*) FROM PNNCDTM"));
		}

		[Fact]
		public void CustomFieldRowRendersItsField()
		{
			// The ZZCDF row defines custom field VLAN, which renders readonly with maxlength 6.
			TestDb.Reset("INSERT INTO ZZCDF VALUES ('UID02212A', 'VLAN', 'N', 'Vlan number', '', 6, 0, '', 1, 110000);");
			Assert.Contains("<th>Vlan number</th><td colspan=\"1\"><input type=\"text\" name=\"Txt_CDF_VLAN\" value=\"\" maxlength=\"6\" readonly>", Page("ZZLiveBlock=DEMO"));
		}
	}
}
