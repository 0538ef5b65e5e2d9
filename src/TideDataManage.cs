/*
 * Works on arrays of TideData after they are read. interpolation resamples a time-sorted series
 * onto a regular minute grid, and DataFileInfo builds a summary string from the first lines and
 * the tail of a tide file. DataFilterOfnPoint smooths a series with a centred moving average. The
 * methods share no state; the two shorter filter overloads only check the input and forward to the
 * five-argument one.
 */
using System;
using System.Text;


namespace 函数库
{
    public class TideDataManage
    {
        /// <summary>
        /// Expects tide sorted by time; grid points are multiples of interval minutes after
        /// midnight, starting at the first not before tide[0]. Begin 08:07, end 09:00, interval 10:
        /// remain 7, first output 08:10, (53 − 3) / 10 = 5 remainder 0, plus one gives 6 outputs
        /// from 08:10 to 09:00.
        /// </summary>
        public static void interpolation(TideData[] tide, int interval,
            out TideData[] tideout)
        //对资料线性插值，每interval分钟一个值，这里的tide[].enabled 需没有坏值
        {
            DateTime dtBegin = tide[0].datetime, dtEnd = tide[tide.Length - 1].datetime;
            long sectors, remain1, remain, num;

            num = dtBegin.Hour * 60 + dtBegin.Minute;

            num = Math.DivRem(num, interval, out remain);

            sectors = Math.DivRem((long)((dtEnd - dtBegin).TotalMinutes) - (interval - remain) % interval,
                interval, out remain1);
            //总数据数，从取整后的第一个时刻算起

            sectors++;

            tideout = new TideData[sectors];

            tideout[0] = new TideData();
            if (remain == 0)
            {
                tideout[0].datetime = dtBegin;
            }
            else
            {
                tideout[0].datetime = dtBegin.AddMinutes(interval - remain);
            }

            for (int i = 1; i < tideout.Length; i++)
            {
                tideout[i] = new TideData();
                tideout[i].datetime = tideout[i - 1].datetime.AddMinutes(interval);
            }
            int j = 0;
            for (int i = 0; i < sectors; i++)
            {

                for (; j < tide.Length - 1; j++)
                {
                    if (tide[j].datetime >= tideout[i].datetime)
                    {
                        break;
                    }
                }
                // An exact match puts the input object itself into the output, so both arrays
                // share it and it keeps the input's fields and quality.
                if (tide[j].datetime == tideout[i].datetime)
                {
                    tideout[i] = tide[j];
                    continue;
                }
                else
                {
                    double y;
                    // tide[j] is the first input after the grid time and tide[j − 1] the last
                    // before it; since the first grid time is never earlier than tide[0], j is at
                    // least 1 here. Values come from data, not data1.
                    Survey.interpolation(tide[j - 1].datetime, tide[j - 1].data,
                        tide[j].datetime, tide[j].data,
                        tideout[i].datetime, out y);
                    tideout[i].data1 = y;
                    tideout[i].data = y;
                    tideout[i].type = 0;
                    tideout[i].num = 1;
                    tideout[i].index = i;
                    tideout[i].zero = 0;
                    tideout[i].enabled = true;
                    // A gap of more than one hour between the two neighbours gives the result
                    // quality 0.
                    if (tide[j].datetime > tide[j - 1].datetime.AddHours(1))
                        tideout[i].quality = 0;
                    else
                        tideout[i].quality = 1;
                    // j steps back so the scan for the next grid point starts from the current
                    // left neighbour.
                    j--;
                }
            }
        }

