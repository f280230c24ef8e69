/*
 * Handles the page events for one record shown through the UID02212AV view and stored through the
 * UID02212AM model. OnInit lets the view read the request and copies its database name, event
 * arguments, status and logon id into the base class and the model. Process opens a writable
 * StreamContext, shares it with the model and then calls base.Process. Each handler sends the
 * view's entity to the model, copies the returned entity and the event status and stage back into
 * the view only on success, and always replaces the view's exceptions with the returned ones.
 * Render lets the view collect its values and write the HTML.
 */
using System;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;

namespace Ixlelin.UserPanel
{
    public class UID02212AUI : BaseAction
    {
        /// <summary>
        /// Source tag passed to every ZZTrace call in this class.
        /// </summary>
        private const string ZFILE_NAME = "UID02212AC";
        private const string IXLELIN_EDITION = "MIN";
        /// <summary>
        /// One instance is shared by OnRetrieve and OnUserDef, so Data entries set by a LOOKUP stay
        /// in it for later calls on the same object.
        /// </summary>
        private XEventArgs _XEventArgs = new XEventArgs();

        private UID02212AM _UID02212AM = new UID02212AM();
        private WebLookup objWebLookup = new WebLookup();
        private WebOption objWebOption = new WebOption();
        private WebCellsPanel oWebWxfPanel = new WebCellsPanel();
        private Ixlelin.Framework.ZZCaptions _Captions = new Ixlelin.Framework.ZZCaptions();
        /// <summary>
        /// Holds the entity, panel state, event status and exceptions that the page shows.
        /// </summary>
        private UID02212AV _UID02212AV = new UID02212AV();

        public UID02212AUI() { }

