/*
 * Reads and writes the WangList table by building SQL strings and passing them to SqlExecutive.
 * Text values go through SafeText, which doubles single quotes. ID arguments are checked with
 * IsIdList and then placed in the SQL unquoted. AddDate turns a ClassLibrary.wanglists batch into
 * one multi-statement insert. InsertDataToNewFile copies chosen rows into the database named by
 * another connection string.
 */
using System;
namespace DataCenter
{
    public class WangList
    {
        /// <summary>
        /// 获取全部数据
        /// </summary>
        public static System.Data.DataTable GetData()
        {
            string sSQL = "SELECT * FROM  WangList";
            // ExeDataSet lets errors through, so a failed query throws here rather than returning
            // an empty table.
            return SqlExecutive.ExeDataSet(sSQL).Tables[0];
        }

        /// <summary>
        /// 获取全部数据并按指定列倒序排列
        /// </summary>
        public static System.Data.DataTable GetData(string ordercolumn)
        {
            // ordercolumn is placed into the SQL unchanged, so it must be a column name.
            string sSQL = "SELECT * FROM  WangList order by " + ordercolumn + " desc";
            return SqlExecutive.ExeDataSet(sSQL).Tables[0];
        }

        /// <summary>
        /// 获取按指定列倒序排列的前若干条数据
        /// </summary>
        public static System.Data.DataTable GetData(int topnum, string ordercolumn)
        {
            // "limit 0, n" skips no rows and returns at most n rows; ties in ordercolumn are
            // broken by ascending id. For example, topnum 10 returns the first 10.
            string sSQL = "SELECT  * FROM  WangList order by " + ordercolumn + " desc,id limit 0, " + topnum;
            return SqlExecutive.ExeDataSet(sSQL).Tables[0];
        }

