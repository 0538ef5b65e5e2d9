/*
 * Linear interpolation by minutes: from (10:00, 0) to (10:10, 16), the value at 10:05 is 8.
 */
using System;

namespace 函数库
{
    public class Survey
    {
        /// <summary>
        /// 线性插值：过(dt1,y1)、(dt2,y2)两点的直线在dt时刻的值
        /// </summary>
        public static void interpolation(DateTime dt1, double y1, DateTime dt2, double y2,
            DateTime dt, out double y)
        {
            y = y1 + (y2 - y1) * (dt - dt1).TotalMinutes / (dt2 - dt1).TotalMinutes;
        }
    }
}
