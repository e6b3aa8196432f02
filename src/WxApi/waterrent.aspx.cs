/*
 * Returns a unit's unpaid water charge as plain text. Get_Data reads the "unitno" request
 * parameter and lists rows with status "未缴". It writes the first row's building, unit, month and
 * amount as comma-separated text, or an empty body when there are no rows. GetWaterRentJson works
 * on its own, serializing four fixed label items into a JSON array through the nested WaterRent
 * class.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using WebClassOne;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace WebVote.WxApi
{
    public class waterrent : System.Web.UI.Page
    {
		public AboutWater water = new AboutWater();
        protected void Page_Load(object sender, EventArgs e)
        {
			if(!IsPostBack)
			{
				Get_Data();
			}
        }

		public void Get_Data()
		{
			// Request.Params searches the query string, form, cookies and server variables; if
			// "unitno" is missing, ToString throws.
			string unitno= Request.Params["unitno"].ToString();
			DataSet ds = new DataSet();
			ds = water.WaterRent_List("WaterRent", unitno, "未缴", "", "");
			DataTable dt = ds.Tables[0];
			string strJson="";
			// Only row 0 is written; for example, building "B2", unit "301", month "5" and amount
			// "88.50" produce "B2,301,5,88.50 " with a trailing space.
			if(dt.Rows.Count>0)
			{
				strJson+=dt.Rows[0]["tBuilding"].ToString()+",";
				strJson+=dt.Rows[0]["tUnitNo"].ToString()+",";
				strJson+=dt.Rows[0]["tMonth"].ToString()+",";
				strJson+=dt.Rows[0]["mWaterRent"].ToString()+" ";
			}
			else
			{
			}
			Response.Write(strJson);
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
        }
        #endregion
		/// <summary>
		/// Returns a JSON array of the four items in insertion order, each with id, name and value
		/// keys, starting [{"id":"label1",...}.
		/// </summary>
		public string GetWaterRentJson(string dataname)
		{

			WaterRent label1 = new WaterRent
			{
				id = "label1",
				name = "小区名称",
				value = "示例花园"
			};

			WaterRent label2 = new WaterRent
			{
				id = "label2",
				name = "栋室号",
				value = "A1A"
			};

			WaterRent label3 = new WaterRent
			{
				id = "label3",
				name = "月份",
				value = "202406"
			};

			WaterRent label4 = new WaterRent
			{
				id = "label4",
				name = "应缴金额",
				value = "100.32"
			};
			List<WaterRent> mItems = new List<WaterRent>();//创建集合


			mItems.Add(label1);
			mItems.Add(label2);
			mItems.Add(label3);
			mItems.Add(label4);
			return JsonConvert.SerializeObject(mItems); ;


		}
		/// <summary>
		/// The property names are lowercase, so Json.NET writes them as "id", "name" and "value"
		/// exactly.
		/// </summary>
		public class WaterRent
		{
			private string _id;
			private string _name;
			private string _value;

			public string id
			{
				get { return _id; }
				set { _id = value; }
			}
			public string name
			{
				get { return _name; }
				set { _name = value; }
			}
			public string value
			{
				get { return _value; }
				set { _value = value; }
			}
		}
	}
}
