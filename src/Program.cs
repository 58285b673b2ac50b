/*
 * Fills the chime list with three chimes and lets the user edit a new, empty day schedule in
 * CScheduleIn. Only if that dialog returns OK does it print the schedule's name, then one
 * tab-separated line per entry, to the console.
 */
using System;
using System.Windows.Forms;
namespace チャイム専科
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            foreach (string name in new[] { "始業", "終業", "予鈴" })
                CChime.List.Add(new CChime { Name = name });
            CScheduleOfDay schedule = new CScheduleOfDay();
            using (CScheduleIn frm = new CScheduleIn(schedule))
            {
                if (frm.ShowDialog() != DialogResult.OK)
                    return;
            }
            Console.WriteLine(schedule.Name);
            foreach (var q in schedule.DataList)
                Console.WriteLine("{0}\t{1}\t{2}\t{3}", q.StartTime.ToString("H : mm"), q.Chime.Name, q.Count, q.Note);
        }
    }
}
