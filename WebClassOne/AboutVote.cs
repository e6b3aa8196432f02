/*
 * Data access for the owners' portal and its back end: buildings, owners, units, three code
 * tables, document classes and statuses, documents with their PDF and picture attachments,
 * questionnaires and votes. Flags use -1 for set, as in Get_Owner_Manager and the bWuYe filter.
 * Owner_List is the one stateful method: it fills sProperty, sManager and sUserPower, which
 * callers then read from the same instance. Date and Num turn page text into typed parameters,
 * giving null or 0 for text that does not parse.
 */
using System.Data;

namespace WebClassOne
{
    //楼盘、业主、房号、代码表及文件
    public class AboutVote
    {
        //登录名(手机号)和密码相符的业主
        public DataSet Owner_Detail(string tableName, string login, string password)
        {
            // Several rows come back if the same mobile and password are stored for more than one
            // owner, such as owners in different units.
            return Db.Fill(tableName, "SELECT * FROM tOwner WHERE tMobile=@login AND tPassword=@pass",
                "@login", login, "@pass", password);
        }

        //供vote_home_h5、vote_main_h5使用
        public DataSet Building_Detail(string tableName, string code)
        {
            // Looks up by building code, while Get_Building_Title and Get_Building_Code look up by
            // building name.
            return Db.Fill(tableName, "SELECT * FROM tBuilding WHERE tCode=@code", "@code", code);
        }

        //手机上传的文件归入的分类
        public string Get_Building_Class(string code)
        {
            return Db.Text("SELECT tClass FROM tBuilding WHERE tCode=@code", "@code", code);
        }

        public string Get_Owner_UnitNo(string ownerId)
        {
            return Db.Text("SELECT tUnitNo FROM tOwner WHERE iId=@id", "@id", ownerId);
        }

        //房号下各业主姓名,逗号分隔
        public string Get_UnitNo_OwnerList(string unitNo)
        {
            // Matches the unit number in every building, and GROUP_CONCAT without ORDER BY lists
            // the names in no set order.
            return Db.Text("SELECT GROUP_CONCAT(tName SEPARATOR ',') FROM tOwner WHERE tUnitNo=@u", "@u", unitNo);
        }

        //该业主可用的主页某类菜单项:"|代码|代码|"
        public string Get_UserPower(string ownerId, string menuClass)
        {
            // Rows with an iOwnerId of 0 apply to every owner. The surrounding bars let a page
            // test for "|code|" without a short code matching inside a longer one: codes 01 and 02
            // give "|01|02|".
            return "|" + Db.Text("SELECT GROUP_CONCAT(tCode ORDER BY tCode SEPARATOR '|') FROM tUserPower WHERE tClass=@c AND (iOwnerId=0 OR iOwnerId=@id)",
                "@c", menuClass, "@id", ownerId) + "|";
        }

        //参数为楼盘名称
        public string Get_Building_Title(string building)
        {
            return Db.Text("SELECT tTitle FROM tBuilding WHERE tName=@b", "@b", building);
        }

        public bool Get_Owner_Manager(string ownerId)
        {
            // Only "-1" counts as a manager; "0", "1" or an empty result all give false.
            return Db.Text("SELECT bManager FROM tOwner WHERE iId=@id", "@id", ownerId) == "-1";
        }

        //业主或物业
        public string Get_Owner_Property(string ownerId)
        {
            return Db.Text("SELECT tKind FROM tOwner WHERE iId=@id", "@id", ownerId);
        }

        //楼盘的问卷,按文件名和发布日期查
        public DataSet Questionnaire_List(string tableName, string building, string fileName, string date1, string date2, string ownerId)
        {
            // An empty fileName gives '%%' and matches any non-null name. date2 is made inclusive
            // by comparing against the day after it, so rows issued at any time on date2 count.
            // Empty dates drop their bound.
            return Db.Fill(tableName, "SELECT * FROM tQuestionnaire WHERE tBuilding=@b AND tFileName LIKE CONCAT('%',@f,'%')"
                + " AND (@d1='' OR dIssueDate>=@d1) AND (@d2='' OR dIssueDate<DATE_ADD(@d2, INTERVAL 1 DAY)) ORDER BY dIssueDate DESC",
                "@b", building, "@f", fileName, "@d1", date1, "@d2", date2);
        }

