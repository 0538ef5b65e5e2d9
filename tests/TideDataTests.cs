/*
 * Checks TideData.cal_tide on one record per row: with zero 10, data1 100 gives data 90 and
 * quality 1 when data2 99 and data3 98 agree. A missing data1 is rebuilt from data2 as 99 + 1, a
 * disagreeing data2 or data3 gives quality 0, and all readings missing give -1 and -9999.
 */
using Xunit;
using 函数库;

namespace tests
{
    public class TideDataTests
    {
        //基面10，数据2、3与数据1的差值为1、2；-9999为无数据
        [Theory]
        [InlineData(1, 3, 100, 99, 98, 1, 90)]
        [InlineData(1, 3, -9999, 99, 98, 1, 90)]
        [InlineData(1, 2, 100, 96, -9999, 0, 90)]
        [InlineData(1, 3, 100, 99, 95, 0, 90)]
        [InlineData(1, 3, -9999, -9999, -9999, -1, -9999)]
        [InlineData(1, 2, -9999, -9999, -9999, -1, -9999)]
        [InlineData(2, 2, -9999, 101, -9999, 1, -110)]
        [InlineData(2, 2, -9999, -9999, -9999, -1, -9999)]
        [InlineData(5, 1, 100, -9999, -9999, 1, 90)]
        public void cal_tide_height_and_quality(int type, int num, double data1, double data2, double data3,
            int quality, double data)
        {
            TideData tide = new TideData();
            tide.type = type;
            tide.num = num;
            tide.data1 = data1;
            tide.data2 = data2;
            tide.data3 = data3;
            tide.dif1to2 = 1;
            tide.dif1to3 = 2;
            tide.zero = 10;

            Assert.Equal(quality, tide.cal_tide());
            Assert.Equal(quality, tide.quality);
            Assert.Equal(data, tide.data);
        }
    }
}
