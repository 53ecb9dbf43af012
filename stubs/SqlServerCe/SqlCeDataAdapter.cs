// Stands in for System.Data.SqlServerCe.SqlCeDataAdapter (SQL Server Compact): fills and updates
// DataSets through SqlCeCommands; the generic work is DbDataAdapter's.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public class SqlCeDataAdapter : DbDataAdapter
    {
        /// <summary>Raised before each row is sent, so a SqlCeCommandBuilder can supply its command.</summary>
        internal event Action<RowUpdatingEventArgs> RowUpdating;

        public new SqlCeCommand SelectCommand
        {
            get { return (SqlCeCommand)base.SelectCommand; }
            set { base.SelectCommand = value; }
        }

        protected override void OnRowUpdating(RowUpdatingEventArgs value)
        {
            if (RowUpdating != null)
            {
                RowUpdating(value);
            }
        }
    }
}
