using System.Data;

namespace WebClassOne
{
    // The committee site's system users (tUser).
    public class AboutLogin
    {
        // Users whose name and middle MD5 match; a match records the login time.
        public int UsernameCount(string username, string password, string loginDate)
        {
            int count = Db.Count("SELECT COUNT(*) FROM tUser WHERE tUserName=@name AND tUserPassword=@pass",
                "@name", username, "@pass", password);
            if (count == 1)
                Db.Execute("UPDATE tUser SET dLastLogin=@date WHERE tUserName=@name", "@date", loginDate, "@name", username);
            return count;
        }

        public DataSet UsernameDet(string username, string tableName)
        {
            return Db.Fill(tableName, "SELECT * FROM tUser WHERE tUserName=@name", "@name", username);
        }

        // Messages waiting for the user.
        public int MessageExits(string username)
        {
            return Db.Count("SELECT COUNT(*) FROM tMessage WHERE tUserName=@name", "@name", username);
        }
    }
}
