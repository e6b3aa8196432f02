/*
 * Reads water bills from tWaterRent through Db.Fill and returns them in a DataSet whose table has
 * the given name. One query fetches a single bill by id. The other fetches one unit's bills.
 */
using System.Data;

namespace WebClassOne
{
    //水费账单(tWaterRent):每房号每月一条,未缴或已缴
    public class AboutWater
    {
        public DataSet WaterRent_Detail(string tableName, string waterRentId)
        {
            return Db.Fill(tableName, "SELECT * FROM tWaterRent WHERE iId=@id", "@id", waterRentId);
        }

        //房号的账单,按月份从旧到新;状态或月份为空则不限
        public DataSet WaterRent_List(string tableName, string unitNo, string status, string month1, string month2)
        {
            // A null status or month becomes "", and "" makes the matching "@x='' OR" test true,
            // which turns that filter off; for example, month1 "" with month2 set keeps every bill
            // up to month2. mWaterFee is returned a second time as mWaterRent.
            return Db.Fill(tableName, "SELECT *, mWaterFee AS mWaterRent FROM tWaterRent WHERE tUnitNo=@unit"
                + " AND (@status='' OR tStatus=@status) AND (@m1='' OR tMonth>=@m1) AND (@m2='' OR tMonth<=@m2) ORDER BY tMonth",
                "@unit", unitNo, "@status", status ?? "", "@m1", month1 ?? "", "@m2", month2 ?? "");
        }
    }
}
