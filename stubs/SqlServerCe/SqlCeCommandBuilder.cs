// Stands in for System.Data.SqlServerCe.SqlCeCommandBuilder (SQL Server Compact): generates the
// INSERT, UPDATE and DELETE commands of a SqlCeDataAdapter from its single-table SELECT.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public class SqlCeCommandBuilder : DbCommandBuilder
    {
        public SqlCeCommandBuilder(SqlCeDataAdapter adapter)
        {
            QuotePrefix = "[";
            QuoteSuffix = "]";
            DataAdapter = adapter;
        }

        public new SqlCeCommand GetInsertCommand() { return (SqlCeCommand)base.GetInsertCommand(); }
        public new SqlCeCommand GetUpdateCommand() { return (SqlCeCommand)base.GetUpdateCommand(); }
        public new SqlCeCommand GetDeleteCommand() { return (SqlCeCommand)base.GetDeleteCommand(); }

        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
        {
            parameter.DbType = (DbType)row[SchemaTableColumn.ProviderType];
        }

        protected override string GetParameterName(int parameterOrdinal) { return "@p" + parameterOrdinal; }
        protected override string GetParameterName(string parameterName) { return "@" + parameterName; }
        protected override string GetParameterPlaceholder(int parameterOrdinal) { return GetParameterName(parameterOrdinal); }

        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            // Called with the old adapter to unhook it and with the new one to hook it.
            if (adapter == DataAdapter)
            {
                ((SqlCeDataAdapter)adapter).RowUpdating -= RowUpdatingHandler;
            }
            else
            {
                ((SqlCeDataAdapter)adapter).RowUpdating += RowUpdatingHandler;
            }
        }
    }
}
