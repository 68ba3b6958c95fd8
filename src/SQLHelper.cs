/*
 * Wraps one SqlConnection built from a connection string, opening it on demand and exposing its
 * data source and server version.
 */
using System;
using System.Data.SqlClient;

namespace utalasFileExport
{
    public class SQLHelper
    {
        private SqlConnection cn;

        public SQLHelper(string connectionString)
        {
            cn = new SqlConnection(connectionString);
        }

        public bool isConnection
        {
        get 
         {
              // Only a Closed state triggers Open; true is returned whenever Open does not throw.
              if (cn.State == System.Data.ConnectionState.Closed) cn.Open();
              return true;
         }
        }
        public string Instance
        {
            get
            {

                return cn.DataSource;
            }
        }
        public string Version
        {
            get
            {
                // ServerVersion needs an open connection, such as after reading isConnection.
                return cn.ServerVersion;
            }
        }
    }
}
