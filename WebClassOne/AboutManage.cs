/*
 * Serves the admin back end. It checks passwords and stamps the last login in Admin_Infor, and
 * reads the menu tree from Admin_channel as top-level rows and child rows.
 */
using System;
using System.Data;

namespace WebClassOne
{
    //后台管理员(Admin_Infor)及后台菜单(Admin_channel)
    public class AboutManage
    {
        //用户名和完整MD5相符的管理员数
        public int SelectUsernameA(string username, string password)
        {
            return Db.Count("SELECT COUNT(*) FROM Admin_Infor WHERE AdminName=@name AND AdminPassword=@pass",
                "@name", username, "@pass", password);
        }

        //记录登录时间(按页面的格式)和IP
        public int EditAdminLast(string username, string loginDate, string loginIp)
        {
            // loginDate is converted to a DateTime here, so text that Convert.ToDateTime cannot
            // parse throws before the update runs.
            return Db.Execute("UPDATE Admin_Infor SET AdminLastLogin=@date, AdminLastLoginIP=@ip WHERE AdminName=@name",
                "@date", Convert.ToDateTime(loginDate), "@ip", loginIp, "@name", username);
        }

        //按列序号:1用户名,4权限,5栏目代码
        public DataSet AdminDet(string username, string tableName)
        {
            return Db.Fill(tableName, "SELECT * FROM Admin_Infor WHERE AdminName=@name", "@name", username);
        }

        //菜单的一级栏目
        public DataSet ChannelRepeaterP(string tableName)
        {
            return Db.Fill(tableName, "SELECT * FROM Admin_channel WHERE ChannelParent=0 ORDER BY ChannelOrder");
        }

        //一级栏目下的菜单项
        public DataSet ChannelRepeaterC(string tableName)
        {
            // Returns every child item of every top-level entry in one set, in ChannelOrder.
            // ChannelParent tells which parent each row belongs to.
            return Db.Fill(tableName, "SELECT * FROM Admin_channel WHERE ChannelParent<>0 ORDER BY ChannelOrder");
        }
    }
}
