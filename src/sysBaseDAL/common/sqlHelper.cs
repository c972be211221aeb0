/*
 * Runs raw SQL text against a database: each public call gets a command from command(), which
 * opens a fresh connection from the provider factory, and then disposes that connection in a using
 * block once the result is read, so no connection outlives a call.
 */
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace sysBaseDAL.common
{
    // The SysBase database's access, through the ADO.NET provider named by the SysBase connection string.
    public class sqlHelper
    {
        private string connStr;
        /// <summary>
        /// The provider always comes from the "SysBase" entry, whatever connStr names; a missing
        /// entry makes construction throw.
        /// </summary>
        private DbProviderFactory factory = DbProviderFactories.GetFactory(ConfigurationManager.ConnectionStrings["SysBase"].ProviderName);

        public sqlHelper(string connStr)
        {
            this.connStr = connStr;
        }

        /// <summary>
        /// The returned command's connection is already open; the caller owns it and must dispose
        /// it.
        /// </summary>
        private DbCommand command(string sql)
        {
            DbConnection conn = factory.CreateConnection();
            conn.ConnectionString = connStr;
            conn.Open();
            DbCommand cmd = factory.CreateCommand();
            cmd.Connection = conn;
            cmd.CommandText = sql;
            return cmd;
        }

        public DataTable getTableData(string sql)
        {
            DbCommand cmd = command(sql);
            using (cmd.Connection)
            {
                DataTable dataTable = new DataTable();
                // Load reads every row before the using block closes the connection, so the
                // returned table stays usable.
                dataTable.Load(cmd.ExecuteReader());
                return dataTable;
            }
        }

        public int commExec(string sql)
        {
            DbCommand cmd = command(sql);
            using (cmd.Connection)
                return cmd.ExecuteNonQuery();
        }
    }
}
