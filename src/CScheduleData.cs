using System;
namespace チャイム専科
{
    // One entry of a day's schedule; only the time of day of StartTime matters.
    public class CScheduleData
    {
        public DateTime StartTime { get; set; }

        public CChime Chime { get; set; }

        public int Count { get; set; } = 1;

        public string Note { get; set; }
    }
}
