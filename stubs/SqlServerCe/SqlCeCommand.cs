// Stands in for System.Data.SqlServerCe.SqlCeCommand (SQL Server Compact): SQL text run on a
// SqlCeConnection through a Mono.Data.Sqlite command.
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeCommand : DbCommand
    {
        internal readonly SqliteCommand Inner = new SqliteCommand();
        private SqlCeConnection connection;

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        /// <summary>
        /// SQLite cannot add a PRIMARY KEY column to an existing table, so
        /// "ALTER TABLE t ADD c type PRIMARY KEY" adds the column alone.
        /// </summary>
        public override string CommandText
        {
            get { return Inner.CommandText; }
            // Because the text is rewritten on set, the getter returns the text without PRIMARY
            // KEY, whereas SqlCeCommand gives back the text exactly as it was set.
            set { Inner.CommandText = value == null ? null : Regex.Replace(value, @"^(\s*ALTER\s+TABLE\s.*\sADD\s.*?)\s+PRIMARY\s+KEY\s*$", "$1", RegexOptions.IgnoreCase | RegexOptions.Singleline); }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set
            {
                connection = (SqlCeConnection)value;
                Inner.Connection = connection == null ? null : connection.Inner;
            }
        }

        public override int CommandTimeout { get { return Inner.CommandTimeout; } set { Inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return Inner.CommandType; } set { Inner.CommandType = value; } }
        public override bool DesignTimeVisible { get { return Inner.DesignTimeVisible; } set { Inner.DesignTimeVisible = value; } }
        public override UpdateRowSource UpdatedRowSource { get { return Inner.UpdatedRowSource; } set { Inner.UpdatedRowSource = value; } }
        protected override DbParameterCollection DbParameterCollection { get { return Inner.Parameters; } }
        protected override DbTransaction DbTransaction { get { return Inner.Transaction; } set { Inner.Transaction = (SqliteTransaction)value; } }

        /// <summary>
        /// Errors here come from SQLite as SqliteException, whereas SqlCeCommand throws
        /// SqlCeException.
        /// </summary>
        public override int ExecuteNonQuery() { return Inner.ExecuteNonQuery(); }
        public override object ExecuteScalar() { return Inner.ExecuteScalar(); }
        public override void Prepare() { Inner.Prepare(); }
        public override void Cancel() { Inner.Cancel(); }
        protected override DbParameter CreateDbParameter() { return Inner.CreateParameter(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return Inner.ExecuteReader(behavior); }
    }
}
