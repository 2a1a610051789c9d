/*
 * Unit tests for the helpers: CRC32Cls, the ShiftClass operators, MemoryCacheHelper's add, get and
 * remove rules, and LogHelper's dated file. ReadLog is also used by VideoToolsTests to check the
 * log of a failed parse.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

// MemoryCache and the window are shared by the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenleTia.Tests
{
    public class CoreTests
    {
        /// <summary>Today's log file of LogHelper, where it puts it, decoded from GBK.</summary>
        public static string ReadLog(string name)
        {
            // The path is joined by concatenation, so ApplicationBase must end in a separator;
            // name "core" gives the file yyyyMMddcore.txt under Log, and "" gives the date-only
            // file.
            string path = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + @"Log\" + DateTime.Now.ToString("yyyyMMdd") + name + ".txt";
            return File.ReadAllText(path, Encoding.GetEncoding("GBK"));
        }

        [Fact]
        public void Crc32MatchesTheStandardCheckValue()
        {
            Assert.Equal(0xCBF43926UL, new CRC32Cls().GetCRC32Str("123456789"));
            // The empty string gives a CRC of 0.
            Assert.Equal(0UL, new CRC32Cls().GetCRC32Str(""));
        }

        [Fact]
        public void ShiftMovesBothValuesAndKeepsTheOperand()
        {
            ShiftClass pair = new ShiftClass(3, 5);
            ShiftClass left = pair << 1;
            // The operators return new objects and leave the operand as it was: 3 and 5 shifted
            // left give 6 and 10, while -8 and 7 shifted right give -4 and 3, the sign kept.
            ShiftClass right = new ShiftClass(-8, 7) >> 1;
            Assert.Equal(new[] { 6, 10, 3, 5 }, new[] { left.valA, left.valB, pair.valA, pair.valB });
            Assert.Equal(new[] { -4, 3 }, new[] { right.valA, right.valB });
        }

        [Fact]
        public void CacheFollowsItsRules()
        {
            // The cache is process-wide, so it is emptied first.
            MemoryCacheHelper.RemoveAll<object>();
            Assert.True(MemoryCacheHelper.Add("a", "first"));
            Assert.False(MemoryCacheHelper.Add("a", "second"));
            MemoryCacheHelper.Add("n", 1);
            Assert.True(MemoryCacheHelper.Contains("a"));
            Assert.Equal("first", MemoryCacheHelper.Get<string>("a"));
            // A wrong type or a blank key gives null, but Remove with an empty key throws.
            Assert.Null(MemoryCacheHelper.Get<string>("n"));
            Assert.Null(MemoryCacheHelper.Get<string>(" "));
            Assert.Throws<ArgumentException>(() => MemoryCacheHelper.Remove<string>(""));
            // Removing the int under a string type returns null and leaves the entry, as the
            // Contains check below shows.
            Assert.Null(MemoryCacheHelper.Remove<string>("n"));
            // Only string values that are found are returned and removed; "n" and the missing key
            // are passed over.
            Assert.Equal(new List<string> { "first" }, MemoryCacheHelper.RemoveAll<string>(new[] { "n", "a", "none" }));
            Assert.True(MemoryCacheHelper.Contains("n"));
            // With no keys, everything is cleared, yet the returned list is empty.
            Assert.Empty(MemoryCacheHelper.RemoveAll<object>());
            Assert.False(MemoryCacheHelper.Contains("n"));
        }

        [Fact]
        public void LogAppendsTimedLinesToTheDatedFile()
        {
            Assert.True(LogHelper.WriteLog("第一行", "core"));
            Assert.True(LogHelper.WriteLog("第二行", "core"));
            string log = ReadLog("core");
            // Each line starts with a bracketed timestamp to the millisecond, and appends keep
            // their order.
            Assert.Matches(@"\[\d{4}:\d\d:\d\d \d\d:\d\d:\d\d\.\d{3} \]第一行", log);
            Assert.True(log.IndexOf("第一行") < log.LastIndexOf("第二行"));
        }
    }
}
