/*
 * Turns a millisecond Unix time stamp into a short chat label relative to the current time.
 * getTime and getDetailTime take the same path. Both convert the message stamp and the current
 * stamp from ChatUtils to local DateTime through GetDateTime, cut year, month, day, hour and
 * minute out of a fixed formatted string, and pick a label by comparing calendar fields. Same day
 * shows the time, one or two days back show 昨天 or 前天, three to seven days back in the same month
 * show the weekday, and older messages show month-day, or year-month-day in another year.
 * getDetailTime adds the hour and minute to the labels that lack them.
 */
using System;

public class TimeFormat
{
    private long mTimeStamp;
    public TimeFormat(string timeStamp)
    {
        // The stamp must be a decimal integer string, or Int64.Parse throws; GetDateTime reads it
        // as milliseconds.
        mTimeStamp = Int64.Parse(timeStamp);
    }

    public string getTime()
    {
        DateTime msgDateTime = GetDateTime(mTimeStamp);
        string strMsgTime = msgDateTime.ToString("yyyy-MM-dd HH:mm:ss");

        // Offsets match the yyyy-MM-dd HH:mm:ss layout: year at 0, month at 5, day at 8, hour at
        // 11, minute at 14. Month and day become ints, so they print without leading zeros.
        string msgYear = strMsgTime.Substring(0, 4);
        int msgMonth = Int32.Parse(strMsgTime.Substring(5, 2));
        int msgDay = Int32.Parse(strMsgTime.Substring(8, 2));
        string msgHour = strMsgTime.Substring(11, 2);
        string msgMin = strMsgTime.Substring(14, 2);

        // The current stamp goes through the same GetDateTime, so both sides are compared in local
        // time.
        long curTimeStamp = Int64.Parse(ChatUtils.GetTimeStamp());

        //得到当前的时间    
        DateTime curDateTime = GetDateTime(curTimeStamp);
        
        string strCurTime = curDateTime.ToString("yyyy-MM-dd HH:mm:ss");
        string curYear = strCurTime.Substring(0, 4);
        int curMonth = Int32.Parse(strCurTime.Substring(5, 2));
        int curDay = Int32.Parse(strCurTime.Substring(8, 2));
        string curHour = strCurTime.Substring(11, 2);
        string curMin = strCurTime.Substring(14, 2);

        string lastTime = string.Empty;

        //天，小时，分钟，秒    
        long msgDiffTime = curTimeStamp - mTimeStamp;
        long day = msgDiffTime / (24 * 60 * 60 * 1000);
        long hour = (msgDiffTime / (60 * 60 * 1000) - day * 24);
        long min = (msgDiffTime / (60 * 1000) - day * 24 * 60 - hour * 60);
        long sec = (msgDiffTime / 1000 - day * 24 * 60 * 60 - hour * 60 * 60 - min * 60);

        // The year is compared as a four-digit string. A different year yields the year-month-day
        // label, which also covers a December message read in January.
        if (!msgYear.Equals(curYear))
        {
            lastTime = msgYear + '-' + msgMonth + '-' + msgDay;
        }
        else if(msgMonth == curMonth)
        {
            if (msgDay == curDay)
            {
                lastTime = msgHour + ':' + msgMin;
            }
            else
            {
                // dayDif counts calendar days within the month: message day 5 read on day 10 gives
                // 5, which selects the weekday label. A message dated later in the month gives a
                // negative value and falls through to month-day.
                int dayDif = curDay - msgDay;

                if (dayDif == 1)
                {
                    lastTime = "昨天";
                }
                else if (dayDif == 2)
                {
                    lastTime = "前天";
                }
                else if (dayDif > 2 && dayDif < 8)
                {
                    // DayOfWeek numbers Sunday as 0, so Sunday lands in the final else.
                    int week = (int)msgDateTime.DayOfWeek;

                    if (week == 1)
                    {
                        lastTime = "星期一";
                    }
                    else if (week == 2)
                    {
                        lastTime = "星期二";
                    }
                    else if (week == 3)
                    {
                        lastTime = "星期三";
                    }
                    else if (week == 4)
                    {
                        lastTime = "星期四";
                    }
                    else if (week == 5)
                    {
                        lastTime = "星期五";
                    }
                    else if (week == 6)
                    {
                        lastTime = "星期六";
                    }
                    else
                    {
                        lastTime = "星期日";
                    }
                }
                else
                {
                    lastTime = msgMonth + "-" + msgDay;
                }
            }
        }
        //以下是跨月的情况    
        else if (curMonth != msgMonth + 1)
        {
            // Relative labels cross a month boundary only when the current month is the one right
            // after the message month; any other month shows month-day.
            lastTime = msgMonth + "-" + msgDay;
        }
        else if (msgMonth == 1 || msgMonth == 3 || msgMonth == 5 || msgMonth == 7 || msgMonth == 8 || msgMonth == 10 || msgMonth == 12)
        {
            // For 31-day months, day 31 read on day 1 is 昨天, and day 30 read on day 1 or day 31
            // read on day 2 is 前天. Other days across the boundary show month-day.
            if ((curDay == 1) && (msgDay == 30))
            {
                lastTime = "前天";
            }
            else if ((curDay == 1) && (msgDay == 31))
            {
                lastTime = "昨天";
            }
            else if ((curDay == 2) && (msgDay == 31))
            {
                lastTime = "前天";
            }
            else
            {
                lastTime = msgMonth + "-" + msgDay;
            }
        }
        else if (msgMonth == 2)
        {
            // February has 29 days in a leap year.
            int lastDay = DateTime.DaysInMonth(msgDateTime.Year, 2);
            // In a non-leap year lastDay is 28, so day 27 read on day 1 or day 28 read on day 2 is
            // 前天, and day 28 read on day 1 is 昨天.
            if ((curDay == 1 && msgDay == lastDay - 1) || (curDay == 2 && msgDay == lastDay))
            {
                lastTime = "前天";
            }
            else if ((curDay == 1) && (msgDay == lastDay))
            {
                lastTime = "昨天";
            }
            else
            {
                lastTime = msgMonth + "-" + msgDay;
            }
        }
        else if (msgMonth == 4 || msgMonth == 6 || msgMonth == 9 || msgMonth == 11)
        {
            // 30-day months use the same rule with 30 as the last day.
            if ((curDay == 1) && (msgDay == 29))
            {
                lastTime = "前天";
            }
            else if ((curDay == 1) && (msgDay == 30))
            {
                lastTime = "昨天";
            }
            else if ((curDay == 2) && (msgDay == 30))
            {
                lastTime = "前天";
            }
            else
            {
                lastTime = msgMonth + "-" + msgDay;
            }
        }
        
        return lastTime;
    }

