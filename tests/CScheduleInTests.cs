/*
 * xUnit tests that open CScheduleIn modally and drive it by reading its private control fields
 * through reflection. ShowDialog and each button click that opens a dialog block until that dialog
 * closes, so every answer is queued with Later before the click. A failing step, or the ten-second
 * watchdog, records the first exception and closes every open form; Show rethrows it once
 * ShowDialog returns. Each test then checks both the grid text and the CScheduleOfDay object the
 * dialog edited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
namespace チャイム専科
{
    // Drives CScheduleIn as Program.Main shows it; modal dialogs and message boxes are answered
    // by timers started before the click that opens them.
    public class CScheduleInTests
    {
        /// <summary>
        /// Shared instances, so the tests can use Assert.Same on the chime the dialog stored.
        /// </summary>
        private static readonly CChime 始業 = new CChime { Name = "始業" };
        private static readonly CChime 終業 = new CChime { Name = "終業" };
        /// <summary>
        /// Timers not yet fired; one still here after ShowDialog returns marks a step that never
        /// ran.
        /// </summary>
        private readonly List<Timer> Steps = new List<Timer>();
        private Exception Error;

        public CScheduleInTests()
        {
            // CChime.List is static, so it is reset for each test to hold exactly these two chimes
            // in this order.
            CChime.List.Clear();
            CChime.List.AddRange(new[] { 始業, 終業 });
        }

        private static CScheduleData Entry(int hour, int minute, CChime chime, int count, string note)
        {
            // The date part is year 1 on purpose; CScheduleAdd_Shown keeps only the time of day.
            return new CScheduleData { StartTime = new DateTime(1, 1, 1, hour, minute, 0), Chime = chime, Count = count, Note = note };
        }

        private static CScheduleOfDay Schedule(params CScheduleData[] entries)
        {
            // "元" is the name that the Cancel test and the refused-OK test expect to survive.
            CScheduleOfDay schedule = new CScheduleOfDay { Name = "元" };
            entries.ToList().ForEach(schedule.AddData);
            return schedule;
        }

        private static T Get<T>(Form form, string name)
        {
            // If the name is misspelt, GetField returns null and the call throws; inside a step,
            // Later turns that into a test failure.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void Click(Form form, string name)
        {
            Get<Button>(form, name).PerformClick();
        }

        private static Form Top()
        {
            // The last entry in Application.OpenForms, taken as the form that a step should
            // answer.
            return Application.OpenForms[Application.OpenForms.Count - 1];
        }

        private static string[][] Rows(Form form)
        {
            // Skip(1) drops the first column of each row, and Convert.ToString turns a null cell
            // into "". A row reads like "8 : 30", "始業", "2", "朝".
            return Get<DataGridView>(form, "DGB_明細").Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells.Cast<DataGridViewCell>().Skip(1).Select(c => Convert.ToString(c.Value)).ToArray()).ToArray();
        }

        private static void Select(Form form, params int[] rows)
        {
            DataGridView grid = Get<DataGridView>(form, "DGB_明細");
            // Without ClearSelection, rows the grid had already selected would stay selected, and
            // B_削除 or B_変更 would act on them too.
            grid.ClearSelection();
            foreach (int i in rows)
                grid.Rows[i].Selected = true;
        }

        // Runs the step once the dialogs that the next click opens are up.
        private void Later(Action step)
        {
            // The tick is served by whichever message loop is running at the time, including a
            // nested ShowDialog. A step queued just before a click therefore runs while the dialog
            // that click opened is up.
            Timer timer = new Timer { Interval = 100 };
            this.Steps.Add(timer);
            timer.Tick += (s, e) =>
            {
                // The timer is removed before the step runs, so only timers that never ticked are
                // left in Steps.
                this.Steps.Remove(timer);
                timer.Dispose();
                // An exception thrown in a tick would escape into the message loop; Fail records
                // it and closes the forms so ShowDialog can return.
                try { step(); }
                catch (Exception ex) { this.Fail(ex); }
            };
            timer.Start();
        }

        private void Fail(Exception ex)
        {
            this.Error = this.Error ?? ex;
            // ToList takes a snapshot, because closing forms changes Application.OpenForms during
            // the loop.
            Application.OpenForms.Cast<Form>().ToList().ForEach(f => f.Close());
        }

        private DialogResult Show(CScheduleOfDay schedule, Action<Form> step)
        {
            using (CScheduleIn frm = new CScheduleIn(schedule))
            using (Timer watchdog = new Timer { Interval = 10000 })
            {
                // A dialog that no step answers fails the test instead of hanging it.
                watchdog.Tick += (s, e) => this.Fail(new TimeoutException("a dialog was left open"));
                watchdog.Start();
                // The first step ticks only once ShowDialog has started pumping messages, so frm
                // is already showing.
                this.Later(() => step(frm));
                DialogResult result = frm.ShowDialog();
                // Timers that never fired are disposed here; any left in the list means a Later
                // was queued before a click that opened no dialog.
                this.Steps.ForEach(t => t.Dispose());
                if (this.Steps.Count > 0)
                    this.Error = this.Error ?? new Exception("a step found no dialog to answer");
                if (this.Error != null)
                    throw new Exception("in the dialog", this.Error);
                return result;
            }
        }

        // Clicks the button and says whether a message box came up, closing it.
        private bool Refused(Form form, string button)
        {
            bool shown = false;
            // The click stays blocked inside its handler until this step closes whatever form is
            // on top.
            this.Later(() => { shown = !(Top() is CScheduleIn || Top() is CScheduleAdd); Top().Close(); });
            Click(form, button);
            // Visible still true means the refused click left the form open.
            return shown && form.Visible;
        }

        [Fact]
        public void Open_ShowsNameAndEntries()
        {
            string name = null;
            string[][] rows = null;
            // 8:30 and 15:05 check the grid text: hours are not padded but minutes are, e.g. "8 :
            // 30" and "15 : 05".
            this.Show(Schedule(Entry(8, 30, 始業, 2, "朝"), Entry(15, 5, 終業, 1, "帰り")), frm =>
            {
                name = Get<TextBox>(frm, "TB_Name").Text;
                rows = Rows(frm);
                Click(frm, "B_Cancel");
            });
            Assert.Equal("元", name);
            Assert.Equal(new[] { new[] { "8 : 30", "始業", "2", "朝" }, new[] { "15 : 05", "終業", "1", "帰り" } }, rows);
        }

        [Fact]
        public void Add_TakesEntryOnOkOnly()
        {
            CScheduleOfDay schedule = Schedule();
            string[][] rows = null;
            bool refused = false;
            this.Show(schedule, frm =>
            {
                this.Later(() =>
                {
                    Form add = Top();
                    Get<DateTimePicker>(add, "DTP_開始時刻").Value = DateTime.Today.AddHours(9).AddMinutes(5);
                    Get<ComboBox>(add, "CB_チャイム").SelectedItem = 終業;
                    Get<NumericUpDown>(add, "NUD_回数").Value = 3;
                    Get<TextBox>(add, "TB_備考").Text = "昼";
                    Click(add, "B_OK");
                });
                // This click returns only after the queued step presses OK, so the rows read next
                // already include the new entry.
                Click(frm, "B_追加");
                rows = Rows(frm);
                // The second add is cancelled; Assert.Single below shows that a cancelled dialog
                // adds nothing.
                this.Later(() => Click(Top(), "B_Cancel"));
                Click(frm, "B_追加");
                this.Later(() =>
                {
                    Form add = Top();
                    // In the third add the new entry has no chime, so OK must be refused. Refused
                    // queues its own Later, which fires while B_OK's handler is blocked.
                    refused = this.Refused(add, "B_OK");
                    Click(add, "B_Cancel");
                });
                Click(frm, "B_追加");
                Click(frm, "B_Cancel");
            });
            CScheduleData q = Assert.Single(schedule.DataList);
            // Only TimeOfDay is compared, because the picker's date is today.
            Assert.Equal(new TimeSpan(9, 5, 0), q.StartTime.TimeOfDay);
            Assert.Same(終業, q.Chime);
            Assert.Equal(3, q.Count);
            Assert.Equal("昼", q.Note);
            Assert.Equal(new[] { new[] { "9 : 05", "終業", "3", "昼" } }, rows);
            Assert.True(refused);
        }

        [Fact]
        public void Change_EditsSelectedEntryInPlace()
        {
            CScheduleData first = Entry(8, 30, 始業, 2, "朝"), second = Entry(15, 5, 終業, 1, "帰り");
            CScheduleOfDay schedule = Schedule(first, second);
            object[] shown = null;
            string[][] rows = null;
            this.Show(schedule, frm =>
            {
                // Row 1 is the 15:05 entry that B_変更 should open.
                Select(frm, 1);
                this.Later(() =>
                {
                    Form add = Top();
                    // These values are captured before any edit, to check that Shown loaded the
                    // selected entry.
                    shown = new object[] { Get<DateTimePicker>(add, "DTP_開始時刻").Value.TimeOfDay, Get<ComboBox>(add, "CB_チャイム").SelectedItem,
                        Get<NumericUpDown>(add, "NUD_回数").Value, Get<TextBox>(add, "TB_備考").Text };
                    Get<NumericUpDown>(add, "NUD_回数").Value = 4;
                    Get<TextBox>(add, "TB_備考").Text = "下校";
                    Click(add, "B_OK");
                });
                Click(frm, "B_変更");
                rows = Rows(frm);
                // A left double-click opens the same dialog; キャンセル there changes nothing.
                Select(frm, 1);
                this.Later(() =>
                {
                    Form add = Top();
                    Get<NumericUpDown>(add, "NUD_回数").Value = 9;
                    Get<ComboBox>(add, "CB_チャイム").SelectedItem = 始業;
                    Get<TextBox>(add, "TB_備考").Text = "x";
                    Click(add, "B_Cancel");
                });
                // OnCellMouseDoubleClick is protected, so it is invoked by reflection with column
                // 1, row 1, the left button and two clicks.
                typeof(DataGridView).GetMethod("OnCellMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Get<DataGridView>(frm, "DGB_明細"),
                    new object[] { new DataGridViewCellMouseEventArgs(1, 1, 5, 5, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0)) });
                Click(frm, "B_Cancel");
            });
            // NumericUpDown.Value is a decimal, hence 1m.
            Assert.Equal(new object[] { new TimeSpan(15, 5, 0), 終業, 1m, "帰り" }, shown);
            // The same objects in the same order show that B_変更 edited the entry in place rather
            // than replacing it.
            Assert.Equal(new[] { first, second }, schedule.DataList);
            // Count 4 and 下校 remain, so the cancelled double-click dialog left its 9, 始業 and "x"
            // unwritten.
            Assert.Equal(new object[] { 終業, 4, "下校" }, new object[] { second.Chime, second.Count, second.Note });
            Assert.Equal(new[] { "15 : 05", "終業", "4", "下校" }, rows[1]);
        }

        [Fact]
        public void Delete_RemovesSelectedEntries()
        {
            CScheduleData kept = Entry(10, 0, 終業, 1, "残");
            CScheduleOfDay schedule = Schedule(Entry(8, 30, 始業, 1, ""), kept, Entry(12, 0, 始業, 1, ""));
            string[][] rows = null;
            this.Show(schedule, frm =>
            {
                // Rows 0 and 2 are selected, which leaves only the 10:00 entry.
                Select(frm, 0, 2);
                Click(frm, "B_削除");
                rows = Rows(frm);
                Click(frm, "B_Cancel");
            });
            // Assert.Same proves that the remaining entry is the original object and not a copy.
            Assert.Same(kept, Assert.Single(schedule.DataList));
            Assert.Equal(new[] { new[] { "10 : 00", "終業", "1", "残" } }, rows);
        }

        [Fact]
        public void Ok_RequiresNameThenKeepsIt()
        {
            CScheduleOfDay schedule = Schedule();
            bool[] refused = null;
            string nameAfterRefusal = null;
            DialogResult result = this.Show(schedule, frm =>
            {
                TextBox name = Get<TextBox>(frm, "TB_Name");
                name.Text = "";
                bool empty = this.Refused(frm, "B_OK");
                // A name of only spaces must be refused just like an empty one.
                name.Text = "  ";
                refused = new[] { empty, this.Refused(frm, "B_OK") };
                // The name is read while the dialog is still open; it is still "元", so a refused
                // OK writes nothing.
                nameAfterRefusal = schedule.Name;
                name.Text = "平日";
                Click(frm, "B_OK");
            });
            Assert.Equal(new[] { true, true }, refused);
            Assert.Equal("元", nameAfterRefusal);
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("平日", schedule.Name);
        }

        [Fact]
        public void Cancel_KeepsOldName()
        {
            CScheduleOfDay schedule = Schedule();
            DialogResult result = this.Show(schedule, frm =>
            {
                // A name typed and then cancelled must leave schedule.Name at "元".
                Get<TextBox>(frm, "TB_Name").Text = "新";
                Click(frm, "B_Cancel");
            });
            Assert.Equal(DialogResult.Cancel, result);
            Assert.Equal("元", schedule.Name);
        }
    }
}
