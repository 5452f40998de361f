/*
 * Tests WangList against a throwaway copy of WangExtraction.db, one copy per test. xUnit builds a
 * new WangListTests for every test, so the constructor copies the database and points the static
 * Conn.WangExtractionConnStr at it, and Dispose deletes the copy. Helpers build wanglists batches
 * and read the wname column back in row order. Each test then drives WangList through inserts,
 * reads, updates and deletes, and checks counts, order and stored values.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using ClassLibrary;
using DataCenter;
using Xunit;

// 连接字符串是静态的，测试不能并行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class WangListTests : IDisposable
    {
        private readonly string file;

        /// <summary>
        /// 每个测试使用输出目录中 WangExtraction.db 的一份副本
        /// </summary>
        public WangListTests()
        {
            file = CopyDb();
            // Every WangList call reads this static string, so it is set before each test touches
            // the database.
            Conn.WangExtractionConnStr = "Data Source=" + file + ";Version=3";
        }

        public void Dispose()
        {
            File.Delete(file);
        }

        private static string CopyDb()
        {
            // A GUID name keeps this test's copy apart from other tests' copies and from the
            // second copy made in InsertDataToNewFileCopiesListedIds.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            File.Copy(Path.Combine(AppContext.BaseDirectory, "WangExtraction.db"), path);
            return path;
        }

        /// <summary>
        /// 每个名称的 wlevel 与名称相同
        /// </summary>
        private static wanglists List(params string[] names)
        {
            // wLink and wLoc also take the names, so a test can read a name back from wlink.
            return new wanglists { wName = names, wLink = names, wLoc = names, wLevel = names, wKeyWord = "k", wPlatform = "p" };
        }

        private static string[] Names(DataTable dt)
        {
            return dt.Rows.Cast<DataRow>().Select(r => r["wname"].ToString()).ToArray();
        }

        [Fact]
        public void GetDataListsAllSortedAndTop()
        {
            WangList.AddDate(List("b", "c", "a"), 10, 0);
            Assert.Equal(new[] { "b", "c", "a" }, Names(WangList.GetData()));
            // Sorting by wlevel turns the batch b, c, a into the descending order c, b, a, and
            // passing 2 keeps only the first two rows of that order.
            Assert.Equal(new[] { "c", "b", "a" }, Names(WangList.GetData("wlevel")));
            Assert.Equal(new[] { "c", "b" }, Names(WangList.GetData(2, "wlevel")));
            // 查询出错时抛出数据库的异常
            Assert.Throws<SQLiteException>(() => WangList.GetData("wrank"));
        }

        [Fact]
        public void CheckDataTellsStoredName()
        {
            Assert.False(WangList.CheckData("a"));
            WangList.AddDate(List("a"), 10, 0);
            Assert.True(WangList.CheckData("a"));
        }

        [Fact]
        public void AddDateSkipsStoredNamesAndRepeats()
        {
            WangList.AddDate(List("a"), 10, 0);
            // Of a, b, null, b, c only b and c are new: a is already stored, null is skipped and
            // the second b repeats, so 2 is returned.
            Assert.Equal(2, WangList.AddDate(List("a", "b", null, "b", "c"), 10, 1));
            Assert.Equal(new[] { "a", "b", "c" }, Names(WangList.GetData()));
        }

        [Fact]
        public void AddDateKeepsNameThatEndsAnotherOfTheBatch()
        {
            // 三店 is kept even though it ends 张三店, and the repeated 张三店 is dropped, giving 2.
            Assert.Equal(2, WangList.AddDate(List("张三店", "三店", "张三店"), 10, 0));
            Assert.Equal(new[] { "张三店", "三店" }, Names(WangList.GetData()));
        }

        [Fact]
        public void AddDateStopsAtCap()
        {
            WangList.AddDate(List("a"), 10, 0);
            // 已存在的名称不计入上限
            Assert.Equal(2, WangList.AddDate(List("a", "b", "c", "d"), 5, 3));
            // In the call before, the third argument 3 plus the 2 rows added reaches the cap of 5,
            // and d is left out. This call, with cap 3 and third argument 3, adds nothing, so only
            // a, b, c remain.
            WangList.AddDate(List("e"), 3, 3);
            Assert.Equal(new[] { "a", "b", "c" }, Names(WangList.GetData()));
        }

        [Fact]
        public void InsertDataToNewFileCopiesListedIds()
        {
            string other = CopyDb();
            try
            {
                WangList.AddDate(List("a", "b", "c"), 10, 0);
                WangList.UpRemarks("r", "3");
                // The id list ",1,3,1;x" gives ids 1 and 3 once each, so 2 rows are copied. In the
                // new file c becomes id 2 and keeps its remark r.
                Assert.Equal(2, WangList.InsertDataToNewFile(",1,3,1;x", "Data Source=" + other + ";Version=3"));
                Conn.WangExtractionConnStr = "Data Source=" + other + ";Version=3";
                Assert.Equal(new[] { "a", "c" }, Names(WangList.GetData()));
                Assert.Equal("r", WangList.GetRemarks("2"));
            }
            finally
            {
                File.Delete(other);
            }
        }

        [Fact]
        public void DelDateClearsAndRestartsIds()
        {
            WangList.AddDate(List("a", "b"), 10, 0);
            Assert.True(WangList.DelDate());
            Assert.Empty(WangList.GetData().Rows);
            WangList.AddDate(List("c"), 10, 0);
            // IDs come back as long, and the first new row getting 1 shows that DelDate also
            // restarts the id numbering.
            Assert.Equal(1L, WangList.GetData().Rows[0]["ID"]);
        }

        [Fact]
        public void UpRemarksIsReadByGetRemarks()
        {
            WangList.AddDate(List("a"), 10, 0);
            Assert.True(WangList.UpRemarks("好客户", "1"));
            Assert.Equal("好客户", WangList.GetRemarks("1"));
        }

        [Fact]
        public void UpdialoguetimeSetsTime()
        {
            WangList.AddDate(List("a"), 10, 0);
            Assert.True(WangList.Updialoguetime("2026-01-02 03:04:05", "1"));
            // The given text comes back in the dialoguetime column as a DateTime.
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), WangList.GetData().Rows[0]["dialoguetime"]);
        }

        [Fact]
        public void DelDataDeletesOneOrListedIds()
        {
            WangList.AddDate(List("a", "b", "c"), 10, 0);
            Assert.True(WangList.DelData("2"));
            // An id argument may be a single number or a comma list with spaces.
            Assert.True(WangList.DelData("1, 3"));
            Assert.Empty(WangList.GetData().Rows);
        }

        [Fact]
        public void FileNameIsReadFromConnStr()
        {
            Assert.Equal(file, Conn.WangExtractionFileName);
            Conn.WangExtractionConnStr = "Data Source=" + file;
            // Without ";Version=3" after the path, the file name reads as empty.
            Assert.Equal("", Conn.WangExtractionFileName);
        }

        [Fact]
        public void SingleQuoteIsStoredAsIs()
        {
            WangList.AddDate(List("O'Brien"), 10, 0);
            Assert.True(WangList.CheckData("O'Brien"));
            Assert.True(WangList.UpRemarks("it's", "1"));
            Assert.Equal("it's", WangList.GetRemarks("1"));
            Assert.Equal("O'Brien", WangList.GetData().Rows[0]["wlink"]);
        }

        [Fact]
        public void IdThatIsNotANumberListIsRefused()
        {
            WangList.AddDate(List("a"), 10, 0);
            WangList.UpRemarks("r", "1");
            // An id that is not a plain number or number list makes these calls return false or an
            // empty remark, and the row and its remark r stay unchanged.
            Assert.False(WangList.UpRemarks("x", "1;x"));
            Assert.False(WangList.Updialoguetime("2026-01-02 03:04:05", "1 or 1=1"));
            Assert.Equal("", WangList.GetRemarks("1;x"));
            Assert.False(WangList.DelData("1) or (1=1"));
            Assert.Equal("r", WangList.GetRemarks("1"));
            Assert.Single(WangList.GetData().Rows);
        }
    }
}
