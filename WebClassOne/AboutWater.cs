using System.Data;

namespace WebClassOne
{
    // Water bills (tWaterRent): one a unit and month, 未缴 (unpaid) or 已缴 (paid).
    public class AboutWater
    {
        public DataSet WaterRent_Detail(string tableName, string waterRentId)
        {
            return Db.Fill(tableName, "SELECT * FROM tWaterRent WHERE iId=@id", "@id", waterRentId);
        }

        // The unit's bills, oldest first; an empty status or month leaves that condition out.
        public DataSet WaterRent_List(string tableName, string unitNo, string status, string month1, string month2)
        {
            return Db.Fill(tableName, "SELECT *, mWaterFee AS mWaterRent FROM tWaterRent WHERE tUnitNo=@unit"
                + " AND (@status='' OR tStatus=@status) AND (@m1='' OR tMonth>=@m1) AND (@m2='' OR tMonth<=@m2) ORDER BY tMonth",
                "@unit", unitNo, "@status", status ?? "", "@m1", month1 ?? "", "@m2", month2 ?? "");
        }
    }
}
