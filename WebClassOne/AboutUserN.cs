/*
 * Maintains tUser accounts from the back end: filtered lists, an Excel export of the same list, an
 * existence check, insert, update, district rights and delete. UserList and UserList_Output share
 * the Where tail and Args, so both filter the same way.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using MiniExcelLibs;

namespace WebClassOne
{
    //后台维护的业委会网站操作员(tUser)
    public class AboutUserN
    {
        //有效("-1"或"1")或无效("0"),且区域权限含该区域(""为全部)
        const string Where = " FROM tUser WHERE bIsValid=@valid AND tUserDistrict LIKE @district ORDER BY iId";

        static object[] Args(string valid, string district)
        {
            // Any valid other than "0" becomes -1. The district is wrapped in %, so "" becomes
            // "%%" and matches every non-null tUserDistrict. Because rights are stored as *name*,
            // searching for a name finds the users who hold it.
            return new object[] { "@valid", valid == "0" ? 0 : -1, "@district", "%" + district + "%" };
        }

        public DataSet UserList(string tableName, string valid, string district)
        {
            return Db.Fill(tableName, "SELECT *" + Where, Args(valid, district));
        }

        //把列表写成<fileName>.xlsx,存到WebVote.UserList_Output所指目录
        public int UserList_Output(string tableName, string valid, string district, string sheetName, string fileName)
        {
            // The columns are renamed to Chinese headers, which become the sheet's column titles.
            DataTable table = Db.Fill(tableName, "SELECT tUserName AS 用户名, tNote AS 备注, tUserEmail AS 邮箱, tMobile AS 手机, "
                + "nUserPower AS 权限, tBuilding AS 楼盘" + Where, Args(valid, district)).Tables[0];
            // Path.Combine returns the configured value unchanged when it is an absolute path. A
            // relative value is placed under the application base directory.
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationSettings.AppSettings["WebVote.UserList_Output"]);
            // CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(folder);
            // overwriteFile replaces an existing file of the same name. The method reports 1
            // unless something throws.
            MiniExcel.SaveAs(Path.Combine(folder, fileName + ".xlsx"), table, sheetName: sheetName, overwriteFile: true);
            return 1;
        }

        public int AddUserExits(string username)
        {
            return Db.Count("SELECT COUNT(*) FROM tUser WHERE tUserName=@name", "@name", username);
        }

        public int AddWebUser(string username, string password, string userPassword, string passwordTip, string note,
            string email, string mobile, int power, int valid, string webModel, string houseModel)
        {
            return Db.Execute("INSERT INTO tUser (tUserName, tPassword, tUserPassword, tPasswordTip, tNote, tUserEmail, tMobile, "
                + "nUserPower, bIsValid, tUserWebModel, tHouseModel) VALUES (@name, @pass, @upass, @tip, @note, @email, @mobile, "
                + "@power, @valid, @web, @house)", "@name", username, "@pass", password, "@upass", userPassword, "@tip", passwordTip,
                "@note", note, "@email", email, "@mobile", mobile, "@power", power, "@valid", valid, "@web", webModel, "@house", houseModel);
        }

        public int EditWebUser(string username, string password, string userPassword, string passwordTip, string email, string note,
            string mobile, int power, int id, int valid, string houseModel, string webModel, string buildingCode, string building)
        {
            return Db.Execute("UPDATE tUser SET tPassword=@pass, tUserPassword=@upass, tPasswordTip=@tip, tUserEmail=@email, "
                + "tNote=@note, tMobile=@mobile, nUserPower=@power, bIsValid=@valid, tHouseModel=@house, tUserWebModel=@web, "
                + "tBuildingCode=@code, tBuilding=@building WHERE iId=@id", "@pass", password, "@upass", userPassword,
                "@tip", passwordTip, "@email", email, "@note", note, "@mobile", mobile, "@power", power, "@valid", valid,
                "@house", houseModel, "@web", webModel, "@code", buildingCode, "@building", building, "@id", id);
        }

        //区域权限按"*名称*"逐项保存
        public int EditUserDistrict(int id, string district)
        {
            return Db.Execute("UPDATE tUser SET tUserDistrict=@district WHERE iId=@id", "@district", district, "@id", id);
        }

        public int DelUser(int id)
        {
            return Db.Execute("DELETE FROM tUser WHERE iId=@id", "@id", id);
        }

        public DataSet UserEdit(int id, string tableName)
        {
            return Db.Fill(tableName, "SELECT * FROM tUser WHERE iId=@id", "@id", id);
        }

        public DataSet WebModelList(string tableName)
        {
            return Db.Fill(tableName, "SELECT * FROM tWebModel ORDER BY iId");
        }
    }
}