        /// <summary>
        /// LOOKUP, PICKUP and ACTIVETAB each prepare the search before retrieval. Any other code,
        /// such as "NEXT" from OnDelete, retrieves with the view's entity as it is.
        /// </summary>
        public override void OnRetrieve(string cDefined_Code)
        {
            _XEventArgs.UDEF_CODE = cDefined_Code;
            UID02212AE oEntity = _UID02212AV.Entity;
            string lookup_field = "";
            Ixlelin.Framework.Util.Spliter loSpliter;

            // Each LOOKUP branch also saves the lookup text and column in the panel state under
            // "UID02212A", so that ACTIVETAB can restore them later.
            if (cDefined_Code == "LOOKUP")
            {
                if (_UID02212AV.ZZWebOption != "")
                {

                    if (_UID02212AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
                    {
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02212AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02212AV.ZZWebOption;

                        _UID02212AV.ZZPanels["UID02212A", "lookup"] = _UID02212AV.ZZLookup;
                        _UID02212AV.ZZPanels["UID02212A", "column"] = _UID02212AV.ZZWebOption;
                    }
                    else
                    {
                        lookup_field = "";
                        // Builds
                        // ";PNNCDTM.PN_NET_CODE;PNNCDTM.PN_TP_CODE;PNNCDTM.PN_NET_NAME01;PNNCDTM.PN_NET_RMKS",
                        // with a leading separator before each table-qualified column.
                        lookup_field += ";" + "PNNCDTM" + "." + "PN_NET_CODE";
                        lookup_field += ";" + "PNNCDTM" + "." + "PN_TP_CODE";
                        lookup_field += ";" + "PNNCDTM" + "." + "PN_NET_NAME01";
                        lookup_field += ";" + "PNNCDTM" + "." + "PN_NET_RMKS";
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02212AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = lookup_field;

                        _UID02212AV.ZZPanels["UID02212A", "lookup"] = _UID02212AV.ZZLookup;
                        // Saves the marker instead of the column list, so a restored ZZWebOption
                        // takes this branch again.
                        _UID02212AV.ZZPanels["UID02212A", "column"] = "ZZLOOKUP_ANY_COLUMN";
                    }
                }
                else
                {
                    // When no column is chosen, the search defaults to PN_NET_CODE. The saved
                    // column stays empty, because ZZWebOption is empty here.
                    _XEventArgs.Data["LOOKUP_DATA"] = _UID02212AV.ZZLookup;
                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "PN_NET_CODE";

                    _UID02212AV.ZZPanels["UID02212A", "lookup"] = _UID02212AV.ZZLookup;
                    _UID02212AV.ZZPanels["UID02212A", "column"] = _UID02212AV.ZZWebOption;
                }
            }
            else if (cDefined_Code == "PICKUP")
            {
                // Splits ZZEventOpts into entries on '|' and into name and value on '=', with
                // Base64 decoding turned on. Only the PN_NET_CODE entry is used, as the key to
                // retrieve.
                loSpliter = new Ixlelin.Framework.Util.Spliter(_UID02212AV.ZZEventOpts);
                loSpliter.Separator = '|';
                loSpliter.Separatorb = '=';
                loSpliter.DecodeBase64 = true;
                loSpliter.Split();
                oEntity.PN_NET_CODE = loSpliter["PN_NET_CODE"];
            }
            else if (cDefined_Code == "ACTIVETAB")
            {
                // Restores the lookup, column, stage and view status saved in the panel state. The
                // key comes from the "XPN_NET_CODE" entry.
                _UID02212AV.ZZLookup = _UID02212AV.ZZPanels["UID02212A", "lookup"];
                _UID02212AV.ZZWebOption = _UID02212AV.ZZPanels["UID02212A", "column"];
                _UID02212AV.ZZEventStage = _UID02212AV.ZZPanels["UID02212A", "stage"];
                oWebWxfPanel.VIEW_STATUS = _UID02212AV.ZZPanels.getVContexts("UID02212A", "view_status");

                oEntity.PN_NET_CODE = _UID02212AV.ZZPanels["UID02212A", "XPN_NET_CODE"];
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");
            // The model gets the event arguments and the entity with its key set. The result
            // replaces the view's entity only when DATA_STATUS_CODE is "Verified"; otherwise the
            // view keeps the entity it had.
            UID02212AE oRetEntity = _UID02212AM.Retrieves(_XEventArgs,oEntity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oRetEntity.DATA_STATUS_CODE);
            foreach (LogisticException obj in oRetEntity.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + obj.Name + " - " + obj.Logistic + " - " + obj.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oRetEntity.Exceptions.Count);
            ZZTrace.Debug(ZFILE_NAME, oRetEntity.PN_NET_CODE);
            
            // The LOOKUP branch and the other branch do the same thing.
            if (cDefined_Code == "LOOKUP")
            {
                if (oRetEntity.DATA_STATUS_CODE == "Verified")
                {
                    _UID02212AV.Entity = oRetEntity;
                    _UID02212AV.ZZVIEW_STATUS_CODE = _UID02212AV.ZZEventStatus;
                    _UID02212AV.ZZVIEW_STAGEU_CODE = _UID02212AV.ZZEventStage;
                }
            }
            else
            {
                if (oRetEntity.DATA_STATUS_CODE == "Verified")
                {
                    _UID02212AV.Entity = oRetEntity;
                    _UID02212AV.ZZVIEW_STATUS_CODE = _UID02212AV.ZZEventStatus;
                    _UID02212AV.ZZVIEW_STAGEU_CODE = _UID02212AV.ZZEventStage;
                }
            }
            // Assigned whether or not retrieval was verified, so it replaces any earlier
            // exceptions in the view.
            _UID02212AV.Exceptions = oRetEntity.Exceptions;
        }        

        public override void OnDefault()
        {
            // Commits only when the model returns no exceptions. On failure nothing is committed
            // here, and Process still closes the transaction in its finally block.
            UID02212AE oEntity = _UID02212AM.Default(_UID02212AV.Entity);
            if (oEntity.Exceptions.Count == 0)
            {
                base.Trans.Commit();
                _UID02212AV.Entity = oEntity;
                _UID02212AV.ZZVIEW_STATUS_CODE = _UID02212AV.ZZEventStatus;
                _UID02212AV.ZZVIEW_STAGEU_CODE = _UID02212AV.ZZEventStage;
            }
            _UID02212AV.Exceptions = oEntity.Exceptions;

        }
        
        public override void OnUpdate()
        {
            // Follows the same pattern as OnDefault: commit first, then update the view, but only
            // when the model reports no exceptions.
            UID02212AE oEntity = _UID02212AM.Update(_UID02212AV.Entity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oEntity.DATA_STATUS_CODE);
            foreach (LogisticException obj in oEntity.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + obj.Name + " - " + obj.Logistic + " - " + obj.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oEntity.Exceptions.Count);
            if (oEntity.Exceptions.Count == 0)
            {
                base.Trans.Commit();
                _UID02212AV.Entity = oEntity;
                _UID02212AV.ZZVIEW_STATUS_CODE = _UID02212AV.ZZEventStatus;
                _UID02212AV.ZZVIEW_STAGEU_CODE = _UID02212AV.ZZEventStage;
            }
            _UID02212AV.Exceptions = oEntity.Exceptions;
        }

        public override void OnAddNew()
        {
            // Same commit-on-success pattern for inserting a new record.
            UID02212AE oEntity = _UID02212AM.AddNew(_UID02212AV.Entity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oEntity.DATA_STATUS_CODE);
            foreach (LogisticException obj in oEntity.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + obj.Name + " - " + obj.Logistic + " - " + obj.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oEntity.Exceptions.Count);
            if (oEntity.Exceptions.Count == 0)
            {
                base.Trans.Commit();
                _UID02212AV.Entity = oEntity;
                _UID02212AV.ZZVIEW_STATUS_CODE = _UID02212AV.ZZEventStatus;
                _UID02212AV.ZZVIEW_STAGEU_CODE = _UID02212AV.ZZEventStage;
            }
            _UID02212AV.Exceptions = oEntity.Exceptions;
        }

        public override void OnDelete()
        {
            UID02212AE oEntity = _UID02212AM.Delete(_UID02212AV.Entity);
            if (oEntity.Exceptions.Count == 0)
            {
                base.Trans.Commit();
                OnRetrieve("NEXT");
                // These repeat what OnRetrieve sets on a verified result, and they also apply when
                // the retrieval was not verified.
                _UID02212AV.ZZVIEW_STATUS_CODE = _UID02212AV.ZZEventStatus;
                _UID02212AV.ZZVIEW_STAGEU_CODE = _UID02212AV.ZZEventStage;
            }
            _UID02212AV.Exceptions = oEntity.Exceptions;
        }

        /// <summary>
        /// Passes the action code, defined code, current view status and sender "UID02212A" to the
        /// model's UserDefine. Unlike the data handlers, it never commits the transaction itself.
        /// </summary>
        public override void OnUserDef(string cAction_Code, string cDefined_Code)
        {
            _XEventArgs.UDEF_CODE = cDefined_Code;
            _XEventArgs.Events = cAction_Code;
            _XEventArgs.STATUS_CODE = _UID02212AV.ZZVIEW_STATUS_CODE;
            _XEventArgs.Sender = "UID02212A";
            UID02212AE oEntity = _UID02212AM.UserDefine(_XEventArgs,_UID02212AV.Entity);
            if (oEntity.Exceptions.Count == 0)
            {
                _UID02212AV.Entity = oEntity;
                _UID02212AV.ZZVIEW_STATUS_CODE = _UID02212AV.ZZEventStatus;
                _UID02212AV.ZZVIEW_STAGEU_CODE = _UID02212AV.ZZEventStage;
                ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
            }
            _UID02212AV.Exceptions = oEntity.Exceptions;
        }

        public override void Process()
        {
            try
            {
                // Uses the DbName that OnInit copied from the view, so OnInit must run before
                // Process.
                this.Trans = new StreamContext(DbName);
                this.Trans.Writeable = true;
                // The model shares this transaction, so commits made by the handlers cover the
                // model's work.
                _UID02212AM.Trans = this.Trans;

                _UID02212AM.ZZLiveBlock = _UID02212AV.ZZLiveBlock;

                _UID02212AM.Initialize();
                base.Process();
                ZZTrace.Debug(ZFILE_NAME, "Process");
            }
            catch (LogisticException ex)
            {
                _UID02212AV.Exceptions.Add(ex);
                ZZTrace.Error(ZFILE_NAME, ex);
                try
                {
                    this.Trans.RollBack();
                }
                catch (Exception rollbackEx)
                {
                    ZZTrace.Error(ZFILE_NAME, rollbackEx);
                }
            }
            catch (Exception ex)
            {
                _UID02212AV.Exceptions.Add(new LogisticException("UID02212A", ex.Message, ""));
                ZZTrace.Error(ZFILE_NAME, ex);
                try
                {
                    this.Trans.RollBack();
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                // Runs after a commit or a rollback, so the context is closed on every path
                // through Process.
                this.Trans.Close();
                ZZTrace.Debug(ZFILE_NAME, "Finally");
            }
        }

        public override void OnInit(HttpContext objHttpContext)
        {
            // The view reads the request first, so the values copied below come from the current
            // request. setValue runs last.
            _UID02212AV.OnInit(objHttpContext);
            base.DbName = _UID02212AV.DbName;
            base.ZZEventArgs = _UID02212AV.ZZEventArgs;
            base.ZZVIEW_STATUS_CODE = _UID02212AV.ZZVIEW_STATUS_CODE;

            _UID02212AM.ZZLOGON_ID = _UID02212AV.ZZLOGON_ID;
            _UID02212AV.setValue();
        }
        /// <summary>
        /// Renders the HTML
        /// </summary>
        /// <param name="objTextWriter">The output writer</param>
        /// <returns>void</returns>
        public override void Render(HtmlTextWriter objTextWriter)
        {
            // Lets the view gather its values before it writes the HTML.
            _UID02212AV.getValue();
            _UID02212AV.Render(objTextWriter);
        }
    }
}
