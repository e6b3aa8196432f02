using System.Text;

namespace WebClassOne
{
    // Index codes of names: the pinyin initial of each Chinese character, found by its GB2312 code
    // (the first-level characters are ordered by pinyin); other characters stay as they are.
    public class AboutSpell
    {
        // The first GB2312 code of each initial's range, and the initials (no I, U, V).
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
