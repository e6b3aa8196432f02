/*
 * Checks a site user's login against tUser, records the login time, and reads the user row and the
 * message count.
 */
using System.Data;

namespace WebClassOne
{
    //业委会网站的系统用户(tUser)
    public class AboutLogin
    {
        //用户名和中间16位MD5相符的用户数;相符则记录登录时间
        public int UsernameCount(string username, string password, string loginDate)
        {
            int count = Db.Count("SELECT COUNT(*) FROM tUser WHERE tUserName=@name AND tUserPassword=@pass",
                "@name", username, "@pass", password);
            // Only an exact single match counts as a login and gets dLastLogin updated. With zero
            // or several matches nothing is updated, and the caller sees the count.
            if (count == 1)
                Db.Execute("UPDATE tUser SET dLastLogin=@date WHERE tUserName=@name", "@date", loginDate, "@name", username);
            return count;
        }

        public DataSet UsernameDet(string username, string tableName)
        {
            return Db.Fill(tableName, "SELECT * FROM tUser WHERE tUserName=@name", "@name", username);
        }

        //用户待读的消息数
        public int MessageExits(string username)
        {
            return Db.Count("SELECT COUNT(*) FROM tMessage WHERE tUserName=@name", "@name", username);
        }
    }
}
