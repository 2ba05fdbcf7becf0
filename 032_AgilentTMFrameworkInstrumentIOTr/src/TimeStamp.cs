/*
 * Turns a trace timestamp in nanoseconds into a wall-clock date and time, split into fields for
 * display and comparison. The first construction in the process fixes a static offset: the current
 * time minus the elapsed time shown by the performance counter. Each timestamp is added to that
 * offset and formatted. The fields parsed from that text serve the string accessors, the date and
 * time comparisons and ComputeHashNumber.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Globalization;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    public class TimeStamp
    {
        private string m_year;
        private string m_month;
        private string m_day;
        private string m_date;
        private string m_time;

        private int m_hour;
        private int m_minute;
        private int m_second;
        private int m_ns;
        private int m_msec;

        [DllImport("kernel32.dll", EntryPoint = "QueryPerformanceCounter", CharSet = CharSet.Ansi), SuppressUnmanagedCodeSecurity()]
        internal static extern int QueryPerformanceCounter(ref long lpPerformanceCount);

        [DllImport("kernel32.dll", EntryPoint = "QueryPerformanceFrequency", CharSet = CharSet.Ansi), SuppressUnmanagedCodeSecurity()]
        internal static extern int QueryPerformanceFrequency(ref long lpFrequency);

        private string m_showTime = "00:00:00.000";

        /// <summary>
        /// Shared by all instances and set only once, so every timestamp is measured from the same
        /// estimated counter origin.
        /// </summary>
        static DateTime m_offSet;
        static bool m_hasOffset = false;

        private string m_tsString;
        private long m_perfCount = 0;
        private long m_freqCount = 0;

        /// <summary>
        /// Leaves every field unset, so the string accessors return null except ShowTimeString,
        /// which returns its initial "00:00:00.000".
        /// </summary>
        public TimeStamp()
        {
        }

        public TimeStamp(string s)
        {
            char[] sepArray = new char[2] { ':', '\t' };
            m_tsString = s;

            if (!m_hasOffset)
            {
                QueryPerformanceFrequency(ref m_freqCount);
                QueryPerformanceCounter(ref m_perfCount);
                // Counter ticks divided by the frequency give seconds, and multiplying by 1e7
                // gives 100-ns DateTime ticks. For example, a count of 5,000,000 at 1,000,000 per
                // second gives 5 s, or 50,000,000 ticks, so the offset is now minus 5 s.
                double newTicks = ((double)m_perfCount / (double)m_freqCount) * 1e7;
                TimeSpan tSpan = new TimeSpan((long)newTicks);
                m_offSet = DateTime.Now.Subtract(tSpan);

                m_hasOffset = true;
            }

            // Multiplying by 0.01 converts nanoseconds to 100-ns ticks. For example, "1500000000"
            // becomes 15,000,000 ticks, or 1.5 s after the offset. Text that is not a number
            // throws FormatException out of the constructor.
            long tsLong = (long)(double.Parse(s) * 0.01);
            TimeSpan timeSpan = new TimeSpan(tsLong);

            DateTime tstimestamp = m_offSet.Add(timeSpan);
            string dString = tstimestamp.ToString("ddd:MM:dd:yyyy:HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo);

            // Splitting on ':' or tab into at most five parts gives the weekday name, month, day
            // of month, year and the remaining "HH:mm:ss.fff" text.
            string[] sb = dString.Split(sepArray, 5);
            if (sb.Length >= 5)
            {
                m_day = sb[0];
                m_month = sb[1];
                m_date = sb[2];
                m_year = sb[3];
                m_time = sb[4];

                char[] subsepArray = new char[2] { ':', '.' };
                // For example, "13:05:09.123" splits into 13, 5, 9 and 123. If parsing fails
                // partway, the fields already parsed keep their new values and the rest keep their
                // earlier ones.
                string[] thsArray = m_time.Split(subsepArray, 4);

                if (thsArray.Length >= 4)
                {
                    try
                    {
                        m_hour = int.Parse(thsArray[0]);
                        m_minute = int.Parse(thsArray[1]);
                        m_second = int.Parse(thsArray[2]);
                        m_ns = int.Parse(thsArray[3]);
                        m_msec = m_ns/1000000;
                    }
                    catch
                    {
                    }
                }

                m_showTime = m_hour.ToString("00") + ":" + m_minute.ToString("00") + ":" + m_second.ToString("00") + "."
                            + m_ns.ToString("000");
            }
        }

        public string TimeStampString
        {
            get { return m_tsString; }
        }

        public string DateString
        {
            get { return m_year + " " + m_month + " " + m_date; }
        }

        public string ShowTimeString
        {
            get { return m_showTime; }
        }

        public string TimeString
        {
            get { return m_time; }
        }

        public bool
        SameDate(TimeStamp another)
        {
            // Compares day of month, month and year case-insensitively; the weekday name takes no
            // part.
            return string.Compare(m_date, another.m_date, true) == 0
                && string.Compare(m_month, another.m_month, true) == 0
                && string.Compare(m_year, another.m_year, true) == 0;
        }

        public bool
        SameTime(TimeStamp entryTime)
        {
            // Compares the original input strings, not the parsed fields.
            return string.Compare(TimeStampString, entryTime.TimeStampString) == 0;
        }

        public int
        CompareTime(TimeStamp entryTime)
        {
            // An entry before 10:00 compared with one after 20:00 counts as later, so times just
            // past midnight order after the evening's. Otherwise the zero-padded "HH:mm:ss.fff"
            // strings compare in clock order.
            if (this.m_hour <10 && entryTime.m_hour > 20)
                return 1;

            return string.Compare(m_time, entryTime.m_time);
        }

        public int
        ComputeHashNumber()
        {
            // For example, minute 5 and second 9 give 10240 | 576 = 10816. Shifting left 16 gives
            // 708,837,376, and or-ing in 123 for the fraction gives 708,837,499.
            int mmssbit = (m_minute << 11) | (m_second << 6);
            int nsbits = m_ns & 0x003fffff;
            return (((int)(mmssbit)) << 16) | nsbits;
        }
    }
}