    public string getDetailTime()
    {
        DateTime msgDateTime = GetDateTime(mTimeStamp);
        string strMsgTime = msgDateTime.ToString("yyyy-MM-dd HH:mm:ss");

        string msgYear = strMsgTime.Substring(0, 4);
        int msgMonth = Int32.Parse(strMsgTime.Substring(5, 2));
        int msgDay = Int32.Parse(strMsgTime.Substring(8, 2));
        string msgHour = strMsgTime.Substring(11, 2);
        string msgMin = strMsgTime.Substring(14, 2);

        long curTimeStamp = Int64.Parse(ChatUtils.GetTimeStamp());

        //得到当前的时间    
        DateTime curDateTime = GetDateTime(curTimeStamp);

        string strCurTime = curDateTime.ToString("yyyy-MM-dd HH:mm:ss");
        string curYear = strCurTime.Substring(0, 4);
        int curMonth = Int32.Parse(strCurTime.Substring(5, 2));
        int curDay = Int32.Parse(strCurTime.Substring(8, 2));
        string curHour = strCurTime.Substring(11, 2);
        string curMin = strCurTime.Substring(14, 2);

        string lastTime = string.Empty;

        //天，小时，分钟，秒    
        long msgDiffTime = curTimeStamp * 1000 - mTimeStamp;
        long day = msgDiffTime / (24 * 60 * 60 * 1000);
        long hour = (msgDiffTime / (60 * 60 * 1000) - day * 24);
        long min = (msgDiffTime / (60 * 1000) - day * 24 * 60 - hour * 60);
        long sec = (msgDiffTime / 1000 - day * 24 * 60 * 60 - hour * 60 * 60 - min * 60);

        if (!msgYear.Equals(curYear))
        {
            // Across years, the year-month-day and the time are shown together.
            lastTime = msgYear + '-' + msgMonth + '-' + msgDay + ' ' + msgHour + ':' + msgMin;
        }
        else if (msgMonth == curMonth)
        {
            if (msgDay == curDay)
            {
                lastTime = msgHour + ':' + msgMin;
            }
            else
            {
                int dayDif = curDay - msgDay;

                if (dayDif == 1)
                {
                    lastTime = "昨天 " + msgHour + ':' + msgMin;
                }
                else if (dayDif == 2)
                {
                    lastTime = "前天 " + msgHour + ':' + msgMin;
                }
                else if (dayDif > 2 && dayDif < 8)
                {
                    // Weekday names follow DayOfWeek, where Sunday is 0 and so lands in the final
                    // else.
                    int week = (int)msgDateTime.DayOfWeek;

                    if (week == 1)
                    {
                        lastTime = "星期一 " + msgHour + ':' + msgMin;
                    }
                    else if (week == 2)
                    {
                        lastTime = "星期二 " + msgHour + ':' + msgMin;
                    }
                    else if (week == 3)
                    {
                        lastTime = "星期三 " + msgHour + ':' + msgMin;
                    }
                    else if (week == 4)
                    {
                        lastTime = "星期四 " + msgHour + ':' + msgMin;
                    }
                    else if (week == 5)
                    {
                        lastTime = "星期五 " + msgHour + ':' + msgMin;
                    }
                    else if (week == 6)
                    {
                        lastTime = "星期六 " + msgHour + ':' + msgMin;
                    }
                    else
                    {
                        lastTime = "星期日 " + msgHour + ':' + msgMin;
                    }
                }
                else
                {
                    lastTime = msgMonth + "-" + msgDay + " " + msgHour + ':' + msgMin;
                }
            }
        }
        //以下是跨月的情况    
        else if (curMonth != msgMonth + 1)
        {
            // As in getTime, relative labels cross a month boundary only into the next month and
            // only for the last one or two days.
            lastTime = msgMonth + "-" + msgDay + " " + msgHour + ':' + msgMin;
        }
        else if (msgMonth == 1 || msgMonth == 3 || msgMonth == 5 || msgMonth == 7 || msgMonth == 8 || msgMonth == 10 || msgMonth == 12)
        {
            if ((curDay == 1) && (msgDay == 30))
            {
                lastTime = "前天 " + msgHour + ':' + msgMin;
            }
            else if ((curDay == 1) && (msgDay == 31))
            {
                lastTime = "昨天 " + msgHour + ':' + msgMin;
            }
            else if ((curDay == 2) && (msgDay == 31))
            {
                lastTime = "前天 " + msgHour + ':' + msgMin;
            }
            else
            {
                lastTime = msgMonth + "-" + msgDay + " " + msgHour + ':' + msgMin;
            }
        }
        else if (msgMonth == 2)
        {
            // In a leap year lastDay is 29, so day 28 read on day 1 is 前天 and day 29 read on day 1
            // is 昨天.
            int lastDay = DateTime.DaysInMonth(msgDateTime.Year, 2);
            if ((curDay == 1 && msgDay == lastDay - 1) || (curDay == 2 && msgDay == lastDay))
            {
                lastTime = "前天 " + msgHour + ':' + msgMin;
            }
            else if ((curDay == 1) && (msgDay == lastDay))
            {
                lastTime = "昨天 " + msgHour + ':' + msgMin;
            }
            else
            {
                lastTime = msgMonth + "-" + msgDay + " " + msgHour + ':' + msgMin;
            }
        }
        else if (msgMonth == 4 || msgMonth == 6 || msgMonth == 9 || msgMonth == 11)
        {
            if ((curDay == 1) && (msgDay == 29))
            {
                lastTime = "前天 " + msgHour + ':' + msgMin;
            }
            else if ((curDay == 1) && (msgDay == 30))
            {
                lastTime = "昨天 " + msgHour + ':' + msgMin;
            }
            else if ((curDay == 2) && (msgDay == 30))
            {
                lastTime = "前天 " + msgHour + ':' + msgMin;
            }
            else
            {
                lastTime = msgMonth + "-" + msgDay + " " + msgHour + ':' + msgMin;
            }
        }

        return lastTime;
    }

    private DateTime GetDateTime(long timeStamp)
    {
        // The epoch is UTC; the time is shifted to local time at the end, with the zone's offset
        // at that date.
        DateTime dateTimeStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // Multiplying by 10000 turns milliseconds into 100-nanosecond ticks: a stamp of 1000
        // becomes 10,000,000 ticks, one second.
        long lTime = timeStamp * 10000L;
        TimeSpan toNow = new TimeSpan(lTime);
        DateTime targetDt = dateTimeStart.Add(toNow);

        // ToLocalTime uses the machine's time zone, so day and weekday boundaries follow local
        // midnight.
        return dateTimeStart.Add(toNow).ToLocalTime(); // 当地时区
    }

    private string GetTimeStamp()
    {
        return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds).ToString();
    }
}
