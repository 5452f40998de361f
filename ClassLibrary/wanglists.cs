/*
 * Holds four string arrays plus a keyword, platform, two timestamps and a Remaks string.
 */
using System;

namespace ClassLibrary
{
    /// <summary>
    /// 记录网站的结构类型
    /// </summary>
    public class wanglists
    {
        /// <summary>
        /// Nothing ties the lengths of wName, wLink, wLoc and wLevel together; each stays null
        /// until set.
        /// </summary>
        public string[] wName { get; set; }
        public string[] wLink { get; set; }
        public string wKeyWord { get; set; }
        public string wPlatform { get; set; }
        /// <summary>
        /// Defaults to DateTime.MinValue until assigned, as does CreateTime.
        /// </summary>
        public DateTime DialogueTime { get; set; }
        public DateTime CreateTime { get; set; }
        public string Remaks { get; set; }
        public string[] wLoc { get; set; }
        public string[] wLevel { get; set; }
    }
}
