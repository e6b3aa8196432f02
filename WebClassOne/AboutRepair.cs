using System.Data;

namespace WebClassOne
{
    // Repair requests (新建 until the owner closes them, then 完成), their log and the log's media files.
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

        // A building's requests in a status: a manager (-1) sees all, others those made under the name; empty conditions are left out.
        public DataSet RepairRequest_List(string tableName, string buildingCode, string name, string manager, string status, string unitNo)
        {
            return Db.Fill(tableName, "SELECT * FROM tRepairRequest WHERE tBuildingCode=@bc AND tStatus=@st"
                + " AND (@man='-1' OR tCreateOper LIKE @name) AND (@u='' OR tUnitNo=@u) ORDER BY dCreateDate DESC, iId DESC",
                "@bc", buildingCode, "@st", status, "@man", manager, "@name", "%" + name + "%", "@u", unitNo);
        }

        public DataSet RepairRequest_Detail(string id)
        {
            return Db.Fill("tRepairRequest", "SELECT * FROM tRepairRequest WHERE iId=@id", "@id", id);
        }

        // The owner closes the request with a rating.
        public int RepairRequest_Update(string id, string score)
        {
            return Db.Execute("UPDATE tRepairRequest SET tStatus='完成', tScore=@s WHERE iId=@id", "@s", score, "@id", id);
        }

        // type: 0 text, 1 photo, 2 video, 3 audio.
        public int RepairLog_Insert(string requestId, string inputOper, string inputDate, string relation, string content, string type)
        {
            return Db.Execute("INSERT INTO tRepairLog (iRepairRequestId, tInputOper, dInputDate, tRelation, tContent, nType) VALUES (@r, @o, @d, @rel, @c, @t)",
                "@r", requestId, "@o", inputOper, "@d", inputDate, "@rel", relation, "@c", content, "@t", type);
        }

        public string Get_RepairLogId(string requestId, string inputOper, string inputDate, string content)
        {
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

        // The link of a log entry's file ("" when it has none).
        public string Get_RepairPic_PicPath(string logId)
        {
            return Db.Text("SELECT tPicPath FROM tRepairPicList WHERE iRepairLogId=@l ORDER BY iId LIMIT 1", "@l", logId);
        }
    }
}