        public int VoteList_Insert(string ownerId, string owner, string docListId, string fileName, string option, string voteDate)
        {
            return Db.Execute("INSERT INTO tVoteList (iOwnerId, tOwner, iDocListId, tFileName, tOption, dVoteDate) VALUES (@o, @n, @d, @f, @op, @dt)",
                "@o", ownerId, "@n", owner, "@d", docListId, "@f", fileName, "@op", option, "@dt", voteDate);
        }

        public string Get_DocList_FileName(string docId)
        {
            return Db.Text("SELECT tFileName FROM tDocList WHERE iId=@id", "@id", docId);
        }

        //文件的PDF附件;htmlFileName为不带目录的文件名
        public DataSet DocPdfList_List(string tableName, string docId)
        {
            // The C# literal reaches MySQL as '\\', which is one backslash under default escaping.
            // Backslashes therefore become slashes first, and the text after the last slash is
            // kept: "pdf\a\b.pdf" gives "b.pdf".
            return Db.Fill(tableName, "SELECT *, SUBSTRING_INDEX(REPLACE(tFilePath,'\\\\','/'),'/',-1) AS htmlFileName FROM tDocPdfList WHERE iDocId=@d ORDER BY iId",
                "@d", docId);
        }

        public DataSet DocPdfList_Detail(string id)
        {
            return Db.Fill("tDocPdfList", "SELECT * FROM tDocPdfList WHERE iId=@id", "@id", id);
        }

        public int DocPdfList_Insert(string docId, string filePath, string updtDate, string updtOper)
        {
            return Db.Execute("INSERT INTO tDocPdfList (iDocId, tFilePath, dUpdtDate, tUpdtOper) VALUES (@d, @f, @dt, @op)",
                "@d", docId, "@f", filePath, "@dt", updtDate, "@op", updtOper);
        }

        public int DocPdfList_Delete(string id)
        {
            return Db.Execute("DELETE FROM tDocPdfList WHERE iId=@id", "@id", id);
        }

        public string Get_Class_Name(string code)
        {
            // Prefers the row with the highest tBuildingCode, so a building-specific name beats a
            // shared one whose code is ''. When rows for several buildings exist, the highest
            // building code wins, not the caller's building.
            return Db.Text("SELECT tName FROM tClass WHERE tCode=@c ORDER BY tBuildingCode DESC LIMIT 1", "@c", code);
        }

        //全部楼盘,供操作员的楼盘列表
        public DataSet Building_List(string tableName)
        {
            return Db.Fill(tableName, "SELECT * FROM tBuilding ORDER BY tCode");
        }

        //参数为楼盘名称
        public string Get_Building_Code(string building)
        {
            return Db.Text("SELECT tCode FROM tBuilding WHERE tName=@b", "@b", building);
        }

        //Owner_List查到业主后设置:业主或物业、管理员标志、用户权限
        public string sProperty = "";
        public string sManager = "";
        public string sUserPower = "";

        //tProperty为类别(业主或物业)
        public DataSet Owner_List(string tableName, string id)
        {
            // tKind AS tProperty also gives pages the column under a second name.
            DataSet ds = Db.Fill(tableName, "SELECT *, tKind AS tProperty FROM tOwner WHERE iId=@id", "@id", id);
            // When no row matches, the three fields keep whatever an earlier call on this instance
            // set.
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow r = ds.Tables[0].Rows[0];
                sProperty = r["tKind"].ToString();
                sManager = r["bManager"].ToString();
                sUserPower = r["nUserPower"].ToString();
            }
            return ds;
        }

        //楼盘(名称或代码)的业主;条件为空则不限
        public DataSet Owner_List_Query(string tableName, string building, string name, string unitNo, string mobile,
            string ownerList, string manager, string vote, string property, string relation)
        {
            // @b is compared with both tBuilding and tBuildingCode, so either value works. Each
            // text filter is wrapped in %, so empty or null text matches any non-null value, while
            // a NULL column fails its LIKE and drops the row. An empty manager, vote or property
            // drops that filter.
            return Db.Fill(tableName, "SELECT *, tKind AS tProperty, CONCAT(tUnitNo, ' ', tName) AS tOwner FROM tOwner"
                + " WHERE (tBuilding=@b OR tBuildingCode=@b) AND tName LIKE @name AND tUnitNo LIKE @unit AND tMobile LIKE @mobile"
                + " AND tOwnerList LIKE @list AND tRelation LIKE @rel AND (@man='' OR bManager=@man) AND (@vote='' OR bVote=@vote)"
                + " AND (@prop='' OR tKind=@prop) ORDER BY tUnitNo, iId",
                "@b", building, "@name", "%" + name + "%", "@unit", "%" + unitNo + "%", "@mobile", "%" + mobile + "%",
                "@list", "%" + ownerList + "%", "@rel", "%" + relation + "%", "@man", manager, "@vote", vote, "@prop", property);
        }

