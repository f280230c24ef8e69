/*
 * Builds a fresh SQLite test database: Reset deletes the file and runs the schema script, the
 * sign-in stub and any extra SQL. Execute runs one batch on its own connection, and NetCode
 * returns INSERT text for one PNNCDTM row. Parallel test runs are turned off because every test
 * shares this one file.
 */
using System;
using System.IO;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.Tests
{
	// The test database, built anew from db/ixlelin.sql and stubs/signin.sql.
	public static class TestDb
	{
		public static string Path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ixlelin-test.db");

		public static void Reset(string sql = "")
		{
			// Pooled connections are cleared first so none still holds the file when it is
			// deleted.
			SqliteConnection.ClearAllPools();
			File.Delete(Path);
			string root = AppDomain.CurrentDomain.BaseDirectory;
			// Climbs parent folders from the output directory until one holds db/ixlelin.sql. The
			// stubs folder is read from that same root.
			while (!File.Exists(System.IO.Path.Combine(root, "db", "ixlelin.sql")))
				root = Directory.GetParent(root).FullName;
			Execute(File.ReadAllText(System.IO.Path.Combine(root, "db", "ixlelin.sql"))
				+ File.ReadAllText(System.IO.Path.Combine(root, "stubs", "signin.sql")) + sql);
		}

		public static object Execute(string sql)
		{
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + Path))
			{
				connection.Open();
				using (SqliteCommand command = connection.CreateCommand())
				{
					command.CommandText = sql;
					// A batch of several statements runs in full, and the first column of the
					// first result row comes back, so SQLite counts arrive as long (1L).
					return command.ExecuteScalar();
				}
			}
		}

		public static string NetCode(string code, string codes1 = "HQ")
		{
			// The code is pasted in unescaped. NetCode("N1") inserts N1 with type LAN, name "Name
			// of N1", active 1, security code HQ and right 50.
			return "INSERT INTO PNNCDTM (PN_NET_CODE, PN_TP_CODE, PN_NET_NAME01, PN_NET_ATV_YN, ZSECURITY_CODE1, ZSECURITY_RIGHT) VALUES ('"
				+ code + "', 'LAN', 'Name of " + code + "', 1, '" + codes1 + "', 50);";
		}
	}
}
