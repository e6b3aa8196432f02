/*
 * Stores site inspections and their follow-up. A checker gets one log per day and building from
 * EvaluationLog_Insert, then adds problem records to it; each record's item, deduction and
 * standard code are copied from the building's options. Photos are linked through a comma list of
 * photo ids in tPicList and flagged with bSelected -1 while a record uses them. Publishing sets a
 * record's tAuditTitle and moves its log to 初审通过. Rectification text and photos then go on the
 * record, with nResultState1 and nResultState2 tracking submission and approval. Score queries add
 * up nScore deductions per log or per published title.
 */
using System.Data;

namespace WebClassOne
{
    //测评:各楼盘标准的项目和选项、检查日志、检查记录及照片
    public class AboutEvaluation
    {
        //记录带日志的楼盘和检查日期;nScore为选项的扣分
        const string RecordSelect = "SELECT r.*, l.tBuilding FROM tEvaluationRecord r JOIN tEvaluationLog l ON l.iId=r.iEvaluationLogId ";

        public DataSet CpItemList(string tableName, string buildingCode)
        {
            return Db.Fill(tableName, "SELECT tCode, tName FROM tCpItem WHERE tBuildingCode=@b ORDER BY tCode", "@b", buildingCode);
        }

        //选项代码补齐到10位,页面按此比较("0000      "为未选)
        public DataSet CpOptionList(string tableName, string itemName, string buildingCode)
        {
            // RPAD also cuts any code longer than 10 characters down to 10.
            return Db.Fill(tableName, "SELECT RPAD(tCode,10,' ') AS tCode, tName, nScore, bNeedPic, tStandardCode FROM tCpOption WHERE tItemName=@item AND tBuildingCode=@b ORDER BY tCode",
                "@item", itemName, "@b", buildingCode);
        }

        public string Get_NeedPic(string optionName)
        {
            // This lookup and the two below it match an option by name alone, across every
            // building. With no ORDER BY, LIMIT 1 returns an arbitrary row when several buildings
            // share that name.
            return Db.Text("SELECT bNeedPic FROM tCpOption WHERE tName=@name LIMIT 1", "@name", optionName);
        }

        public string Get_Score(string optionName)
        {
            return Db.Text("SELECT nScore FROM tCpOption WHERE tName=@name LIMIT 1", "@name", optionName);
        }

        public string Get_StandardCode(string optionName)
        {
            return Db.Text("SELECT tStandardCode FROM tCpOption WHERE tName=@name LIMIT 1", "@name", optionName);
        }

        //检查员当天在该楼盘的日志:只建一次,已有也返回1
        public int EvaluationLog_Insert(string checkOper, string building, string buildingCode, string checkDate)
        {
            // The existence check and the insert are separate statements. The method returns 1
            // whether it inserted a log or found one. The lookup takes the date before the
            // building code, unlike this method's own parameter order.
            if (Get_EvaluationLogId(checkOper, checkDate, buildingCode) == "0")
                Db.Execute("INSERT INTO tEvaluationLog (tCheckOper, tBuilding, tBuildingCode, dCheckDate, dUpdtDate) VALUES (@oper, @building, @b, @date, NOW())",
                    "@oper", checkOper, "@building", building, "@b", buildingCode, "@date", checkDate);
            return 1;
        }

        //没有日志时返回"0"
        public string Get_EvaluationLogId(string checkOper, string checkDate, string buildingCode)
        {
            // MAX(iId) picks the newest log if more than one matches. An empty text result becomes
            // "0", which is the value EvaluationLog_Insert tests for.
            string id = Db.Text("SELECT MAX(iId) FROM tEvaluationLog WHERE tCheckOper=@oper AND dCheckDate=@date AND tBuildingCode=@b",
                "@oper", checkOper, "@date", checkDate, "@b", buildingCode);
            return id == "" ? "0" : id;
        }

        public DataSet EvaluationLog_Detail(string tableName, string evaluationLogId)
        {
            return Db.Fill(tableName, "SELECT * FROM tEvaluationLog WHERE iId=@id", "@id", evaluationLogId);
        }

        //日志的记录发布前为'',发布后为初审通过
        public string Get_EvaluationLogStatus(string evaluationLogId)
        {
            return Db.Text("SELECT tStatus FROM tEvaluationLog WHERE iId=@id", "@id", evaluationLogId);
        }

        public int EvaluationLog_UpdtDate_Update(string evaluationLogId, string updtDate)
        {
            // Any positive result from the update becomes 1 and anything else becomes 0. The other
            // int-returning record methods here use the same mapping.
            return Db.Execute("UPDATE tEvaluationLog SET dUpdtDate=@date WHERE iId=@id", "@date", updtDate, "@id", evaluationLogId) > 0 ? 1 : 0;
        }

