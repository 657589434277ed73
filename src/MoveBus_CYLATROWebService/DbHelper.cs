/*
 * Wraps ADO.NET access to the single database named by the gps5backnew connection string. DbHelper
 * builds text or stored-procedure commands on one connection per instance, binds input parameters,
 * and runs them to return a DataSet, a DataTable, a row count or a scalar. Calls made outside a
 * transaction open and close the connection around each call. Trans opens its own connection and
 * begins a transaction when it is constructed. The ExecuteNonQuery overload that takes a Trans
 * moves a command onto that connection, and the caller must then Commit or RollBack and finally
 * Close.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace MoveBus
{
    /// <summary>
    /// 数据库访问类：提供程序与连接字符串取自 Web.config 的 connectionStrings["gps5backnew"]
    /// </summary>
    public class DbHelper
    {
        /// <summary>
        /// Read once by the static initializer. A missing entry leaves this null, so the next line
        /// throws and the first use of DbHelper fails with a TypeInitializationException.
        /// </summary>
        private static readonly ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["gps5backnew"];
        private static readonly DbProviderFactory factory = DbProviderFactories.GetFactory(setting.ProviderName);
        /// <summary>
        /// Shared by every command this instance creates. The execute methods leave it closed
        /// between calls.
        /// </summary>
        private readonly DbConnection connection;

        public DbHelper()
        {
            connection = CreateConnection();
        }

        /// <summary>
        /// Public and static so that Trans can get an unopened connection with the same provider
        /// and connection string.
        /// </summary>
        public static DbConnection CreateConnection()
        {
            DbConnection dbconn = factory.CreateConnection();
            dbconn.ConnectionString = setting.ConnectionString;
            return dbconn;
        }

        public DbCommand GetStoredProcedureCommond(string storedProcedure)
        {
            // The command is bound to this instance's connection, which is why ExecuteNonQuery and
            // ExecuteScalar can open it through cmd.Connection.
            DbCommand dbCommand = connection.CreateCommand();
            dbCommand.CommandText = storedProcedure;
            dbCommand.CommandType = CommandType.StoredProcedure;
            return dbCommand;
        }

        public DbCommand GetSqlStringCommond(string sqlQuery)
        {
            DbCommand dbCommand = connection.CreateCommand();
            dbCommand.CommandText = sqlQuery;
            dbCommand.CommandType = CommandType.Text;
            return dbCommand;
        }

        public void AddInParameter(DbCommand cmd, string parameterName, DbType dbType, object value)
        {
            DbParameter dbParameter = cmd.CreateParameter();
            dbParameter.DbType = dbType;
            dbParameter.ParameterName = parameterName;
            // A null argument is sent as SQL NULL rather than leaving the parameter without a
            // value.
            dbParameter.Value = value ?? DBNull.Value;
            dbParameter.Direction = ParameterDirection.Input;
            cmd.Parameters.Add(dbParameter);
        }

        public DataSet ExecuteDataSet(DbCommand cmd)
        {
            // Fill opens the command's connection if it is closed and closes it again afterwards,
            // so no Open call is needed here. Each result set becomes one table in the DataSet.
            DbDataAdapter dbDataAdapter = factory.CreateDataAdapter();
            dbDataAdapter.SelectCommand = cmd;
            DataSet ds = new DataSet();
            dbDataAdapter.Fill(ds);
            return ds;
        }

        public DataTable ExecuteDataTable(DbCommand cmd)
        {
            // Only the first table is returned. A command that yields no result set leaves Tables
            // empty, and indexing 0 then throws.
            return ExecuteDataSet(cmd).Tables[0];
        }

        public DataTable ExecuteDataTable(string sqlQuery)
        {
            return ExecuteDataTable(GetSqlStringCommond(sqlQuery));
        }

        public int ExecuteNonQuery(DbCommand cmd)
        {
            cmd.Connection.Open();
            // The finally block closes the connection even when the command throws, so the next
            // command on this helper finds it closed.
            try
            {
                return cmd.ExecuteNonQuery();
            }
            finally
            {
                cmd.Connection.Close();
            }
        }

        public int ExecuteNonQuery(DbCommand cmd, Trans t)
        {
            // Moves the command off this helper's connection onto the transaction's already open
            // one. Nothing is opened or closed here, because Trans owns that connection until
            // Close.
            cmd.Connection = t.DbConnection;
            cmd.Transaction = t.DbTrans;
            return cmd.ExecuteNonQuery();
        }

        /// <summary>无结果或结果为 NULL 时返回 null</summary>
        public object ExecuteScalar(DbCommand cmd)
        {
            cmd.Connection.Open();
            try
            {
                object ret = cmd.ExecuteScalar();
                // Folds SQL NULL into C# null, so callers get null both when there is no row and
                // when the first column is NULL.
                return ret == DBNull.Value ? null : ret;
            }
            finally
            {
                cmd.Connection.Close();
            }
        }

        public object ExecuteScalar(string sqlQuery)
        {
            return ExecuteScalar(GetSqlStringCommond(sqlQuery));
        }
    }

    /// <summary>
    /// 事务：打开一个连接并在其上开始事务
    /// </summary>
    public class Trans
    {
        private readonly DbConnection conn;
        private readonly DbTransaction dbTrans;

        public Trans()
        {
            // The connection is opened at construction, so each Trans holds an open connection
            // until Close. BeginTransaction without arguments uses the provider's default
            // isolation level.
            conn = DbHelper.CreateConnection();
            conn.Open();
            dbTrans = conn.BeginTransaction();
        }

        public DbConnection DbConnection
        {
            get { return conn; }
        }

        public DbTransaction DbTrans
        {
            get { return dbTrans; }
        }

        public void Commit()
        {
            dbTrans.Commit();
        }

        public void RollBack()
        {
            dbTrans.Rollback();
        }

        public void Close()
        {
            if (conn.State == ConnectionState.Open)
            {
                conn.Close();
            }
        }
    }
}
