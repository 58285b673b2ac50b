using System.Collections.Generic;
namespace チャイム専科
{
    // One day's chime schedule: its name and its entries.
    public class CScheduleOfDay
    {
        public string Name { get; set; }

        public List<CScheduleData> DataList { get; } = new List<CScheduleData>();

        public void AddData(CScheduleData _Data)
        {
            this.DataList.Add(_Data);
        }
    }
}