        //新增问题记录:项目、扣分和标准代码取自楼盘的选项;所用照片标为已选
        public int EvaluationRecord_Insert(string evaluationLogId, string optionCode, string optionName, string checkOper, string checkDate, string picList)
        {
            // INSERT ... SELECT takes the log's id and building code, so an unknown log id inserts
            // nothing and the method returns 0. The LEFT JOIN on the option code still writes the
            // record when the building has no such option, with an empty item and standard code
            // and a deduction of 0.
            int n = Db.Execute("INSERT INTO tEvaluationRecord (iEvaluationLogId, tBuildingCode, tItemName, tOptionCode, tOptionName, nScore, tStandardCode, tCheckOper, dCheckDate, tPicList) "
                + "SELECT l.iId, l.tBuildingCode, IFNULL(o.tItemName,''), @code, @name, IFNULL(o.nScore,0), IFNULL(o.tStandardCode,''), @oper, @date, @pics "
                + "FROM tEvaluationLog l LEFT JOIN tCpOption o ON o.tBuildingCode=l.tBuildingCode AND o.tCode=@code WHERE l.iId=@log",
                "@log", evaluationLogId, "@code", optionCode, "@name", optionName, "@oper", checkOper, "@date", checkDate, "@pics", picList);
            // Runs whatever the insert did. picList is a comma list of ids: "3,7" flags photos 3
            // and 7. FIND_IN_SET does not trim, so ids must not carry spaces.
            Db.Execute("UPDATE tEvaluationPicList SET bSelected=-1 WHERE FIND_IN_SET(iId, @pics)", "@pics", picList);
            return n > 0 ? 1 : 0;
        }

        public DataSet EvaluationRecord_List(string tableName, string evaluationLogId)
        {
            return Db.Fill(tableName, RecordSelect + "WHERE r.iEvaluationLogId=@log ORDER BY r.iId", "@log", evaluationLogId);
        }

        public DataSet EvaluationRecord_Detail(string tableName, string evaluationRecordId)
        {
            return Db.Fill(tableName, RecordSelect + "WHERE r.iId=@id", "@id", evaluationRecordId);
        }

        public int EvaluationRecord_Update(string evaluationRecordId, string itemName, string optionCode, string optionName, string updateOper, string updateDate)
        {
            // The deduction and standard code are re-read from the building's option for the new
            // code, falling back to 0 and '' when there is none. The item name comes from the
            // argument, not from the option.
            return Db.Execute("UPDATE tEvaluationRecord r LEFT JOIN tCpOption o ON o.tBuildingCode=r.tBuildingCode AND o.tCode=@code "
                + "SET r.tItemName=@item, r.tOptionCode=@code, r.tOptionName=@name, r.nScore=IFNULL(o.nScore,0), r.tStandardCode=IFNULL(o.tStandardCode,''), r.tUpdateOper=@oper, r.dUpdateDate=@date WHERE r.iId=@id",
                "@item", itemName, "@code", optionCode, "@name", optionName, "@oper", updateOper, "@date", updateDate, "@id", evaluationRecordId) > 0 ? 1 : 0;
        }

        //记录只保留所列照片,去掉的照片恢复为未选
        public int EvaluationRecord_tPicList_Update(string evaluationRecordId, string picList)
        {
            // Must run before the tPicList overwrite below, because the join reads the old list.
            // Only photos in the old list are touched: with old "3,7" and new "7,9", photo 3
            // returns to 0 and photo 7 stays -1.
            Db.Execute("UPDATE tEvaluationPicList p JOIN tEvaluationRecord r ON FIND_IN_SET(p.iId, r.tPicList) SET p.bSelected=IF(FIND_IN_SET(p.iId, @pics), -1, 0) WHERE r.iId=@id",
                "@pics", picList, "@id", evaluationRecordId);
            return Db.Execute("UPDATE tEvaluationRecord SET tPicList=@pics WHERE iId=@id", "@pics", picList, "@id", evaluationRecordId) > 0 ? 1 : 0;
        }

        public int EvaluationRecord_Delete(string evaluationRecordId)
        {
            // Photos are released first because the join needs the record's tPicList, which is
            // gone once the row is deleted.
            Db.Execute("UPDATE tEvaluationPicList p JOIN tEvaluationRecord r ON FIND_IN_SET(p.iId, r.tPicList) SET p.bSelected=0 WHERE r.iId=@id", "@id", evaluationRecordId);
            return Db.Execute("DELETE FROM tEvaluationRecord WHERE iId=@id", "@id", evaluationRecordId) > 0 ? 1 : 0;
        }

