/*
 * Runs SQL Server queries and stored procedures through SqlClient using a single stored connection
 * string. Each method opens its own connection, builds a text or stored-procedure command, runs
 * it, and closes the connection in a finally block, so no connection is held between calls. The
 * connection string is the only shared state, and it must be set through the constructor or
 * ConnectionString before any call. When it is empty, the non-query methods do nothing, the
 * integer methods return -1 and the data methods return null. Stored-procedure methods take their
 * parameters as a list of string name/value pairs.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

namespace WELVILIA
{
    class DBManager
    {
        #region Properties
        /// <summary>
        /// Every query method reads this field, and string.Empty is the unconfigured state each of
        /// them checks before opening a connection.
        /// </summary>
        private string m_DBConnectionString = string.Empty;
        public string ConnectionString
        {
            set
            {
                m_DBConnectionString = value;
            }
            get
            {
                return m_DBConnectionString;
            }
        }
        #endregion

        public DBManager()
        {

        }

        /// <summary>
        /// Setting the connection string here lets the query methods run right away; the
        /// parameterless constructor leaves it empty until ConnectionString is assigned.
        /// </summary>
        public DBManager(string DBConnectionString)
        {
            m_DBConnectionString = DBConnectionString;
        }

        public void ExecuteNonQuery(string strQuery)
        {
            // Created before the try so that finally can close it on every path; the same pattern
            // in each method below means no connection outlives a call.
            SqlConnection objSqlConnection = new SqlConnection();
            try
            {
                // With no connection string the query is skipped, and the caller gets neither an
                // error nor any sign that nothing ran.
                if (m_DBConnectionString != string.Empty)
                {
                    objSqlConnection.ConnectionString = m_DBConnectionString;
                    objSqlConnection.Open();

                    SqlCommand objSqlCommand = new SqlCommand();
                    objSqlCommand.Connection = objSqlConnection;
                    objSqlCommand.CommandType = CommandType.Text;
                    // strQuery is sent as the command text exactly as given, so any values must
                    // already be written into the SQL string.
                    objSqlCommand.CommandText = strQuery;
                    objSqlCommand.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                objSqlConnection.Close();
            }
        }

        /// <summary>
        /// Runs a stored procedure only for its side effects; a null pList runs it with no
        /// parameters.
        /// </summary>
        public void ExecuteNonQueryFromSP(string strSPName, List<KeyValuePair<string, string>> pList)
        {
            SqlConnection objSqlConnection = new SqlConnection();
            try
            {
                if (m_DBConnectionString != string.Empty)
                {
                    objSqlConnection.ConnectionString = m_DBConnectionString;
                    objSqlConnection.Open();

                    SqlCommand objSqlCommand = new SqlCommand(strSPName, objSqlConnection);
                    objSqlCommand.Connection = objSqlConnection;
                    objSqlCommand.CommandType = CommandType.StoredProcedure;

                    if (pList != null)
                    {
                        foreach (KeyValuePair<string, string> item in pList)
                        {
                            // AddWithValue infers the parameter type from the value, so every
                            // parameter goes to the server as a string (nvarchar) and is converted
                            // to the procedure's declared type there.
                            objSqlCommand.Parameters.AddWithValue(item.Key, item.Value);
                        }
                    }

                    objSqlCommand.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                objSqlConnection.Close();
            }
        }

        public int ExecuteReturnValueQueryFromSP(string strSPName, List<KeyValuePair<string, string>> pList)
        {
            SqlConnection objSqlConnection = new SqlConnection();
            try
            {
                if (m_DBConnectionString == string.Empty)
                {
                    // -1 signals that no connection string was set; the finally block still runs
                    // and closes the connection, which was never opened.
                    return -1;
                }

                objSqlConnection.ConnectionString = m_DBConnectionString;
                objSqlConnection.Open();

                SqlCommand objSqlCommand = new SqlCommand(strSPName, objSqlConnection);
                objSqlCommand.Connection = objSqlConnection;
                objSqlCommand.CommandType = CommandType.StoredProcedure;

                if (pList != null)
                {
                    foreach (KeyValuePair<string, string> item in pList)
                    {
                        objSqlCommand.Parameters.AddWithValue(item.Key, item.Value);
                    }
                }

                // Added after the caller's parameters and marked as ReturnValue, so it receives
                // the procedure's RETURN status; it is read back below under the same
                // "ReturnValue" name.
                SqlParameter returnValue = new SqlParameter("ReturnValue", SqlDbType.Int, 4);
                returnValue.Direction = ParameterDirection.ReturnValue;
                objSqlCommand.Parameters.Add(returnValue);
                
                objSqlCommand.ExecuteNonQuery();

                // The value is filled in only after ExecuteNonQuery completes; the int cast
                // matches the SqlDbType.Int declared above.
                return (int)objSqlCommand.Parameters["ReturnValue"].Value;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                objSqlConnection.Close();
            }
        }

        

        /// <summary>
        /// Runs a text query that is expected to yield a single integer, such as a COUNT, and
        /// returns column 0 of the first row.
        /// </summary>
        public int GetDataCount(string strQuery)
        {
            SqlConnection objSqlConnection = new SqlConnection();
            SqlDataReader objSqlDataReader = null;
            try
            {
                if (m_DBConnectionString == string.Empty)
                {
                    return -1;
                }

                objSqlConnection.ConnectionString = m_DBConnectionString;
                objSqlConnection.Open();

                SqlCommand objSqlCommand = new SqlCommand();
                objSqlCommand.Connection = objSqlConnection;
                objSqlCommand.CommandType = CommandType.Text;
                objSqlCommand.CommandText = strQuery;
                objSqlDataReader = objSqlCommand.ExecuteReader();
                // Only the first row is read, so the query must return at least one row whose
                // first column is an Int32; otherwise the indexer or the cast throws.
                objSqlDataReader.Read();
                return (Int32)objSqlDataReader[0];
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // The reader is closed before the connection. It is still null if the connection
                // string was empty or the command failed before executing.
                if (objSqlDataReader != null)
                {
                    objSqlDataReader.Close();
                }
                objSqlConnection.Close();
            }
        }

        public DataSet GetDataSet(string strQuery)
        {
            DataSet objDataSet = new DataSet();
            SqlConnection objSqlConnection = new SqlConnection();
            try
            {
                if (m_DBConnectionString == string.Empty)
                {
                    // An unconfigured connection gives null rather than an empty DataSet, so
                    // callers must check the result for null.
                    return null;
                }

                objSqlConnection.ConnectionString = m_DBConnectionString;
                objSqlConnection.Open();

                SqlCommand objSqlCommand = new SqlCommand();
                objSqlCommand.Connection = objSqlConnection;
                objSqlCommand.CommandType = CommandType.Text;
                objSqlCommand.CommandText = strQuery;

                SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter();
                objSqlDataAdapter.SelectCommand = objSqlCommand;
                // The connection is already open, so Fill leaves it open for finally to close.
                // Fill adds one table per result set, named Table, Table1 and so on.
                objSqlDataAdapter.Fill(objDataSet);

                return objDataSet;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                objSqlConnection.Close();
            }
        }

        public DataSet GetDataSet(string strQuery, string strDataSetName)
        {
            DataSet objDataSet = new DataSet();
            SqlConnection objSqlConnection = new SqlConnection();
            try
            {
                if (m_DBConnectionString == string.Empty)
                {
                    return null;
                }

                objSqlConnection.ConnectionString = m_DBConnectionString;
                objSqlConnection.Open();

                SqlCommand objSqlCommand = new SqlCommand();
                objSqlCommand.Connection = objSqlConnection;
                objSqlCommand.CommandType = CommandType.Text;
                objSqlCommand.CommandText = strQuery;

                SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter();
                objSqlDataAdapter.SelectCommand = objSqlCommand;
                // The first result table gets strDataSetName as its name instead of the default
                // Table, so callers can look it up by that name.
                objSqlDataAdapter.Fill(objDataSet, strDataSetName);

                return objDataSet;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                objSqlConnection.Close();
            }
        }

        public DataTable GetDataTable(string strQuery)
        {
            DataSet objDataSet = new DataSet();
            SqlConnection objSqlConnection = new SqlConnection();
            try
            {
                if (m_DBConnectionString == string.Empty)
                {
                    return null;
                }

                objSqlConnection.ConnectionString = m_DBConnectionString;
                objSqlConnection.Open();

                SqlCommand objSqlCommand = new SqlCommand();
                objSqlCommand.Connection = objSqlConnection;
                objSqlCommand.CommandType = CommandType.Text;
                objSqlCommand.CommandText = strQuery;

                SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter();
                objSqlDataAdapter.SelectCommand = objSqlCommand;
                objSqlDataAdapter.Fill(objDataSet);

                // Only the first result set is returned, so the query must produce at least one,
                // or Tables[0] throws.
                return objDataSet.Tables[0];
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                objSqlConnection.Close();
            }
        }

        public DataTable GetDataTableFromSP(string strSPName, List<KeyValuePair<string, string>> pList)
        {
            DataSet objDataSet = new DataSet();
            SqlConnection objSqlConnection = new SqlConnection();
            try
            {
                if (m_DBConnectionString == string.Empty)
                {
                    return null;
                }

                objSqlConnection.ConnectionString = m_DBConnectionString;
                objSqlConnection.Open();

                // The command is bound to the connection through its constructor, so no separate
                // Connection assignment is needed.
                SqlCommand objSqlCommand = new SqlCommand(strSPName, objSqlConnection);
                objSqlCommand.CommandType = CommandType.StoredProcedure;

                if (pList != null)
                {
                    foreach (KeyValuePair<string, string> item in pList)
                    {
                        objSqlCommand.Parameters.AddWithValue(item.Key, item.Value);
                    }
                }

                SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter();
                objSqlDataAdapter.SelectCommand = objSqlCommand;
                objSqlDataAdapter.Fill(objDataSet);

                // Works like GetDataTable but for a stored procedure, with the same
                // string-parameter rules as the other stored-procedure methods.
                return objDataSet.Tables[0];
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                objSqlConnection.Close();
            }
        }
    }
}
