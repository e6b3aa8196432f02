/*
 * Data helpers used by the WebClassOne classes. Each call opens its own MySQL connection from the
 * WebVote.ConnectionString app setting and builds a command from name/value pairs. It runs the
 * command and disposes the connection before returning. Fill returns a DataSet holding the named
 * table and Execute returns the affected row count. Scalar returns the first column of the first
 * row, which Count and Text convert.
 */
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace WebClassOne
{
    //数据层语句:每次各开连接,取值都用参数
    internal static class Db
    {
        static string ConnectionString
        {
            get { return ConfigurationSettings.AppSettings["WebVote.ConnectionString"]; }
        }

        static MySqlCommand Command(MySqlConnection conn, string sql, object[] args)
        {
            MySqlCommand cmd = new MySqlCommand(sql, conn);
            // Pairs are read two at a time, and a trailing name with no value is skipped. A null
            // value is bound as DBNull so that the parameter still exists; for example, ("@id",
            // null) binds @id to NULL.
            for (int i = 0; i + 1 < args.Length; i += 2)
                cmd.Parameters.AddWithValue((string)args[i], args[i + 1] ?? System.DBNull.Value);
            return cmd;
        }

        //args:名称,值,名称,值,...
        public static DataSet Fill(string tableName, string sql, params object[] args)
        {
            DataSet ds = new DataSet();
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            using (MySqlDataAdapter da = new MySqlDataAdapter(Command(conn, sql, args)))
                da.Fill(ds, tableName);
            return ds;
        }

        public static int Execute(string sql, params object[] args)
        {
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                conn.Open();
                return Command(conn, sql, args).ExecuteNonQuery();
            }
        }

        public static object Scalar(string sql, params object[] args)
        {
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                conn.Open();
                return Command(conn, sql, args).ExecuteScalar();
            }
        }

        public static int Count(string sql, params object[] args)
        {
            // Convert.ToInt32 turns a null result (no row) into 0 but throws on a SQL NULL
            // (DBNull).
            return System.Convert.ToInt32(Scalar(sql, args));
        }

        public static string Text(string sql, params object[] args)
        {
            object o = Scalar(sql, args);
            return o == null || o == System.DBNull.Value ? "" : o.ToString();
        }
    }
}
