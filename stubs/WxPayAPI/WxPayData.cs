//微信支付SDK中WxPayData的替代品(见JsApiPay.cs),存订单的各项取值
using System.Collections.Generic;

namespace WxPayAPI
{
    public class WxPayData
    {
        SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        public void SetValue(string key, object value)
        {
            values[key] = value;
        }

        public object GetValue(string key)
        {
            object value;
            return values.TryGetValue(key, out value) ? value : null;
        }

        public string ToJson()
        {
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, object> v in values)
                pairs.Add("\"" + v.Key + "\":\"" + v.Value + "\"");
            return "{" + string.Join(",", pairs) + "}";
        }
    }
}
