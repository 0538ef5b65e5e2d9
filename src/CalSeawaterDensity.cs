/*
 * Computes seawater density from temperature and salinity alone, with no pressure term, through
 * one static method.
 */
using System;

namespace 函数库
{
    public static class CalSeawaterDensity
    {
        public static double Cal(double t, double S)
        {
            /*解释：根据UNESCO的公式计算得到海水密度，输入是海水温度（单位℃）和海水含盐度（单位*10^-3）*/

            double p0, A, B, C;
            A = 8.24493 * Math.Pow(10, -1) - 4.0899 * Math.Pow(10, -3) * t + 7.6438 * Math.Pow(10, -5) * t * t - 8.2467 * Math.Pow(10, -7) * t * t * t + 5.3875 * Math.Pow(10, -9) * t * t * t * t;
            B = -5.72466 * Math.Pow(10, -3) + 1.0227 * Math.Pow(10, -4) * t - 1.6546 * Math.Pow(10, -6) * t * t;
            C = 4.8314 * Math.Pow(10, -4);
            // Pure-water density in kilograms per cubic metre as a polynomial in t; at t = 0 it is
            // 999.842594.
            p0 = 999.842594 + 6.793952 * Math.Pow(10, -2) * t - 9.09529 * Math.Pow(10, -3) * t * t + 1.001685 * Math.Pow(10, -4) * t * t * t - 1.120083 * Math.Pow(10, -6) * t * t * t * t + 6.536332 * Math.Pow(10, -9) * t * t * t * t * t;
            // Salinity corrections; S = 0 leaves p0 unchanged, and a negative S makes Math.Pow
            // return NaN.
            double p = p0 + A * S + B * Math.Pow(S, 1.5) + C * S * S;
            p = p / 1000;//换算成单位克/立方厘米
            return p;
        }
    }
}