        //获取潮汐文件路径下潮汐文件信息，成功返回1+城市代码+起止日+地名，失败返回0
        #region 根据潮汐文件路径获取潮汐文件信息
        public static string DataFileInfo(string DataFileName)
        {
            string[] strData = null;
            int i; string strBeginEndDate, strCitycode, strPlace;
            // Errors opening the file occur outside the try and reach the caller; only parsing
            // problems yield "0".
            System.IO.StreamReader sR = new System.IO.StreamReader(DataFileName, Encoding.Default);
            strData = sR.ReadToEnd().Replace("\r", "").Split('\n');
            sR.Close();
            try
            {
                // If no line starts with $, i ends at −1, the next statement throws, and "0" is
                // returned.
                for (i = strData.Length - 1; i >= 0; i--)//从最后一行向前查找以$开头的行
                {
                    if (strData[i] == "") //如果有空行则跳过
                        continue;
                    if (strData[i].Substring(0, 1) == "$")
                        break;
                }
                // The end day is characters 5–6 of the line just before that $ line; the result is
                // "1", 3 code characters, the last 4 characters of the first line, characters 6–7
                // of the fourth line, this end day, then the place.
                string strEndDay = strData[i - 1].Substring(5, 2);
                strBeginEndDate = (strData[0].Substring(strData[0].Length - 4, 4) + strData[3].Substring(6, 2)
                    + strEndDay);

                // The place is the first line from index 4 with its last 30 characters dropped and
                // spaces removed; a first line shorter than 34 characters throws and gives "0".
                strCitycode = strData[0].Substring(0, 3);
                //获取城市代码
                strPlace = strData[0].Substring(4, strData[0].Length - 34).Replace(" ", "");
            }
            catch
            {
                return "0";
            }
            return "1" + strCitycode + strBeginEndDate + strPlace;
        }

        #endregion

        /// <summary>
        /// n点滑动滤波器
        /// </summary>
        /// <param name="tide"></param>
        /// <param name="tideout"></param>
        /// <param name="n"></param>
        /// <returns></returns>
        public static bool DataFilterOfnPoint(TideData[] tide, out double[] tideout, int n)
        {
            // Needs at least 2n points; this overload and the next filter data1, since they pass
            // overlying as false.
            if ((tide == null) || (tide.Length < (n * 2)))
            {
                tideout = null;
                return false;
            }
            else
            {
                DataFilterOfnPoint(tide, out tideout, n, false,false);
                return true;
            }
        }

        public static bool DataFilterOfnPoint(TideData[] tide, out double[] tideout, int n,
            bool SlackNoChange)
        {
            if ((tide == null) || (tide.Length < (n * 2)))
            {
                tideout = null;
                return false;
            }
            else
            {
                DataFilterOfnPoint(tide, out tideout, n, false, SlackNoChange);
                return true;
            }
        }

        public static bool DataFilterOfnPoint(TideData[] tide, out double[] tideout, int n,
            bool overlying,bool SlackNoChange)
        {
            if ((tide == null) || (tide.Length < (n * 2)))
            {
                tideout = null;
                return false;
            }
            else
            {
                // An even n becomes the next odd one so the window is centred: n = 4 gives n = 5,
                // l = 2 and tideout[i] = (v[i−2] + … + v[i+2]) / 5.
                if (n % 2 == 0) n++;
                int l = n / 2;

                tideout = new double[tide.Length];

                double x;

                int i;

                // The first and last l points have no full window and are copied unfiltered.
                for (i = 0; i < l; i++)
                {
                    // With SlackNoChange, points whose SlackTide is non-zero keep data even when
                    // the others are taken from data1.
                    if (SlackNoChange && (tide[i].SlackTide != 0))
                    {
                        tideout[i] = tide[i].data;
                    }
                    else
                        if (overlying)
                            tideout[i] = tide[i].data;
                        else
                            tideout[i] = tide[i].data1;
                }

                for (; i < tide.Length - l; i++)
                {
                    if (SlackNoChange && (tide[i].SlackTide != 0))
                    {
                        tideout[i] = tide[i].data;
                    }
                    else
                    {
                        x = 0;
                        for (int j = 1; j <= l; j++)
                        {
                            if (overlying)
                                x += tide[i - j].data + tide[i + j].data;
                            else
                                x += tide[i - j].data1 + tide[i + j].data1;
                        }
                        if (overlying)
                            x += tide[i].data;
                        else
                            x += tide[i].data1;
                        tideout[i] = x / n;
                    }
                }

                for (; i < tide.Length; i++)
                {
                    if (SlackNoChange && (tide[i].SlackTide != 0))
                    {
                        tideout[i] = tide[i].data;
                    }
                    else
                        if (overlying)
                            tideout[i] = tide[i].data;
                        else
                            tideout[i] = tide[i].data1;
                }

                return true;
            }
        }

    }
}
