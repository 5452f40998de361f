/*
 * Holds the connection string that SqlExecutive uses by default, which can be replaced at run
 * time, and derives the database file part from it.
 */
using System;
using System.Data.SQLite;
using System.Text.RegularExpressions;

namespace DataCenter
{
    public class Conn
    {
        static string wangextractionconnstr = "Data Source=|DataDirectory|WangExtraction.db;Version=3";

        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public static string WangExtractionConnStr
        {
            get { return Conn.wangextractionconnstr; }
            set { Conn.wangextractionconnstr = value; }
        }

        /// <summary>
        /// 数据库文件名
        /// </summary>
        public static string WangExtractionFileName
        {
            get
            {
                // The greedy group takes everything between "Data Source=" and the last
                // ";Version=3". For the default string it yields |DataDirectory|WangExtraction.db.
                // A string that does not match gives an empty result.
                Regex regex = new Regex(@"Data Source=(?<filename>.*);Version=3");
                return regex.Match(Conn.wangextractionconnstr).Groups["filename"].Value;
            }
        }
    }
}
