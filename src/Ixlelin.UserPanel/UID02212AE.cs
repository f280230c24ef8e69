using System;
using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// <c>UID02212AE</c> 
    /// </summary>
    public class UID02212AE : EntityObject
    {
        /// <summary>
        /// Screen entity for one PNNCDTM row. Properties marked with AttributeMapping mirror its
        /// columns, and the rest carry status, audit and security values for the page. String
        /// fields start as "", so the Trim and == "" checks in UID02212AM see "" unless a caller
        /// sets null.
        /// </summary>
        private string _PN_NET_CODE = "";
        private string _PN_TP_CODE = "";
        private string _PN_NET_NAME01 = "";
        /// <summary>
        /// If left unset, both dates stay DateTime.MinValue. When that value reaches StreamContext
        /// as a DateTime, it is stored as NULL.
        /// </summary>
        private DateTime _PN_NET_START_DATE;
        private DateTime _PN_NET_FINAL_DATE;
        private bool _PN_NET_ATV_YN = false;
        private string _PN_NET_RMKS = "";
        /// <summary>
        /// UID02212AM reports failures here instead of throwing. AddNew and Update stop once this
        /// list holds any entry after Verify.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();

        private string _DATA_ATVT_CODE = "";
        /// <summary>
        /// Stays "Unproven" until UID02212AM finds or saves the row and sets "Verified". A failed
        /// retrieve leaves it unchanged.
        /// </summary>
        private string _DATA_STATUS_CODE = "Unproven";

        /// <summary>
        /// Set to ADDNEW, UPDATE or DELETE after the permission check and before any validation. It
        /// stays set even when the operation then fails.
        /// </summary>
        private string _ATVT_CODE = "";

        /// <summary>
        /// When not "", NEXT in Retrieves starts after this code instead of after PN_NET_CODE.
        /// </summary>
        private string _P_DATA = "";

        // Wide-Table
        private Wxf _Wxf = new Wxf();

        /// <summary>
        /// Copied from the stored row's ZSECURITY_CODE1..6. On AddNew they come from the user's
        /// data permission grant, and Update never writes them back.
        /// </summary>
        private string _USECURITY_CODE1 = "";
        private string _USECURITY_CODE2 = "";
        private string _USECURITY_CODE3 = "";
        private string _USECURITY_CODE4 = "";
        private string _USECURITY_CODE5 = "";
        private string _USECURITY_CODE6 = "";
        /// <summary>
        /// UID02212AM never assigns this field, so it keeps 50 unless the caller sets it.
        /// </summary>
        private int _USECURITY_RIGHT = 50;
        /// <summary>
        /// The audit dates are text made by XConvert.ToDateTimeString. After AddNew the change date
        /// and user come from fields the insert never set.
        /// </summary>
        private string _UZADD_DATE = "";
        private string _UZADD_USER = "";
        private string _UZCHG_DATE = "";
        private string _UZCHG_USER = "";

        public UID02212AE() { }

        /// <summary>
        /// Gets or sets the PN_NET_CODE of the network code.
        /// </summary>
        /// <value>The '<c>PN_NET_CODE</c>' property represents the value of the '<c>PN_NET_CODE</c>' column.</value>
        [AttributeMapping(TableName = "PNNCDTM", ColumnName = "PN_NET_CODE")]        
        public string PN_NET_CODE
        {
            get { return _PN_NET_CODE; }
            set { _PN_NET_CODE = value; }
        }
        /// <summary>
        /// Gets or sets the PN_TP_CODE of the network code.
        /// </summary>
        /// <value>The '<c>PN_TP_CODE</c>' property represents the value of the '<c>PN_TP_CODE</c>' column.</value>
        [AttributeMapping(TableName = "PNNCDTM", ColumnName = "PN_TP_CODE")]        
        public string PN_TP_CODE
        {
            get { return _PN_TP_CODE; }
            set { _PN_TP_CODE = value; }
        }
        /// <summary>
        /// Gets or sets the PN_NET_NAME01 of the network code.
        /// </summary>
        /// <value>The '<c>PN_NET_NAME01</c>' property represents the value of the '<c>PN_NET_NAME01</c>' column.</value>
        [AttributeMapping(TableName = "PNNCDTM", ColumnName = "PN_NET_NAME01")]        
        public string PN_NET_NAME01
        {
            get { return _PN_NET_NAME01; }
            set { _PN_NET_NAME01 = value; }
        }
        /// <summary>
        /// Gets or sets the PN_NET_START_DATE of the network code.
        /// </summary>
        /// <value>The '<c>PN_NET_START_DATE</c>' property represents the value of the '<c>PN_NET_START_DATE</c>' column.</value>
        [AttributeMapping(TableName = "PNNCDTM", ColumnName = "PN_NET_START_DATE")]        
        public DateTime PN_NET_START_DATE
        {
            get { return _PN_NET_START_DATE; }
            set { _PN_NET_START_DATE = value; }
        }
        /// <summary>
        /// Gets or sets the PN_NET_FINAL_DATE of the network code.
        /// </summary>
        /// <value>The '<c>PN_NET_FINAL_DATE</c>' property represents the value of the '<c>PN_NET_FINAL_DATE</c>' column.</value>
        [AttributeMapping(TableName = "PNNCDTM", ColumnName = "PN_NET_FINAL_DATE")]        
        public DateTime PN_NET_FINAL_DATE
        {
            get { return _PN_NET_FINAL_DATE; }
            set { _PN_NET_FINAL_DATE = value; }
        }
        /// <summary>
        /// Gets or sets the PN_NET_ATV_YN of the network code.
        /// </summary>
        /// <value>The '<c>PN_NET_ATV_YN</c>' property represents the value of the '<c>PN_NET_ATV_YN</c>' column.</value>
        [AttributeMapping(TableName = "PNNCDTM", ColumnName = "PN_NET_ATV_YN")]        
        public bool PN_NET_ATV_YN
        {
            get { return _PN_NET_ATV_YN; }
            set { _PN_NET_ATV_YN = value; }
        }
        /// <summary>
        /// Gets or sets the PN_NET_RMKS of the network code.
        /// </summary>
        /// <value>The '<c>PN_NET_RMKS</c>' property represents the value of the '<c>PN_NET_RMKS</c>' column.</value>
        [AttributeMapping(TableName = "PNNCDTM", ColumnName = "PN_NET_RMKS")]        
        public string PN_NET_RMKS
        {
            get { return _PN_NET_RMKS; }
            set { _PN_NET_RMKS = value; }
        }
        /// <summary>
        /// Gets or sets the DATA_STATUS_CODE of the network code.
        /// </summary>
        /// <value>The '<c>DATA_STATUS_CODE</c>' property represents the value of the '<c>DATA_STATUS_CODE</c>' column.</value>
        public string DATA_STATUS_CODE
        {
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }

        /// <summary>
        /// Gets or sets the DATA_ATVT_CODE of the network code.
        /// </summary>
        /// <value>The '<c>DATA_ATVT_CODE</c>' property represents the value of the '<c>DATA_ATVT_CODE</c>' column.</value>
        public string DATA_ATVT_CODE
        {
            get { return _DATA_ATVT_CODE; }
            set { _DATA_ATVT_CODE = value; }
        }
        public string ATVT_CODE
        {
            get { return _ATVT_CODE; }
            set { _ATVT_CODE = value; }
        }
        /// <summary>
        /// Gets or sets data code for the Export
        /// </summary>
        public string P_DATA
        {
            get { return _P_DATA; }
            set { _P_DATA = value; }
        }
        /// <summary>
        /// The data sets a Wide-Table if any
        /// </summary>
        public Wxf Wxf
        {
            // Search replaces this with one row per query result.
            get { return _Wxf; }
            set { _Wxf = value; }
        }
        /// <summary>
        /// The primary key, encoded in Base64.
        /// </summary>
        public String PK_DATA
        {
            get
            {
                // A code of "N01" encodes the text "PN_NET_CODE=N01". This is the same pair form
                // Search builds for each key column.
                return Ixlelin.Framework.Util.ZZGeneral.Base64Encoder("PN_NET_CODE=" + this.PN_NET_CODE);
            }
        }
        public string USECURITY_CODE1
        {
            get { return _USECURITY_CODE1; }
            set { _USECURITY_CODE1 = value; }
        }
        public string USECURITY_CODE2
        {
            get { return _USECURITY_CODE2; }
            set { _USECURITY_CODE2 = value; }
        }
        public string USECURITY_CODE3
        {
            get { return _USECURITY_CODE3; }
            set { _USECURITY_CODE3 = value; }
        }
        public string USECURITY_CODE4
        {
            get { return _USECURITY_CODE4; }
            set { _USECURITY_CODE4 = value; }
        }
        public string USECURITY_CODE5
        {
            get { return _USECURITY_CODE5; }
            set { _USECURITY_CODE5 = value; }
        }
        public string USECURITY_CODE6
        {
            get { return _USECURITY_CODE6; }
            set { _USECURITY_CODE6 = value; }
        }
        public int USECURITY_RIGHT
        {
            get { return _USECURITY_RIGHT; }
            set { _USECURITY_RIGHT = value; }
        }
        /// <summary>
        /// 최초 입력 날자
        /// </summary>
        public string UZADD_DATE
        {
            get { return _UZADD_DATE; }
            set { _UZADD_DATE = value; }
        }
        /// <summary>
        /// 최초 입력자
        /// </summary>
        public string UZADD_USER
        {
            get { return _UZADD_USER; }
            set { _UZADD_USER = value; }
        }
        /// <summary>
        /// 최근 수정 날자
        /// </summary>
        public string UZCHG_DATE
        {
            get { return _UZCHG_DATE; }
            set { _UZCHG_DATE = value; }
        }
        /// <summary>
        /// 최근 수정자
        /// </summary>
        public string UZCHG_USER
        {
            get { return _UZCHG_USER; }
            set { _UZCHG_USER = value; }
        }

    }
}
