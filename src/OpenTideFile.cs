/*
 * Loads tide gauge records into memory. GetExcelData pulls the first worksheet of a workbook into
 * a DataSet over an OLE DB connection. opendata parses one of eight text layouts, chosen by type
 * 0–7, into TideData objects, and it reads the file twice. The first pass counts the lines that
 * will yield records so the array can be sized, and the second pass reopens the file and fills
 * that array. Each record gets its time strings, raw reading(s) and datum, then cal_tide is called
 * so data and quality are already set when the caller sees it.
 */
using System;
using System.Data;

namespace 函数库
{
    /// <summary>
    /// Holds no state; each method works only on its arguments and the file it opens.
    /// </summary>
    public static class OpenTideFile
    {
        /// <summary>
        /// 读取 Excel 格式数据（Sheet1）到Table
        /// </summary>
        /// <param name="ExcelName">Excel文件名</param>
        /// <param name="index">暂时没用</param>
        /// <returns></returns>
        public static DataSet GetExcelData(string ExcelName, int index)
        {
            //<Excel文件名>  
            string strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ExcelName + ";Extended Properties='Excel 8.0;HDR=Yes'";
            // HDR=Yes in the connection string makes the first sheet row supply the column names,
            // so table rows start at the second sheet row.
            System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection(strConn);
            // Only the sheet named Sheet1 is read, whatever else the workbook holds.
            string sql = "SELECT * FROM[Sheet1$]";

            conn.Open();
            System.Data.OleDb.OleDbDataAdapter adapter = new System.Data.OleDb.OleDbDataAdapter(sql, conn);
            System.Data.DataSet dataset1 = new System.Data.DataSet();

            // The table is named Sheet1$ inside the returned DataSet, so callers reach it by that
            // name or as Tables[0].
            adapter.Fill(dataset1, "Sheet1$");
            conn.Close();
            conn.Dispose();

            return dataset1;
        }

        //根据文件类型来打开相应的文件
        //0 T202-路灯
        //1 T202-远端
        //2 T202-铁电
        //3 SW15-RCB01
        //4 SW15-2011
        //5 TG2.0-mm//6 TG2.0-Seba//7 TG2.0-FLU

