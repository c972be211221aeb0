// Stand-in for SQL Server, which can't be had here: an ADO.NET provider whose connections are
// Mono.Data.Sqlite's on a SQLite file, and whose command turns T-SQL's "select top N ..." into
// SQLite's "select ... limit N" and passes all other SQL on as it is.
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStub
{
    public class Factory : DbProviderFactory
    {
        public static readonly Factory Instance = new Factory();
        public override DbConnection CreateConnection() => new SqliteConnection();
        public override DbCommand CreateCommand() => new Command();
    }

    public class Command : DbCommand
    {
        SqliteCommand c = new SqliteCommand();

        public override string CommandText
        {
            get => c.CommandText;
            set => c.CommandText = Regex.Replace(value, @"^\s*select\s+top\s+(\d+)\s+(.*)$", "select $2 limit $1", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
        public override int CommandTimeout { get => c.CommandTimeout; set => c.CommandTimeout = value; }
        public override CommandType CommandType { get => c.CommandType; set => c.CommandType = value; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get => c.UpdatedRowSource; set => c.UpdatedRowSource = value; }
        protected override DbConnection DbConnection { get => c.Connection; set => c.Connection = (SqliteConnection)value; }
        protected override DbParameterCollection DbParameterCollection => c.Parameters;
        protected override DbTransaction DbTransaction { get => c.Transaction; set => c.Transaction = (SqliteTransaction)value; }
        public override void Cancel() => c.Cancel();
        public override void Prepare() => c.Prepare();
        protected override DbParameter CreateDbParameter() => c.CreateParameter();
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => c.ExecuteReader(behavior);
        public override int ExecuteNonQuery() => c.ExecuteNonQuery();
        public override object ExecuteScalar() => c.ExecuteScalar();
    }
}
