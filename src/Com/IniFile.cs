/*
 * Reads and writes key=value lines in INI-style files, matching section and key names
 * case-insensitively. Every call rereads the whole file, and a write rewrites it in UTF-8. One
 * lock covers reads and writes, but only within this process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DataTrans.Com
{
    /// <summary>
    /// ini配置文件读写
    /// </summary>
    public static class IniFile
    {
        public static string FileName = "DataTrans.ini";

        private static readonly object _lock = new object();

        /// <summary>
        /// 读取参数，节或键不存在时返回默认值
        /// </summary>
        public static string GetLocalSysParam(string section, string key, string defVal, string file)
        {
            lock (_lock)
            {
                List<string> lines = ReadLines(file);
                int idx = FindKey(lines, section, key);
                if (idx < 0)
                {
                    return defVal;
                }
                // The value is everything after the first '=', trimmed, so "a = x=y" gives "x=y";
                // the first matching key in the section wins.
                return lines[idx].Substring(lines[idx].IndexOf('=') + 1).Trim();
            }
        }

        /// <summary>
        /// 写入参数，节或键不存在时新增
        /// </summary>
        public static void SetLocalSysParam(string section, string key, string val, string file)
        {
            lock (_lock)
            {
                List<string> lines = ReadLines(file);
                string line = key + "=" + val;
                int idx = FindKey(lines, section, key);
                if (idx >= 0)
                {
                    lines[idx] = line;
                }
                else
                {
                    // A new key goes right after its section header; a missing section is appended
                    // with the key at the end of the file.
                    int sec = lines.FindIndex(l => l.Trim().Equals("[" + section + "]", StringComparison.OrdinalIgnoreCase));
                    if (sec < 0)
                    {
                        lines.Add("[" + section + "]");
                        lines.Add(line);
                    }
                    else
                    {
                        lines.Insert(sec + 1, line);
                    }
                }
                // Writes the whole list back, creating the file when it did not exist.
                File.WriteAllLines(file, lines.ToArray(), Encoding.UTF8);
            }
        }

        private static List<string> ReadLines(string file)
        {
            return File.Exists(file) ? new List<string>(File.ReadAllLines(file, Encoding.UTF8)) : new List<string>();
        }

        private static int FindKey(List<string> lines, string section, string key)
        {
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("["))
                {
                    // Every header resets the flag, so keys are searched in each repeat of the
                    // section but never after another section starts.
                    inSection = line.Equals("[" + section + "]", StringComparison.OrdinalIgnoreCase);
                }
                else if (inSection && line.IndexOf('=') > 0
                    && line.Substring(0, line.IndexOf('=')).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
