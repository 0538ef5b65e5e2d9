/*
 * Tests TideDataManage resampling, n-point filtering and header reading. point sets data and data1
 * to one value, and series puts every point at one time, so the filter results below come from
 * values and order only.
 */
using System;
using System.IO;
using System.Text;
using Xunit;
using 函数库;

namespace tests
{
    public class TideDataManageTests
    {
        static TideData point(string time, double data)
        {
            TideData tide = new TideData();
            tide.datetime = DateTime.Parse(time);
            tide.data = data;
            tide.data1 = data;
            return tide;
        }

        static TideData[] series(params double[] data)
        {
            TideData[] tide = new TideData[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                tide[i] = point("2011-08-31 00:00", data[i]);
            }
            return tide;
        }

        [Fact]
        public void interpolation_resamples_to_whole_intervals()
        {
            TideData[] tide = { point("2011-08-31 10:02", 0), point("2011-08-31 10:10", 16),
                point("2011-08-31 11:20", 16) };
            TideData[] tideout;

            TideDataManage.interpolation(tide, 5, out tideout);

            // Grid times from 10:05 to 11:20 in 5-minute steps give 16 records; 10:05 lies 3 of 8
            // minutes from 10:02 toward 10:10, so 0 + 16*3/8 = 6.
            Assert.Equal(16, tideout.Length);
            Assert.Equal(DateTime.Parse("2011-08-31 10:05"), tideout[0].datetime);
            Assert.Equal(6, tideout[0].data, 9);
            Assert.Equal(1, tideout[0].quality);
            // A record already on the grid is passed through as the same object.
            Assert.Same(tide[1], tideout[1]);
            Assert.Equal(0, tideout[2].quality);//间隔超过一小时
            Assert.Same(tide[2], tideout[15]);

            //末个时刻不超过最后一个数据，不外推
            TideDataManage.interpolation(new TideData[] { tide[0], point("2011-08-31 10:12", 10) }, 5, out tideout);
            Assert.Equal(2, tideout.Length);
        }

        [Fact]
        public void DataFilterOfnPoint_averages_n_points()
        {
            double[] tideout;

            Assert.True(TideDataManage.DataFilterOfnPoint(series(0, 3, 0, 3, 0, 3), out tideout, 3));
            // Inner points average themselves and both neighbours, e.g. (0+3+0)/3 = 1; the two end
            // points keep their raw values.
            Assert.Equal(new double[] { 0, 1, 2, 1, 2, 3 }, tideout);
        }

        [Fact]
        public void DataFilterOfnPoint_rules()
        {
            TideData[] tide = series(0, 3, 0, 3, 0, 3);
            double[] tideout;

            //偶数n加1
            TideDataManage.DataFilterOfnPoint(tide, out tideout, 2);
            Assert.Equal(new double[] { 0, 1, 2, 1, 2, 3 }, tideout);

            //overlying滤波data而非data1
            foreach (TideData t in tide)
                t.data = t.data1 * 2;
            // Each output is exactly twice the one above, since data is now data1 doubled.
            TideDataManage.DataFilterOfnPoint(tide, out tideout, 3, true, false);
            Assert.Equal(new double[] { 0, 2, 4, 2, 4, 6 }, tideout);

            //SlackNoChange保留SlackTide点的data
            tide[2].SlackTide = 1;
            // Point 2 keeps 0 instead of (3+0+3)/3 = 2, point 3 still averages with that 0, and
            // the other values come from data1 again.
            TideDataManage.DataFilterOfnPoint(tide, out tideout, 3, true);
            Assert.Equal(new double[] { 0, 1, 0, 1, 2, 3 }, tideout);

            //少于2n个点
            Assert.False(TideDataManage.DataFilterOfnPoint(series(0, 3, 0, 3, 0), out tideout, 3));
            Assert.Null(tideout);
        }

        static string fileinfo(params string[] lines)
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, lines, Encoding.Default);
            string info = TideDataManage.DataFileInfo(file);
            File.Delete(file);
            return info;
        }

        [Fact]
        public void DataFileInfo_reads_the_header()
        {
            // The expected string ends with the name given after 101 on the first line.
            Assert.Equal("110120110131青岛", fileinfo("101 青岛                          2011",
                "", "", "D0801 01", "0831 31", "$"));
        }

        [Fact]
        public void DataFileInfo_gives_0_when_the_file_does_not_fit()
        {
            // A file lacking the layout above gives "0".
            Assert.Equal("0", fileinfo("101 青岛", "0801 01"));
        }
    }
}
