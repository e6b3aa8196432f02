/*
 * Looks up cars and their parking-fee payments. Cars in tCar are keyed by building plus plate, and
 * payments in tCarFeeList carry the same pair. The queries join or correlate on both values, so
 * equal plates in different buildings stay apart.
 */
using System.Data;

namespace WebClassOne
{
    //车辆及其车位、月费(tCar),停车费缴费记录(tCarFeeList)
    public class AboutCar
    {
        //按车牌(可只输部分)、房号或车位查车辆,带各车缴费到期日
        public DataSet CarFeeList_Query(string tableName, string building, string carNumber, string unitNo, string parkNo)
        {
            // Each of plate, unit and space filters only when it is non-empty, and the three tests
            // are ORed, so with all three empty no car matches. Null inputs become "". The
            // correlated subquery gives a NULL dEndDate for a car with no payment.
            return Db.Fill(tableName, "SELECT c.*, (SELECT MAX(f.dEndDate) FROM tCarFeeList f WHERE f.tBuilding=c.tBuilding AND f.tCarNumber=c.tCarNumber) AS dEndDate"
                + " FROM tCar c WHERE c.tBuilding=@building AND ((@car<>'' AND c.tCarNumber LIKE CONCAT('%',@car,'%'))"
                + " OR (@unit<>'' AND c.tUnitNo=@unit) OR (@park<>'' AND c.tParkNo=@park)) ORDER BY c.tCarNumber",
                "@building", building, "@car", carNumber ?? "", "@unit", unitNo ?? "", "@park", parkNo ?? "");
        }

        public DataSet Car_Detail(string tableName, string building, string carNumber)
        {
            return Db.Fill(tableName, "SELECT * FROM tCar WHERE tBuilding=@building AND tCarNumber=@car",
                "@building", building, "@car", carNumber);
        }

        //缴费到期的最后一天,没有缴费则为""
        public string Get_CarFeeList_EndDate(string carNumber)
        {
            // Unlike the other lookups, this matches the plate alone across every building, and
            // DATE_FORMAT drops the time part.
            return Db.Text("SELECT DATE_FORMAT(MAX(dEndDate),'%Y-%m-%d') FROM tCarFeeList WHERE tCarNumber=@car", "@car", carNumber);
        }

        public DataSet CarFeeList_List_CarNumber(string tableName, string carNumber)
        {
            return Db.Fill(tableName, "SELECT * FROM tCarFeeList WHERE tCarNumber=@car ORDER BY dPayDate DESC", "@car", carNumber);
        }

        //楼盘在月份段内的缴费(yyyyMM,为空则该端不限),带车辆的房号和车位
        public DataSet CarFeeList_List(string tableName, string building, string month1, string month2)
        {
            // The LEFT JOIN keeps payments whose car row is gone, with tUnitNo and tParkNo as
            // NULL. yyyyMM strings are fixed width, so comparing them as text orders months
            // correctly.
            return Db.Fill(tableName, "SELECT f.*, c.tUnitNo, c.tParkNo FROM tCarFeeList f"
                + " LEFT JOIN tCar c ON c.tBuilding=f.tBuilding AND c.tCarNumber=f.tCarNumber WHERE f.tBuilding=@building"
                + " AND (@m1='' OR DATE_FORMAT(f.dPayDate,'%Y%m')>=@m1) AND (@m2='' OR DATE_FORMAT(f.dPayDate,'%Y%m')<=@m2) ORDER BY f.dPayDate DESC",
                "@building", building, "@m1", month1 ?? "", "@m2", month2 ?? "");
        }
    }
}
