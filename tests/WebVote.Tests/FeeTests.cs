/*
 * Exercises the owners' mobile fee pages and the WeChat pay page against bills seeded straight
 * into the tables. Unit, Water, Car, CarFee and PropertyFee insert rows under 阳光小区 unless another
 * building is passed. Owner signs in an owner of one unit and opens the menu page before any fee
 * page is visited. Tests that sign in a manager (bManager -1) query another unit by typing it; the
 * ordinary owner in the water test is given no box to type one.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace WebVote.Tests
{
    // Water bills, parking and property fees on the owners' mobile site, and WeChat pay.
    public class FeeTests
    {
        // An owner of the unit (mobile "f" + unit, password "pw") signed in on the mobile site; the menu page
        // sets the building, the manager flag and the kind (业主 or 物业) that the fee pages read.
        static Browser Owner(string unit, string building, string kind, int manager)
        {
            // The owner's name is 业主 plus the unit, the same text Unit writes to tOwnerList. The
            // building code is always 01, while the building name is passed in.
            Sql.Run("INSERT INTO tOwner(tName,tMobile,tPassword,tUnitNo,tBuildingCode,tBuilding,tKind,bManager,nUserPower) VALUES(CONCAT('业主',@unit),CONCAT('f',@unit),'pw',@unit,'01',@building,@kind,@manager,1)",
                "@unit", unit, "@building", building, "@kind", kind, "@manager", manager);
            // Signs in on the mobile site with building code 01 and the mobile "f" + unit.
            Browser b = Browser.MobileSignIn("01", "f" + unit);
            b.Get("/MobileVote/vote_index_h5.aspx?code=01");
            return b;
        }

        static void Unit(string unit, string area, string price, string fee)
        {
            // Every unit is in 阳光小区 with code 01. Area, price per area and property fee are all
            // passed in; the fee is not computed from the other two here.
            Sql.Run("INSERT INTO tUnitNo(tUnitNo,tBuilding,tBuildingCode,nArea,mPrice,mPropertyFee,tOwnerList) VALUES(@unit,'阳光小区','01',@area,@price,@fee,CONCAT('业主',@unit))",
                "@unit", unit, "@area", area, "@price", price, "@fee", fee);
        }

        static void Water(string unit, string month, int qty, string fee, string status)
        {
            // The previous reading is always 100 and the current one 100 + qty, so qty 20 gives
            // readings 100 and 120.
            Sql.Run("INSERT INTO tWaterRent(tBuilding,tUnitNo,tMonth,tWaterNumberLast,tWaterNumber,nWaterQty,mWaterFee,tStatus) VALUES('阳光小区',@unit,@month,'100',@last,@qty,@fee,@status)",
                "@unit", unit, "@month", month, "@last", (100 + qty).ToString(), "@qty", qty, "@fee", fee, "@status", status);
        }

        static void Car(string building, string car, string unit, string park)
        {
            // Every car gets the same driver mobile and a park fee of 150, and the driver name is
            // 车主 plus the unit.
            Sql.Run("INSERT INTO tCar(tBuilding,tCarNumber,tUnitNo,tParkNo,tDriverName,tRelation,tDriverMobile,mParkFee) VALUES(@building,@car,@unit,@park,CONCAT('车主',@unit),'本人','13812345678',150)",
                "@building", building, "@car", car, "@unit", unit, "@park", park);
        }

        // A payment made on `paid` for the months from start to end.
        static void CarFee(string building, string car, string amount, DateTime paid, string start, string end)
        {
            Sql.Run("INSERT INTO tCarFeeList(tBuilding,tCarNumber,mAmount,dPayDate,dStartDate,dEndDate) VALUES(@building,@car,@amount,@paid,@start,@end)",
                "@building", building, "@car", car, "@amount", amount, "@paid", paid, "@start", start, "@end", end);
        }

        static void PropertyFee(string unit, string amount, DateTime paid, string remark)
        {
            // Every property payment covers the same full-year period; only amount, pay date and
            // remark vary.
            Sql.Run("INSERT INTO tPropertyFeeList(tBuilding,tUnitNo,mAmount,dPayDate,dStartDate,dEndDate,tRemark) VALUES('阳光小区',@unit,@amount,@paid,'2026-01-01','2026-12-31',@remark)",
                "@unit", unit, "@amount", amount, "@paid", paid, "@remark", remark);
        }

        [Fact]
        public void WaterQueryListsTheOwnUnitAndManagersMayTypeAnother()
        {
            Unit("W1-101", "80", "2", "160"); Unit("W1-102", "80", "2", "160"); Unit("W1-103", "80", "2", "160");
            Water("W1-101", "202401", 10, "11.10", "已缴"); Water("W1-101", "202402", 20, "22.20", "未缴");
            Water("W1-102", "202402", 30, "33.30", "未缴");
            // An ordinary owner sees both of his unit's bills, paid and unpaid. He sees none of
            // another unit's bills and no box to type a unit.
            Browser b = Owner("W1-101", "阳光小区", "业主", 0);
            b.Get("/MobileVote/waterrent_query_h5.aspx");
            Assert.Contains("11.10", b.Html); Assert.Contains("22.20", b.Html);
            Assert.DoesNotContain("33.30", b.Html);
            Assert.DoesNotContain("txtUnitNoQ", b.Html);

            // A manager types another unit and sees its bills instead of his own. An unknown unit
            // is echoed in the page with no bills.
            Browser m = Owner("W1-103", "阳光小区", "业主", -1);
            m.Get("/MobileVote/waterrent_query_h5.aspx");
            m.Post(new Dictionary<string, string> { { "txtUnitNoQ", "W1-102" } }, "btnQuery");
            Assert.Contains("33.30", m.Html);
            Assert.DoesNotContain("22.20", m.Html);
            m.Post(new Dictionary<string, string> { { "txtUnitNoQ", "W1-999" } }, "btnQuery");
            Assert.Contains(">W1-999<", m.Html);
            Assert.DoesNotContain("33.30", m.Html);
        }

        [Fact]
        public void WaterDetailShowsOneBillWithItsPrice()
        {
            Unit("W2-101", "80", "2", "160");
            Water("W2-101", "202403", 20, "50", "未缴");
            Browser b = Owner("W2-101", "阳光小区", "业主", 0);
            b.Get("/MobileVote/waterrent_query_h5.aspx");
            // Follows the first detail link on the query page.
            b.Get("/MobileVote/" + Regex.Match(b.Html, "waterrent_detail_h5.aspx\\?waterrentid=\\d+").Value);
            Assert.Contains("业主W2-101", b.Html);
            // The detail shows reading 120 (100 + 20), price 2.50 (fee 50 over quantity 20), and
            // the fee with two decimals.
            Assert.Contains(">120<", b.Html);
            Assert.Contains(">2.50<", b.Html);
            Assert.Contains(">50.00<", b.Html);
            // Return goes back to the query page.
            b.Post(new Dictionary<string, string>(), "btnReturn");
            Assert.EndsWith("/waterrent_query_h5.aspx", b.Url.AbsolutePath);
        }

        [Fact]
        public void WaterPayTotalsTheTickedBillsAndGoesOnToPay()
        {
            Unit("W3-101", "80", "2", "160");
            Water("W3-101", "202402", 7, "7.00", "已缴");
            Water("W3-101", "202403", 10, "10.00", "未缴"); Water("W3-101", "202404", 5, "5.50", "未缴");
            Browser b = Owner("W3-101", "阳光小区", "业主", 0);
            b.Get("/MobileVote/waterrent_pay_h5.aspx");
            // The pay page totals only the unpaid bills, 10.00 + 5.50 = 15.50, while the paid 7.00
            // bill is still listed.
            Assert.Contains("待缴水费：15.50", b.Html);
            Assert.Contains("7.00", b.Html);
            // untick the second bill, as its box posts back
            Match box = Regex.Matches(b.Html, "<input[^>]*name=\"([^\"]*SelectCheckBox)\"[^>]*>")[1];
            b.Html = b.Html.Replace(box.Value, box.Value.Replace("checked=\"checked\"", ""));
            b.Post(new Dictionary<string, string> { { "__EVENTTARGET", box.Groups[1].Value } }, null);
            Assert.Contains("待缴水费：10.00", b.Html);
            b.Post(new Dictionary<string, string>(), "btnPay");
            // Paying redirects to the WeChat pay page with the amount in the query.
            Assert.EndsWith("/PayApi/WxPayApi/wxpayapi.aspx", b.Url.AbsolutePath);
            Assert.Contains("fee=10.00", b.Url.Query);
            Assert.Contains("应缴金额：10.00", b.Html);
            // back from WeChat's sign-in, the order is for the ticked bills whatever fee the address names
            b.Get(b.Url.PathAndQuery.Replace("fee=10.00", "fee=0.01") + "&code=openid589");
            // total_fee is in hundredths, so 10.00 becomes 1000.
            Assert.Contains("\"total_fee\":\"1000\"", b.Html);
            Assert.Contains("应缴金额：10.00", b.Html);
        }

        [Fact]
        public void WxApiWaterRentAnswersTheFirstUnpaidBill()
        {
            Water("W4-101", "202404", 1, "6.60", "已缴");
            Water("W4-101", "202406", 1, "9.90", "未缴"); Water("W4-101", "202405", 1, "8.80", "未缴");
            Browser b = new Browser();
            // The API answers the earliest unpaid month even though it was inserted after the
            // later one, and skips the paid month. The answer is building, unit, month and fee
            // joined by commas with a trailing space. An unknown unit gets an empty answer.
            Assert.Equal("阳光小区,W4-101,202405,8.80 ", b.Get("/WxApi/waterrent.aspx?unitno=W4-101"));
            Assert.Equal("", b.Get("/WxApi/waterrent.aspx?unitno=W4-999"));
        }

        [Fact]
        public void ParkQueryFindsCarsByNumberUnitOrSpace()
        {
            Car("阳光小区", "粤B51001", "P1-101", "A-501"); Car("阳光小区", "粤B51002", "P1-102", "A-502");
            Browser b = Owner("P1-101", "阳光小区", "业主", 0);
            b.Get("/MobileVote/vote_parkfee_query_h5.aspx");
            // Each query uses one field after clearing the previous one: part of the car number,
            // then the space, then the unit.
            b.Post(new Dictionary<string, string> { { "txtCarNumber", "51001" } }, "btnQuery");
            Assert.Contains("粤B51001", b.Html); Assert.DoesNotContain("粤B51002", b.Html);
            b.Post(new Dictionary<string, string> { { "txtCarNumber", "" }, { "txtParkNo", "A-502" } }, "btnQuery");
            Assert.Contains("粤B51002", b.Html); Assert.DoesNotContain("粤B51001", b.Html);
            b.Post(new Dictionary<string, string> { { "txtParkNo", "" }, { "txtUnitNo", "P1-101" } }, "btnQuery");
            Assert.Contains("粤B51001", b.Html); Assert.DoesNotContain("粤B51002", b.Html);
        }

        [Fact]
        public void ParkDetailShowsTheCarItsFeePaidUntilAndPayments()
        {
            Car("阳光小区", "粤B52001", "P2-101", "A-521");
            // Two payments are seeded; both amounts show, and the later end date is shown as paid
            // until.
            CarFee("阳光小区", "粤B52001", "450", DateTime.Now.AddDays(-100), "2026-01-01", "2026-03-31");
            CarFee("阳光小区", "粤B52001", "460", DateTime.Now.AddDays(-10), "2026-04-01", "2026-06-30");
            Browser b = Owner("P2-101", "阳光小区", "业主", 0);
            b.Get("/MobileVote/vote_parkfee_detail_h5.aspx?carnumber=粤B52001");
            Assert.Contains("A-521", b.Html);
            // The driver mobile is shown with its middle five digits masked.
            Assert.Contains("138*****678", b.Html);
            // 150 is the park fee that every Car row gets.
            Assert.Contains(">150.00<", b.Html);
            Assert.Contains(">2026-06-30<", b.Html);
            Assert.Contains("450.00", b.Html); Assert.Contains("460.00", b.Html);
        }

        [Fact]
        public void ParkListShowsTheBuildingsFeesOfTheMonthsAndReturns()
        {
            Car("停车苑", "粤B53001", "P3-101", "A-531"); Car("阳光小区", "粤B53002", "P3-102", "A-532");
            // The owner's building has one current payment and one three years old, and the other
            // building has one current payment. Only the first shows in the list reached from the
            // query page's link.
            CarFee("停车苑", "粤B53001", "531", DateTime.Now, "2026-01-01", "2026-12-31");
            CarFee("停车苑", "粤B53001", "532", DateTime.Now.AddYears(-3), "2023-01-01", "2023-12-31");
            CarFee("阳光小区", "粤B53002", "533", DateTime.Now, "2026-01-01", "2026-12-31");
            Browser b = Owner("P3-101", "停车苑", "业主", 0);
            b.Get("/MobileVote/vote_parkfee_query_h5.aspx");
            b.Get("/MobileVote/" + System.Net.WebUtility.HtmlDecode(Regex.Match(b.Html, "vote_parkfee_list_h5.aspx\\?[^\"]*").Value));
            Assert.Contains("531.00", b.Html);
            Assert.DoesNotContain("532.00", b.Html); Assert.DoesNotContain("533.00", b.Html);
            b.Post(new Dictionary<string, string>(), "btnReturn");
            Assert.EndsWith("/vote_parkfee_query_h5.aspx", b.Url.AbsolutePath);
            // A month value containing < is echoed HTML-encoded, as &lt;, in the heading.
            b.Get("/MobileVote/vote_parkfee_list_h5.aspx?month1=" + Uri.EscapeDataString("2026<01") + "&month2=202612");
            Assert.Contains("2026&lt;01-202612", b.Html);
        }

        [Fact]
        public void CarFeeListCarNumberListsTheUnitsCars()
        {
            Unit("C1-101", "80", "2", "160");
            Car("阳光小区", "粤B54001", "C1-101", "A-541"); Car("阳光小区", "粤B54002", "C1-101", "A-542");
            Car("阳光小区", "粤B54003", "C1-102", "A-543");
            Browser b = Owner("C1-101", "阳光小区", "业主", 0);
            // Only cars whose unit is the owner's are listed.
            b.Get("/MobileVote/carfeelist_carnumber_h5.aspx");
            Assert.Contains("粤B54001", b.Html); Assert.Contains("粤B54002", b.Html);
            Assert.DoesNotContain("粤B54003", b.Html);
        }

        [Fact]
        public void CarFeeListQueryShowsTheUnitsFeesOfThePeriodAndReturns()
        {
            Unit("C2-101", "80", "2", "160");
            Car("阳光小区", "粤B55001", "C2-101", "A-551"); Car("阳光小区", "粤B55002", "C2-102", "A-552");
            // Payments six and eighteen months ago on the unit's car, and one on another unit's
            // car.
            CarFee("阳光小区", "粤B55001", "551", DateTime.Now.AddMonths(-6), "2026-01-01", "2026-12-31");
            CarFee("阳光小区", "粤B55001", "552", DateTime.Now.AddMonths(-18), "2025-01-01", "2025-12-31");
            CarFee("阳光小区", "粤B55002", "553", DateTime.Now.AddMonths(-6), "2026-01-01", "2026-12-31");
            Browser b = Owner("C2-101", "阳光小区", "业主", 0);
            b.Get("/MobileVote/carfeelist_query_h5.aspx");
            // By default only the unit's recent payment shows. Posting back the two-year choice
            // adds the older one.
            Assert.Contains("551.00", b.Html);
            Assert.DoesNotContain("552.00", b.Html); Assert.DoesNotContain("553.00", b.Html);
            b.Post(new Dictionary<string, string> { { "rblPeriod", "近两年" } }, null);
            Assert.Contains("551.00", b.Html); Assert.Contains("552.00", b.Html);
            // Return on this page goes to the menu page, not a query page.
            b.Post(new Dictionary<string, string>(), "btnReturn");
            Assert.EndsWith("/vote_index_h5.aspx", b.Url.AbsolutePath);
            // A manager querying an unknown unit sees it echoed, with none of the other unit's
            // fees.
            Browser m = Owner("C2-103", "阳光小区", "业主", -1);
            m.Get("/MobileVote/carfeelist_query_h5.aspx");
            m.Post(new Dictionary<string, string> { { "txtUnitNoQ", "C2-999" } }, "btnQuery");
            Assert.Contains(">C2-999<", m.Html);
            Assert.DoesNotContain("551.00", m.Html);
        }

        [Fact]
        public void PropertyFeeQueryShowsTheUnitsFeeAndPaymentsOfThePeriod()
        {
            Unit("R1-101", "88.5", "2", "177");
            PropertyFee("R1-101", "561", DateTime.Now.AddMonths(-3), ""); PropertyFee("R1-101", "562", DateTime.Now.AddMonths(-30), "");
            Browser b = Owner("R1-101", "阳光小区", "业主", 0);
            b.Get("/MobileVote/propertyfeelist_query_h5.aspx");
            // Area, price and fee are shown with two decimals, as 88.5 → 88.50. The fee of 177 is
            // what Unit was given, which equals 88.5 × 2.
            Assert.Contains(">88.50<", b.Html); Assert.Contains(">2.00<", b.Html); Assert.Contains(">177.00<", b.Html);
            // The default period shows the payment from three months ago but not the one from
            // thirty; the three-year choice adds the older one.
            Assert.Contains("561.00", b.Html); Assert.DoesNotContain("562.00", b.Html);
            b.Post(new Dictionary<string, string> { { "rblPeriod", "近三年" } }, null);
            Assert.Contains("562.00", b.Html);
        }

        [Fact]
        public void PropertyFeeDetailShowsOnePayment()
        {
            Unit("R2-101", "90", "2", "180");
            PropertyFee("R2-101", "571", DateTime.Now.AddMonths(-1), "全年物业费");
            Browser b = Owner("R2-101", "阳光小区", "业主", 0);
            b.Get("/MobileVote/propertyfeelist_query_h5.aspx");
            // Opens the payment's detail from the query page's link. The period is shown as year
            // and month, and the unit's property fee of 180.00 appears with the payment.
            b.Get("/MobileVote/" + Regex.Match(b.Html, "propertyfeelist_detail_h5.aspx\\?propertyfeelistid=\\d+").Value);
            Assert.Contains(">571.00<", b.Html);
            Assert.Contains("2026年01月", b.Html); Assert.Contains("2026年12月", b.Html);
            Assert.Contains("全年物业费", b.Html);
            Assert.Contains(">180.00<", b.Html);
            // another unit's payment is not shown to this owner
            PropertyFee("R2-102", "572", DateTime.Now.AddMonths(-1), "");
            // The newest payment row belongs to another unit, and asking for it sends the owner to
            // the mobile login page.
            b.Get("/MobileVote/propertyfeelist_detail_h5.aspx?propertyfeelistid=" + Sql.Run("SELECT MAX(iId) FROM tPropertyFeeList"));
            Assert.EndsWith("/MobileVote/vote_login_h5.aspx", b.Url.AbsolutePath);
        }

        [Fact]
        public void PayMakesAnUnpaidOrderOnlyAfterSignIn()
        {
            Unit("W5-101", "80", "2", "160");
            Water("W5-101", "202405", 5, "12.50", "未缴");
            Browser b = Owner("W5-101", "阳光小区", "业主", 0);
            b.Get("/MobileVote/waterrent_pay_h5.aspx");
            // Before WeChat's code comes back, the pay page has no auto-submit script.
            b.Post(new Dictionary<string, string>(), "btnPay");
            Assert.DoesNotContain("$('#submit').click();", b.Html);
            // With the code added, an order is made for 12.50 (total_fee 1250), and the page
            // submits itself.
            b.Get(b.Url.PathAndQuery + "&code=openid581");
            Assert.Contains("\"package\":\"prepay_id=wx", b.Html);
            Assert.Contains("\"total_fee\":\"1250\"", b.Html);
            Assert.Contains("$('#submit').click();", b.Html);
        }

        // After another owner's order, a page without its own bills to pay offers no order.
        [Fact]
        public void APayPageWithoutItsOwnOrderCarriesNone()
        {
            Unit("W6-101", "80", "2", "160");
            Water("W6-101", "202405", 5, "9.90", "未缴");
            Browser b = Owner("W6-101", "阳光小区", "业主", 0);
            b.Get("/MobileVote/waterrent_pay_h5.aspx");
            b.Post(new Dictionary<string, string>(), "btnPay");
            // This owner's own order succeeds first.
            Assert.Contains("prepay_id", b.Get(b.Url.PathAndQuery + "&code=openid591"));
            // A fresh browser with no session opens the pay page with a fee, ids and a code in the
            // query. It gets the failure text and no prepay id.
            string html = new Browser().Get("/PayApi/WxPayApi/wxpayapi.aspx?fee=9.90&uid=01&oid=3&code=openid592");
            Assert.Contains("下单失败", html);
            Assert.DoesNotContain("prepay_id", html);
        }
    }
}