        public int EvaluationRecord_nScore_Dec(string evaluationLogId)
        {
            // Total deduction for the log. IFNULL makes it 0 when the log has no records.
            return Db.Count("SELECT IFNULL(SUM(nScore),0) FROM tEvaluationRecord WHERE iEvaluationLogId=@log", "@log", evaluationLogId);
        }

        //未发布的记录
        public DataSet EvaluationRecord_List_UnAudit(string tableName)
        {
            // Only records whose title is exactly '' match; a NULL title does not.
            return Db.Fill(tableName, RecordSelect + "WHERE r.tAuditTitle='' ORDER BY r.iId");
        }

        //按标题发布记录,其日志置为初审通过
        public int EvaluationRecord_Update_AuditTitle(string evaluationRecordId, string auditOper, string auditDate, string auditTitle)
        {
            // The log update runs even when no record row changed. It reaches the log through the
            // record's iEvaluationLogId, so publishing one record is enough to mark its whole log
            // 初审通过.
            int n = Db.Execute("UPDATE tEvaluationRecord SET tAuditOper=@oper, dAuditDate=@date, tAuditTitle=@title WHERE iId=@id",
                "@oper", auditOper, "@date", auditDate, "@title", auditTitle, "@id", evaluationRecordId);
            Db.Execute("UPDATE tEvaluationLog l JOIN tEvaluationRecord r ON r.iEvaluationLogId=l.iId SET l.tStatus='初审通过' WHERE r.iId=@id", "@id", evaluationRecordId);
            return n > 0 ? 1 : 0;
        }

        //楼盘每个发布标题一行:记录数、扣分和得分
        public DataSet EvaluationRecord_Sum_AuditTitle(string tableName, string buildingCode)
        {
            // nTotal uses a base of 100. For example, records deducting 2, 3 and 5 under one title
            // give nCount 3, nScore 10 and nTotal 90. Titles are ordered by their latest audit
            // date.
            return Db.Fill(tableName, "SELECT tAuditTitle, MAX(dAuditDate) AS dAuditDate, COUNT(*) AS nCount, SUM(nScore) AS nScore, 100-SUM(nScore) AS nTotal "
                + "FROM tEvaluationRecord WHERE tBuildingCode=@b AND tAuditTitle<>'' GROUP BY tAuditTitle ORDER BY dAuditDate DESC", "@b", buildingCode);
        }

        public DataSet EvaluationRecord_List_AuditTitle(string tableName, string buildingCode, string auditTitle)
        {
            return Db.Fill(tableName, RecordSelect + "WHERE r.tBuildingCode=@b AND r.tAuditTitle=@title ORDER BY r.iId", "@b", buildingCode, "@title", auditTitle);
        }

        public int EvaluationRecord_nScore_Dec_AuditTitle(string buildingCode, string auditTitle)
        {
            // Same deduction sum as EvaluationRecord_nScore_Dec, but taken over one published
            // title of a building instead of a log.
            return Db.Count("SELECT IFNULL(SUM(nScore),0) FROM tEvaluationRecord WHERE tBuildingCode=@b AND tAuditTitle=@title", "@b", buildingCode, "@title", auditTitle);
        }

        public string Get_EvaluationRecord_EvaluationLogId(string evaluationRecordId)
        {
            return Db.Text("SELECT iEvaluationLogId FROM tEvaluationRecord WHERE iId=@id", "@id", evaluationRecordId);
        }

        public string Get_EvaluationRecord_OptionName(string evaluationRecordId)
        {
            return Db.Text("SELECT tOptionName FROM tEvaluationRecord WHERE iId=@id", "@id", evaluationRecordId);
        }

        //保存整改内容及照片;Update_Result为提交(nResultState1为1:待审核)
        public int EvaluationRecord_Update_PicResultList(string evaluationRecordId, string result, string picList, string picNum, string resultDate, string resultOper)
        {
            // Leaves nResultState1 alone, so the record keeps its 待整改 status in
            // EvaluationRecord_Result.
            return Db.Execute("UPDATE tEvaluationRecord SET tResult=@result, tResultPicList=@pics, nResultPicNum=@num, dResultDate=@date, tResultOper=@oper WHERE iId=@id",
                "@result", result, "@pics", picList, "@num", picNum, "@date", resultDate, "@oper", resultOper, "@id", evaluationRecordId) > 0 ? 1 : 0;
        }

