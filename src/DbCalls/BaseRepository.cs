/*
 * Wraps Dapper calls in helpers that each open a new SqlConnection, run a stored procedure or SQL
 * text, and close the connection again. At construction three connection strings are read from
 * configuration: the one named by the subclass, "AuditTrial" and "LoginDb". Most helpers use the
 * first. One internal helper uses the audit string and two UserMngmt helpers use LoginDb. The
 * helpers handle errors in two ways: some log and return default (null for reference types),
 * others log and rethrow, so a caller has to know which kind it is using.
 */
using Dapper;
using log4net;
using Shared.Helper;
using System;
using System.Configuration;
using System.Data.SqlClient;

namespace Shared.DbCalls
{
    public class BaseRepository
    {
        protected readonly string ConnectionString;
        private readonly string AuditTrailConnectionString;
        private readonly string UserMngmtConnectionString;
        /// <summary>
        /// ExecuteWithSingleOuput&lt;T&gt; and ExecuteAsQuery log through Helper.Logger rather than
        /// this field.
        /// </summary>
        ILog Logger = LogManager.GetLogger(typeof(BaseRepository));
        public BaseRepository(string name)
        {
            // With the null-conditional operator, a missing entry leaves the string null instead
            // of failing here. The problem then shows up only when a helper tries to open a
            // connection.
            ConnectionString = ConfigurationManager.ConnectionStrings[name]?.ConnectionString;
            AuditTrailConnectionString= ConfigurationManager.ConnectionStrings["AuditTrial"]?.ConnectionString;
            UserMngmtConnectionString= ConfigurationManager.ConnectionStrings["LoginDb"]?.ConnectionString;
        }
        /// <summary>
        /// T is the row type and T1 is the type returned. The IEnumerable&lt;T&gt; from Query is
        /// cast through object to T1, so T1 must be something that sequence can be cast to, such as
        /// IEnumerable&lt;T&gt;. A failed cast happens inside the try, so it is logged and gives
        /// default(T1). With buffered set to true, all rows are read before the connection closes.
        /// </summary>
        public T1 ExecuteWithListOuput<T, T1>(string spName, DynamicParameters parameters)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                try
                {
                    connection.Open();
                    return (T1)(object)connection.Query<T>(spName, parameters, null, true, commandType: System.Data.CommandType.StoredProcedure);
                }
                catch (Exception e)
                {
                    Logger.Error("Error", e);
                    return default(T1);
                }
                finally
                {
                    // The connection is closed here before the using statement disposes it.
                    // Closing a connection that is already closed has no effect.
                    connection.Close();
                    
                }
            }

        }

      
        /// <summary>
        /// Maps the first row to T, or returns default(T) when the procedure returns no rows.
        /// Errors are logged and then rethrown to the caller.
        /// </summary>
        public T ExecuteSp<T>(string spName, DynamicParameters parameters)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                try
                {
                    connection.Open();
                    return connection.QueryFirstOrDefault<T>(spName, parameters, commandType: System.Data.CommandType.StoredProcedure);
                }
                catch (Exception e)
                {
                    Logger.Error("Error", e);
                    throw e;
                }
                finally
                {
                    connection.Close();
                   
                }
            }

        }
        /// <summary>
        /// The non-generic Query returns dynamic rows. That sequence is cast through object to T,
        /// so T must accept it, for example IEnumerable&lt;dynamic&gt; or object. Errors are logged
        /// and rethrown.
        /// </summary>
        public T InsertOrUpdateSP<T>(string spName, DynamicParameters parameters)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                try
                {
                    connection.Open();
                    return (T)(object)connection.Query(spName, parameters, null, true, commandType: System.Data.CommandType.StoredProcedure);
                }
                catch (Exception e)
                {
                    Logger.Error("Error", e);
                    throw e;
                }
                finally
                {
                    connection.Close();
                    
                }
            }

        }

        /// <summary>
        /// Runs the procedure for its side effects only; any rows it returns are read and thrown
        /// away. Errors are logged and rethrown.
        /// </summary>
        public void InsertOrUpdateSP(string spName, DynamicParameters parameters)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                try
                {
                    connection.Open();
                    connection.Query(spName, parameters, null, true, commandType: System.Data.CommandType.StoredProcedure);
                    return;
                }
                catch (Exception e)
                {
                    Logger.Error("Error", e);
                    throw e;
                }
                finally
                {
                    connection.Close();
                }
            }

        }

        /// <summary>
        /// When isSingleRecord is true, this returns the first row mapped to T, or null if there
        /// are no rows. Errors are logged through Helper.Logger and give null rather than an
        /// exception.
        /// </summary>
        public T ExecuteWithSingleOuput<T>(string spName, DynamicParameters parameters, bool isSingleRecord = true) where T : class
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                try
                {
                    connection.Open();
                    return isSingleRecord ?
                                connection.QueryFirstOrDefault<T>(spName, parameters, commandType: System.Data.CommandType.StoredProcedure) :
                                (T)(object)connection.Query<T>(spName, parameters, null, true, commandType: System.Data.CommandType.StoredProcedure);

                }
                catch (Exception e)
                {
                    Helper.Logger.Error("SqlException", e);
                    return default(T);
                }
                finally
                {
                    connection.Close();
                   
                }
            }
        }

        /// <summary>
        /// The text runs as a plain SQL statement (CommandType.Text) with no parameters. Errors are
        /// logged and give null.
        /// </summary>
        public T ExecuteAsQuery<T>(string selectStatement) where T : class
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                try
                {
                    connection.Open();
                    return (T)(object)connection.Query<T>(selectStatement, (object)null, null, true, commandType: System.Data.CommandType.Text);
                }
                catch (Exception e)
                {
                    Helper.Logger.Error("SqlException", e);
                    return default(T);
                }
                finally
                {
                    connection.Close();
                  
                }
            }
        }

        /// <summary>
        /// This is an internal void overload with the same name as the generic helper, and
        /// AuditTrial calls it. It targets the AuditTrial connection string and uses Execute, which
        /// returns no rows. Errors are logged and swallowed.
        /// </summary>
        internal void ExecuteWithSingleOuput(string spName, DynamicParameters parameters)
        {
            using (SqlConnection connection = new SqlConnection(AuditTrailConnectionString))
            {
                try
                {
                    connection.Open();
                    connection.Execute(spName, parameters, commandType: System.Data.CommandType.StoredProcedure);
                    return;

                }
                catch (Exception e)
                {
                    Logger.Error("SqlException", e);
                    return;
                }
                finally
                {
                    connection.Close();
                   
                }
            }
        }

        /// <summary>
        /// Runs against LoginDb. Errors are logged and rethrown.
        /// </summary>
        public void InsertOrUpdateSPUserMngmt(string spName, DynamicParameters parameters)
        {
            using (SqlConnection connection = new SqlConnection(UserMngmtConnectionString))
            {
                try
                {
                    connection.Open();
                    connection.Execute(spName, parameters, commandType: System.Data.CommandType.StoredProcedure);
                    return;
                }
                catch (Exception e)
                {
                    Logger.Error("SqlException", e);
                    throw e;
                }
                finally
                {
                    connection.Close();
                }
            }

        }

        /// <summary>
        /// Behaves like ExecuteWithListOuput, including the cast to T1 and null on error, but runs
        /// against the LoginDb connection string.
        /// </summary>
        public T1 ExecuteWithListOuputUserMngmt<T, T1>(string spName, DynamicParameters parameters)
        {
            using (SqlConnection connection = new SqlConnection(UserMngmtConnectionString))
            {
                try
                {
                    connection.Open();
                    return (T1)(object)connection.Query<T>(spName, parameters, null, true, commandType: System.Data.CommandType.StoredProcedure);
                }
                catch (Exception e)
                {
                    Logger.Error("Error", e);
                    return default(T1);
                }
                finally
                {
                    connection.Close();

                }
            }

        }
    }
}