        /// <summary>
        /// 判断网站名称是否已经存在
        /// </summary>
        public static bool CheckData(string wname)
        {
            string sSQL = "SELECT count(ID) FROM  WangList WHERE wname='" + SafeText(wname) + "'";
            object objResult = SqlExecutive.ExeObject(sSQL);
            // count() always yields one row, so a null result means the query failed, and the name
            // is then reported as absent.
            if (objResult != null && int.Parse(objResult.ToString()) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 数据输出到数据库
        /// </summary>
        public static int AddDate(ClassLibrary.wanglists wl, int number, int actualnum)
        {
            string addField = "";
            string wname = ",";
            int num = 0;
            for (int i = 0; i < wl.wName.Length; i++)
            {
                if (!string.IsNullOrEmpty(wl.wName[i]))
                {
                    // number is the total allowed and actualnum the count already held. With
                    // number 50 and actualnum 45, at most 5 names are queued. The loop stops at
                    // the first non-empty name after that; names skipped as duplicates do not
                    // count.
                    if (number > actualnum + num)
                    {
                        if (!CheckData(wl.wName[i]))
                        {
                            // wname keeps ",name," for each name already queued, to catch repeats
                            // within this batch.
                            if (!wname.Contains("," + wl.wName[i] + ","))
                            {
                                num++;
                                wname += wl.wName[i] + ",";
                                addField += "INSERT INTO WangList(wname,wlink,wkeyword,wplatform,dialoguetime,createtime,wloc,wlevel) VALUES";
                                // wLink, wLoc and wLevel are read at index i, so they must be at
                                // least as long as wName. dialoguetime starts as
                                // DateTime.MinValue, formatted 0001-01-01 00:00:00.
                                addField += string.Format("('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}');", SafeText(wl.wName[i]), SafeText(wl.wLink[i]), SafeText(wl.wKeyWord), SafeText(wl.wPlatform), DateTime.MinValue.ToString("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SafeText(wl.wLoc[i]), SafeText(wl.wLevel[i]));
                            }
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            // All queued inserts run as one call; the result is the number of rows inserted, or 0
            // on any error.
            return SqlExecutive.ExeInt(addField);
        }

        /// <summary>
        /// 数据输出到数据库
        /// </summary>
        public static int InsertDataToNewFile(string idstr, string connstr)
        {
            int number = 0;
            string[] ids = idstr.Split(',');
            // Index 0 is skipped, so idstr is expected to start with a comma. For example, ",3,7"
            // splits into "", "3", "7", and rows 3 and 7 are copied.
            for (int i = 1; i < ids.Length; i++)
            {
                if (!IsIdList(ids[i]))
                    continue;
                string searchsql = string.Format("SELECT wname,wlink,wkeyword,wplatform,dialoguetime,createtime,wloc,wlevel,remarks FROM WangList WHERE ID={0}", ids[i]);
                // Reads from the default database; if the ID is missing, Rows[0] throws and the
                // rest of the list is not copied.
                System.Data.DataRow dtrow = SqlExecutive.ExeDataSet(searchsql).Tables[0].Rows[0];

                string addField = "INSERT INTO WangList(wname,wlink,wkeyword,wplatform,dialoguetime,createtime,wloc,wlevel,remarks) ";
                // ID is left out of the column list, so the target database assigns new IDs. Both
                // dates are reparsed and rewritten in one fixed format, and DateTime.Parse throws
                // on text it cannot read.
                addField += string.Format("VALUES('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}');", SafeText(dtrow[0]), SafeText(dtrow[1]), SafeText(dtrow[2]), SafeText(dtrow[3]), DateTime.Parse(dtrow[4].ToString()).ToString("yyyy-MM-dd HH:mm:ss"), DateTime.Parse(dtrow[5].ToString()).ToString("yyyy-MM-dd HH:mm:ss"), SafeText(dtrow[6]), SafeText(dtrow[7]), SafeText(dtrow[8]));
                bool result = SqlExecutive.ExeBool(addField, connstr);
                if (result)
                    number++;
            }
            return number;
        }

        /// <summary>
        /// 删除客户
        /// </summary>
        public static bool DelDate()
        {
            string addField = "DELETE FROM WangList;";
            // Removing the table's sqlite_sequence row makes AUTOINCREMENT IDs start over.
            addField += "DELETE FROM sqlite_sequence WHERE name = 'WangList';";
            return SqlExecutive.ExeBool(addField);
        }

        /// <summary>
        /// 保存备注
        /// </summary>
        public static bool UpRemarks(string remarksstr, string id)
        {
            if (!IsIdList(id))
                return false;
            string addField = string.Format("UPDATE WangList SET Remarks='{0}' where ID={1}", SafeText(remarksstr), id);
            return SqlExecutive.ExeBool(addField);
        }

        /// <summary>
        /// 修改对话时间
        /// </summary>
        public static bool Updialoguetime(string dialoguetime, string id)
        {
            if (!IsIdList(id))
                return false;
            string addField = string.Format("UPDATE WangList SET dialoguetime='{0}' where ID={1}", SafeText(dialoguetime), id);
            return SqlExecutive.ExeBool(addField);
        }

        /// <summary>
        /// 获取备注
        /// </summary>
        public static string GetRemarks(string id)
        {
            if (!IsIdList(id))
                return "";
            string sSQL = "SELECT remarks FROM  WangList WHERE ID=" + id;
            object objResult = SqlExecutive.ExeObject(sSQL);
            // A NULL remark comes back as DBNull, whose ToString gives an empty string.
            if (objResult != null)
                return objResult.ToString();
            else
                return "";
        }

        /// <summary>
        /// 删除客户
        /// </summary>
        public static bool DelData(string id)
        {
            if (!IsIdList(id))
                return false;
            // IsIdList allows a list, so "3, 7" becomes IN(3, 7) and deletes both rows.
            string addField = "DELETE FROM WangList WHERE ID in(" + id + ");";
            return SqlExecutive.ExeBool(addField);
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SafeText(object value)
        {
            // Null becomes an empty string; for example, it's becomes it''s.
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// 判断是否为数字ID或以逗号分隔的数字ID列表
        /// </summary>
        private static bool IsIdList(string ids)
        {
            // Accepts "12" and " 3 , 4 "; rejects an empty string, "1," and any non-digit text.
            return ids != null && System.Text.RegularExpressions.Regex.IsMatch(ids, @"^\s*\d+\s*(,\s*\d+\s*)*$");
        }
    }
}
