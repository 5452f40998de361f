/*
 * Clears the WangExtraction table, adds a two-shop batch with keyword, platform, locations and
 * levels, prints how many were added, then prints every stored row.
 */
using System;
using System.Data;
using ClassLibrary;
using DataCenter;

// 使用默认连接字符串：程序目录下的 WangExtraction.db
WangList.DelDate();
wanglists wl = new wanglists
{
    wName = new[] { "张三店", "李四店" },
    wLink = new[] { "http://a.example", "http://b.example" },
    wKeyWord = "茶叶",
    wPlatform = "淘宝",
    wLoc = new[] { "杭州", "上海" },
    wLevel = new[] { "1", "2" }
};
Console.WriteLine("added: " + WangList.AddDate(wl, 10, 0));
foreach (DataRow row in WangList.GetData().Rows)
    Console.WriteLine(string.Join(" | ", row.ItemArray));
