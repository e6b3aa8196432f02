using System.Data;

namespace WebClassOne
{
    // Property fee payments (tPropertyFeeList); the unit's area, price and fee are in tUnitNo.
    public class AboutProperty
    {
        // The unit's payments made in the months (yyyyMM, an empty one leaves that end open), latest first.
        public DataSet PropertyFeeList_List(string tableName, string unitNo, string month1, string month2)
        {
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
