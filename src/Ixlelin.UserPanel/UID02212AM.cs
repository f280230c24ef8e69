/*
 * Business logic for records in table PNNCDTM (entity PNNCDTMEntity), keyed by PN_NET_CODE, whose
 * PN_TP_CODE must exist in PNTPCDM. Initialize copies the base class's ZZLiveBlock, Trans and
 * ZZLOGON_ID into the helper objects, so it must run before any other method. Each public
 * operation except Verify, Default and UserDefine first checks a document right for screen code
 * UID02212A. Problems go into the entity's Exceptions list and are returned rather than thrown.
 * AddNew and Update call Verify and stop on any exception. The fields objRetrieveEntity,
 * objCondition and _DataPermission.TABLE_NAME are shared between methods and are overwritten as
 * each method runs.
 */
using System;
using System.Data;
using System.Web;
using System.Security.Cryptography;
using System.Collections.Generic;


using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// Screen-level logic object; every operation takes and returns the same UID02212AE instance,
	/// filling its data fields, Exceptions, audit fields and DATA_STATUS_CODE.
	/// </summary>
	public class UID02212AM : BLogic
	{
		/// <summary>
		/// Tag passed to ZZTrace.Debug in Retrieves.
		/// </summary>
		private const string ZFILE_NAME = "UID02212AM";

		private const string IXLELIN_EDITION = "MIN";

		/// <summary>
		/// Shared query object, rebuilt by Verify, Update and Delete before each use; Retrieves
		/// declares its own local of the same name instead.
		/// </summary>
		private CriteriaRetrieve objRetrieveEntity;

		/// <summary>
		/// Holds the PNTPCDM lookup result in Verify.
		/// </summary>
		private List<EntityObject> objEntityContainer;

		/// <summary>
		/// Shared condition, reassigned from a fresh NewCondition call before each query, so no
		/// filter carries over between calls.
		/// </summary>
		private Condition objCondition;

		/// <summary>
		/// Source of field defaults for Default.
		/// </summary>
		private ZZDefault objDefault = new ZZDefault();

		/// <summary>
		/// Adds data-level access conditions to queries and supplies the security codes stamped on
		/// new rows; its TABLE_NAME decides which table's rules apply.
		/// </summary>
		private ZZDataPermission _DataPermission = new ZZDataPermission();
		
		/// <summary>
		/// Screen-level checks for ACCESS, ADDNEW, UPDATE and DELETE rights.
		/// </summary>
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		
		/// <summary>
		/// Read in Retrieves for the ZZOrderByAsc sort setting.
		/// </summary>
		private ZZSetting _Setting = new ZZSetting();

		/// <summary>
		/// Turns audit DateTime values into the strings stored on the entity.
		/// </summary>
		private XConvert _Convert = new XConvert();

		//--------------------------------------
		// Constructor
		//--------------------------------------
		public UID02212AM()
		{
			// Gives objDefault the screen code UID02212A, the same code used by the permission
			// checks and the Search statement.
			objDefault.UID_CODE = "UID02212A";			
		}
		
		//--------------------------------------
		// Initialize
		//--------------------------------------
		public void Initialize()
		{
			// The helpers keep only the values copied here, so if the base's ZZLiveBlock, Trans or
			// ZZLOGON_ID change later, Initialize has to run again.
			objDefault.ZZLiveBlock = this.ZZLiveBlock;
			objDefault.Trans = this.Trans;
			objDefault.ZZLOGON_ID = this.ZZLOGON_ID;
			
			_Convert.ZZLiveBlock = this.ZZLiveBlock;
			_Convert.Trans = this.Trans;
			
			_DataPermission.ZZLiveBlock = this.ZZLiveBlock;
			_DataPermission.Trans = this.Trans;
			// PNNCDTM is the starting table for data permissions; Retrieves, Update and Delete
			// build their conditions against whatever TABLE_NAME holds when they run.
			_DataPermission.TABLE_NAME = "PNNCDTM";
			_DataPermission.ZZLOGON_ID = this.ZZLOGON_ID;
			_DataPermission.DataAccessRight();

			_DocsPermission.ZZLiveBlock = this.ZZLiveBlock;
			_DocsPermission.Trans = this.Trans;

			_Setting.ZZLOGON_ID = this.ZZLOGON_ID;
			// base.Trans is the same inherited property the other lines read through this.
			_Setting.Trans = base.Trans;
		}


		//--------------------------------------
		// Verify
		//--------------------------------------
		public UID02212AE Verify(UID02212AE _Entity)
		{
			// PN_NET_CODE must not be null, because Trim runs before the emptiness check; a code
			// of only spaces becomes empty and is reported as DataMiss.
			_Entity.PN_NET_CODE = _Entity.PN_NET_CODE.Trim();
			if (Dot.StreamObject.Util.IsNullOrEmpty(_Entity.PN_NET_CODE))
    		{
				// Checking continues after this, so one call reports a missing code and a bad type
				// code together.
				_Entity.Exceptions.Add(new LogisticException("PN_NET_CODE", "DataMiss", ""));
			}
			
			//--------------------------------------
			if (Dot.StreamObject.Util.IsNullOrEmpty(_Entity.PN_TP_CODE))
    		{
				_Entity.Exceptions.Add(new LogisticException("PN_TP_CODE", "DataMiss", ""));
			}
			else
			{
				// Looks up the type code in PNTPCDM, reading at most one row.
				objRetrieveEntity = new CriteriaRetrieve(typeof(PNTPCDMEntity));
	    		objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("PN_TP_CODE",_Entity.PN_TP_CODE);
				objRetrieveEntity.Top = 1;
	    				
				// TABLE_NAME stays PNTPCDM after Verify returns; AddNew sets it back before
				// reading security codes, and later calls on this instance see PNTPCDM until
				// something resets it.
				_DataPermission.TABLE_NAME = "PNTPCDM";
				// With the access condition added, a type code the user's data rights exclude is
				// reported as DataNotFd, the same as one that does not exist.
				_DataPermission.AccessCondition(objCondition);			
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("PN_TP_CODE", "DataNotFd", _Entity.PN_TP_CODE));
				}
				else
				{
					PNTPCDMEntity pNTPCDMEntity = (PNTPCDMEntity)objEntityContainer[0];
					// A row that comes back but is not Verified is also reported as DataNotFd.
					if (pNTPCDMEntity.Verified)
					{
						// The entity takes the stored value of the code in place of the caller's.
						_Entity.PN_TP_CODE = pNTPCDMEntity.PN_TP_CODE;
					}	
					else
					{
						_Entity.Exceptions.Add(new LogisticException("PN_TP_CODE", "DataNotFd", _Entity.PN_TP_CODE));
					}
				}
			}
			
			//--------------------------------------
			return _Entity;
		}

		//--------------------------------------
		// Verify
		//--------------------------------------
		public List<UID02212AE> Verify(List<UID02212AE> _Entitys)
		{
			// Each entity is verified on its own and keeps its own Exceptions; the result has the
			// same order and length as the input, and an empty input gives an empty list.
			List<UID02212AE> _Results = new List<UID02212AE>();
			foreach (UID02212AE _Entity in _Entitys)
				_Results.Add(this.Verify(_Entity));
			return _Results;
		}

		//--------------------------------------
		// Default
		//--------------------------------------
		public UID02212AE Default(UID02212AE _Entity)
		{
			// Each field is passed to getDefault with its current value and replaced by the return
			// value; the name strings must match the field names objDefault uses.
			_Entity.PN_NET_CODE = objDefault.getDefault("PN_NET_CODE", _Entity.PN_NET_CODE);
			_Entity.PN_TP_CODE = objDefault.getDefault("PN_TP_CODE", _Entity.PN_TP_CODE);
			_Entity.PN_NET_NAME01 = objDefault.getDefault("PN_NET_NAME01", _Entity.PN_NET_NAME01);
			_Entity.PN_NET_START_DATE = objDefault.getDefault("PN_NET_START_DATE", _Entity.PN_NET_START_DATE);
			_Entity.PN_NET_FINAL_DATE = objDefault.getDefault("PN_NET_FINAL_DATE", _Entity.PN_NET_FINAL_DATE);
			_Entity.PN_NET_ATV_YN = objDefault.getDefault("PN_NET_ATV_YN", _Entity.PN_NET_ATV_YN);
			_Entity.PN_NET_RMKS = objDefault.getDefault("PN_NET_RMKS", _Entity.PN_NET_RMKS);
			return _Entity;
		}

		//--------------------------------------
		// Default
		//--------------------------------------
		public List<UID02212AE> Default(List<UID02212AE> _Entitys)
		{
			// Applies Default to each entity in order; an empty input gives an empty list.
			List<UID02212AE> _Results = new List<UID02212AE>();
			foreach (UID02212AE _Entity in _Entitys)
				_Results.Add(this.Default(_Entity));
			return _Results;
		}

		//--------------------------------------
		// Search
		//--------------------------------------
		public UID02212AE Search(XEventArgs objEventArgs, UID02212AE _Entity)
		{
			// Without the ACCESS right the entity is returned with an exception and no Wxf.
			if (!_DocsPermission.AccessRight("UID02212A",ZZLOGON_ID,"ACCESS"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02212A", "NotAccessRight", ""));
				return _Entity;
			}

			ZZSQLStatement oZZSQLStatement = new ZZSQLStatement();
			oZZSQLStatement.Trans      = Trans;
			oZZSQLStatement.UID_CODE   = "UID02212A";
			oZZSQLStatement.ZZLiveBlock= ZZLiveBlock;
			// Restrict is one more than the requested count, e.g. 21 when objEventArgs.Top is 20.
			oZZSQLStatement.Restrict   = objEventArgs.Top + 1;
			oZZSQLStatement.Process("QID02212A");
			ZZQLite oZZQLite = oZZSQLStatement.oZZQLite;

			// Three optional filter pairs from the event data, T1/V1 to T3/V3, are added before
			// Make builds the SQL text, so all of them must come first.
			oZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
			oZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
			oZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
			oZZQLite.Make();

			QueryRows objQueryRows = new QueryRows(Trans);
			objQueryRows.CommandText = oZZQLite.SQLStatement;
			objQueryRows.Top=10;
			objQueryRows.Open();

			// Wxf columns are declared in AttributeMappings order, the same order used below to
			// read values by position.
			Wxf objWxf = new Wxf();
			objWxf.XDeclareStart();
			foreach(AttributeMapping objMapping in oZZQLite.AttributeMappings)
				objWxf.XDeclare(objMapping);
			objWxf.XDeclareFinal();

			string PK_DATA;
			ZZCOLUMN _Column = new ZZCOLUMN();
			_Column.Trans = Trans;

			// The for-header's step stores PK_DATA, commits the row with Update and then moves on,
			// so each row is saved only after the body has filled it.
			for (;!objQueryRows.EOF;objWxf.PK_DATA=PK_DATA,objWxf.Update(),objQueryRows.MoveNext())
			{
				PK_DATA="";
				objWxf.AddNew();

				int i=0;
				foreach(AttributeMapping objMapping in oZZQLite.AttributeMappings)
				{
					// Values are read by index i, which assumes the result columns follow
					// AttributeMappings order.
					object objVALUE = objQueryRows[i];
					objWxf[objMapping.Name] = objVALUE;

					// Loads column metadata so PK_COLUMN_BIT shows whether this column belongs to
					// the key.
					_Column.getDefault(objMapping.TableName, objMapping.ColumnName);
					if (_Column.PK_COLUMN_BIT)
					{
						if (PK_DATA != "")
							PK_DATA += "|";
						// Each key column adds its encoded "COLUMN=value" text, joined by "|",
						// e.g. key columns A=1 and B=x give encode("A=1") + "|" + encode("B=x").
						PK_DATA += ZZGeneral.Base64Encoder(objMapping.ColumnName+"="+objVALUE);
					}
					i++;
				}
			}
			objQueryRows.Close();
			_Entity.Wxf = objWxf;

			return _Entity;
		}

		//--------------------------------------
		// Retrieves
		//--------------------------------------
		public UID02212AE Retrieves(XEventArgs objEventArgs, UID02212AE _Entity)
		{
			// Without the ACCESS right nothing is read and the entity comes back unchanged apart
			// from the exception.
			if (!_DocsPermission.AccessRight("UID02212A", ZZLOGON_ID, "ACCESS"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02212A", "NotAccessRight", ""));
				return _Entity;
			}
			
			CriteriaRetrieve objRetrieveEntity = new CriteriaRetrieve(typeof(PNNCDTMEntity));
			objRetrieveEntity.Top = objEventArgs.Top;
			objCondition = objRetrieveEntity.NewCondition();

			// Every case orders by PN_NET_CODE: FIRST, NEXT, CANCEL, LOOKUP, ACTIVETAB and the
			// default case use the configured direction, while LAST and PREV reverse it, so the
			// wanted record is always the first row returned.
			bool ZZOrderByAsc=_Setting.getBoolean("ZZOrderByAsc","YES");
			switch (objEventArgs.UDEF_CODE)
			{
				case "FIRST":
					objRetrieveEntity.OrderBy("PN_NET_CODE",   ZZOrderByAsc);
					break;

				case "LAST":
					objRetrieveEntity.OrderBy("PN_NET_CODE",  !ZZOrderByAsc);
					break;
					
				case "NEXT":
					// NEXT starts from P_DATA when it is non-empty, otherwise from the current
					// code. For example, ascending from "N005" asks for codes greater than "N005"
					// in ascending order, so the first row is the next record.
					if (_Entity.P_DATA == "")
					{
						if (ZZOrderByAsc)
						{
							objCondition.GreaterThan("PN_NET_CODE", _Entity.PN_NET_CODE);
						}
						else
						{
							objCondition.LessThan("PN_NET_CODE", _Entity.PN_NET_CODE);
						}
					}
					else
					{
						if (ZZOrderByAsc)
						{
							objCondition.GreaterThan("PN_NET_CODE", _Entity.P_DATA);
						}
						else
						{
							objCondition.LessThan("PN_NET_CODE", _Entity.P_DATA);
						}
					}
					objRetrieveEntity.OrderBy("PN_NET_CODE",  ZZOrderByAsc);
					break;
				
				case "PREV":
					// PREV always starts from the current code and ignores P_DATA; ascending from
					// "N005" it asks for codes less than "N005" in descending order, so "N004"
					// comes before "N001".
					if (ZZOrderByAsc)
					{
						objCondition.LessThan("PN_NET_CODE", _Entity.PN_NET_CODE);
					}
					else
					{
						objCondition.GreaterThan("PN_NET_CODE", _Entity.PN_NET_CODE);
					}
					objRetrieveEntity.OrderBy("PN_NET_CODE",  !ZZOrderByAsc);
					break;

				case "CANCEL":
					objRetrieveEntity.OrderBy("PN_NET_CODE",   ZZOrderByAsc);
					break;

				case "LOOKUP":
					ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"] );
					ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"] );
	
					string COLUMN_NAME = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
					string COLUMN_DATA = objEventArgs.Data["LOOKUP_DATA"];
					// Adding ";" before Split makes the last piece an empty string, e.g. "A;B"
					// becomes "A", "B" and "".
					COLUMN_NAME += ";";
					foreach(string s in COLUMN_NAME.Split(';'))
					{
						// When the event data has more than one entry, each column gets its own
						// sub-condition; otherwise each expression goes straight onto
						// objCondition.
						if (objEventArgs.Data.Count > 1)
						{
							Condition objListCondition = objCondition.NewCondition();
							objListCondition.Expression(s,COLUMN_DATA);
						}
						else
						objCondition.Expression(s,COLUMN_DATA);
					}
					objRetrieveEntity.OrderBy("PN_NET_CODE",  ZZOrderByAsc);
					break;

				case "ACTIVETAB":
					// With a code, this is an exact match; with an empty code there is no filter,
					// so the first record in sort order comes back.
					if (_Entity.PN_NET_CODE != "")
					{
						objCondition.Equals("PN_NET_CODE", _Entity.PN_NET_CODE);
					}
					objRetrieveEntity.OrderBy("PN_NET_CODE",  ZZOrderByAsc);
					break;

				default:
					if (_Entity.PN_NET_CODE != "")
					{
						objCondition.Equals("PN_NET_CODE", _Entity.PN_NET_CODE);
					}
					objRetrieveEntity.OrderBy("PN_NET_CODE",  ZZOrderByAsc);
					break;

			}
			// Applies the access rules for the table currently in _DataPermission.TABLE_NAME to
			// whichever filter the switch built.
			_DataPermission.AccessCondition(objCondition);
			List<PNNCDTMEntity> objEntitys = Trans.RetrieveEntitys<PNNCDTMEntity>(objRetrieveEntity);

			ZZTrace.Debug(ZFILE_NAME, "...123456...[" +objEntitys.Count);

			// When nothing is found, NEXT gives DataEOF, PREV gives DataBOF and FIRST or LAST
			// gives DataBlank; LOOKUP and ACTIVETAB return with no error, and CANCEL only marks
			// the entity Verified without copying data.
			if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
			{
				_Entity.Exceptions.Add(new LogisticException("PN_NET_CODE", "DataEOF", "DataEOF"));
				return _Entity;
			}
			else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
			{
				_Entity.Exceptions.Add(new LogisticException("PN_NET_CODE", "DataBOF", "DataBOF"));
				return _Entity;
			}		
			else if (objEntitys.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
			{
				_Entity.Exceptions.Add(new LogisticException("PN_NET_CODE", "DataBlank", "DataBlank"));
				return _Entity;
			}
			else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
			{
			}
			else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
			{
			}
			else if (objEntitys.Count == 0)
			{
				if (objEventArgs.UDEF_CODE == "CANCEL")
				{
					_Entity.DATA_STATUS_CODE = "Verified";
				}
			}			
			else
			{
				// Only the first row is used, even when objEventArgs.Top allowed more.
				PNNCDTMEntity objEntity = objEntitys[0];
				
				// Sets a static ZZTrace flag, which nothing in this class turns off again.
				ZZTrace.IXLELIN_DEBUG_LOG = true;
				_Entity.PN_NET_CODE = objEntity.PN_NET_CODE;
				_Entity.PN_TP_CODE = objEntity.PN_TP_CODE;
				_Entity.PN_NET_NAME01 = objEntity.PN_NET_NAME01;
				_Entity.PN_NET_START_DATE = objEntity.PN_NET_START_DATE;
				_Entity.PN_NET_FINAL_DATE = objEntity.PN_NET_FINAL_DATE;
				_Entity.PN_NET_ATV_YN = objEntity.PN_NET_ATV_YN;
				_Entity.PN_NET_RMKS = objEntity.PN_NET_RMKS;
				_Entity.UZADD_DATE = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
				_Entity.UZADD_USER = objEntity.ZADD_USER;
				_Entity.UZCHG_DATE = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
				_Entity.UZCHG_USER = objEntity.ZCHG_USER;
				
				_Entity.USECURITY_CODE1= objEntity.ZSECURITY_CODE1;
				_Entity.USECURITY_CODE2= objEntity.ZSECURITY_CODE2;
				_Entity.USECURITY_CODE3= objEntity.ZSECURITY_CODE3;
				_Entity.USECURITY_CODE4= objEntity.ZSECURITY_CODE4;
				_Entity.USECURITY_CODE5= objEntity.ZSECURITY_CODE5;
				_Entity.USECURITY_CODE6= objEntity.ZSECURITY_CODE6;
				_Entity.DATA_STATUS_CODE = "Verified";
			}
			return _Entity;
		}

		//--------------------------------------
		// AddNew
		//--------------------------------------
		public UID02212AE AddNew(UID02212AE _Entity)
		{
			// ATVT_CODE is set only after the right is confirmed, then Verify runs before anything
			// is written.
			if (!_DocsPermission.AccessRight("UID02212A",ZZLOGON_ID,"ADDNEW"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02212A", "NotAddnewRight", ""));
				return _Entity;
			}
			_Entity.ATVT_CODE = "ADDNEW";
			_Entity = Verify(_Entity);
			if (_Entity.Exceptions.Count > 0)
			{
				return _Entity;
			}
			
			PNNCDTMEntity summary = new PNNCDTMEntity();
			ZZHDKeyLib _HDKeyLib = new ZZHDKeyLib();
			_HDKeyLib.Trans = Trans;

         	summary.PN_NET_CODE= _Entity.PN_NET_CODE;
			// The existence check loads by key alone with no data-permission condition, so a
			// record the user cannot see still causes DataExist.
			Trans.RetrieveEntity(summary);
			if (summary.Verified)
			{
				_Entity.Exceptions.Add(new LogisticException("PN_NET_CODE", "DataExist",_Entity.PN_NET_CODE));
				return _Entity;
			}
			
			// Only the add-audit fields are set; the change-audit values copied to the entity
			// below are whatever a new summary holds.
			summary.ZADD_DATE = DateTime.Now;
			summary.ZADD_USER = ZZLOGON_ID;
			
			// Sets the table back to PNNCDTM, which Verify changed to PNTPCDM, and reloads the
			// rights so ACCESS_AUTH holds this table's security codes.
			_DataPermission.TABLE_NAME = "PNNCDTM";
			_DataPermission.DataAccessRight();
			summary.ZSECURITY_CODE1 =_DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
			summary.ZSECURITY_CODE2 =_DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
			summary.ZSECURITY_CODE3 =_DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
			summary.ZSECURITY_CODE4 =_DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
			summary.ZSECURITY_CODE5 =_DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
			summary.ZSECURITY_CODE6 =_DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
			summary.ZSECURITY_RIGHT =_DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
			
			_Entity.UZADD_DATE = _Convert.ToDateTimeString(summary.ZADD_DATE);
			_Entity.UZADD_USER = summary.ZADD_USER;
			_Entity.UZCHG_DATE = _Convert.ToDateTimeString(summary.ZCHG_DATE);
			_Entity.UZCHG_USER = summary.ZCHG_USER;
			_Entity.USECURITY_CODE1 = summary.ZSECURITY_CODE1;
			_Entity.USECURITY_CODE2 = summary.ZSECURITY_CODE2;
			_Entity.USECURITY_CODE3 = summary.ZSECURITY_CODE3;
			_Entity.USECURITY_CODE4 = summary.ZSECURITY_CODE4;
			_Entity.USECURITY_CODE5 = summary.ZSECURITY_CODE5;
			_Entity.USECURITY_CODE6 = summary.ZSECURITY_CODE6;
			
			//--------------------------------------
			// Header 테이블 설정 
			//--------------------------------------
			summary.PN_NET_CODE = _Entity.PN_NET_CODE;
			// Copies the user-editable fields onto the row to be saved.
			summary.PN_TP_CODE = _Entity.PN_TP_CODE;
			summary.PN_NET_NAME01 = _Entity.PN_NET_NAME01;
			summary.PN_NET_START_DATE = _Entity.PN_NET_START_DATE;
			summary.PN_NET_FINAL_DATE = _Entity.PN_NET_FINAL_DATE;
			summary.PN_NET_ATV_YN = _Entity.PN_NET_ATV_YN;
			summary.PN_NET_RMKS = _Entity.PN_NET_RMKS;

			// DATA_STATUS_CODE becomes Verified only if SaveChanges returns without throwing.
			Trans.SaveChanges(summary);

			_Entity.DATA_STATUS_CODE = "Verified";
	    	return _Entity;
		}
		
		//--------------------------------------
		// Update
		//--------------------------------------
		public UID02212AE Update(UID02212AE _Entity)
		{
			if (!_DocsPermission.AccessRight("UID02212A",ZZLOGON_ID,"UPDATE"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02212A", "NotUpdateRight", ""));
				return _Entity;
			}
			_Entity.ATVT_CODE = "UPDATE";

			// An empty code is reported here and again by Verify, so the entity gets two DataMiss
			// entries for PN_NET_CODE.
			if (_Entity.PN_NET_CODE == "")
			{
				_Entity.Exceptions.Add(new LogisticException("PN_NET_CODE", "DataMiss", ""));
			}

			_Entity = Verify(_Entity);
			if (_Entity.Exceptions.Count > 0)
			{
				return _Entity;
			}

			//--------------------------------------
			// Header 테이블 변경 
			//--------------------------------------
			objRetrieveEntity = new CriteriaRetrieve(typeof(PNNCDTMEntity));
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals("PN_NET_CODE",_Entity.PN_NET_CODE);
			// With the update condition added, a record outside the user's update rights is
			// reported as DataNotFd, the same as a missing one.
			_DataPermission.UpdateCondition(objCondition);
			EntityObject ent = Trans.RetrieveEntity(objRetrieveEntity);
			if (ent != null)
			{
				PNNCDTMEntity pNNCDTMEntity = (PNNCDTMEntity)ent;
				if (pNNCDTMEntity.Verified)
				{
					pNNCDTMEntity.ZCHG_DATE = DateTime.Now;
					pNNCDTMEntity.ZCHG_USER = ZZLOGON_ID;
					
					// The code is written back with the same value it was matched on, so Update
					// cannot change a record's key.
					pNNCDTMEntity.PN_NET_CODE = _Entity.PN_NET_CODE;
					pNNCDTMEntity.PN_TP_CODE = _Entity.PN_TP_CODE;
					pNNCDTMEntity.PN_NET_NAME01 = _Entity.PN_NET_NAME01;
					pNNCDTMEntity.PN_NET_START_DATE = _Entity.PN_NET_START_DATE;
					pNNCDTMEntity.PN_NET_FINAL_DATE = _Entity.PN_NET_FINAL_DATE;
					pNNCDTMEntity.PN_NET_ATV_YN = _Entity.PN_NET_ATV_YN;
					pNNCDTMEntity.PN_NET_RMKS = _Entity.PN_NET_RMKS;
					Trans.SaveChanges(pNNCDTMEntity);

					// Audit values are copied after SaveChanges so the entity shows the change
					// date and user just saved.
					_Entity.UZADD_DATE = _Convert.ToDateTimeString(pNNCDTMEntity.ZADD_DATE);
					_Entity.UZADD_USER = pNNCDTMEntity.ZADD_USER;
					_Entity.UZCHG_DATE = _Convert.ToDateTimeString(pNNCDTMEntity.ZCHG_DATE);
					_Entity.UZCHG_USER = pNNCDTMEntity.ZCHG_USER;
					_Entity.USECURITY_CODE1 = pNNCDTMEntity.ZSECURITY_CODE1;
					_Entity.USECURITY_CODE2 = pNNCDTMEntity.ZSECURITY_CODE2;
					_Entity.USECURITY_CODE3 = pNNCDTMEntity.ZSECURITY_CODE3;
					_Entity.USECURITY_CODE4 = pNNCDTMEntity.ZSECURITY_CODE4;
					_Entity.USECURITY_CODE5 = pNNCDTMEntity.ZSECURITY_CODE5;
					_Entity.USECURITY_CODE6 = pNNCDTMEntity.ZSECURITY_CODE6;
					_Entity.DATA_STATUS_CODE = "Verified";
				}
				else
				{
					_Entity.Exceptions.Add(new LogisticException("PN_NET_CODE", "DataNotFd", ""));
				}
				
			}
			else
			{
				_Entity.Exceptions.Add(new LogisticException("PN_NET_CODE", "DataNotFd", ""));
			}

			return _Entity;
		}
		
		//--------------------------------------
		// Delete
		//--------------------------------------
		public UID02212AE Delete(UID02212AE _Entity)
		{
			if (!_DocsPermission.AccessRight("UID02212A",ZZLOGON_ID,"DELETE"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02212A", "NotDeleteRight", ""));
				return _Entity;
			}
			_Entity.ATVT_CODE = "DELETE";

			// The code is checked without Trim and without Verify; the type code is not checked on
			// delete.
			if (_Entity.PN_NET_CODE == "")
			{
				_Entity.Exceptions.Add(new LogisticException("PN_NET_CODE", "DataMiss", ""));
				return _Entity;
			}

			//--------------------------------------
			// Header 테이블 지우기 
			//--------------------------------------
			objRetrieveEntity = new CriteriaRetrieve(typeof(PNNCDTMEntity));
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals("PN_NET_CODE",_Entity.PN_NET_CODE);
			// With the delete condition added, a record outside the user's delete rights is
			// reported as DataNotFd.
			_DataPermission.DeleteCondition(objCondition);
			EntityObject ent = Trans.RetrieveEntity(objRetrieveEntity);
			if (ent != null)
			{
				if (ent.Verified)
				{
					// The header row is deleted first, then every row with the same PN_NET_CODE in
					// PNPCDTM, PNTCDTM and PNACDTM; those child lookups add no data-permission
					// condition.
					Trans.DeleteEntity(ent);
					objRetrieveEntity = new CriteriaRetrieve(typeof(PNPCDTMEntity));
					objCondition = objRetrieveEntity.NewCondition();
					objCondition.Equals("PN_NET_CODE",_Entity.PN_NET_CODE);
					List<EntityObject> objEntitys = Trans.RetrieveEntitys(objRetrieveEntity);
					for (int i=0;i<objEntitys.Count;i++)
					{
						Trans.DeleteEntity(objEntitys[i]);
					}

					objRetrieveEntity = new CriteriaRetrieve(typeof(PNTCDTMEntity));
					objCondition = objRetrieveEntity.NewCondition();
					objCondition.Equals("PN_NET_CODE",_Entity.PN_NET_CODE);
					objEntitys = Trans.RetrieveEntitys(objRetrieveEntity);
					for (int i=0;i<objEntitys.Count;i++)
					{
						Trans.DeleteEntity(objEntitys[i]);
					}

					objRetrieveEntity = new CriteriaRetrieve(typeof(PNACDTMEntity));
					objCondition = objRetrieveEntity.NewCondition();
					objCondition.Equals("PN_NET_CODE",_Entity.PN_NET_CODE);
					objEntitys = Trans.RetrieveEntitys(objRetrieveEntity);
					for (int i=0;i<objEntitys.Count;i++)
					{
						Trans.DeleteEntity(objEntitys[i]);
					}
				}
				else
				{
					// Both not-found branches add the same DataNotFd exception and return the
					// entity with nothing deleted.
					_Entity.Exceptions.Add(new LogisticException("PN_NET_CODE", "DataNotFd", ""));
					return _Entity;
				}
			}
			else
			{
				_Entity.Exceptions.Add(new LogisticException("PN_NET_CODE", "DataNotFd", ""));
			}

			return _Entity;
		}
		
		//--------------------------------------
		// UserDefine
		//--------------------------------------
		public UID02212AE UserDefine(XEventArgs objEventArgs, UID02212AE _Entity)
		{
			// Returns the entity unchanged for every event.
			return _Entity;
		}
	}
}