        static object Date(string s)
        {
            System.DateTime d;
            // Parsing uses the current culture. Empty or unparsable text returns null rather than
            // throwing, and DocList_Update's COALESCE relies on that null.
            return System.DateTime.TryParse(s, out d) ? (object)d : null;
        }

        static decimal Num(string s)
        {
            decimal n;
            // Empty or unparsable numbers become 0, so a blank area or amount is stored as 0
            // rather than rejected.
            return decimal.TryParse(s, out n) ? n : 0;
        }

        public int Owner_Insert(string name, string nickName, string mobile, string password, string identifyCode, string buildingNo,
            string floor, string room, string unitNo, string remark, string manager, string buildingCode, string building, string area,
            string vote, string ownerList, string importFrom, string importDate, string amount1, string amount2, string amount3,
            string amount4, string kind, int userPower, string oper, string operDate)
        {
            // Area and the four amounts pass through Num, and the import and input dates pass
            // through Date. Every other value is stored as given.
            return Db.Execute("INSERT INTO tOwner (tName, tNickName, tMobile, tPassword, tIdentifyCode, tBuildingNo, tFloor, tRoom, tUnitNo,"
                + " tRemark, bManager, tBuildingCode, tBuilding, nArea, bVote, tOwnerList, tImportFrom, dImportDate, mAmount1, mAmount2,"
                + " mAmount3, mAmount4, tKind, nUserPower, tInputOper, dInputDate) VALUES (@name, @nick, @mobile, @pass, @idc, @bno,"
                + " @floor, @room, @unit, @rem, @man, @bcode, @b, @area, @vote, @list, @from, @fromDate, @a1, @a2, @a3, @a4, @kind,"
                + " @power, @oper, @date)",
                "@name", name, "@nick", nickName, "@mobile", mobile, "@pass", password, "@idc", identifyCode, "@bno", buildingNo,
                "@floor", floor, "@room", room, "@unit", unitNo, "@rem", remark, "@man", manager, "@bcode", buildingCode, "@b", building,
                "@area", Num(area), "@vote", vote, "@list", ownerList, "@from", importFrom, "@fromDate", Date(importDate),
                "@a1", Num(amount1), "@a2", Num(amount2), "@a3", Num(amount3), "@a4", Num(amount4), "@kind", kind,
                "@power", userPower, "@oper", oper, "@date", Date(operDate));
        }

        public int Owner_Update(string id, string name, string nickName, string mobile, string password, string identifyCode,
            string buildingNo, string floor, string room, string unitNo, string remark, string manager, string buildingCode,
            string building, string area, string vote, string ownerList, string computerName, string browser, string amount1,
            string amount2, string amount3, string amount4, string kind, int userPower, string oper, string operDate)
        {
            // Leaves tImportFrom and dImportDate as they were, and overwrites tInputOper and
            // dInputDate with the editor's values.
            return Db.Execute("UPDATE tOwner SET tName=@name, tNickName=@nick, tMobile=@mobile, tPassword=@pass, tIdentifyCode=@idc,"
                + " tBuildingNo=@bno, tFloor=@floor, tRoom=@room, tUnitNo=@unit, tRemark=@rem, bManager=@man, tBuildingCode=@bcode,"
                + " tBuilding=@b, nArea=@area, bVote=@vote, tOwnerList=@list, mAmount1=@a1, mAmount2=@a2, mAmount3=@a3, mAmount4=@a4,"
                + " tKind=@kind, nUserPower=@power, tInputOper=@oper, dInputDate=@date WHERE iId=@id",
                "@name", name, "@nick", nickName, "@mobile", mobile, "@pass", password, "@idc", identifyCode, "@bno", buildingNo,
                "@floor", floor, "@room", room, "@unit", unitNo, "@rem", remark, "@man", manager, "@bcode", buildingCode, "@b", building,
                "@area", Num(area), "@vote", vote, "@list", ownerList, "@a1", Num(amount1), "@a2", Num(amount2), "@a3", Num(amount3),
                "@a4", Num(amount4), "@kind", kind, "@power", userPower, "@oper", oper, "@date", Date(operDate), "@id", id);
        }