        /// <summary>
        /// 读取7种格式数据到TideData
        /// </summary>
        /// <param name="readfilename">数据文件的路径</param>
        /// <param name="onetide"></param>
        /// <param name="basedata"></param>
        /// <param name="DiffOneTwo"></param>
        /// <param name="DiffOneThree"></param>
        /// <param name="type">数据文件类型：7种 T202等</param>
        public static void opendata(string readfilename, ref TideData[] onetide, double basedata,
            double DiffOneTwo, double DiffOneThree, int type)
        {
            // In pass one totalnum counts records; in pass two it is the write position (types
            // 0–5) or the data-line count (types 6, 7), while num counts input lines for the index
            // field.
            int totalnum, num;
            string[] strsf;
            int i;
            string k;
            string year = "", month = "", day = "";
            System.IO.StreamReader reader = new System.IO.StreamReader(readfilename);
            totalnum = 0;
            year = "";
            month = "";
            day = "";
            i = 0;

            //缺省类型
            if (type == 0)
            {
                // Lines of exactly 18 characters carry the date and lines of 10 characters or
                // fewer are ignored, so only longer non-date lines are counted; the fill pass
                // below applies the same test.
                while (true)
                {
                    k = reader.ReadLine();
                    if (k == null) //文件读完跳出当前的while循环
                        break;
                    if ((k.Length != 18) && (k.Length > 10)) totalnum++;
                }
            }

            //路灯类型
            if ((type == 1) || (type == 2))
            {
                while (true)
                {
                    k = reader.ReadLine();
                    if (k == null) //文件读完跳出当前的while循环
                        break;
                    // Lines starting with D carry the date; every other non-empty line becomes one
                    // record.
                    if ((k.Length > 0) && (k.Substring(0, 1) != "D")) totalnum++;
                }
            }

            //sw15-RCB01
            if (type == 3)
            {
                while (true)
                {
                    k = reader.ReadLine();
                    if (k == null) //文件读完跳出当前的while循环
                        break;
                    // Lines longer than 45 characters are counted, but the fill pass writes only
                    // lines of exactly 48 characters, so a counted line of another length leaves a
                    // trailing slot null.
                    if (k.Length > 45) totalnum++;
                }
            }

            //sw15
            if (type == 4)
            {
                while (true)
                {
                    k = reader.ReadLine();
                    if (k == null) //文件读完跳出当前的while循环
                        break;
                    if (k.Length < 5)
                    {

                    }
                    else if (k.Substring(4, 1) == "/") totalnum++;
                }
            }

            //TG
            if (type == 5)
            {
                while (true)
                {
                    k = reader.ReadLine();
                    if (k == null) //文件读完跳出当前的while循环
                        break;
                    if (k.Length > 0) totalnum++;
                }
                // The decrement drops the heading line that the fill pass reads and discards
                // before its loop.
                totalnum--;
            }

            //TG
            if (type == 6)
            {
                while (true)
                {
                    k = reader.ReadLine();
                    if (k == null) //文件读完跳出当前的while循环
                        break;
                    if (k.Length > 0) totalnum++;
                }
                // Same count minus the heading line; each remaining line later expands into 12
                // records.
                totalnum--;
            }

            //TG-Flunker
            if (type == 7)
            {
                while (true)
                {
                    k = reader.ReadLine();
                    if (k == null) //文件读完跳出当前的while循环
                        break;
                    // Lines longer than 56 characters, 8-character date lines and blank lines are
                    // not counted; each remaining line later yields 10 records.
                    if ((k.Length > 56) || (k.Length == 8) || (k.Length == 0)) ;//TG无效
                    else totalnum++;
                }
            }
            // The reader is at end of file, so the fill pass below opens a fresh reader on the
            // same path.
            reader.Close();

            // The caller's old slots are cleared and the ref parameter is then pointed at a new
            // array, so the caller gets the new array and loses the old contents; a non-null array
            // must be passed since its Length is read.
            for (i = 0; i < onetide.Length; i++)
            {
                onetide[i] = null;
            }
            onetide = null;

            if (type == 6)
            {
                onetide = new TideData[totalnum*12];
            }
            else
                if (type==7)
                    onetide = new TideData[totalnum*10];
                else
                    onetide = new TideData[totalnum];
            reader = new System.IO.StreamReader(readfilename);
            totalnum = 0;
            num = 0;
            string temp, hour;
            int groups = 0;
            int minute;


            //缺省类型
            if (type == 0)
            {
                // A TideData is made for every line, but totalnum only advances on data lines, so
                // a slot made for a date or short line is replaced by the next line's object.
                k = reader.ReadLine();
                while (k != null) 
                {
                    onetide[totalnum] = new TideData();
                    onetide[totalnum].type = type;
                    onetide[totalnum].num = 1;
                    onetide[totalnum].index = num;

                    // Splitting on single spaces keeps empty strings between repeated spaces, so
                    // which text lands in strsf[2] and strsf[4] depends on the exact spacing.
                    strsf = k.Split(new char[] { ' ' });

                    if (k.Length == 18)
                    {
                        // Format specifiers such as {0:0000} have no effect on a string argument,
                        // so year, month and day are just the substrings; they apply to all
                        // following data lines until the next 18-character line.
                        year = string.Format("{0:0000}", strsf[0].Substring(0, 4));
                        month = string.Format("{0:00}", strsf[0].Substring(5, 2));
                        day = string.Format("{0:00}", strsf[0].Substring(7, 2));
                    }
                    else if (
                    (k.Length > 10))
                    {
                        onetide[totalnum].year = year;
                        onetide[totalnum].month = month;
                        onetide[totalnum].day = day;
                        // The time field is read as two hour digits, a separator, then two minute
                        // digits at positions 3–4.
                        onetide[totalnum].hour = string.Format("{0:00}", strsf[2].Substring(0, 2));
                        onetide[totalnum].min = string.Format("{0:00}", strsf[2].Substring(3, 2));
                        onetide[totalnum].data1 = double.Parse(strsf[4]);

                        // Only zero is set for this type, so cal_tide takes its last branch and
                        // computes data = data1 − zero without quality checks.
                        onetide[totalnum].zero = basedata;
                        onetide[totalnum].cal_tide();
                        totalnum++;
                    }
                    k = reader.ReadLine();
                    num++;
                }//while
            }//T202-缺省


            //路灯类型
            if ((type == 1) || (type == 2))
            {
                k = reader.ReadLine();
                while (k != null)
                {
                    // A D line sets the date for the following lines: characters 1–4 year, 5–6
                    // month, 7–8 day.
                    if ((k.Length > 0) && (k.Substring(0, 1) == "D")) //新一天
                    {
                        year = string.Format("{0:0000}", k.Substring(1, 4));
                        month = string.Format("{0:00}", k.Substring(5, 2));
                        day = string.Format("{0:00}", k.Substring(7, 2));
                    }
                    else if (k.Length > 0)
                    {
                        strsf = k.Split(new char[] { ',' }); //split弹出类型为string[]
                        // Field 0 is the time and fields 1–3 hold up to three readings; groups is
                        // how many reading columns the line carries. For "0930,512.3,,498.1" there
                        // are four fields and field 3 is non-empty, so the last test gives groups
                        // = 3 even though field 2 is empty.
                        if (strsf.Length == 2)//只有一组数据，不存在渡过基准的问题
                        {
                            groups = 1;
                        }
                        else
                            if (strsf.Length == 3)//只有两组数据
                            {
                                if (strsf[2] == "")
                                    groups = 1;
                                else
                                    groups = 2;
                            }
                            else
                            {
                                if ((strsf[2] == "") && (strsf[3] == ""))
                                    groups = 1;//1组数据
                                if ((strsf[2] != "") && (strsf[3] == ""))
                                    groups = 2;//2组数据
                                if (strsf[3] != "")
                                    groups = 3;//3组数据
                            }
                        onetide[totalnum] = new TideData();
                        onetide[totalnum].type = type;
                        onetide[totalnum].index = num;
                        onetide[totalnum].year = year;
                        onetide[totalnum].month = month;
                        onetide[totalnum].day = day;
                        // Field 0 is read as HHmm, e.g. "0930" gives hour 09 and minute 30.
                        onetide[totalnum].hour = string.Format("{0:00}", strsf[0].Substring(0, 2));
                        onetide[totalnum].min = string.Format("{0:00}", strsf[0].Substring(2, 2));

                        if (groups == 1)
                        {
                            onetide[totalnum].num = 1;
                            temp = strsf[1];
                            // An empty reading stays at the constructor's -9999, which cal_tide
                            // treats as missing.
                            if (temp != "")
                                onetide[totalnum].data1 = double.Parse(temp);
                        }

                        if (groups == 2)
                        {
                            onetide[totalnum].num = 2;
                            temp = strsf[1];
                            if (temp != "")
                                onetide[totalnum].data1 = double.Parse(temp);
                            temp = strsf[2];
                            if (temp != "")
                                onetide[totalnum].data2 = double.Parse(temp);
                        }

                        if (groups == 3)
                        {
                            onetide[totalnum].num = 3;
                            temp = strsf[1];
                            if (temp != "")
                                onetide[totalnum].data1 = double.Parse(temp);
                            temp = strsf[2];
                            if (temp != "")
                                onetide[totalnum].data2 = double.Parse(temp);
                            temp = strsf[3];
                            if (temp != "")
                                onetide[totalnum].data3 = double.Parse(temp);
                        }

                        // Types 1 and 2 are the only ones given the two offsets; cal_tide uses
                        // them to put readings 2 and 3 on reading 1's scale.
                        onetide[totalnum].zero = basedata;
                        onetide[totalnum].dif1to2 = DiffOneTwo;
                        onetide[totalnum].dif1to3 = DiffOneThree;
                        onetide[totalnum].cal_tide();
                        totalnum++;
                    }
                    k = reader.ReadLine();
                    num++;
                }
            }//T202-路灯类型

            //sw15-a RCB01
            if (type == 3)
            {
                int lengthnow;
                string strSW15 = "";
                lengthnow = 0;
                k = reader.ReadLine();
                while (k != null)
                {
                    lengthnow++;
                    strsf = k.Split(new char[] { ' ' });
                    // The first 39-character line is kept as the settings line; any later
                    // 39-character line that differs shows an error box and returns, leaving the
                    // array filled only up to that point.
                    if (k.Length == 39)
                    {
                        if (strSW15 == "")
                        {
                            strSW15 = k;
                        }

                        if (k != strSW15)
                        {
                            temp = "自动验潮仪参数有变化，请检查文件：" + readfilename + "的第"
                                + lengthnow.ToString() + "行";
                            System.Windows.Forms.MessageBox.Show(temp,
                                "错误", System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error);
                            reader.Close();
                            return;
                        }
                    }
                    if (k.Length == 48)
                    {
                        onetide[totalnum] = new TideData();
                        onetide[totalnum].type = type;
                        onetide[totalnum].num = 1;
                        onetide[totalnum].index = num;
                        // Field 1 holds two-digit year, month, day, hour and minute in that order;
                        // the century is fixed as 20, and the reading in field 2 is divided by 10.
                        onetide[totalnum].year = ("20" + strsf[1].Substring(0, 2));
                        onetide[totalnum].month = (strsf[1].Substring(2, 2));
                        onetide[totalnum].day = (strsf[1].Substring(4, 2));
                        onetide[totalnum].hour = (strsf[1].Substring(6,2));
                        onetide[totalnum].min = (strsf[1].Substring(8, 2));
                        onetide[totalnum].data1 = double.Parse(strsf[2])/10;
                        onetide[totalnum].zero = basedata;
                        onetide[totalnum].cal_tide();
                        totalnum++;

                    }
                    k = reader.ReadLine();
                    num++;
                }
            }//sw15-a RCB01
            // sw15-a 
            if (type == 4)
            {
                k = reader.ReadLine();
                while (k != null)
                {
                    // Lines without a slash at index 4 are skipped before num++, so index here
                    // counts only data lines.
                    if ((k.Length < 5) || (k.Substring(4, 1) != "/"))
                    {
                        k = reader.ReadLine();
                        continue;
                    }
                    onetide[totalnum] = new TideData();
                    onetide[totalnum].type = type;
                    onetide[totalnum].num = 1;
                    onetide[totalnum].index = num;
                    // Fixed columns: year 0–3, month 5–6, day 8–9, hour 11–12, minute 14–15, and a
                    // 7-character reading at 42–48 multiplied by 100.
                    onetide[totalnum].year = k.Substring(0, 4);
                    onetide[totalnum].month = k.Substring(5, 2);
                    onetide[totalnum].day = k.Substring(8, 2);
                    onetide[totalnum].hour = k.Substring(11, 2);
                    onetide[totalnum].min = k.Substring(14, 2);
                    onetide[totalnum].data1 = double.Parse(k.Substring(42, 7))*100;
                    onetide[totalnum].zero = basedata;
                    onetide[totalnum].cal_tide();
                    totalnum++;
                    k = reader.ReadLine();
                    num++;
                }
            }//sw15-a 

            //TG-mm
            if (type == 5)
            {
                // The first ReadLine drops the heading line, matching the decrement in the count;
                // the second fetches the first data line.
                k = reader.ReadLine();
                k = reader.ReadLine();
                while (k != null)
                {
                    if (k.Length == 0)//空行
                    {
                        k = reader.ReadLine();
                        continue;
                    }
                    onetide[totalnum] = new TideData();
                    strsf = k.Split(new char[] { ',' });
                    onetide[totalnum].type = type;
                    onetide[totalnum].num = 1;
                    onetide[totalnum].index = num;
                    // Field 0 holds the date (year 0–3, month 5–6, day 8–9), field 1 the time
                    // (hour 0–1, minute 3–4), and field 2 the reading, scaled by 100.
                    onetide[totalnum].year = strsf[0].Substring(0, 4);
                    onetide[totalnum].month = strsf[0].Substring(5, 2);
                    onetide[totalnum].day = strsf[0].Substring(8, 2);
                    onetide[totalnum].hour = strsf[1].Substring(0, 2);
                    onetide[totalnum].min = strsf[1].Substring(3, 2);
                    onetide[totalnum].data1 = double.Parse(strsf[2]) * 100;
                    onetide[totalnum].zero = basedata;
                    onetide[totalnum].cal_tide();
                    totalnum++;
                    k = reader.ReadLine();
                    num++;
                }
            }//TG-mm

            //TGSeba
            if (type == 6)
            {
                k = reader.ReadLine();
                // Year and month come only from columns 36–41 of the first line; later lines
                // supply just day and hour.
                year = k.Substring(36, 4);
                month = k.Substring(40, 2);
                k = reader.ReadLine();
                while (k != null)
                {
                    // Only lines whose first two characters are 22 are taken as data lines.
                    if ((k.Length < 2) || (k.Substring(0, 2) != "22"))//渡过每个文件开始的时间序及空行
                    {
                        k = reader.ReadLine();
                        continue;
                    }
                    // Each data line expands into 12 records, one per 5 minutes of its hour.
                    // Reading num is 4 characters at offset num*5+6, e.g. num = 3 reads characters
                    // 21–24 and gets minute 15; num is reused as the loop counter, so index is the
                    // array position.
                    for (num = 0; num < 12; num++)
                    {
                        onetide[totalnum * 12 + num] = new TideData();
                        onetide[totalnum * 12 + num].type = type;
                        onetide[totalnum * 12 + num].num = 1;
                        onetide[totalnum * 12 + num].index = totalnum * 12 + num;
                        onetide[totalnum * 12 + num].year = year;
                        onetide[totalnum * 12 + num].month = month;
                        onetide[totalnum * 12 + num].day = k.Substring(2, 2);
                        onetide[totalnum * 12 + num].hour = k.Substring(4, 2);
                        onetide[totalnum * 12 + num].min = string.Format("{0:00}",num*5);
                        onetide[totalnum * 12 + num].data1 = double.Parse(k.Substring(num * 5 + 6, 4));
                        onetide[totalnum * 12 + num].zero = basedata;
                        onetide[totalnum * 12 + num].cal_tide();
                    }
                    totalnum++;
                    k = reader.ReadLine();
                    if (k == null)
                        break;
                    // The next line is checked before it is processed: characters 2–5 equal to
                    // 0100 start a new month via month % 12 + 1, so "12" becomes "01" and the year
                    // is increased.
                    if ((k.Length > 5) && (k.Substring(2, 4) == "0100"))//日变为01的第一个小时，月份加1
                    {
                        month = string.Format("{0:00}", (Int32.Parse(month) % 12 + 1));
                        if (month == "01")//跨年，年份加1
                            year = (Int32.Parse(year) + 1).ToString();
                    }
                }
            }//TGSeba
            //TG-Flunker
            if (type == 7)
            {
                // Year, month, day and hour keep these values until the first 8-character date
                // line and the first H line replace them.
                year = "0000";
                month = "13";
                day = "32";
                hour = "00";
                minute = 0;
                k = reader.ReadLine();
                while (k != null)
                {
                    if ((k.Length > 56) || (k.Length == 0))//TG无效及空行
                    {
                        k = reader.ReadLine();
                        continue;
                    }
                    // An 8-character line is read as year, month and day digits and sets the date
                    // for the lines that follow.
                    if (k.Length == 8)//TG日期判别位
                    {
                        year = k.Substring(0, 4);
                        month = k.Substring(4, 2);
                        day = k.Substring(6, 2);
                        k = reader.ReadLine();
                        continue;
                    }
                    // H at index 2 starts a new hour: the hour comes from characters 0–1 and the
                    // minute counter resets to 0; lines without H continue the minutes of the
                    // previous line.
                    if (k.Substring(2, 1) == "H")
                    {
                        hour = k.Substring(0, 2);
                        minute = 0;
                    }
                    for (num = 0; num < 10; num++)
                    {
                        onetide[totalnum * 10 + num] = new TideData();
                        onetide[totalnum * 10 + num].type = type;
                        onetide[totalnum * 10 + num].num = 1;
                        onetide[totalnum * 10 + num].index = totalnum * 10 + num;
                        onetide[totalnum * 10 + num].year = year;
                        onetide[totalnum * 10 + num].month = month;
                        onetide[totalnum * 10 + num].day = day;
                        onetide[totalnum * 10 + num].hour = hour;
                        onetide[totalnum * 10 + num].min = string.Format("{0:00}", minute);
                        onetide[totalnum * 10 + num].data1 = double.Parse(k.Substring(num * 5 + 4, 5));
                        onetide[totalnum * 10 + num].zero = basedata;
                        minute++;
                        onetide[totalnum * 10 + num].cal_tide();
                    }
                    totalnum++;
                    k = reader.ReadLine();
                }
            }//TG-Flunker
            reader.Close();

        }//opendata
    }
}
