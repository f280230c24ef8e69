/*
 * Builds one page that pairs a single-record form for UID02212AE with a paged grid and a
 * quick-lookup filter. OnInit must run first: it reads request status and session values, creates
 * the one StreamContext that every helper shares, registers the fixed and custom-field controls on
 * an XForm, and adds the form, lookup and grid to a Window. setValue copies posted control text
 * into the entity, and getValue copies the entity back into the controls. Render builds the
 * toolbar, pushes view status and stage, applies any lookup filter to the grid, processes it and
 * writes the window's HTML.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Xml.Serialization;

using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;

using Dot.StreamObject;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// Holds the page's controls and helpers as fields, so OnInit, setValue, getValue and Render
	/// all work on the same instances within one request.
	/// </summary>
	public class UID02212AV
	{
		/// <summary>
		/// Used as the source name for the ZZTrace calls in OnInit and Render.
		/// </summary>
		private const string ZFILE_NAME = "UID02212AV";
		/// <summary>
		/// Passed to _WebCellsPanel.ZZMUKI_EDITION in OnInit.
		/// </summary>
		private const string IXLELIN_EDITION = "MIN";

		private XForm oXForm;
		/// <summary>
		/// Created once in OnInit and handed to the converter, permission check, tab, window,
		/// lookup, helpers, grid and toolbar builders, so all of them use one context; it stays
		/// null until OnInit runs.
		/// </summary>
		private StreamContext Trans;

		private string _ATVT_CODE = "";
		/// <summary>
		/// Key for captions, tab, options, dependencies, custom fields and the form; OnInit assigns
		/// the same value again.
		/// </summary>
		private string UID_CODE = "UID02212A";
		private string _DbName = "";
		private string _DATA_STATUS_CODE = "NONE";
		private string _LOGON_LANG = "";

		/// <summary>
		/// Passed as a reference to oWindow in Render, so any entries added to this list before
		/// Render reach the window.
		/// </summary>
		public System.Collections.Generic.List<LogisticException> Exceptions = new System.Collections.Generic.List<LogisticException>();

		/// <summary>
		/// Replaced in OnInit by the panels that dbTab creates; getValue and Render write values
		/// into it under the "UID02212A" key.
		/// </summary>
		private WebPanels objWebPanels = new WebPanels();
		private XEventArgs objXEventArgs = new XEventArgs();
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();

		private string _ZZLiveBlock = "";
		private string _ZZEventOpts = "";
		private string _ZZVIEW_STATUS_CODE = "";
		private string _ZZVIEW_STAGEU_CODE = "";
		private string _ZZEventStatus = "";
		private string _ZZEventStage = "";
		private string _ZZEventArgs = "";
		private string _ZZLOGON_ID = "";

		/// <summary>
		/// Filled from the HttpContext in OnInit; it supplies the ZZ* values and IsPostBack, and
		/// Render writes the view codes back before giving it to the window.
		/// </summary>
		private XStatus _STATUS_DATA = new XStatus();
		private XConvert _Convert = new XConvert();

		private ZZCaptions _Captions = new ZZCaptions();

		/// <summary>
		/// Record that setValue fills and getValue reads; the Entity property can swap it.
		/// </summary>
		private UID02212AE _UID02212AEntity = new UID02212AE();

		private WebTextBox objPNNCDTM_PN_NET_CODE = new WebTextBox();
		private WebTextBox objPNNCDTM_PN_TP_CODE = new WebTextBox();
		/// <summary>
		/// Attached to the PN_TP_CODE text box as its Browser in OnInit.
		/// </summary>
		private WebBrowser objPNNCDTM_PN_TP_CODEBrw = new WebBrowser();
		private WebTextBox objPNNCDTM_PN_NET_NAME01 = new WebTextBox();
		private WebDateBox objPNNCDTM_PN_NET_START_DATE = new WebDateBox();
		private WebDateBox objPNNCDTM_PN_NET_FINAL_DATE = new WebDateBox();
		private WebCheckBox objPNNCDTM_PN_NET_ATV_YN = new WebCheckBox();
		private WebMemoBox objPNNCDTM_PN_NET_RMKS = new WebMemoBox();

		/// <summary>
		/// These captions are registered on the form only when the logon has the SECURITY_CODE
		/// right, but getValue sets their text in every case.
		/// </summary>
		private WebCaption objPNNCDTM_USECURITY_CODE1 = new WebCaption();
		private WebCaption objPNNCDTM_USECURITY_CODE2 = new WebCaption();
		private WebCaption objPNNCDTM_USECURITY_CODE3 = new WebCaption();
		private WebCaption objPNNCDTM_USECURITY_CODE4 = new WebCaption();
		private WebCaption objPNNCDTM_USECURITY_CODE5 = new WebCaption();
		private WebCaption objPNNCDTM_USECURITY_CODE6 = new WebCaption();
		private WebCaption objPNNCDTM_UZADD_DATE = new WebCaption();
		private WebCaption objPNNCDTM_UZADD_USER = new WebCaption();
		private WebCaption objPNNCDTM_UZCHG_DATE = new WebCaption();
		private WebCaption objPNNCDTM_UZCHG_USER = new WebCaption();
		private WebCaption objPNNCDTM_USECURITY_RIGHT = new WebCaption();
		private WebCaption objPNNCDTM_USTAGE_CODE = new WebCaption();

		private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();

		private WebCaption objPNNCDTM_XUID_CODE = new WebCaption();

		private WebLookup _WebLookup = new WebLookup();
		private WebOption _WebOption = new WebOption();

		/// <summary>
		/// Collects each custom-field control that OnInit builds from the ZZCDF definitions.
		/// </summary>
		private System.Collections.Generic.List<AComponent> _ZZCDFElect = new System.Collections.Generic.List<AComponent>();

		private Window oWindow = new Window();

		private WebBTNS objWebBTNS = new WebBTNS();

		/// <summary>
		/// Grid panel bound to query code QID02212A, showing 15 rows per page.
		/// </summary>
		private WebCellsPanel _WebCellsPanel = new WebCellsPanel();

		public UID02212AV()
		{
		}

		/// <summary>
		/// Reads the control text into the entity through _Convert, which OnInit has set up with
		/// the live block and Trans, so call it after OnInit once the controls hold the posted
		/// values.
		/// </summary>
		public void setValue()
		{
			_UID02212AEntity.PN_NET_CODE = _Convert.ToString(objPNNCDTM_PN_NET_CODE.Text);
			// On a first request (IsPostBack empty), a non-empty lnk_PNNCDTM_PN_NET_CODE request
			// value overrides the text box. For example, a link carrying N01 makes PN_NET_CODE
			// "N01" even though the box is empty. On postbacks the box value is kept.
			if (_STATUS_DATA["IsPostBack"] == "")
			{
				if (ZZGeneral.XRequest("lnk_PNNCDTM_PN_NET_CODE") != "")
				{
					_UID02212AEntity.PN_NET_CODE = ZZGeneral.XRequest("lnk_PNNCDTM_PN_NET_CODE");
				}
			}
			_UID02212AEntity.PN_TP_CODE = _Convert.ToString(objPNNCDTM_PN_TP_CODE.Text);
			_UID02212AEntity.PN_NET_NAME01 = _Convert.ToString(objPNNCDTM_PN_NET_NAME01.Text);
			_UID02212AEntity.PN_NET_START_DATE = _Convert.ToDateTime(objPNNCDTM_PN_NET_START_DATE.Text);
			_UID02212AEntity.PN_NET_FINAL_DATE = _Convert.ToDateTime(objPNNCDTM_PN_NET_FINAL_DATE.Text);
			_UID02212AEntity.PN_NET_ATV_YN = _Convert.ToBoolean(objPNNCDTM_PN_NET_ATV_YN.Text);
			_UID02212AEntity.PN_NET_RMKS = _Convert.ToString(objPNNCDTM_PN_NET_RMKS.Text);
		}

		/// <summary>
		/// Reverse of setValue: fills the controls from the entity and also publishes the code into
		/// the panels under XPN_NET_CODE.
		/// </summary>
		public void getValue()
		{
			objWebPanels["UID02212A", "XPN_NET_CODE"] = _Convert.ToString(_UID02212AEntity.PN_NET_CODE);
			objPNNCDTM_PN_NET_CODE.Text = _Convert.ToString(_UID02212AEntity.PN_NET_CODE);
			objPNNCDTM_PN_TP_CODE.Text = _Convert.ToString(_UID02212AEntity.PN_TP_CODE);
			objPNNCDTM_PN_NET_NAME01.Text = _Convert.ToString(_UID02212AEntity.PN_NET_NAME01);
			objPNNCDTM_PN_NET_START_DATE.Text = _Convert.ToString(_UID02212AEntity.PN_NET_START_DATE);
			objPNNCDTM_PN_NET_FINAL_DATE.Text = _Convert.ToString(_UID02212AEntity.PN_NET_FINAL_DATE);
			objPNNCDTM_PN_NET_ATV_YN.Text = _Convert.ToString(_UID02212AEntity.PN_NET_ATV_YN);
			objPNNCDTM_PN_NET_RMKS.Text = _Convert.ToString(_UID02212AEntity.PN_NET_RMKS);

			// Audit and security values are assigned directly, without _Convert; only
			// USECURITY_RIGHT is turned into text with ToString.
			objPNNCDTM_USECURITY_CODE1.Text = _UID02212AEntity.USECURITY_CODE1;
			objPNNCDTM_USECURITY_CODE2.Text = _UID02212AEntity.USECURITY_CODE2;
			objPNNCDTM_USECURITY_CODE3.Text = _UID02212AEntity.USECURITY_CODE3;
			objPNNCDTM_USECURITY_CODE4.Text = _UID02212AEntity.USECURITY_CODE4;
			objPNNCDTM_USECURITY_CODE5.Text = _UID02212AEntity.USECURITY_CODE5;
			objPNNCDTM_USECURITY_CODE6.Text = _UID02212AEntity.USECURITY_CODE6;
			objPNNCDTM_USECURITY_RIGHT.Text = _UID02212AEntity.USECURITY_RIGHT.ToString();
			objPNNCDTM_UZADD_DATE.Text = _UID02212AEntity.UZADD_DATE;
			objPNNCDTM_UZADD_USER.Text = _UID02212AEntity.UZADD_USER;
			objPNNCDTM_UZCHG_DATE.Text = _UID02212AEntity.UZCHG_DATE;
			objPNNCDTM_UZCHG_USER.Text = _UID02212AEntity.UZCHG_USER;
		}

		/// <summary>
		/// The order matters: database name, then status data, then live-block values, then Trans,
		/// then each helper and control that needs Trans, and oWindow.OnInit last, after every part
		/// has been added.
		/// </summary>
		public void OnInit(HttpContext objHttpContext)
		{
			UID_CODE = "UID02212A";

			DbName = ZZGeneral.DbName();

			_STATUS_DATA.OnInit(objHttpContext);

			_STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
			// Matches the USQL_CODE given to the grid panel further down.
			_STATUS_DATA["ZZUSQL_CODE"] = "QID02212A";

			// These assignments overwrite any values a caller set through the properties before
			// OnInit.
			ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
			ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
			LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
			ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
			ZZEventStage = _STATUS_DATA["ZZEventStage"];
			ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
			ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
			ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];

			Trans = new StreamContext(DbName);

			ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);

			XLiveManagement objXLiveManagement = XLiveManagement.getInstance();
			objXLiveManagement.DbName = DbName;

			// The logon id comes from the live block named by ZZLiveBlock. Language falls back to
			// that block only when the status data had none.
			ZZLOGON_ID = objXLiveManagement[ZZLiveBlock].getValue("LOGON_ID");
			if (LOGON_LANG == "")
			{
				LOGON_LANG = objXLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
			}
			_Convert.ZZLiveBlock = ZZLiveBlock;
			_Convert.Trans = Trans;

			_Captions = new ZZCaptions();
			_Captions.DbName = DbName;

			_DocsPermission.Trans = Trans;

			dbTab objTab = new dbTab();
			objTab.UID_CODE = UID_CODE;
			objTab.Trans = Trans;
			// Create builds the panels for this UID, and they replace the empty objWebPanels
			// before the window receives them.
			objTab.Create();
			objWebPanels = objTab.Panels;

			oWindow.AddPanels(objWebPanels);
			oWindow.Trans = Trans;
			oWindow.ZZLiveBlock = ZZLiveBlock;
			oWindow.LOGON_LANG = LOGON_LANG;

			ZZSetting objZZSetting = new ZZSetting();
			objZZSetting.Trans = Trans;

			// Captions are loaded here because every Caption call below depends on them.
			_Captions.LoadCaption();

			Boolean IsZZLookup;

			// The option list starts with status VIEW. When the ZZLOOKUP_ANY_COLUMN setting is
			// true (default "YES"), an any-column entry is added first and the status changes to
			// HIDDEN.
			_WebOption.Name = "Txt_Quick_Field";
			_WebOption.STATUS_CODE = "VIEW";
			_WebOption.VIEW_STATUS_CODE = "VIEW";

			IsZZLookup = objZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
			if (IsZZLookup)
			{
				_WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
				_WebOption.STATUS_CODE = "HIDDEN";
				_WebOption.VIEW_STAGEU_CODE = "HIDDEN";
			}

			// These four columns should stay in step with the ColumnList that Render builds for
			// the any-column search.
			_WebOption.Add("PNNCDTM.PN_NET_CODE", _Captions.Caption(UID_CODE, "lbl_PN_NET_CODE"));
			_WebOption.Add("PNNCDTM.PN_TP_CODE", _Captions.Caption(UID_CODE, "lbl_PN_TP_CODE"));
			_WebOption.Add("PNNCDTM.PN_NET_NAME01", _Captions.Caption(UID_CODE, "lbl_PN_NET_NAME01"));
			_WebOption.Add("PNNCDTM.PN_NET_RMKS", _Captions.Caption(UID_CODE, "lbl_PN_NET_RMKS"));

			_WebLookup.UGET_CODE = "QDD02212A";
			_WebLookup.Trans = Trans;
			_WebLookup.DbName = DbName;

			_WebLookup.XWebOption = _WebOption;

			oWindow.AddLookUp(_WebLookup);

			XOption objXOption = new XOption();
			objXOption.UID_CODE = UID_CODE;
			objXOption.Trans = Trans;

			XDepend objXDepend = new XDepend();
			objXDepend.UID_CODE = UID_CODE;
			objXDepend.Trans = Trans;

			ZZCDF objZZCDF = new ZZCDF();
			objZZCDF.UID_CODE = UID_CODE;
			objZZCDF.Trans = Trans;

			oXForm = new XForm();
			oXForm.UID_CODE = UID_CODE;
			oXForm.DbName = DbName;

			// Index sets the field order: 102000, 103000, 104000, 105000, 106000, 108000, 109000.
			// The code and type code are Compulsory; only the code uses STATUS_CODE "ADDNEW", and
			// the type code uses "ADDNEW,UPDATE".
			objPNNCDTM_PN_NET_CODE.Name = "Txt_PNNCDTM_PN_NET_CODE";
			objPNNCDTM_PN_NET_CODE.OnBlurEvents = "";
			objPNNCDTM_PN_NET_CODE.Length = 32;
			objPNNCDTM_PN_NET_CODE.Height = 0;
			objPNNCDTM_PN_NET_CODE.Decimal_Point = 0;
			objPNNCDTM_PN_NET_CODE.STATUS_CODE = "ADDNEW";
			objPNNCDTM_PN_NET_CODE.Compulsory = true;
			objPNNCDTM_PN_NET_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_PN_NET_CODE");

			objPNNCDTM_PN_NET_CODE.COLSPAN = 6;
			objPNNCDTM_PN_NET_CODE.ROWSPAN = 1;
			objPNNCDTM_PN_NET_CODE.Index = 102000;
			objPNNCDTM_PN_NET_CODE.NEW_LINE = true;
			objPNNCDTM_PN_NET_CODE.NEW_CELL = true;
			objPNNCDTM_PN_NET_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objPNNCDTM_PN_NET_CODE);

			objPNNCDTM_PN_TP_CODE.Name = "Txt_PNNCDTM_PN_TP_CODE";
			objPNNCDTM_PN_TP_CODE.OnBlurEvents = "";
			objPNNCDTM_PN_TP_CODE.Length = 12;
			objPNNCDTM_PN_TP_CODE.Height = 0;
			objPNNCDTM_PN_TP_CODE.Decimal_Point = 0;
			objPNNCDTM_PN_TP_CODE.STATUS_CODE = "ADDNEW,UPDATE";
			objPNNCDTM_PN_TP_CODE.Compulsory = true;
			objPNNCDTM_PN_TP_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_PN_TP_CODE");

			objPNNCDTM_PN_TP_CODE.COLSPAN = 6;
			objPNNCDTM_PN_TP_CODE.ROWSPAN = 1;
			objPNNCDTM_PN_TP_CODE.Index = 103000;
			objPNNCDTM_PN_TP_CODE.NEW_LINE = true;
			objPNNCDTM_PN_TP_CODE.NEW_CELL = true;
			objPNNCDTM_PN_TP_CODE.LINE_REVEAL = false;

			oXForm.AddObject(objPNNCDTM_PN_TP_CODE);
			// The browser is attached after AddObject. The blur script set below replaces the
			// empty OnBlurEvents, and its third argument must equal the Name given to this box
			// above.
			objPNNCDTM_PN_TP_CODE.Browser = objPNNCDTM_PN_TP_CODEBrw;
			objPNNCDTM_PN_TP_CODEBrw.UGET_CODE = "PN_TP_CODE";
			objPNNCDTM_PN_TP_CODEBrw.Data_Viewer = "";
			objPNNCDTM_PN_TP_CODEBrw.ACTIVE_FIELD = "PNTPCDM.PN_TP_CODE";
			objPNNCDTM_PN_TP_CODE.OnBlurEvents = "RefreshData('PN_TP_CODE','XREF','Txt_PNNCDTM_PN_TP_CODE');";
			objPNNCDTM_PN_TP_CODE.UGET_CODE = "PN_TP_CODE";

			objPNNCDTM_PN_NET_NAME01.Name = "Txt_PNNCDTM_PN_NET_NAME01";
			objPNNCDTM_PN_NET_NAME01.OnBlurEvents = "";
			objPNNCDTM_PN_NET_NAME01.Length = 40;
			objPNNCDTM_PN_NET_NAME01.Height = 0;
			objPNNCDTM_PN_NET_NAME01.Decimal_Point = 0;
			objPNNCDTM_PN_NET_NAME01.STATUS_CODE = "";
			objPNNCDTM_PN_NET_NAME01.Compulsory = false;
			objPNNCDTM_PN_NET_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_PN_NET_NAME01");

			objPNNCDTM_PN_NET_NAME01.COLSPAN = 5;
			objPNNCDTM_PN_NET_NAME01.ROWSPAN = 1;
			objPNNCDTM_PN_NET_NAME01.Index = 104000;
			objPNNCDTM_PN_NET_NAME01.NEW_LINE = true;
			objPNNCDTM_PN_NET_NAME01.NEW_CELL = true;
			objPNNCDTM_PN_NET_NAME01.LINE_REVEAL = false;
			oXForm.AddObject(objPNNCDTM_PN_NET_NAME01);

			objPNNCDTM_PN_NET_START_DATE.Name = "Txt_PNNCDTM_PN_NET_START_DATE";
			objPNNCDTM_PN_NET_START_DATE.OnBlurEvents = "";
			objPNNCDTM_PN_NET_START_DATE.Length = 0;
			objPNNCDTM_PN_NET_START_DATE.Height = 0;
			objPNNCDTM_PN_NET_START_DATE.Decimal_Point = 0;
			objPNNCDTM_PN_NET_START_DATE.STATUS_CODE = "";
			objPNNCDTM_PN_NET_START_DATE.Compulsory = false;
			objPNNCDTM_PN_NET_START_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_PN_NET_START_DATE");

			objPNNCDTM_PN_NET_START_DATE.COLSPAN = 1;
			objPNNCDTM_PN_NET_START_DATE.ROWSPAN = 1;
			objPNNCDTM_PN_NET_START_DATE.Index = 105000;
			objPNNCDTM_PN_NET_START_DATE.NEW_LINE = true;
			objPNNCDTM_PN_NET_START_DATE.NEW_CELL = true;
			objPNNCDTM_PN_NET_START_DATE.LINE_REVEAL = false;
			objPNNCDTM_PN_NET_START_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");
			oXForm.AddObject(objPNNCDTM_PN_NET_START_DATE);

			objPNNCDTM_PN_NET_FINAL_DATE.Name = "Txt_PNNCDTM_PN_NET_FINAL_DATE";
			objPNNCDTM_PN_NET_FINAL_DATE.OnBlurEvents = "";
			objPNNCDTM_PN_NET_FINAL_DATE.Length = 0;
			objPNNCDTM_PN_NET_FINAL_DATE.Height = 0;
			objPNNCDTM_PN_NET_FINAL_DATE.Decimal_Point = 0;
			objPNNCDTM_PN_NET_FINAL_DATE.STATUS_CODE = "";
			objPNNCDTM_PN_NET_FINAL_DATE.Compulsory = false;
			objPNNCDTM_PN_NET_FINAL_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_PN_NET_FINAL_DATE");

			objPNNCDTM_PN_NET_FINAL_DATE.COLSPAN = 1;
			objPNNCDTM_PN_NET_FINAL_DATE.ROWSPAN = 1;
			objPNNCDTM_PN_NET_FINAL_DATE.Index = 106000;
			// NEW_LINE false keeps the final date, and the active flag after it, on the same line
			// as the start date.
			objPNNCDTM_PN_NET_FINAL_DATE.NEW_LINE = false;
			objPNNCDTM_PN_NET_FINAL_DATE.NEW_CELL = true;
			objPNNCDTM_PN_NET_FINAL_DATE.LINE_REVEAL = false;
			objPNNCDTM_PN_NET_FINAL_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");
			oXForm.AddObject(objPNNCDTM_PN_NET_FINAL_DATE);

			objPNNCDTM_PN_NET_ATV_YN.Name = "Txt_PNNCDTM_PN_NET_ATV_YN";
			objPNNCDTM_PN_NET_ATV_YN.OnBlurEvents = "";
			objPNNCDTM_PN_NET_ATV_YN.Length = 0;
			objPNNCDTM_PN_NET_ATV_YN.Height = 0;
			objPNNCDTM_PN_NET_ATV_YN.Decimal_Point = 0;
			objPNNCDTM_PN_NET_ATV_YN.STATUS_CODE = "";
			objPNNCDTM_PN_NET_ATV_YN.Compulsory = false;
			objPNNCDTM_PN_NET_ATV_YN.Caption = _Captions.Caption(UID_CODE, "lbl_PN_NET_ATV_YN");

			objPNNCDTM_PN_NET_ATV_YN.COLSPAN = 1;
			objPNNCDTM_PN_NET_ATV_YN.ROWSPAN = 1;
			objPNNCDTM_PN_NET_ATV_YN.Index = 108000;
			objPNNCDTM_PN_NET_ATV_YN.NEW_LINE = false;
			objPNNCDTM_PN_NET_ATV_YN.NEW_CELL = true;
			objPNNCDTM_PN_NET_ATV_YN.LINE_REVEAL = false;
			oXForm.AddObject(objPNNCDTM_PN_NET_ATV_YN);

			objPNNCDTM_PN_NET_RMKS.Name = "Txt_PNNCDTM_PN_NET_RMKS";
			objPNNCDTM_PN_NET_RMKS.OnBlurEvents = "";
			objPNNCDTM_PN_NET_RMKS.Length = 80;
			objPNNCDTM_PN_NET_RMKS.Height = 0;
			objPNNCDTM_PN_NET_RMKS.Decimal_Point = 0;
			objPNNCDTM_PN_NET_RMKS.STATUS_CODE = "";
			objPNNCDTM_PN_NET_RMKS.Compulsory = false;
			objPNNCDTM_PN_NET_RMKS.Caption = _Captions.Caption(UID_CODE, "lbl_PN_NET_RMKS");

			objPNNCDTM_PN_NET_RMKS.COLSPAN = 6;
			objPNNCDTM_PN_NET_RMKS.ROWSPAN = 1;
			objPNNCDTM_PN_NET_RMKS.Index = 109000;
			objPNNCDTM_PN_NET_RMKS.NEW_LINE = true;
			objPNNCDTM_PN_NET_RMKS.NEW_CELL = true;
			objPNNCDTM_PN_NET_RMKS.LINE_REVEAL = false;
			oXForm.AddObject(objPNNCDTM_PN_NET_RMKS);

			// Process loads the custom-field definitions. Each one becomes a control typed by
			// CDF_TP_CODE: "D" gives a date box, "L" a check box, "N" a float box, and anything
			// else a text box.
			objZZCDF.Process();
			foreach (VContexts Context in objZZCDF.ZZCDFS)
			{
				AComponent objX;
				if (Context.getValue("CDF_TP_CODE") == "D")
				{
					objX = new WebDateBox();
				}
				else if (Context.getValue("CDF_TP_CODE") == "L")
				{
					objX = new WebCheckBox();
				}
				else if (Context.getValue("CDF_TP_CODE") == "N")
				{
					objX = new WebFloatBox();
				}
				else
				{
					objX = new WebTextBox();
				}
				// A CDF_CODE of X1 gives the name "Txt_CDF_X1".
				objX.Name = "Txt_CDF_" + Context.getValue("CDF_CODE");
				objX.Length = Context.getInteger("CDF_LENGTH");
				objX.Height = 1;
				objX.Decimal_Point = Context.getInteger("DECIMAL_POINT");
				objX.STATUS_CODE = Context.getValue("STATUS_CODE");
				// A field is compulsory exactly when its column is not nullable.
				objX.Compulsory = !Context.getBoolean("COLUMN_NULLABLE");
				// A LABEL_ID is looked up in the captions; without one the raw CDF_NAME01 is
				// shown.
				if (Context.getValue("LABEL_ID") != "")
				{
					objX.Caption = _Captions.Caption(UID_CODE, Context.getValue("LABEL_ID"));
				}
				else
				{
					objX.Caption = Context.getValue("CDF_NAME01");
				}
				objX.COLSPAN = 1;
				objX.ROWSPAN = 1;
				// ORDINAL shares the numbering of the fixed fields, so an ORDINAL of 105500 would
				// place the field between the start and final dates.
				objX.Index = Context.getInteger("ORDINAL");
				objX.NEW_LINE = true;
				objX.NEW_CELL = true;
				objX.LINE_REVEAL = false;
				_ZZCDFElect.Add(objX);
				oXForm.AddObject(objX);
			}

			// NEW_LINE true on codes 1, 3 and 5 puts the security codes in pairs on each line,
			// then right with stage, add date with add user, and change date with change user.
			if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE"))
			{

				objPNNCDTM_USECURITY_CODE1.NEW_LINE = true;
				objPNNCDTM_USECURITY_CODE1.Name = "Txt_PNNCDTM_USECURITY_CODE1";
				objPNNCDTM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
				oXForm.AuthObject(objPNNCDTM_USECURITY_CODE1);

				objPNNCDTM_USECURITY_CODE2.Name = "Txt_PNNCDTM_USECURITY_CODE2";
				objPNNCDTM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
				oXForm.AuthObject(objPNNCDTM_USECURITY_CODE2);

				objPNNCDTM_USECURITY_CODE3.NEW_LINE = true;
				objPNNCDTM_USECURITY_CODE3.Name = "Txt_PNNCDTM_USECURITY_CODE3";
				objPNNCDTM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
				oXForm.AuthObject(objPNNCDTM_USECURITY_CODE3);

				objPNNCDTM_USECURITY_CODE4.Name = "Txt_PNNCDTM_USECURITY_CODE4";
				objPNNCDTM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
				oXForm.AuthObject(objPNNCDTM_USECURITY_CODE4);

				objPNNCDTM_USECURITY_CODE5.NEW_LINE = true;
				objPNNCDTM_USECURITY_CODE5.Name = "Txt_PNNCDTM_USECURITY_CODE5";
				objPNNCDTM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
				oXForm.AuthObject(objPNNCDTM_USECURITY_CODE5);

				objPNNCDTM_USECURITY_CODE6.Name = "Txt_PNNCDTM_USECURITY_CODE6";
				objPNNCDTM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
				oXForm.AuthObject(objPNNCDTM_USECURITY_CODE6);

				objPNNCDTM_USECURITY_RIGHT.NEW_LINE = true;
				objPNNCDTM_USECURITY_RIGHT.Name = "Txt_PNNCDTM_USECURITY_RIGHT";
				objPNNCDTM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
				oXForm.AuthObject(objPNNCDTM_USECURITY_RIGHT);

				objPNNCDTM_USTAGE_CODE.NEW_LINE = false;
				objPNNCDTM_USTAGE_CODE.Name = "Txt_PNNCDTM_USTAGE_CODE";
				objPNNCDTM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
				oXForm.AuthObject(objPNNCDTM_USTAGE_CODE);
			
				objPNNCDTM_UZADD_DATE.NEW_LINE = true;
				objPNNCDTM_UZADD_DATE.Name = "Txt_PNNCDTM_UZADD_DATE";
				objPNNCDTM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
				oXForm.AuthObject(objPNNCDTM_UZADD_DATE);

				objPNNCDTM_UZADD_USER.Name = "Txt_PNNCDTM_UZADD_USER";
				objPNNCDTM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
				oXForm.AuthObject(objPNNCDTM_UZADD_USER);

				objPNNCDTM_UZCHG_DATE.NEW_LINE = true;
				objPNNCDTM_UZCHG_DATE.Name = "Txt_PNNCDTM_UZCHG_DATE";
				objPNNCDTM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
				oXForm.AuthObject(objPNNCDTM_UZCHG_DATE);

				objPNNCDTM_UZCHG_USER.Name = "Txt_PNNCDTM_UZCHG_USER";
				objPNNCDTM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
				oXForm.AuthObject(objPNNCDTM_UZCHG_USER);
			}

			// Index 102002 puts this hidden box right after the code field (102000) and before the
			// type code (103000).
			objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
			objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
			objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
			objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
			objDATA_VFS_UXDIR_CODE.Index = 102002;
			objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
			oXForm.AddObject(objDATA_VFS_UXDIR_CODE);

			// Unlike the captions above, this one is registered whether or not the access right is
			// granted.
			objPNNCDTM_XUID_CODE.NEW_LINE = true;
			objPNNCDTM_XUID_CODE.Name = "Txt_PNNCDTM_XUID_CODE";
			objPNNCDTM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
			objPNNCDTM_XUID_CODE.Text = "UID02212A";
			oXForm.AuthObject(objPNNCDTM_XUID_CODE);

			_Captions.Caption(UID_CODE, "lbl_XUID_CODE");

			// Dependencies are processed after every control, custom fields included, has been
			// added to the form.
			objXDepend.Process();
			oXForm.AddXDepend(objXDepend.Depends);

			// The form is added before the grid panel. The panel's OnInit runs before WxfLook_Up
			// is set.
			oWindow.AddWebForm(oXForm);
			_WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
			_WebCellsPanel.Name = "Wxf";
			_WebCellsPanel.UID_CODE = UID_CODE;
			_WebCellsPanel.USQL_CODE = "QID02212A";
			_WebCellsPanel.STATUS_CODE = "VIEW";
			_WebCellsPanel.IsRender = true;
			_WebCellsPanel.DbName = DbName;
			_WebCellsPanel.PageSize = 15;
			_WebCellsPanel.OnInit(objHttpContext);
			_WebCellsPanel.WxfLook_Up = true;
			// The panel is added to the window only when it has a query code.
			if (_WebCellsPanel.USQL_CODE != "")
			{
				oWindow.AddWxfPanel(_WebCellsPanel);
			}

			oWindow.DbName = DbName;
			oWindow.OnInit(objHttpContext);
		}

		/// <summary>
		/// Needs OnInit to have run first. Toolbar data status comes from the entity, and the grid
		/// filter comes from the option and lookup text set through ZZWebOption and ZZLookup.
		/// </summary>
		public void Render(HtmlTextWriter objTextWriter)
		{
			// VIEW_STATUS is read from the grid before its Process call below runs.
			objWebPanels.setValue("UID02212A", "view_status", _WebCellsPanel.VIEW_STATUS);
			objWebPanels["UID02212A", "stage"] = ZZVIEW_STAGEU_CODE;

			dbToolbar objTb = new dbToolbar();
			// Several button sets are listed in one code, separated by semicolons.
			objTb.BTNS_CODE = "ADDNEW_DELETE;UID02212A_BTNS";
			objTb.UID_CODE = UID_CODE;
			objTb.Trans = Trans;
			objTb.DATA_STATUS_CODE = _UID02212AEntity.DATA_STATUS_CODE;
			objTb.Process();
			objWebBTNS = objTb.XWebBTNS;

			ZZBTNS objZZBTNS = new ZZBTNS();
			objZZBTNS.BTNS_CODE = "UID02212A_FUNS;Basic_VFS";
			objZZBTNS.UID_CODE = UID_CODE;
			objZZBTNS.BTN_CLASS_CODE = "FUNS";
			objZZBTNS.Trans = Trans;
			objZZBTNS.DATA_STATUS_CODE = _UID02212AEntity.DATA_STATUS_CODE;
			objZZBTNS.Process();
			if(objZZBTNS.BTNS != null)
			{
			}

			ZZBTNS objZZBTNSPRIN = new ZZBTNS();
			objZZBTNSPRIN.BTNS_CODE = "ADVANCE;UID02212A";
			objZZBTNSPRIN.UID_CODE = UID_CODE;
			objZZBTNSPRIN.BTN_CLASS_CODE = "PRINT";
			objZZBTNSPRIN.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			objZZBTNSPRIN.Trans = Trans;
			objZZBTNSPRIN.DATA_STATUS_CODE = _UID02212AEntity.DATA_STATUS_CODE;
			objZZBTNSPRIN.Process();
			if(objZZBTNSPRIN.BTNS != null)
			{
			}

			// Only the buttons from dbToolbar are added to the window here.
			oWindow.AddToolBar(objWebBTNS);

			objPNNCDTM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;

			// Written back to the status data, which is later given to the window as
			// WindowsStatus.
			_STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
			_STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;

			oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;

			_WebCellsPanel.Trans = Trans;
			_WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			_WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.ZZEventArgs = ZZEventArgs;
			// The grid's pointer is the entity's PK_DATA.
			_WebCellsPanel.Pointer_Value = _UID02212AEntity.PK_DATA;
			if (_WebCellsPanel.USQL_CODE != "")
			{
				// The filter is applied only when both option and lookup text are non-empty. An
				// option containing ";" searches that column list in any-column mode. Exactly
				// "ZZLOOKUP_ANY_COLUMN" searches the four fixed columns. Anything else, for
				// example "PNNCDTM.PN_TP_CODE", filters that one column with an empty mode.
				if (_WebOption.Text != "" && _WebLookup.Text != "")
				{
					// The list is built with a leading semicolon:
					// ";PNNCDTM.PN_NET_CODE;PNNCDTM.PN_TP_CODE;PNNCDTM.PN_NET_NAME01;PNNCDTM.PN_NET_RMKS".
					String ColumnList = "";

					ColumnList += ";PNNCDTM.PN_NET_CODE";
					ColumnList += ";PNNCDTM.PN_TP_CODE";
					ColumnList += ";PNNCDTM.PN_NET_NAME01";
					ColumnList += ";PNNCDTM.PN_NET_RMKS";

					// The chosen option is written to the trace at Error level.
					ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);

					if (_WebOption.Text.IndexOf(";") >= 0)
					{
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
					}
					else 
					{
						if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
						{
							_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", ColumnList, _WebLookup.Text);
						}
						else
						{
							_WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
						}
					}
				}
			}
			// The grid is processed after the filter clause is added, so the clause applies to
			// this render.
			_WebCellsPanel.Process();

			// The window receives the shared status, exceptions and Trans just before it writes
			// the HTML.
			oWindow.WindowsStatus = _STATUS_DATA;
			oWindow.UID_CODE = "UID02212A";
			oWindow.Template = "";
			oWindow.Trans = Trans;
			oWindow.Exceptions = Exceptions;
			oWindow.Render(objTextWriter);
		}

		/// <summary>
		/// Replacing the entity changes what getValue shows and what Render uses for data status
		/// and pointer.
		/// </summary>
		public UID02212AE Entity
		{
			get { return _UID02212AEntity; }
			set { _UID02212AEntity = value; }
		}

		/// <summary>
		/// Lookup text that Render uses as the search value.
		/// </summary>
		public String ZZLookup
		{
			get { return _WebLookup.Text; }
			set { _WebLookup.Text = value; }
		}

		/// <summary>
		/// Option text that Render uses to choose the filter columns.
		/// </summary>
		public String ZZWebOption
		{
			get { return _WebOption.Text; }
			set { _WebOption.Text = value; }
		}

		/// <summary>
		/// OnInit replaces this value with the tab's panels, so a value set before OnInit is lost.
		/// </summary>
		public WebPanels ZZPanels
		{
			get { return objWebPanels; }
			set { objWebPanels = value; }
		}

		/// <summary>
		/// OnInit overwrites this with ZZGeneral.DbName().
		/// </summary>
		public String DbName
		{
			get { return _DbName; }
			set { _DbName = value; }
		}

		/// <summary>
		/// OnInit reloads this from the status data and uses it to find the logon's live block.
		/// </summary>
		public String ZZLiveBlock
		{
			get { return _ZZLiveBlock; }
			set { _ZZLiveBlock = value; }
		}

		/// <summary>
		/// OnInit overwrites this with the LOGON_ID from the live block.
		/// </summary>
		public String ZZLOGON_ID
		{
			get { return _ZZLOGON_ID; }
			set { _ZZLOGON_ID = value; }
		}

		public String ZZEventOpts
		{
			get { return _ZZEventOpts; }
			set { _ZZEventOpts = value; }
		}

		/// <summary>
		/// Set after OnInit and before Render to change the view status that the window and grid
		/// receive.
		/// </summary>
		public String ZZVIEW_STATUS_CODE
		{
			get { return _ZZVIEW_STATUS_CODE; }
			set { _ZZVIEW_STATUS_CODE = value; }
		}

		/// <summary>
		/// Render writes this value into the panels, the stage caption, the status data, the
		/// window, the grid and the print-button builder.
		/// </summary>
		public String ZZVIEW_STAGEU_CODE
		{
			get { return _ZZVIEW_STAGEU_CODE; }
			set { _ZZVIEW_STAGEU_CODE = value; }
		}

		public String ZZEventStatus
		{
			get { return _ZZEventStatus; }
			set { _ZZEventStatus = value; }
		}

		public String ZZEventStage
		{
			get { return _ZZEventStage; }
			set { _ZZEventStage = value; }
		}

		/// <summary>
		/// Handed to the grid panel in Render.
		/// </summary>
		public String ZZEventArgs
		{
			get { return _ZZEventArgs; }
			set { _ZZEventArgs = value; }
		}

		/// <summary>
		/// Passed to the window in OnInit; when the status data has no language, the live block's
		/// value is used.
		/// </summary>
		public String LOGON_LANG
		{
			get { return _LOGON_LANG; }
			set { _LOGON_LANG = value; }
		}
		public String ATVT_CODE
		{
			get { return _ATVT_CODE; }
			set { _ATVT_CODE = value; }
		}
		/// <summary>
		/// Render takes the data status from Entity.DATA_STATUS_CODE, not from this property.
		/// </summary>
		public String DATA_STATUS_CODE
		{
			get { return _DATA_STATUS_CODE; }
			set { _DATA_STATUS_CODE = value; }
		}
	}
}
