/*
 * Checks an administrator's current password and then overwrites it. SelectUsernameA counts
 * Admin_Infor rows that match both name and password, and EditPass replaces the password for that
 * name. Both send the password text unchanged, so the caller passes it already hashed.
 */
namespace WebClassOne
{
    //管理员修改自己的密码(Admin_Infor,完整MD5)
    public class AboutAdminD
    {
        public int SelectUsernameA(string username, string password)
        {
            return Db.Count("SELECT COUNT(*) FROM Admin_Infor WHERE AdminName=@name AND AdminPassword=@pass",
                "@name", username, "@pass", password);
        }

        public int EditPass(string username, string password)
        {
            return Db.Execute("UPDATE Admin_Infor SET AdminPassword=@pass WHERE AdminName=@name",
                "@pass", password, "@name", username);
        }
    }
}
