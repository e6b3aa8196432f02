/*
 * Handles repair requests: a request row, then a log of handling entries, each of which may have a
 * file in tRepairPicList. To attach a file, insert the log entry, get its id back with
 * Get_RepairLogId, then insert the file row with that id.
 */
using System.Data;

namespace WebClassOne
{
    //报修单(新建,业主关闭后为完成)、处理记录及其媒体文件
    public class AboutRepair
    {
        public int RepairRequest_Insert(string buildingCode, string building, string unitNo, string code, string content,
            string createOper, string createDate, string solve, string mobile, string relation)
        {
            return Db.Execute("INSERT INTO tRepairRequest (tBuildingCode, tBuilding, tUnitNo, tCode, tContent, tCreateOper, dCreateDate, tSolve, tMobile, tRelation)"
                + " VALUES (@bc, @b, @u, @code, @c, @o, @d, @s, @m, @r)",
                "@bc", buildingCode, "@b", building, "@u", unitNo, "@code", code, "@c", content, "@o", createOper,
                "@d", createDate, "@s", solve, "@m", mobile, "@r", relation);
        }

        //楼盘某状态的报修单:管理员(-1)看全部,其他人只看自己名下的;条件为空则不限
        public DataSet RepairRequest_List(string tableName, string buildingCode, string name, string manager, string status, string unitNo)
        {
            // A manager of "-1" shows every creator. Otherwise name is wrapped in %, so an empty
            // name matches any non-null creator. An empty unitNo drops the unit filter. Ties on
            // creation date fall back to the newest id.
            return Db.Fill(tableName, "SELECT * FROM tRepairRequest WHERE tBuildingCode=@bc AND tStatus=@st"
                + " AND (@man='-1' OR tCreateOper LIKE @name) AND (@u='' OR tUnitNo=@u) ORDER BY dCreateDate DESC, iId DESC",
                "@bc", buildingCode, "@st", status, "@man", manager, "@name", "%" + name + "%", "@u", unitNo);
        }

        public DataSet RepairRequest_Detail(string id)
        {
            return Db.Fill("tRepairRequest", "SELECT * FROM tRepairRequest WHERE iId=@id", "@id", id);
        }

        //业主关闭报修单并评分
        public int RepairRequest_Update(string id, string score)
        {
            // Sets 完成 whatever the current status is.
            return Db.Execute("UPDATE tRepairRequest SET tStatus='完成', tScore=@s WHERE iId=@id", "@s", score, "@id", id);
        }

        //type:0文字,1照片,2视频,3音频
        public int RepairLog_Insert(string requestId, string inputOper, string inputDate, string relation, string content, string type)
        {
            return Db.Execute("INSERT INTO tRepairLog (iRepairRequestId, tInputOper, dInputDate, tRelation, tContent, nType) VALUES (@r, @o, @d, @rel, @c, @t)",
                "@r", requestId, "@o", inputOper, "@d", inputDate, "@rel", relation, "@c", content, "@t", type);
        }

        public string Get_RepairLogId(string requestId, string inputOper, string inputDate, string content)
        {
            // Finds the entry just written by matching the same request, operator, date and
            // content. MAX(iId) takes the newest when identical entries exist, so pass exactly the
            // values given to RepairLog_Insert.
            return Db.Text("SELECT MAX(iId) FROM tRepairLog WHERE iRepairRequestId=@r AND tInputOper=@o AND dInputDate=@d AND tContent=@c",
                "@r", requestId, "@o", inputOper, "@d", inputDate, "@c", content);
        }

        public DataSet RepairLog_List(string tableName, string requestId)
        {
            return Db.Fill(tableName, "SELECT * FROM tRepairLog WHERE iRepairRequestId=@r ORDER BY dInputDate, iId", "@r", requestId);
        }

        public int RepairPicList_Insert(string requestId, string logId, string picPath)
        {
            return Db.Execute("INSERT INTO tRepairPicList (iRepairRequestId, iRepairLogId, tPicPath) VALUES (@r, @l, @p)",
                "@r", requestId, "@l", logId, "@p", picPath);
        }

        //处理记录所带文件的链接,没有则为""
        public string Get_RepairPic_PicPath(string logId)
        {
            // Takes the oldest file by id when an entry has several.
            return Db.Text("SELECT tPicPath FROM tRepairPicList WHERE iRepairLogId=@l ORDER BY iId LIMIT 1", "@l", logId);
        }
    }
}
