/*
 * Tests OpenTideFile.opendata on small tide files covering types 0 to 7. The read helper writes
 * the given lines to a temporary file, reads them with the given base value and type, and deletes
 * the file after checking that opendata left it closed.
 */
using System;
using System.IO;
using Xunit;
using 函数库;

namespace tests
{
    public class OpenTideFileTests
    {
        //写入临时文件后按type读取（类型1见第一个测试）
        static TideData[] read(double basedata, int type, params string[] lines)
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, lines);
            TideData[] tide = new TideData[0];
            OpenTideFile.opendata(file, ref tide, basedata, 0, 0, type);
            // Opening with FileShare.None throws while a conflicting handle remains, so the test
            // fails if opendata kept the file open.
            using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }//文件已关闭
            File.Delete(file);
            return tide;
        }

        [Fact]
        public void opendata_reads_tide_heights_above_the_zero()
        {
            TideData[] tide = read(100, 1, "D20110831", "1200,512,,", "1201,515,,", "");

            Assert.Equal(2, tide.Length);
            Assert.Equal(new DateTime(2011, 8, 31, 12, 1, 0), tide[1].datetime);
            // Base 100 turns readings 512 and 515 into 412 and 415; the trailing empty line adds
            // no record.
            Assert.Equal(412, tide[0].data);
            Assert.Equal(415, tide[1].data);
        }

        /// <summary>
        /// Rows give type, first record time and value, record count and lines; the same 1234 is
        /// written differently per type, and type 2 comes out negated.
        /// </summary>
        [Theory]
        [InlineData(0, "2011-08-31 08:30", 1234, 2, "2011-0831 12345678", "01 A 08:30  1234", "01 A 08:35  1234.567")]
        [InlineData(2, "2011-08-31 08:30", -1234, 1, "D20110831", "0830,1234,,")]
        [InlineData(3, "2011-08-31 08:30", 1234, 1, "1 1108310830 12340 0000 0000 0000 0000 0000 0000")]
        [InlineData(4, "2011-08-31 08:30", 1234, 1, "2011/08/31 08:30:00   25.10   30.00       12.3400")]
        [InlineData(5, "2011-08-31 08:30", 1234, 1, "date,time,level", "2011-08-31,08:30,12.34", "")]
        [InlineData(6, "2011-08-31 08:00", 1234, 12, "TG2.0 Seba station 01 channel 1 date201108",
            "2231081234 1234 1234 1234 1234 1234 1234 1234 1234 1234 1234 1234 ", "")]
        [InlineData(7, "2011-08-31 08:00", 1234, 10, "20110831", "08H  1234 1234 1234 1234 1234 1234 1234 1234 1234 1234", "")]
        public void opendata_reads_each_format(int type, string first, double data, int count, params string[] lines)
        {
            TideData[] tide = read(0, type, lines);

            Assert.Equal(count, tide.Length);
            Assert.Equal(DateTime.Parse(first), tide[0].datetime);
            Assert.Equal(data, tide[0].data);
        }

        [Fact]
        public void opendata_seba_month_goes_up_once_when_the_day_turns_to_01()
        {
            string values = "1234 1234 1234 1234 1234 1234 1234 1234 1234 1234 1234 1234 ";
            TideData[] tide = read(0, 6, "TG2.0 Seba station 01 channel 1 date201108",
                "223122" + values, "223123" + values, "220100" + values, "220101" + values, "220102" + values);

            // Each line holds twelve values 5 minutes apart from the hour given after its day, so
            // tide[12k] opens line k and tide[59] is 02:55; September starts once, at the first
            // day-01 line.
            Assert.Equal(new DateTime(2011, 8, 31, 23, 0, 0), tide[12].datetime);
            Assert.Equal(new DateTime(2011, 9, 1, 0, 0, 0), tide[24].datetime);
            Assert.Equal(new DateTime(2011, 9, 1, 1, 0, 0), tide[36].datetime);
            Assert.Equal(new DateTime(2011, 9, 1, 2, 55, 0), tide[59].datetime);

            //12月到1月，年份加1
            tide = read(0, 6, "TG2.0 Seba station 01 channel 1 date201112", "223123" + values, "220100" + values);
            Assert.Equal(new DateTime(2012, 1, 1, 0, 0, 0), tide[12].datetime);
        }
    }
}
