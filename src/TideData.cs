/*
 * Holds one tide gauge sample and turns its raw readings into a tide height. Readers set type,
 * num, the time strings, up to three readings, the datum zero and the two offsets, then call
 * cal_tide, which writes data and quality from those fields. The time is kept as five strings:
 * datetime and OADate build a DateTime from them on each read and rewrite all five on each write.
 * Throughout, -9999 marks a reading or result as absent.
 */
using System;


namespace 函数库
{
    public class TideData //定义验潮数据结构
    {
        private int i_type;//资料文件类型
        //0 T202-路灯
        //1 T202-远端
        //2 T202-铁电
        //3 SW15-RCB01
        //4 SW15-2011
        //5 TG2.0-mm
        //6 TG2.0-Seba
        //7 TG2.0-FLU

        private int i_num;//数据个数
        /// <summary>
        /// Set by the readers to a line counter or array position; cal_tide does not use it.
        /// </summary>
        private int i_index;
        /// <summary>
        /// cal_tide stores 1 for accepted, 0 when readings disagree and -1 when there is nothing to
        /// compute from; it starts at 1.
        /// </summary>
        private int i_quality;
        private int i_SlackTide;//潮汐自然，无异常变化，检验此数据点是否渡过异常变化区域
        /// <summary>
        /// Starts true; nothing in this class reads it.
        /// </summary>
        private bool b_enabled;

        private string s_year;
        private string s_month;
        private string s_day;
        private string s_hour;
        private string s_min;
        /// <summary>
        /// Rebuilt by the datetime getter; the five strings, not this field, hold the time.
        /// </summary>
        private DateTime dt_datetime;

        private double d_OADate;

        private double d_zero;
        private double d_data1;
        private double d_data2;
        private double d_data3;
        private double d_dif1to2;
        private double d_dif1to3;
        /// <summary>
        /// Result written by cal_tide.
        /// </summary>
        private double d_data;
        /// <summary>
        /// The constructor does not set this field, so it starts at 0, unlike the other doubles.
        /// </summary>
        private double d_dif;

        public TideData()
        {
            // cal_tide compares readings with exactly -9999, so a reading no reader sets counts as
            // missing.
            i_type = -9999;
            i_num = -9999;
            i_quality = 1;
            i_SlackTide = 0;
            i_index = -9999;
            b_enabled = true;

            s_year = "2000";
            s_month = "01";
            s_day = "01";
            s_hour ="00";
            s_min = "00";
            // The default strings form a valid date, so datetime can be read before a reader sets
            // them.
            dt_datetime = new DateTime(2000, 1, 1, 0, 0, 0);

            d_OADate = 0;

            d_zero = 0;
            d_data1 = -9999;
            d_data2 = -9999;
            d_data3 = -9999;
            d_dif1to2 = -9999;
            d_dif1to3 = -9999;
            d_data = -9999;
        }

        public int type
        {
            get
            {
                return i_type;
            }
            set
            {
                i_type = value;
            }
        }

        public int num
        {
            get
            {
                return i_num;
            }
            set
            {
                i_num = value;
            }
        }

        public int index
        {
            get
            {
                return i_index;
            }
            set
            {
                i_index = value;
            }
        }

        public int quality
        {
            get
            {
                return i_quality;
            }
            set
            {
                i_quality = value;
            }
        }

        public int SlackTide
        {
            get
            {
                return i_SlackTide;
            }
            set
            {
                i_SlackTide = value;
            }
        }



        /// <summary>
        /// 理论基面值
        /// </summary>
        public double zero
        {
            get
            {
                return d_zero;
            }
            set
            {
                d_zero = value;
            }
        }

        /// <summary>
        /// 实测数据1
        /// </summary>
        public double data1
        {
            get
            {
                return d_data1;
            }
            set
            {
                d_data1 = value;
            }
        }
        /// <summary>
        /// 实测数据2
        /// </summary>
        public double data2
        {
            get
            {
                return d_data2;
            }
            set
            {
                d_data2 = value;
            }
        }
        /// <summary>
        /// 实测数据3
        /// </summary>
        public double data3
        {
            get
            {
                return d_data3;
            }
            set
            {
                d_data3 = value;
            }
        }

        /// <summary>
        /// 潮汐高度值
        /// </summary>
        public double data
        {
            get
            {
                return d_data;
            }
            set
            {
                d_data = value;
            }
        }


        /// <summary>
        /// 数据1和数据2的差值
        /// </summary>
        public double dif1to2
        {
            get
            {
                return d_dif1to2;
            }
            set
            {
                d_dif1to2 = value;
            }
        }

        /// <summary>
        /// 数据1和数据3的差值
        /// </summary>
        public double dif1to3
        {
            get
            {
                return d_dif1to3;
            }
            set
            {
                d_dif1to3 = value;
            }
        }

        public double dif
        {
            get
            {
                return d_dif;
            }
            set
            {
                d_dif = value;
            }
        }

