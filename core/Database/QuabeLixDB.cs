using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using Mono.Data.Sqlite;
using QuabeLix.Utils;

namespace QuabeLix.Database
{
	/// <summary>
	/// The program's database: a SQLite file loaded into curDataSet. Changes made to
	/// curDataSet are written back by updateTables.
	/// </summary>
	public static class QuabeLixDB
	{
		/// <summary>
		/// Machine preference holding the database file's path.
		/// </summary>
		public const string DB_PATH_PREF = "QuabeLixDBPath";

		/// <summary>
		/// File name used under GlobalPrefs.UserDataFolder when the preference is not set.
		/// </summary>
		public const string DB_FILE_NAME = "QuabeLix.db3";

		private const string SCHEMA_RESOURCE = "QuabeLix.Database.Schema.sql";

		// ID given to a new row until the database gives it its own.
		private const long NEW_ID = -1;

		private static DataSet dataSet;

		// File the current data set was loaded from; updates go to the same file.
		private static string dbPath;


		#region Events

		/// <summary>
		/// Raised by Reset once curDataSet holds the new data set.
		/// </summary>
		public static event Events.ResetHandler onDBReset;

		#endregion


		#region Properties

		/// <summary>
		/// The data set of the database tables; loaded (and the file created) on first access.
		/// </summary>
		public static DataSet curDataSet
		{
			get
			{
				if(dataSet == null)
					dataSet = Load();
				return dataSet;
			}
		}

		/// <summary>
		/// Last ID the database gave to a row added with the ID -1.
		/// </summary>
		public static long LastID { get; private set; } = NEW_ID;

		/// <summary>
		/// Path of the database file, from the machine preferences.
		/// </summary>
		public static string DBPath
		{
			get
			{
				object pref = UtilsPref.getMachinePref(DB_PATH_PREF, null);
				if(pref == null || pref.ToString() == "")
					return Path.Combine(GlobalPrefs.UserDataFolder, DB_FILE_NAME);
				return pref.ToString();
			}
		}

		#endregion


		#region Methods

		/// <summary>
		/// Writes the added, modified and deleted rows of the tables, in the order given, then
		/// accepts them. A row added with the ID -1 gets its ID from the database.
		/// </summary>
		public static void updateTables(string[] tableNames)
		{
			DataSet ds = curDataSet;
			List<DataRow> newRows = new List<DataRow>();
			List<long> newIDs = new List<long>();

			using(SqliteConnection cn = OpenConnection())
			using(SqliteTransaction tr = cn.BeginTransaction())
			{
				foreach(string name in tableNames)
					WriteChanges(cn, tr, GetTable(ds, name), newRows, newIDs);
				tr.Commit();
			}

			// The rows take their IDs only once they are in the file.
			for(int i = 0; i < newRows.Count; i++)
			{
				newRows[i][newRows[i].Table.PrimaryKey[0]] = newIDs[i];
				LastID = newIDs[i];
			}

			// A table without changes is left alone: accepting would reset the lists bound to it.
			foreach(string name in tableNames)
				if(ds.Tables[name].GetChanges() != null)
					ds.Tables[name].AcceptChanges();
		}

		/// <summary>
		/// Empties a table, in the file and in curDataSet.
		/// </summary>
		public static void ClearTable(string name)
		{
			DataTable table = GetTable(curDataSet, name);

			using(SqliteConnection cn = OpenConnection())
			using(SqliteCommand cmd = cn.CreateCommand())
			{
				cmd.CommandText = "DELETE FROM " + Quote(name);
				cmd.ExecuteNonQuery();
			}

			table.Clear();
			table.AcceptChanges();
		}

		/// <summary>
		/// Loads curDataSet anew from the file, then raises onDBReset. The handlers dispose the
		/// old data set.
		/// </summary>
		public static void Reset()
		{
			dataSet = Load();

			if(onDBReset != null)
				onDBReset();
		}

		/// <summary>
		/// Runs a query on the file; the result is Tables[0] of the returned data set.
		/// </summary>
		public static DataSet SelectStatement(string sql)
		{
			if(dataSet == null)
				dataSet = Load();

			DataSet ds = new DataSet();
			using(SqliteConnection cn = OpenConnection())
			using(SqliteDataAdapter adapter = new SqliteDataAdapter(sql, cn))
			{
				adapter.Fill(ds);
			}
			return ds;
		}

		#endregion


		#region Loading

		/// <summary>
		/// Reads the tables from the file given by the preference, creating it when missing.
		/// </summary>
		private static DataSet Load()
		{
			dbPath = DBPath;
			if(!File.Exists(dbPath) || new FileInfo(dbPath).Length == 0)
				CreateDatabase(dbPath);

			DataSet ds = NewDataSet();
			using(SqliteConnection cn = OpenConnection())
			{
				foreach(DataTable table in ds.Tables)
					LoadTable(cn, table);
			}
			ds.AcceptChanges();
			return ds;
		}