        public int OwnerList_Delete(string id)
        {
            return Db.Execute("DELETE FROM tOwner WHERE iId=@id", "@id", id);
        }

        //是否有同楼盘、房号、姓名和手机的其他业主(id除外)
        public bool Get_Mobile_Double(string id, string building, string unitNo, string name, string mobile)
        {
            // iId<>@id excludes the owner being edited, so saving an unchanged record does not
            // count as a duplicate.
            return Db.Count("SELECT COUNT(*) FROM tOwner WHERE iId<>@id AND tBuilding=@b AND tUnitNo=@unit AND tName=@name AND tMobile=@mobile",
                "@id", id, "@b", building, "@unit", unitNo, "@name", name, "@mobile", mobile) > 0;
        }

        //该房号下是否有此投票权的其他业主(id除外)
        public bool Get_Vote_Double(string id, string building, string unitNo, string vote)
        {
            // Uses the same self-exclusion. Returns true when another owner of the unit already
            // holds this bVote value.
            return Db.Count("SELECT COUNT(*) FROM tOwner WHERE iId<>@id AND tBuilding=@b AND tUnitNo=@unit AND bVote=@vote",
                "@id", id, "@b", building, "@unit", unitNo, "@vote", vote) > 0;
        }

        public DataSet UnitNo_Detail(string tableName, string unitNo)
        {
            return Db.Fill(tableName, "SELECT * FROM tUnitNo WHERE tUnitNo=@unit", "@unit", unitNo);
        }

        public DataSet UnitNo_List(string tableName, string id)
        {
            return Db.Fill(tableName, "SELECT * FROM tUnitNo WHERE iId=@id", "@id", id);
        }

        public DataSet UnitNo_List_Query(string tableName, string building, string unitNo)
        {
            // An empty unitNo lists every unit in the building.
            return Db.Fill(tableName, "SELECT * FROM tUnitNo WHERE tBuilding=@b AND tUnitNo LIKE @unit ORDER BY tUnitNo",
                "@b", building, "@unit", "%" + unitNo + "%");
        }

        public int UnitNo_Insert(string buildingNo, string floor, string room, string unitNo, string building, string buildingCode)
        {
            return Db.Execute("INSERT INTO tUnitNo (tBuildingNo, tFloor, tRoom, tUnitNo, tBuilding, tBuildingCode) VALUES (@bno, @floor, @room, @unit, @b, @bcode)",
                "@bno", buildingNo, "@floor", floor, "@room", room, "@unit", unitNo, "@b", building, "@bcode", buildingCode);
        }

        public int UnitNo_Update(string id, string buildingNo, string floor, string room, string unitNo, string building, string buildingCode)
        {
            return Db.Execute("UPDATE tUnitNo SET tBuildingNo=@bno, tFloor=@floor, tRoom=@room, tUnitNo=@unit, tBuilding=@b, tBuildingCode=@bcode WHERE iId=@id",
                "@bno", buildingNo, "@floor", floor, "@room", room, "@unit", unitNo, "@b", building, "@bcode", buildingCode, "@id", id);
        }

        public int UnitNoList_Delete(string id)
        {
            return Db.Execute("DELETE FROM tUnitNo WHERE iId=@id", "@id", id);
        }

        //只认页面所用的代码表,其他表名一律拒绝
        static string CodeTable(string table)
        {
            // A table name cannot be a parameter, so it is spliced into the SQL. This check runs
            // first in each code-table method and throws ArgumentException before any query for
            // any other name.
            if (table != "tBuildingNo" && table != "tRoomNo" && table != "tKind")
                throw new System.ArgumentException("no code table " + table);
            return table;
        }

        public DataSet Code_List(string table, string building, string code, string name)
        {
            // Rows with an empty tBuilding are shared and come back for every building. The
            // caller's table name also names the returned DataSet table.
            return Db.Fill(table, "SELECT * FROM " + CodeTable(table) + " WHERE tBuilding IN (@b, '') AND tCode LIKE @code AND tName LIKE @name ORDER BY tCode",
                "@b", building, "@code", "%" + code + "%", "@name", "%" + name + "%");
        }

        public DataSet Code_List_iId(string table, string id)
        {
            return Db.Fill(table, "SELECT * FROM " + CodeTable(table) + " WHERE iId=@id", "@id", id);
        }

