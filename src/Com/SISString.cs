/*
 * Null-tolerant conversions used throughout: null and DBNull become an empty string or a given
 * default, and integer parsing falls back to 0.
 */
using System;

namespace DataTrans.Com
{
    /// <summary>
    /// 字符串转换
    /// </summary>
    public static class SISString
    {
        /// <summary>
        /// 字符串，null转为空串
        /// </summary>
        public static string Str2Str(string str)
        {
            return str ?? "";
        }

        /// <summary>
        /// 对象转字符串，null或DBNull转为空串
        /// </summary>
        public static string TryStr(object obj)
        {
            return TryStr(obj, "");
        }

        /// <summary>
        /// 对象转字符串，null或DBNull转为默认值
        /// </summary>
        public static string TryStr(object obj, string defVal)
        {
            if (obj == null || obj == DBNull.Value)
            {
                return defVal;
            }
            return obj.ToString();
        }

        /// <summary>
        /// 对象转整数，无法转换时为0
        /// </summary>
        public static int TryInt(object obj)
        {
            int val;
            // Parses the trimmed text: " 12 " gives 12, while null, "abc" and "1.5" give 0.
            return int.TryParse(TryStr(obj).Trim(), out val) ? val : 0;
        }
    }
}