		/// <summary>
		/// Creates the database file from the schema script.
		/// </summary>
		private static void CreateDatabase(string path)
		{
			string folder = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(folder);

			try
			{
				using(SqliteConnection cn = NewConnection(path))
				{
					cn.Open();
					using(SqliteTransaction tr = cn.BeginTransaction())
					using(SqliteCommand cmd = cn.CreateCommand())
					{
						cmd.Transaction = tr;
						cmd.CommandText = ReadSchema();
						cmd.ExecuteNonQuery();
						tr.Commit();
					}
				}
			}
			catch
			{
				// A half-made file would not be made again on the next start.
				try{ File.Delete(path); }catch{}
				throw;
			}
		}

		private static string ReadSchema()
		{
			using(Stream stream = typeof(QuabeLixDB).Assembly.GetManifestResourceStream(SCHEMA_RESOURCE))
			{
				if(stream == null)
					throw new InvalidOperationException("Missing resource " + SCHEMA_RESOURCE);
				using(StreamReader reader = new StreamReader(stream, Encoding.UTF8))
					return reader.ReadToEnd();
			}
		}

		/// <summary>
		/// The tables as the code uses them: keys, unique titles and column types.
		/// </summary>
		private static DataSet NewDataSet()
		{
			DataSet ds = new DataSet("QuabeLixDB");

			DataTable table = ds.Tables.Add("tblPracticeBanks");
			AddColumns(table, typeof(long), "PB_ID");
			AddColumns(table, typeof(string), "PB_Title");
			table.Columns["PB_Title"].Unique = true;
			SetKey(table, "PB_ID");

			table = ds.Tables.Add("tblPractices");
			AddColumns(table, typeof(long), "PR_ID");
			AddColumns(table, typeof(string), "PR_Title");
			AddColumns(table, typeof(long), "PR_NBDrills");
			AddColumns(table, typeof(DateTime), "PR_DateCreation", "PR_DateModification");
			AddColumns(table, typeof(string), "PR_Language", "SS_ID");
			AddColumns(table, typeof(long), "PB_ID");
			SetKey(table, "PR_ID");

			table = ds.Tables.Add("tblPracticeKeyPoints");
			AddColumns(table, typeof(long), "PR_ID", "PP_ID");
			AddColumns(table, typeof(string), "PP_Value");
			SetKey(table, "PR_ID", "PP_ID");

			table = ds.Tables.Add("tblPracticeTemplates");
			AddColumns(table, typeof(long), "PT_ID");
			AddColumns(table, typeof(string), "PT_Title", "PT_Language", "PT_Module");
			SetKey(table, "PT_ID");

			table = ds.Tables.Add("tblPracticeTemplatesSports");
			AddColumns(table, typeof(long), "PT_ID");
			AddColumns(table, typeof(string), "SS_ID");
			SetKey(table, "PT_ID", "SS_ID");

			return ds;
		}

		private static void AddColumns(DataTable table, Type type, params string[] names)
		{
			foreach(string name in names)
				table.Columns.Add(name, type);
		}

		private static void SetKey(DataTable table, params string[] names)
		{
			DataColumn[] key = new DataColumn[names.Length];
			for(int i = 0; i < names.Length; i++)
				key[i] = table.Columns[names[i]];
			table.PrimaryKey = key;
		}

		private static void LoadTable(SqliteConnection cn, DataTable table)
		{
			using(SqliteCommand cmd = cn.CreateCommand())
			{
				cmd.CommandText = "SELECT " + ColumnList(table, null) + " FROM " + Quote(table.TableName);
				using(SqliteDataReader reader = cmd.ExecuteReader())
				{
					object[] values = new object[table.Columns.Count];
					while(reader.Read())
					{
						for(int i = 0; i < values.Length; i++)
							values[i] = ToColumnType(reader.GetValue(i), table.Columns[i].DataType);
						table.Rows.Add(values);
					}
				}
			}
		}

		private static object ToColumnType(object value, Type type)
		{
			if(value == null || value is DBNull)
				return DBNull.Value;
			if(value.GetType() == type)
				return value;
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		#endregion


		#region Writing

		/// <summary>
		/// Writes one table's changes: deletes, then updates, then inserts (rows with a real ID
		/// before the new ones, so a given ID can not take one of theirs).
		/// </summary>
		private static void WriteChanges(SqliteConnection cn, SqliteTransaction tr, DataTable table, List<DataRow> newRows, List<long> newIDs)
		{
			List<DataRow> deleted = new List<DataRow>();
			List<DataRow> modified = new List<DataRow>();
			List<DataRow> added = new List<DataRow>();
			List<DataRow> addedNew = new List<DataRow>();

			foreach(DataRow row in table.Rows)
			{
				switch(row.RowState)
				{
					case DataRowState.Deleted:	deleted.Add(row); break;
					case DataRowState.Modified:	modified.Add(row); break;
					case DataRowState.Added:
						if(IsNewRow(row))
							addedNew.Add(row);
						else
							added.Add(row);
						break;
				}
			}

			foreach(DataRow row in deleted)
				Delete(cn, tr, row);
			foreach(DataRow row in modified)
				Update(cn, tr, row);
			foreach(DataRow row in added)
				Insert(cn, tr, row, null);
			foreach(DataRow row in addedNew)
			{
				Insert(cn, tr, row, row.Table.PrimaryKey[0]);
				newRows.Add(row);
				newIDs.Add(LastInsertID(cn, tr));
			}
		}

