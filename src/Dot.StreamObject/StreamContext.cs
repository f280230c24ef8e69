using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
	public class StreamContext
	{
		private string _ConnectionString;
		private SqliteConnection _Connection;
		private SqliteTransaction _Transaction;

		public StreamContext(string dbName)
		{
			// The folder set as the AppDomain's "DataDirectory" data is used when present,
			// otherwise the base directory. For example, "Data Source=|DataDirectory|app.db" with
			// base directory /srv/app/ becomes "Data Source=/srv/app/app.db".
			string dataDirectory = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
			_ConnectionString = ConfigurationManager.ConnectionStrings[dbName].ConnectionString.Replace("|DataDirectory|", dataDirectory);
		}

		/// <summary>
		/// True only while a transaction is held. Setting false does nothing, and setting true
		/// again keeps the open connection, so only Close makes the context read-only again.
		/// </summary>
		public bool Writeable
		{
			get { return _Transaction != null; }
			set
			{
				if (value && _Transaction == null)
				{
					_Connection = new SqliteConnection(_ConnectionString);
					_Connection.Open();
					_Transaction = _Connection.BeginTransaction();
				}
			}
		}

		/// <summary>
		/// The next transaction starts at once so that the context stays writeable. Like RollBack,
		/// this needs Writeable to have been set, because _Transaction is dereferenced directly.
		/// </summary>
		public void Commit()
		{
			_Transaction.Commit();
			_Transaction = _Connection.BeginTransaction();
		}

		public void RollBack()
		{
			_Transaction.Rollback();
			_Transaction = _Connection.BeginTransaction();
		}

		/// <summary>
		/// Work not yet committed is rolled back. After this the fields are null, so Run goes back
		/// to a connection for each statement. On a context that was never writeable this does
		/// nothing.
		/// </summary>
		public void Close()
		{
			if (_Transaction != null)
			{
				_Transaction.Rollback();
				_Connection.Close();
				_Connection = null;
				_Transaction = null;
			}
		}

		// A context that is not writeable opens a connection for each statement, so it holds no lock between reads.
		internal List<Dictionary<string, object>> Select(string sql, params object[] args)
		{
			List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
			// Run expects a Func returning int, so the reader callback returns a dummy 0 and
			// collects its rows into the captured list.
			Run(sql, args, command =>
			{
				using (SqliteDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						// Column names are matched without regard to case, so row["pk"] finds a
						// column reported as "PK".
						Dictionary<string, object> row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
						for (int i = 0; i < reader.FieldCount; i++)
							row[reader.GetName(i)] = reader.GetValue(i);
						rows.Add(row);
					}
				}
				return 0;
			});
			return rows;
		}

		internal int Execute(string sql, params object[] args)
		{
			return Run(sql, args, command => command.ExecuteNonQuery());
		}

		private int Run(string sql, object[] args, Func<SqliteCommand, int> action)
		{
			// The held connection is used while writeable; otherwise a new one is opened here and
			// closed in the finally block, even when the action throws.
			SqliteConnection connection = _Connection ?? new SqliteConnection(_ConnectionString);
			try
			{
				if (_Connection == null)
					connection.Open();
				using (SqliteCommand command = connection.CreateCommand())
				{
					command.CommandText = sql;
					// This is null on a read-only context, so the command runs outside any
					// transaction.
					command.Transaction = _Transaction;
					for (int i = 0; i < args.Length; i++)
						command.Parameters.AddWithValue("@p" + i, ToDb(args[i]));
					return action(command);
				}
			}
			finally
			{
				if (_Connection == null)
					connection.Close();
			}
		}

		private static object ToDb(object value)
		{
			// DateTime.MinValue is stored as NULL. Other dates are stored as text, so 5 March 2024
			// at 14:07 becomes "2024-03-05 14:07:00".
			if (value is DateTime)
				return (DateTime)value == DateTime.MinValue ? (object)DBNull.Value : ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
			if (value is bool)
				return (bool)value ? 1 : 0;
			// Booleans are handled above as 1 or 0. A null argument is sent as an empty string,
			// not as NULL.
			return value ?? "";
		}

		internal List<string> PrimaryKeys(string tableName)
		{
			SortedList<long, string> keys = new SortedList<long, string>();
			foreach (Dictionary<string, object> row in Select("PRAGMA table_info(\"" + tableName.Replace("\"", "\"\"") + "\")"))
			{
				// "pk" is 0 for columns outside the key and the 1-based key position otherwise.
				// The sorted list returns keys in that position order, so pk values B=2 and A=1
				// give ["A", "B"].
				if ((long)row["pk"] > 0)
					keys.Add((long)row["pk"], (string)row["name"]);
			}
			return new List<string>(keys.Values);
		}

		public EntityObject RetrieveEntity(EntityObject entity)
		{
			EntityMap map = EntityMap.Of(entity.GetType());
			List<object> args = new List<object>();
			string where = KeyClause(map, entity, args);
			List<Dictionary<string, object>> rows = Select("SELECT " + map.ColumnList + " FROM " + map.Table + " WHERE " + where, args.ToArray());
			// When no row matches, the entity is returned unchanged, so callers cannot tell a miss
			// from the return value.
			if (rows.Count > 0)
			{
				map.Fill(entity, rows[0]);
			}
			return entity;
		}

		public EntityObject RetrieveEntity(CriteriaRetrieve criteria)
		{
			// The caller's criteria object is changed: Top stays 1 after this call.
			criteria.Top = 1;
			List<EntityObject> entitys = RetrieveEntitys(criteria);
			return entitys.Count > 0 ? entitys[0] : null;
		}

		public List<EntityObject> RetrieveEntitys(CriteriaRetrieve criteria)
		{
			EntityMap map = EntityMap.Of(criteria.EntityType);
			List<object> args = new List<object>();
			string where = criteria.ToSql(args);
			// An empty where or OrderByText leaves out its clause, and a Top of zero or less adds
			// no LIMIT. criteria.ToSql appends its values to args, which are bound in list order.
			string sql = "SELECT " + map.ColumnList + " FROM " + map.Table
				+ (where == "" ? "" : " WHERE " + where)
				+ (criteria.OrderByText == "" ? "" : " ORDER BY " + criteria.OrderByText)
				+ (criteria.Top > 0 ? " LIMIT " + criteria.Top : "");
			List<EntityObject> entitys = new List<EntityObject>();
			foreach (Dictionary<string, object> row in Select(sql, args.ToArray()))
			{
				// Each row gets a new instance of criteria.EntityType, which must have a public
				// parameterless constructor.
				EntityObject entity = (EntityObject)Activator.CreateInstance(criteria.EntityType);
				map.Fill(entity, row);
				entitys.Add(entity);
			}
			return entitys;
		}

		public List<T> RetrieveEntitys<T>(CriteriaRetrieve criteria) where T : EntityObject
		{
			// Each result is cast to T, which throws if criteria.EntityType is not T or derived
			// from it.
			return RetrieveEntitys(criteria).ConvertAll(entity => (T)entity);
		}

		public void SaveChanges(EntityObject entity)
		{
			EntityMap map = EntityMap.Of(entity.GetType());
			List<object> args = new List<object>();
			// Verified chooses the statement: UPDATE for an entity already read or saved, INSERT
			// otherwise. It is set afterwards, so a second save of the same object updates.
			if (entity.Verified)
			{
				List<string> sets = new List<string>();
				foreach (KeyValuePair<string, PropertyInfo> column in map.Columns)
				{
					args.Add(column.Value.GetValue(entity, null));
					sets.Add(column.Key + " = @p" + (args.Count - 1));
				}
				// Column values take the first parameter numbers and KeyClause numbers on from
				// args.Count. With three columns and one key column this gives SET a = @p0, b =
				// @p1, c = @p2 WHERE key = @p3.
				Execute("UPDATE " + map.Table + " SET " + string.Join(", ", sets) + " WHERE " + KeyClause(map, entity, args), args.ToArray());
			}
			else
			{
				List<string> names = new List<string>();
				foreach (KeyValuePair<string, PropertyInfo> column in map.Columns)
				{
					args.Add(column.Value.GetValue(entity, null));
					names.Add("@p" + (args.Count - 1));
				}
				// Placeholders follow map.Columns order, so they match only if map.ColumnList
				// names the columns in that same order.
				Execute("INSERT INTO " + map.Table + " (" + map.ColumnList + ") VALUES (" + string.Join(", ", names) + ")", args.ToArray());
			}
			entity.Verified = true;
		}

		public void DeleteEntity(EntityObject entity)
		{
			EntityMap map = EntityMap.Of(entity.GetType());
			List<object> args = new List<object>();
			Execute("DELETE FROM " + map.Table + " WHERE " + KeyClause(map, entity, args), args.ToArray());
		}

		/// <summary>
		/// Terms are appended to the caller's args list, so their numbering continues after any
		/// parameters already added there.
		/// </summary>
		private string KeyClause(EntityMap map, EntityObject entity, List<object> args)
		{
			List<string> terms = new List<string>();
			foreach (string key in PrimaryKeys(map.Table))
			{
				args.Add(map.Columns[key].GetValue(entity, null));
				terms.Add(key + " = @p" + (args.Count - 1));
			}
			return string.Join(" AND ", terms);
		}
	}
}
