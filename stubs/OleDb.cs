// Replacement for the System.Data.OleDb members that the plug-in's DBAccess calls. The console's
// local Jet database and its OleDb provider exist on Windows only; this hands on to SQLite through
// Microsoft.Data.Sqlite. The connection string's Windows path is not opened: the environment
// setting OLEDB_DATA_SOURCE names the SQLite database file to use instead. The SQL runs as given,
// its '?' parameters bound in order.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection
    {
        public const string DataSourceSetting = "OLEDB_DATA_SOURCE";

        internal readonly SqliteConnection Sqlite;

        public OleDbConnection(string connectionString)
        {
            Sqlite = new SqliteConnection();
        }

        public ConnectionState State
        {
            get { return Sqlite.State; }
        }

        public void Open()
        {
            string path = Environment.GetEnvironmentVariable(DataSourceSetting);
            if (string.IsNullOrEmpty(path))
            {
                throw new InvalidOperationException(DataSourceSetting + " does not name the local database file.");
            }
            Sqlite.ConnectionString = new SqliteConnectionStringBuilder { DataSource = path, Mode = SqliteOpenMode.ReadWrite }.ToString();
            Sqlite.Open();
        }

        /// <summary>
        /// A deferred transaction, as a Jet read transaction: it takes no write lock, so an
        /// uncommitted one does not block the next connection.
        /// </summary>
        public OleDbTransaction BeginTransaction()
        {
            return new OleDbTransaction(Sqlite.BeginTransaction(true));
        }
    }

    public sealed class OleDbTransaction
    {
        internal readonly SqliteTransaction Sqlite;

        internal OleDbTransaction(SqliteTransaction transaction)
        {
            Sqlite = transaction;
        }

        public void Commit()
        {
            Sqlite.Commit();
        }

        public void Rollback()
        {
            Sqlite.Rollback();
        }
    }

    public sealed class OleDbParameter
    {
        internal OleDbParameter(object value)
        {
            Value = value;
        }

        internal object Value { get; private set; }
    }

    /// <summary>OleDb parameters are positional: the n-th one added binds the n-th '?'.</summary>
    public sealed class OleDbParameterCollection
    {
        internal readonly List<OleDbParameter> Items = new List<OleDbParameter>();

        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            var parameter = new OleDbParameter(value);
            Items.Add(parameter);
            return parameter;
        }
    }

    public sealed class OleDbCommand
    {
        private readonly OleDbParameterCollection _parameters = new OleDbParameterCollection();

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        public OleDbTransaction Transaction { get; set; }

        public OleDbParameterCollection Parameters
        {
            get { return _parameters; }
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(CreateSqliteCommand().ExecuteReader());
        }

        public int ExecuteNonQuery()
        {
            return CreateSqliteCommand().ExecuteNonQuery();
        }

        // SQLite names positional parameters ?1, ?2, …: each '?' outside a quoted literal takes the
        // next number and the parameter added at that position.
        private SqliteCommand CreateSqliteCommand()
        {
            SqliteCommand command = Connection.Sqlite.CreateCommand();
            command.Transaction = Transaction == null ? null : Transaction.Sqlite;
            var text = new StringBuilder();
            char quote = '\0';
            int position = 0;
            foreach (char c in CommandText)
            {
                if (quote != '\0')
                {
                    quote = c == quote ? '\0' : quote;
                }
                else if (c == '\'' || c == '"')
                {
                    quote = c;
                }
                else if (c == '?')
                {
                    position++;
                    command.Parameters.AddWithValue("?" + position, _parameters.Items[position - 1].Value ?? DBNull.Value);
                    text.Append('?').Append(position);
                    continue;
                }
                text.Append(c);
            }
            command.CommandText = text.ToString();
            return command;
        }
    }

    public sealed class OleDbDataReader : IDisposable
    {
        private readonly SqliteDataReader _reader;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            _reader = reader;
        }

        public int GetOrdinal(string name) { return _reader.GetOrdinal(name); }
        public bool Read() { return _reader.Read(); }
        public int GetInt32(int ordinal) { return _reader.GetInt32(ordinal); }
        public string GetString(int ordinal) { return _reader.GetString(ordinal); }
        public bool IsDBNull(int ordinal) { return _reader.IsDBNull(ordinal); }
        public DateTime GetDateTime(int ordinal) { return _reader.GetDateTime(ordinal); }
        public object GetValue(int ordinal) { return _reader.GetValue(ordinal); }
        public void Dispose() { _reader.Dispose(); }
    }
}
