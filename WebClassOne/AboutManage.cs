using System;
using System.Data;

namespace WebClassOne
{
    // The back office's administrators (Admin_Infor) and its menu (Admin_channel).
    public class AboutManage
    {
        // Administrators whose name and whole MD5 match.
        public int SelectUsernameA(string username, string password)
        {
            return Db.Count("SELECT COUNT(*) FROM Admin_Infor WHERE AdminName=@name AND AdminPassword=@pass",
                "@name", username, "@pass", password);
        }

        // Records the time (as the page formats it) and address of a login.
        public int EditAdminLast(string username, string loginDate, string loginIp)
        {
            return Db.Execute("UPDATE Admin_Infor SET AdminLastLogin=@date, AdminLastLoginIP=@ip WHERE AdminName=@name",
                "@date", Convert.ToDateTime(loginDate), "@ip", loginIp, "@name", username);
        }

        // Columns by position: 1 name, 4 power, 5 channel codes.
        public DataSet AdminDet(string username, string tableName)
        {
            return Db.Fill(tableName, "SELECT * FROM Admin_Infor WHERE AdminName=@name", "@name", username);
        }

        // The menu's headings.
        public DataSet ChannelRepeaterP(string tableName)
        {
            return Db.Fill(tableName, "SELECT * FROM Admin_channel WHERE ChannelParent=0 ORDER BY ChannelOrder");
        }

        // The menu's entries under the headings.
        public DataSet ChannelRepeaterC(string tableName)
        {
            return Db.Fill(tableName, "SELECT * FROM Admin_channel WHERE ChannelParent<>0 ORDER BY ChannelOrder");
        }
    }
}
