using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using pelteRa.Models;
using ICSharpCode.SharpZipLib.Zip;
using System.Management;

namespace pelteRa
{
    /// <summary>
    /// Static helpers that build a new SqlConnection for every call. Each method runs one command
    /// and returns its result, so no connection is shared between calls.
    /// </summary>
    public static class dataHandler
    {
        /// <summary>
        /// if is on query string quotes are required that should be added in calling function
        /// </summary>
        /// <returns>SQLConnection object to server.database 
        /// </returns>
        public static SqlConnection getConnection()
        {
            return new System.Data.SqlClient.SqlConnection("server=.\\SQL2008;integrated security=true;database=HotelAutomation_db");
        } 

        /// <summary>
        /// if is on query string quotes are required that should be added in calling function
        /// </summary>
        public static DataSet getDataSet(string cmdStr)
        {
            // SqlDataAdapter.Fill opens a closed connection itself and closes it again afterwards,
            // so this method needs no explicit Open or Close.
            SqlDataAdapter dataAdaptr = new SqlDataAdapter(cmdStr, getConnection());
            DataSet dt = new DataSet();
            dataAdaptr.Fill(dt);
            return dt;
        }

        /// <summary>
        /// if is on query string quotes are required that should be added in calling function
        /// </summary>
        public static DataSet getDataSet(string cmdStr, Hashtable parameters)
        {
            SqlDataAdapter dataAdaptr = new SqlDataAdapter(cmdStr, getConnection());
            // Each key is turned into a parameter name with ToString, so the keys must match the
            // placeholder names used in cmdStr. SqlClient binds by name, so Hashtable ordering
            // does not matter.
            foreach (object s in parameters.Keys)
            {
                dataAdaptr.SelectCommand.Parameters.AddWithValue(s.ToString(), parameters[s]);
            }
            DataSet dt = new DataSet();
            dataAdaptr.Fill(dt);
            return dt;
        }

        /// <summary>
        /// if is on query string quotes are required that should be added in calling function
        /// </summary>
        public static DataSet getDataSetFromMaster(string cmdStr)
        {
            // Same as getDataSet, but it runs against the master database instead of the
            // application database.
            SqlDataAdapter dataAdaptr = new SqlDataAdapter(cmdStr, new System.Data.SqlClient.SqlConnection("server=.\\SQL2008;integrated security=true;database=master"));
            DataSet dt = new DataSet();
            dataAdaptr.Fill(dt);
            return dt;
        } 

        public static int updateData(string cmdStr)
        {
            using (SqlConnection connection = getConnection())
            {
                SqlCommand command = new SqlCommand(cmdStr, connection);            
                // getConnection always returns a new, closed connection, so this check always opens
                // it.
                if (connection.State != ConnectionState.Open)                
                    connection.Open();
                // This is the ADO.NET rows-affected count. It is -1 for statements other than INSERT,
                // UPDATE and DELETE.
                int rowChanged = command.ExecuteNonQuery();
                return rowChanged;
            }
        }

        public static int updateData(string cmdStr, Hashtable parameters)
        {
            using (SqlConnection connection = getConnection())
            {
                SqlCommand command = new SqlCommand(cmdStr, connection);
                // Keys must match the placeholder names in cmdStr, as in the getDataSet overload.
                foreach (object s in parameters.Keys)
                    command.Parameters.AddWithValue(s.ToString(), parameters[s]);
                if (connection.State != ConnectionState.Open)
                    connection.Open();
                int rowChanged = command.ExecuteNonQuery();
                return rowChanged;
            }
        }

        public static int updateDataFromMaster(string cmdStr)
        {
            // Targets master instead of the application database, for statements that must run at
            // server level.
            using (SqlConnection connection = new System.Data.SqlClient.SqlConnection("server=.\\SQL2008;integrated security=true;database=master"))
            {
                SqlCommand command = new SqlCommand(cmdStr, connection);
                if (connection.State != ConnectionState.Open)                
                    connection.Open();
                int rowChanged = command.ExecuteNonQuery();
                return rowChanged;
            }
        }
    }
}