        public bool enabled
        {
            get
            {
                return b_enabled;
            }
            set
            {
                b_enabled = value;
            }
        }
        //定义具体的年月日时
        public string year
        {
            get
            {
                return s_year;
            }
            set
            {
                s_year = value;
            }
        }
        public string month
        {
            get
            {
                return s_month;
            }
            set
            {
                s_month = value;
            }
        }
        public string day
        {
            get
            {
                return s_day;
            }
            set
            {
                s_day = value;
            }
        }
        public string hour
        {
            get
            {
                return s_hour;
            }
            set
            {
                s_hour = value;
            }
        }
        public string min
        {
            get
            {
                return s_min;
            }
            set
            {
                s_min = value;
            }
        }

        /// <summary>
        /// 测量时间
        /// </summary>
        public DateTime datetime
        {
            get
            {
                // All five strings are parsed on every read, so a non-numeric or out-of-range
                // string (e.g. month "13") throws here rather than when it was assigned.
                dt_datetime = new DateTime(Int32.Parse(s_year),Int32.Parse(s_month),Int32.Parse(s_day),
                    Int32.Parse(s_hour),Int32.Parse(s_min),0);
                return dt_datetime;
            }
            set
            {
                dt_datetime = value;
                // Writes back zero-padded strings, e.g. 9:05 becomes hour "09" and min "05";
                // seconds are dropped.
                s_year = dt_datetime.Year.ToString("0000");
                s_month = dt_datetime.Month.ToString("00"); 
                s_day = dt_datetime.Day.ToString("00"); 
                s_hour = dt_datetime.Hour.ToString("00"); 
                s_min = dt_datetime.Minute.ToString("00"); 
            }
        }

        public double OADate
        {
            get 
            {
                // Same parse as datetime, converted to an OLE Automation date: whole days in the
                // integer part, time of day as the fraction.
                d_OADate = new DateTime(Int32.Parse(s_year), Int32.Parse(s_month), Int32.Parse(s_day),
                    Int32.Parse(s_hour), Int32.Parse(s_min), 0).ToOADate();
                
                return d_OADate;
            }
            set 
            {
                d_OADate = value;
                // Setting converts through DateTime.FromOADate and refills the strings; seconds
                // are lost, so a later get can differ slightly from the value set.
                dt_datetime = DateTime.FromOADate(value);
                s_year = dt_datetime.Year.ToString("0000");
                s_month = dt_datetime.Month.ToString("00");
                s_day = dt_datetime.Day.ToString("00");
                s_hour = dt_datetime.Hour.ToString("00");
                s_min = dt_datetime.Minute.ToString("00"); 
            }
        }

