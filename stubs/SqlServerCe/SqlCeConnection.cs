// Stands in for System.Data.SqlServerCe.SqlCeConnection (SQL Server Compact): a connection whose
// "DataSource=path" file is a SQLite database, opened through Mono.Data.Sqlite.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection : DbConnection
    {
        internal readonly SqliteConnection Inner = new SqliteConnection();
        private string connectionString = "";

        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value;
                Inner.ConnectionString = ToSqlite(value);
            }
        }

        public override ConnectionState State { get { return Inner.State; } }
        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }

        public override void Open() { Inner.Open(); }
        public override void Close() { Inner.Close(); }
        public override void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName); }
        public override DataTable GetSchema(string collectionName) { return Inner.GetSchema(collectionName); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return Inner.BeginTransaction(isolationLevel); }
        protected override DbCommand CreateDbCommand() { return new SqlCeCommand(null, this); }

        /// <summary>
        /// Turns "DataSource=path" into a SQLite connection string for the same file. The path is
        /// passed on unchanged; Mono maps Windows paths when MONO_IOMAP is set.
        /// </summary>
        internal static string ToSqlite(string sqlCe)
        {
            DbConnectionStringBuilder ce = new DbConnectionStringBuilder();
            ce.ConnectionString = sqlCe;
            if (!ce.ContainsKey("DataSource"))
            {
                return "";
            }
            SqliteConnectionStringBuilder lite = new SqliteConnectionStringBuilder();
            lite.DataSource = (string)ce["DataSource"];
            return lite.ConnectionString;
        }
    }
}