		/// <summary>
		/// True for a row whose single ID column holds -1.
		/// </summary>
		private static bool IsNewRow(DataRow row)
		{
			DataColumn[] key = row.Table.PrimaryKey;
			if(key.Length != 1 || key[0].DataType != typeof(long))
				return false;
			object id = row[key[0]];
			return !(id is DBNull) && (long)id == NEW_ID;
		}

		private static void Insert(SqliteConnection cn, SqliteTransaction tr, DataRow row, DataColumn skipped)
		{
			using(SqliteCommand cmd = NewCommand(cn, tr))
			{
				StringBuilder values = new StringBuilder();
				int i = 0;
				foreach(DataColumn col in row.Table.Columns)
				{
					if(col == skipped)
						continue;
					if(i > 0)
						values.Append(", ");
					values.Append(AddParameter(cmd, "@v" + i, row[col, DataRowVersion.Current]));
					i++;
				}
				cmd.CommandText = "INSERT INTO " + Quote(row.Table.TableName)
					+ " (" + ColumnList(row.Table, skipped) + ") VALUES (" + values + ")";
				cmd.ExecuteNonQuery();
			}
		}

		private static void Update(SqliteConnection cn, SqliteTransaction tr, DataRow row)
		{
			using(SqliteCommand cmd = NewCommand(cn, tr))
			{
				StringBuilder sets = new StringBuilder();
				int i = 0;
				foreach(DataColumn col in row.Table.Columns)
				{
					if(i > 0)
						sets.Append(", ");
					sets.Append(Quote(col.ColumnName) + " = " + AddParameter(cmd, "@v" + i, row[col, DataRowVersion.Current]));
					i++;
				}
				cmd.CommandText = "UPDATE " + Quote(row.Table.TableName) + " SET " + sets + " WHERE " + KeyCondition(cmd, row);
				cmd.ExecuteNonQuery();
			}
		}

		private static void Delete(SqliteConnection cn, SqliteTransaction tr, DataRow row)
		{
			using(SqliteCommand cmd = NewCommand(cn, tr))
			{
				cmd.CommandText = "DELETE FROM " + Quote(row.Table.TableName) + " WHERE " + KeyCondition(cmd, row);
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// "key = @k0 AND ..." on the row's original key values.
		/// </summary>
		private static string KeyCondition(SqliteCommand cmd, DataRow row)
		{
			StringBuilder where = new StringBuilder();
			DataColumn[] key = row.Table.PrimaryKey;
			for(int i = 0; i < key.Length; i++)
			{
				if(i > 0)
					where.Append(" AND ");
				where.Append(Quote(key[i].ColumnName) + " = " + AddParameter(cmd, "@k" + i, row[key[i], DataRowVersion.Original]));
			}
			return where.ToString();
		}

		private static long LastInsertID(SqliteConnection cn, SqliteTransaction tr)
		{
			using(SqliteCommand cmd = NewCommand(cn, tr))
			{
				cmd.CommandText = "SELECT last_insert_rowid()";
				return Convert.ToInt64(cmd.ExecuteScalar());
			}
		}

		private static string AddParameter(SqliteCommand cmd, string name, object value)
		{
			cmd.Parameters.AddWithValue(name, value ?? DBNull.Value);
			return name;
		}

		#endregion


		#region Connection

		private static SqliteConnection NewConnection(string path)
		{
			SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
			builder.DataSource = path;
			builder.Version = 3;
			return new SqliteConnection(builder.ToString());
		}

		/// <summary>
		/// An open connection to the file curDataSet was loaded from.
		/// </summary>
		private static SqliteConnection OpenConnection()
		{
			SqliteConnection cn = NewConnection(dbPath);
			cn.Open();
			return cn;
		}

		private static SqliteCommand NewCommand(SqliteConnection cn, SqliteTransaction tr)
		{
			SqliteCommand cmd = cn.CreateCommand();
			cmd.Transaction = tr;
			return cmd;
		}

		private static DataTable GetTable(DataSet ds, string name)
		{
			DataTable table = ds.Tables[name];
			if(table == null)
				throw new ArgumentException("Unknown table " + name, "name");
			return table;
		}

		private static string ColumnList(DataTable table, DataColumn skipped)
		{
			StringBuilder list = new StringBuilder();
			foreach(DataColumn col in table.Columns)
			{
				if(col == skipped)
					continue;
				if(list.Length > 0)
					list.Append(", ");
				list.Append(Quote(col.ColumnName));
			}
			return list.ToString();
		}

		private static string Quote(string name)
		{
			return "\"" + name.Replace("\"", "\"\"") + "\"";
		}

		#endregion
	}
}
