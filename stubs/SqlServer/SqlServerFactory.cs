// Stand-in for SQL Server, which can't be had here: a DbProviderFactory whose connection and
// command wrap Npgsql, so that PostgreSQL answers the service's SQL. Before a command runs, its
// text gets the rewrites below (each for a T-SQL construct that the service's own SQL uses) and
// string parameters go untyped, so PostgreSQL converts them as SQL Server does; filled result
// columns take the spelling of the command's text.
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

namespace MoveBus.Stubs
{
    /// <summary>
    /// SqlServerFactory hands out the wrapping connection, command and adapter. A command made by
    /// the connection comes already bound to it. The command rewrites its text at the moment
    /// CommandText is assigned, and retypes its string parameters only when it executes.
    /// </summary>
    public sealed class SqlServerFactory : DbProviderFactory
    {
        public static readonly SqlServerFactory Instance = new SqlServerFactory();

        public override DbConnection CreateConnection()
        {
            return new SqlServerConnection();
        }

        public override DbCommand CreateCommand()
        {
            return new SqlServerCommand();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return new SqlServerDataAdapter();
        }
    }

    public sealed class SqlServerDataAdapter : DbDataAdapter
    {
        private static readonly Regex Word = new Regex(@"(?<![@\w])[A-Za-z_]\w*");

        protected override int Fill(DataSet dataSet, int startRecord, int maxRecords, string srcTable, IDbCommand command, CommandBehavior behavior)
        {
            int rows = base.Fill(dataSet, startRecord, maxRecords, srcTable, command, behavior);
            // SQL Server names a result column as the query spells it; PostgreSQL folds it to lower case.
            Dictionary<string, string> spellings = new Dictionary<string, string>();
            foreach (Match word in Word.Matches(command.CommandText))
            {
                if (!spellings.ContainsKey(word.Value.ToLowerInvariant())) spellings.Add(word.Value.ToLowerInvariant(), word.Value);
            }
            foreach (DataTable table in dataSet.Tables)
            {
                foreach (DataColumn column in table.Columns)
                {
                    string spelling;
                    if (spellings.TryGetValue(column.ColumnName, out spelling)) column.ColumnName = spelling;
                }
            }
            return rows;
        }
    }

    public sealed class SqlServerConnection : DbConnection
    {
        internal readonly NpgsqlConnection Inner = new NpgsqlConnection();

        public override string ConnectionString
        {
            get { return Inner.ConnectionString; }
            set { Inner.ConnectionString = value; }
        }

        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }
        public override void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName); }
        public override void Open() { Inner.Open(); }
        public override void Close() { Inner.Close(); }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // The transaction returned is Npgsql's own, so its Connection is the inner
            // NpgsqlConnection, not this wrapper, unlike SqlConnection, whose transactions report
            // the SqlConnection itself.
            return Inner.BeginTransaction(isolationLevel);
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlServerCommand { Connection = this };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class SqlServerCommand : DbCommand
    {
        private static readonly Regex Bracketed = new Regex(@"\[(\w+)\]");
        private static readonly Regex Identity = new Regex(@"@@IDENTITY", RegexOptions.IgnoreCase);
        private static readonly Regex ConvertStyle20 = new Regex(@"CONVERT\(\s*varchar\(\d+\)\s*,\s*(.+?)\s*,\s*20\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex LiteralAlias = new Regex(@",\s*(\w+)\s*=\s*'([^']*)'\s+from\b", RegexOptions.IgnoreCase);

        private readonly NpgsqlCommand inner = new NpgsqlCommand();
        private SqlServerConnection connection;

        /// <summary>T-SQL → PostgreSQL, only for the constructs the service's SQL uses.</summary>
        public static string Rewrite(string sql)
        {
            if (sql == null) return null;
            sql = Bracketed.Replace(sql, "$1");
            sql = Identity.Replace(sql, "lastval()");
            sql = ConvertStyle20.Replace(sql, "to_char($1, 'YYYY-MM-DD HH24:MI:SS')");
            return LiteralAlias.Replace(sql, ", '$2' AS $1 from");
        }

        public override string CommandText
        {
            get { return inner.CommandText; }
            // Reading CommandText back gives the rewritten PostgreSQL text, unlike SqlCommand,
            // which returns the text exactly as it was set.
            set { inner.CommandText = Rewrite(value); }
        }

        public override int CommandTimeout
        {
            get { return inner.CommandTimeout; }
            set { inner.CommandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return inner.CommandType; }
            set { inner.CommandType = value; }
        }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return inner.UpdatedRowSource; }
            set { inner.UpdatedRowSource = value; }
        }

        public override bool DesignTimeVisible { get; set; }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set
            {
                connection = (SqlServerConnection)value;
                inner.Connection = connection == null ? null : connection.Inner;
            }
        }

        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }

        protected override DbTransaction DbTransaction
        {
            get { return inner.Transaction; }
            set { inner.Transaction = (NpgsqlTransaction)value; }
        }

        public override void Cancel() { inner.Cancel(); }
        /// <summary>
        /// Prepare does nothing in this stub, unlike SqlCommand, which asks the server to prepare
        /// the command.
        /// </summary>
        public override void Prepare() { }

        protected override DbParameter CreateDbParameter()
        {
            return inner.CreateParameter();
        }

        private NpgsqlCommand Ready()
        {
            foreach (NpgsqlParameter parameter in inner.Parameters)
            {
                if (parameter.DbType == DbType.String) parameter.NpgsqlDbType = NpgsqlDbType.Unknown;
            }
            return inner;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return Ready().ExecuteReader(behavior);
        }

        public override int ExecuteNonQuery()
        {
            return Ready().ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            return Ready().ExecuteScalar();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