        public int EvaluationRecord_Update_Result(string evaluationRecordId, string result, string picList, string picNum, string resultDate, string resultOper)
        {
            int n = EvaluationRecord_Update_PicResultList(evaluationRecordId, result, picList, picNum, resultDate, resultOper);
            // Sets the submitted state even when the save above changed nothing. The return value
            // reflects only the save.
            Db.Execute("UPDATE tEvaluationRecord SET nResultState1=1 WHERE iId=@id", "@id", evaluationRecordId);
            return n;
        }

        //楼盘已发布的记录,按发布日期或整改日期及状态查:待整改、待审核(已提交整改)或整改完成(整改已通过)
        public DataSet EvaluationRecord_Result(string tableName, string dateType, string date1, string date2, string processed, string userName, string buildingCode)
        {
            // Any dateType other than 整改日期 filters on the audit date.
            string date = dateType == "整改日期" ? "r.dResultDate" : "r.dAuditDate";
            // Maps processed to a state test. Any value other than 待审核 or 整改完成 gives the
            // not-yet-submitted test nResultState1=0. Both pieces spliced into the SQL come only
            // from these fixed literals, while the dates stay parameters.
            string state = processed == "待审核" ? "r.nResultState1<>0 AND r.nResultState2=0" : processed == "整改完成" ? "r.nResultState2<>0" : "r.nResultState1=0";
            // DATE() drops the time part, so a record at any hour of date2 still falls inside
            // BETWEEN.
            return Db.Fill(tableName, RecordSelect + "WHERE r.tBuildingCode=@b AND r.tAuditTitle<>'' AND " + state + " AND DATE(" + date + ") BETWEEN @d1 AND @d2 ORDER BY r.iId",
                "@b", buildingCode, "@d1", date1, "@d2", date2);
        }

        //日志中未被记录占用的照片,供cp_add_h5列出(picList:其记录已占用的照片id)
        public DataSet CpPicList(string tableName, string evaluationLogId, string picList)
        {
            // iEvaluationRecordId=0 keeps the log's inspection photos and leaves out rectification
            // photos tied to a record. With an empty picList, FIND_IN_SET gives 0, so no photo is
            // excluded.
            return Db.Fill(tableName, "SELECT iId, tPicPath, bSelected FROM tEvaluationPicList WHERE iEvaluationLogId=@log AND iEvaluationRecordId=0 AND NOT FIND_IN_SET(iId, @pics) ORDER BY iId",
                "@log", evaluationLogId, "@pics", picList);
        }

        public DataSet CpPicList_PicId(string tableName, string picList)
        {
            // Rows come back in id order, not in the order of the list.
            return Db.Fill(tableName, "SELECT iId, tPicPath FROM tEvaluationPicList WHERE FIND_IN_SET(iId, @pics) ORDER BY iId", "@pics", picList);
        }

        //记录的整改照片
        public DataSet CpPicList_EvaluationRecordId(string tableName, string evaluationRecordId, string selected)
        {
            return Db.Fill(tableName, "SELECT iId, tPicPath FROM tEvaluationPicList WHERE iEvaluationRecordId=@id ORDER BY iId", "@id", evaluationRecordId);
        }

        public int EvaluationPicList_Insert(string evaluationLogId, string evaluationRecordId, string selected, string picPath)
        {
            // The queries here treat an iEvaluationRecordId of 0 as a photo of the log itself, and
            // a record id as a rectification photo of that record.
            return Db.Execute("INSERT INTO tEvaluationPicList (iEvaluationLogId, iEvaluationRecordId, bSelected, tPicPath) VALUES (@log, @record, @selected, @path)",
                "@log", evaluationLogId, "@record", evaluationRecordId, "@selected", selected, "@path", picPath) > 0 ? 1 : 0;
        }

        //日志中未被记录占用的照片
        public DataSet EvaluationPicListUnUsed(string tableName, string evaluationLogId)
        {
            // Unlike CpPicList, which excludes an explicit id list, this excludes photos by their
            // bSelected flag.
            return Db.Fill(tableName, "SELECT iId, tPicPath FROM tEvaluationPicList WHERE iEvaluationLogId=@log AND iEvaluationRecordId=0 AND bSelected=0 ORDER BY iId",
                "@log", evaluationLogId);
        }

        //按id删除照片;日志id不为""时也须相符
        public int EvaluationPicList_Delete(string evaluationLogId, string id)
        {
            return Db.Execute("DELETE FROM tEvaluationPicList WHERE iId=@id AND (@log='' OR iEvaluationLogId=@log)",
                "@id", id, "@log", evaluationLogId) > 0 ? 1 : 0;
        }
    }
}