        public int CodeList_Insert(string table, string code, string name, string indexCode, string building)
        {
            return Db.Execute("INSERT INTO " + CodeTable(table) + " (tCode, tName, tIndexCode, tBuilding) VALUES (@code, @name, @index, @b)",
                "@code", code, "@name", name, "@index", indexCode, "@b", building);
        }

        public int CodeList_Update(string table, string code, string name, string indexCode, string building, string id)
        {
            return Db.Execute("UPDATE " + CodeTable(table) + " SET tCode=@code, tName=@name, tIndexCode=@index, tBuilding=@b WHERE iId=@id",
                "@code", code, "@name", name, "@index", indexCode, "@b", building, "@id", id);
        }

        public int CodeList_Delete(string table, string id)
        {
            return Db.Execute("DELETE FROM " + CodeTable(table) + " WHERE iId=@id", "@id", id);
        }

        //楼盘的文件分类及状态,含各楼盘通用的
        public DataSet Class_List(string buildingCode)
        {
            // Shared classes with a building code of '' are listed along with the building's own.
            // The DataSet table name is fixed as tClass here, and as tStatus in Status_List.
            return Db.Fill("tClass", "SELECT tCode, tName FROM tClass WHERE tBuildingCode IN (@b, '') ORDER BY tCode", "@b", buildingCode);
        }

        public DataSet Status_List(string buildingCode)
        {
            return Db.Fill("tStatus", "SELECT tCode, tName FROM tStatus WHERE tBuildingCode IN (@b, '') ORDER BY tCode", "@b", buildingCode);
        }

        //文件旁有同名.docx时为-1
        static int HasWord(string filePath)
        {
            // ChangeExtension swaps only the extension: "x\a.pdf" looks for "x\a.docx". A path
            // that already ends in .docx compares equal and gives 0, so a Word file does not count
            // as its own companion.
            string word = System.IO.Path.ChangeExtension(filePath, ".docx");
            return word != filePath && System.IO.File.Exists(word) ? -1 : 0;
        }

        //新文件编号接楼盘的最后一个
        public int DocList_Insert(string fileName, string filePath, string docClass, string disp, string vote, string issueDate,
            string deadLine, string currentDate, string buildingCode, string building, string manager, string oper, string operDate)
        {
            // INSERT ... SELECT with an aggregate and no GROUP BY always yields one row. COALESCE
            // turns a NULL MAX into 0, so a building's first document gets number 1, and the one
            // after number 7 gets 8. Numbering follows the tBuilding name.
            return Db.Execute("INSERT INTO tDocList (iNo, tFileName, tFilePath, tClass, bDisp, bVote, bManager, bHasWord, dIssueDate, dDeadLine,"
                + " dCurrentDate, tBuildingCode, tBuilding, tInputOper, dInputDate) SELECT COALESCE(MAX(iNo), 0) + 1, @name, @path, @class,"
                + " @disp, @vote, @man, @word, @issue, @dead, @cur, @bcode, @b, @oper, @date FROM tDocList WHERE tBuilding=@b",
                "@name", fileName, "@path", filePath, "@class", docClass, "@disp", disp, "@vote", vote, "@man", manager,
                "@word", HasWord(filePath), "@issue", Date(issueDate), "@dead", Date(deadLine), "@cur", Date(currentDate),
                "@bcode", buildingCode, "@b", building, "@oper", oper, "@date", Date(operDate));
        }

        //日期为空则保留原值
        public int DocList_Update(string id, string fileName, string filePath, string docClass, string status, string statusCode,
            string disp, string vote, string issueDate, string deadLine, string currentDate, string buildingCode, string building,
            string manager, string wuYe, string oper, string operDate)
        {
            // bHasWord is recomputed from the new path on every update.
            return Db.Execute("UPDATE tDocList SET tFileName=@name, tFilePath=@path, tClass=@class, tStatus=@status, tStatusCode=@scode,"
                + " bDisp=@disp, bVote=@vote, dIssueDate=COALESCE(@issue, dIssueDate), dDeadLine=COALESCE(@dead, dDeadLine),"
                + " dCurrentDate=COALESCE(@cur, dCurrentDate), tBuildingCode=@bcode, tBuilding=@b, bManager=@man, bWuYe=@wuye,"
                + " bHasWord=@word, tUpdtOper=@oper, dUpdtDate=@date WHERE iId=@id",
                "@name", fileName, "@path", filePath, "@class", docClass, "@status", status, "@scode", statusCode, "@disp", disp,
                "@vote", vote, "@issue", Date(issueDate), "@dead", Date(deadLine), "@cur", Date(currentDate), "@bcode", buildingCode,
                "@b", building, "@man", manager, "@wuye", wuYe, "@word", HasWord(filePath), "@oper", oper, "@date", Date(operDate), "@id", id);
        }

