/*
 * Reads a tide file of the type given as the second argument with base value 0, resamples it to
 * one value every 5 minutes, smooths that with a 3-point filter, and prints time, value and
 * smoothed value on each line.
 */
using System;
using 函数库;

namespace example
{
    class Program
    {
        //用法：example <潮位文件> <类型0-7>
        static void Main(string[] args)
        {
            TideData[] tide = new TideData[0];
            TideData[] tide5;
            double[] smooth;

            OpenTideFile.opendata(args[0], ref tide, 0, 0, 0, int.Parse(args[1]));//读取潮位文件
            TideDataManage.interpolation(tide, 5, out tide5);//每5分钟一个值
            TideDataManage.DataFilterOfnPoint(tide5, out smooth, 3, true, false);//3点滑动滤波

            for (int i = 0; i < tide5.Length; i++)
            {
                Console.WriteLine("{0:yyyy-MM-dd HH:mm} {1,8:0.00} {2,8:0.00}",
                    tide5[i].datetime, tide5[i].data, smooth[i]);
            }
        }
    }
}
