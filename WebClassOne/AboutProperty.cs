/*
 * Reads one unit's property-fee payments, filtered by payment month, and single payments by id.
 */
using System.Data;

namespace WebClassOne
{
    //物业费缴费记录(tPropertyFeeList);房号的面积、单价和费用在tUnitNo
    public class AboutProperty
    {
        //房号在月份段内的缴费(yyyyMM,为空则该端不限),最近的在前
        public DataSet PropertyFeeList_List(string tableName, string unitNo, string month1, string month2)
        {
            // Months are compared as yyyyMM text, which orders correctly because the width is
            // fixed. A null month becomes "" and drops that bound.
            return Db.Fill(tableName, "SELECT * FROM tPropertyFeeList WHERE tUnitNo=@unit"
                + " AND (@m1='' OR DATE_FORMAT(dPayDate,'%Y%m')>=@m1) AND (@m2='' OR DATE_FORMAT(dPayDate,'%Y%m')<=@m2) ORDER BY dPayDate DESC",
                "@unit", unitNo, "@m1", month1 ?? "", "@m2", month2 ?? "");
        }

        public DataSet PropertyFeeList_Detail(string tableName, string propertyFeeListId)
        {
            return Db.Fill(tableName, "SELECT * FROM tPropertyFeeList WHERE iId=@id", "@id", propertyFeeListId);
        }
    }
}