        /// <summary>
        /// Computes data from the readings and returns the quality it also stores. Types 1 and 2
        /// require readings to agree within 2 units once offsets are applied; every other type
        /// skips the checks.
        /// </summary>
        public int cal_tide() //潮汐计算
        {
            if (i_type == 1) //T202-远端
            {
                if (i_num == 1)//有一组数据，就为实际数值
                {
                    // One reading: data = data1 − zero, e.g. 512 − 100 = 412.
                    d_data = d_data1 - d_zero;
                    i_quality = 1;
                    return 1;//质量为1，代表实际水位数据
                }
                if (i_num == 2) //有两组数据，双振子自相关分析
                {
                    if (d_data1 != -9999)//实际数据1存在
                    {
                        d_data = d_data1 - d_zero;
                        if (d_data2 != -9999)//实际数据2存在
                        {
                            // Reading 2 is put on reading 1's scale by adding dif1to2 and must lie
                            // within 2: data1 = 512, data2 = 509, dif1to2 = 2.5 gives |511.5 −
                            // 512| = 0.5, so quality 1. data was set from reading 1 beforehand, so
                            // a rejected sample still carries a value alongside quality 0.
                            if (Math.Abs((d_data2 + this.d_dif1to2) - d_data1) > 2)
                            {
                                i_quality = 0;
                                return 0; //质量为0，无效数据
                            }
                            else
                            {
                                i_quality = 1;
                                return 1;//质量为1，代表用实际水位数据
                            }
                        }
                        else //实际数据2不存在
                        {
                            i_quality = 1;
                            return 1;
                        }
                    } //实际数据1存在
                    else if (d_data2 != -9999)//实际数据1不存在，实际数据2存在
                    {
                        // With reading 1 missing, reading 2 plus its offset is used with no
                        // cross-check.
                        d_data = d_data2 + this.d_dif1to2 - d_zero;
                        i_quality = 1;
                        return 1;//质量为1，代表用实际水位数据
                    }
                } //i_num==2
                if (i_num == 3)
                {
                    // With three readings, reading 1 is compared with 2 and then with 3; the first
                    // difference over 2 returns 0.
                    if (d_data1 != -9999)//实际数据1存在
                    {
                        d_data = d_data1 - d_zero;
                        if (d_data2 != -9999)//实际数据2存在
                            if (Math.Abs((d_data2 + this.d_dif1to2) - d_data1) > 2)
                            {
                                i_quality = 0;
                                return 0; //质量为0，无效数据
                            }
                        if (d_data3 != -9999)
                            if (Math.Abs((d_data3 + this.d_dif1to3) - d_data1) > 2)
                            {
                                i_quality = 0;
                                return 0; //质量为0，无效数据
                            }
                        i_quality = 1;
                        return 1;//质量为1，代表用实际水位数据
                    }//实际数据1存在
                    else if (d_data2 != -9999)//实际数据2存在
                    {
                        // Without reading 1, reading 2 plus its offset becomes the reference, and
                        // reading 3 is compared with it after its own offset.
                        d_data = this.d_data2 + this.d_dif1to2 - d_zero;
                        if (d_data3 != -9999)
                            if (Math.Abs((d_data3 + this.d_dif1to3) - (d_data2 + this.d_dif1to2)) > 2)
                            {
                                i_quality = 0;
                                return 0; //质量为0，无效数据
                            }
                        i_quality = 1;
                        return 1;
                    }
                    else if (d_data3 != -9999)//实际数据3存在
                    {
                        d_data = this.d_data3 + this.d_dif1to3 - d_zero;
                        i_quality = 1;
                        return 1;//质量为1，代表用实际水位数据
                    }
                    else //没有数据
                    {
                        i_quality = -1;
                        return -1;//无数据
                    }
                }//i_num==3
                // Reached when num is not 1–3, or when num is 2 and both readings are missing.
                i_quality = -1;
                return -1;//无数据
                
            }//T202-远端

            if (i_type == 2) //T202-用于铁电数据
            {
                if (i_num == 1)//有一组数据，就为实际数值
                {
                    // Type 2 reads the other way: data = −zero − data1, e.g. zero = −600 and data1
                    // = 150 give 450; below, the offsets are subtracted instead of added.
                    d_data = -d_zero-d_data1;
                    i_quality = 1;
                    return 1;//质量为1，代表实际水位数据
                }
                if (i_num == 2) //有两组数据，双振子自相关分析
                {
                    if (d_data1 != -9999)//实际数据1存在
                    {
                        d_data = -d_zero-d_data1;
                        if (d_data2 != -9999)//实际数据2存在
                        {
                            // Example: data1 = 150, data2 = 152, dif1to2 = 1 gives |151 − 150| =
                            // 1, so the sample is accepted.
                            if (Math.Abs((d_data2 - this.d_dif1to2) - d_data1) > 2)
                            {
                                i_quality = 0;
                                return 0; //质量为0，无效数据
                            }
                            else
                            {
                                i_quality = 1;
                                return 1;//质量为1，代表用实际水位数据
                            }
                        }
                        else //实际数据2不存在
                        {
                            i_quality = 1;
                            return 1;
                        }
                    } //实际数据1存在
                    else if (d_data2 != -9999)//实际数据1不存在，实际数据2存在
                    {
                        d_data = -d_zero - (d_data2 - this.d_dif1to2);
                        i_quality = 1;
                        return 1;//质量为1，代表用实际水位数据
                    }
                    else //没有数据
                    {
                        i_quality = -1;
                        return -1;//无数据
                    }
                } //i_num==2
                if (i_num == 3)
                {
                    if (d_data1 != -9999)//实际数据1存在
                    {
                        d_data = -d_zero-d_data1;
                        if (d_data2 != -9999)//实际数据2存在
                            if (Math.Abs((d_data2 - this.d_dif1to2) - d_data1) > 2)
                            {
                                i_quality = 0;
                                return 0; //质量为0，无效数据
                            }
                        if (d_data3 != -9999)
                            if (Math.Abs((d_data3 - this.d_dif1to3) - d_data1) > 2)
                            {
                                i_quality = 0;
                                return 0; //质量为0，无效数据
                            }
                        i_quality = 1;
                        return 1;//质量为1，代表用实际水位数据
                    }//实际数据1存在
                    else if (d_data2 != -9999)//实际数据2存在
                    {
                        d_data = -d_zero-(d_data2 - this.d_dif1to2);
                        if (d_data3 != -9999)
                            if (Math.Abs((d_data2 - this.d_dif1to2) - (d_data3 - this.d_dif1to3)) > 2)
                            {
                                i_quality = 0;
                                return 0; //质量为0，无效数据
                            }
                        i_quality = 1;
                        return 1;
                    }
                    else if (d_data3 != -9999)//实际数据3存在
                    {
                        d_data = -d_zero - (d_data3 - this.d_dif1to3);
                        i_quality = 1;
                        return 1;//质量为1，代表用实际水位数据
                    }
                    else //没有数据
                    {
                        i_quality = -1;
                        return -1;//无数据
                    }
                }//i_num==3
                // For type 2, a num outside 1–3 returns 1 and leaves data as it was.
                i_quality = 1;
                return 1;
                
            }//T202-铁电

            // Every other type: quality is left as it was, and a data1 of -9999 yields a large
            // negative data rather than -9999.
            d_data = d_data1-d_zero;
            return 1;//数据不在T202的计算范围内，不进行质量检验。
        }//潮汐计算
    }
}