        public int DocList_Delete(string id)
        {
            // Pictures are removed before the document. The return value counts only the document
            // row.
            Db.Execute("DELETE FROM tDocPicList WHERE iDocId=@id", "@id", id);
            return Db.Execute("DELETE FROM tDocList WHERE iId=@id", "@id", id);
        }

        //隐藏文件
        public int DocList_bDisp_Update(string id)
        {
            return Db.Execute("UPDATE tDocList SET bDisp=0 WHERE iId=@id", "@id", id);
        }

        public string Get_DocList_FilePath(string id)
        {
            return Db.Text("SELECT tFilePath FROM tDocList WHERE iId=@id", "@id", id);
        }

        //楼盘的文件:docClass为分类名称或代码(全部或空为不限);manager为"0"则不含管理员的文件;
        //property为物业则只取对物业公司公开的;日期限定发布日期
        public DataSet DocList_List(string tableName, string docClass, string building, string fileName, string manager, string disp,
            string vote, string issueDate1, string issueDate2, string property, string no)
        {
            // The class test accepts a stored name or code equal to the argument, or one mapped
            // through tClass either way, so callers may pass a class name or a code. Unparsable
            // issue dates become NULL and drop that bound, and the upper date covers its whole
            // day. Only a property of '物业' turns on the bWuYe=-1 filter.
            return Db.Fill(tableName, "SELECT * FROM tDocList WHERE tBuilding=@b AND tFileName LIKE @name"
                + " AND (@class IN ('', '全部') OR tClass=@class OR tClass IN (SELECT tName FROM tClass WHERE tCode=@class)"
                + " OR tClass IN (SELECT tCode FROM tClass WHERE tName=@class))"
                + " AND (@man='' OR bManager=@man) AND (@disp='' OR bDisp=@disp) AND (@vote='' OR bVote=@vote)"
                + " AND (@d1 IS NULL OR dIssueDate>=@d1) AND (@d2 IS NULL OR dIssueDate<DATE_ADD(@d2, INTERVAL 1 DAY))"
                + " AND (@prop<>'物业' OR bWuYe=-1) AND (@no='' OR iNo=@no) ORDER BY dIssueDate DESC, iId DESC",
                "@b", building, "@name", "%" + fileName + "%", "@class", docClass, "@man", manager, "@disp", disp, "@vote", vote,
                "@d1", Date(issueDate1), "@d2", Date(issueDate2), "@prop", property, "@no", no);
        }

        public DataSet DocList_List_iId(string id)
        {
            return Db.Fill("tDocList", "SELECT * FROM tDocList WHERE iId=@id", "@id", id);
        }

        //文件的图片,默认从旧到新,order为"Desc"则从新到旧
        public DataSet DocPicList_DocId(string tableName, string docId, string order)
        {
            // order must not be null. Only "desc" in any letter case reverses the order; any other
            // text keeps it ascending. The direction is one of two literals spliced into the SQL.
            return Db.Fill(tableName, "SELECT * FROM tDocPicList WHERE iDocId=@id ORDER BY iId"
                + (order.ToUpper() == "DESC" ? " DESC" : ""), "@id", docId);
        }

        public int DocPicList_Insert(string docId, string picPath, string date, string oper)
        {
            return Db.Execute("INSERT INTO tDocPicList (iDocId, tPicPath, dUpdtDate, tUpdtOper) VALUES (@id, @path, @date, @oper)",
                "@id", docId, "@path", picPath, "@date", Date(date), "@oper", oper);
        }

        public int DocPicList_Delete(string id)
        {
            return Db.Execute("DELETE FROM tDocPicList WHERE iId=@id", "@id", id);
        }

        //路径中的文件名(最后一个\或/之后)
        public string Get_DocName(string filePath)
        {
            // LastIndexOfAny gives -1 when there is no separator, so the whole string comes back.
            // "a/b\c.pdf" gives "c.pdf".
            return filePath.Substring(filePath.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
        }
    }
}
