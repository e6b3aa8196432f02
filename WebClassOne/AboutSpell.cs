/*
 * Builds an upper-case index code from a name, one output character for each input character.
 */
using System.Text;

namespace WebClassOne
{
    //名称的索引码:每个汉字取拼音首字母,按其GB2312编码查找
    //(一级汉字按拼音排序);其他字符原样保留
    public class AboutSpell
    {
        //各首字母区间的起始GB2312编码,及对应首字母(无I、U、V)
        static readonly int[] Starts = { 0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7, 0xBFA6, 0xC0AC,
            0xC2E8, 0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1, 0xD7FA };
        const string Letters = "ABCDEFGHJKLMNOPQRSTWXYZ";

        public string IndexCode(string name)
        {
            Encoding gb = Encoding.GetEncoding("gb2312");
            StringBuilder sb = new StringBuilder();
            foreach (char c in name)
            {
                byte[] b = gb.GetBytes(c.ToString());
                // Only a two-byte GB2312 result gets a code. Single-byte characters, including
                // ASCII, get 0, fall outside every range and are kept as they are; the final
                // ToUpper still upper-cases them.
                int code = b.Length == 2 ? b[0] << 8 | b[1] : 0;
                char letter = c;
                for (int i = 0; i < Letters.Length; i++)
                    if (code >= Starts[i] && code < Starts[i + 1]) letter = Letters[i];
                sb.Append(letter);
            }
            return sb.ToString().ToUpper();
        }
    }
}
