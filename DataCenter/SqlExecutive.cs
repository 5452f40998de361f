/*
 * Runs SQL text handed in whole by callers against SQLite. The connection string comes from Conn,
 * except for one ExeBool overload that takes its own. Results come back as a filled DataSet, a
 * changed-or-not flag, an affected-row count, or a single scalar value. Nothing here adds
 * parameters or splits statements, so any text the caller builds is executed as given.
 */
using System;
using System.Data.SQLite;
using System.Data;

namespace DataCenter
{
    /// <summary>
    /// Every call opens its own connection and closes it when it ends, failed or not. ExeDataSet
    /// passes errors on to its caller; the other calls show failures only through the return value.
    /// </summary>
    public class SqlExecutive
    {
        /// <summary>
        /// SQLite执行对应的查询
        /// </summary>
        public static DataSet ExeDataSet(string sSQL)
        {
            SQLiteConnection conn = null;
            SQLiteDataAdapter adapter = null;
            try
            {
                conn = new SQLiteConnection(Conn.WangExtractionConnStr);
                // A newly built connection starts Closed, so this check always leads to Open.
                if (conn.State == ConnectionState.Closed)
                    conn.Open();
                adapter = new SQLiteDataAdapter(sSQL, conn);
                DataSet ds = new DataSet();
                // Fill adds one table per result set the SQL returns; WangList always reads
                // Tables[0].
                adapter.Fill(ds);
                return ds;
            }
            finally
            {
                // Any error, whether opening or running the query, goes on to the caller.
                if (adapter != null)
                    adapter.Dispose();
                // Runs after the return value is computed, so the DataSet is already filled when
                // the connection closes.
                if (conn != null)
                    conn.Close();
            }
        }

        /// <summary>
        /// SQLite执行对应的插入、修改、删除
        /// </summary>
        public static bool ExeBool(string sSQL)
        {
            SQLiteConnection conn = null;
            SQLiteCommand cmd = null;
            try
            {
                conn = new SQLiteConnection(Conn.WangExtractionConnStr);
                if (conn.State == ConnectionState.Closed)
                    conn.Open();
                cmd = new SQLiteCommand(sSQL, conn);
                int iRow = cmd.ExecuteNonQuery();
                // A statement that runs but changes no rows, such as a DELETE on an empty table,
                // also gives false. Callers cannot tell that apart from an error.
                if (iRow > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                // Every exception, including a failure to open the database, is turned into false.
                return false;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
                if (conn != null)
                    conn.Close();
            }
        }

        /// <summary>
        /// SQLite执行对应的插入、修改、删除
        /// </summary>
        public static bool ExeBool(string sSQL ,string connstr)
        {
            SQLiteConnection conn = null;
            SQLiteCommand cmd = null;
            try
            {
                // Uses the caller's connection string instead of Conn. InsertDataToNewFile uses
                // this to write to a different database file.
                conn = new SQLiteConnection(connstr);
                if (conn.State == ConnectionState.Closed)
                    conn.Open();
                cmd = new SQLiteCommand(sSQL, conn);
                int iRow = cmd.ExecuteNonQuery();
                if (iRow > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
                if (conn != null)
                    conn.Close();
            }
        }

        /// <summary>
        /// SQLite执行对应的插入、修改、删除
        /// </summary>
        public static int ExeInt(string sSQL)
        {
            SQLiteConnection conn = null;
            SQLiteCommand cmd = null;
            try
            {
                conn = new SQLiteConnection(Conn.WangExtractionConnStr);
                if (conn.State == ConnectionState.Closed)
                    conn.Open();
                cmd = new SQLiteCommand(sSQL, conn);
                // For text holding several statements, as AddDate builds, the count covers the
                // rows changed by all of them.
                return cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                // An error returns 0, the same value as a statement that changed nothing.
                return 0;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
                if (conn != null)
                    conn.Close();
            }
        }

        /// <summary>
        /// SQLite执行对应的查询，返回单个值
        /// </summary>
        public static object ExeObject(string sSQL)
        {
            SQLiteConnection conn = null;
            SQLiteCommand cmd = null;
            try
            {
                conn = new SQLiteConnection(Conn.WangExtractionConnStr);
                if (conn.State == ConnectionState.Closed)
                    conn.Open();
                //利用命令
                cmd = new SQLiteCommand(sSQL, conn);
                //返回字段中的数据
                return cmd.ExecuteScalar();
            }
            catch (Exception)
            {
                // Failure also returns null, so callers treat an error the same as an empty
                // result.
                return null;
            }
            finally
            {
                //关闭命令和连接
                if (cmd != null)
                    cmd.Dispose();
                if (conn != null)
                    conn.Close();
            }
        }
    }
}
