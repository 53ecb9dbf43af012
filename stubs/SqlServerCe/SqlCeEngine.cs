// Stands in for System.Data.SqlServerCe.SqlCeEngine (SQL Server Compact): CreateDatabase makes
// the empty database file named by "DataSource=path", here a SQLite file.
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeEngine
    {
        private readonly string connectionString;

        public SqlCeEngine(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void CreateDatabase()
        {
            // Opening creates the file; it holds no tables.
            using (SqliteConnection connection = new SqliteConnection(SqlCeConnection.ToSqlite(connectionString)))
            {
                connection.Open();
            }
        }
    }
}
