// 代替品：Pinyin4net（没有软件源提供）。只给出汉字的拼音首字母：GB2312 一级汉字按拼音排序，
// 由汉字的 GB2312 编码落在哪个字母的区间得出；其他字符（二级汉字、数字、字母、标点）没有拼音，返回 null。
using System.Text;
using Pinyin4net.Format;

namespace Pinyin4net.Format
{
    public enum HanyuPinyinToneType { WITH_TONE_NUMBER, WITHOUT_TONE, WITH_TONE_MARK }

    public class HanyuPinyinOutputFormat
    {
        public HanyuPinyinToneType ToneType { get; set; }
    }
}

namespace Pinyin4net
{
    public static class PinyinHelper
    {
        private const string Letters = "abcdefghjklmnopqrstwxyz";
        // 各字母在 GB2312 一级汉字中的起始编码，最后一项为一级汉字的结束
        private static readonly int[] Starts = { 0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7, 0xBFA6, 0xC0AC,
            0xC2E8, 0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1, 0xD7FA };
        private static readonly Encoding Gb2312 = Encoding.GetEncoding("gb2312");

        /// <summary>
        /// Ignores format and gives only a lowercase initial letter, where Pinyin4net returns whole
        /// syllables, one per reading, with tone as the format sets.
        /// </summary>
        public static string[] ToHanyuPinyinStringArray(char ch, HanyuPinyinOutputFormat format)
        {
            byte[] bytes = Gb2312.GetBytes(ch.ToString());
            if (bytes.Length != 2) return null;
            int code = bytes[0] << 8 | bytes[1];
            for (int i = 0; i < Letters.Length; i++)
            {
                if (code >= Starts[i] && code < Starts[i + 1]) return new[] { Letters[i].ToString() };
            }
            return null;
        }
    }
}
