/*
 * Edits one schedule entry in place. On Shown it loads the entry's time, chime, count and note
 * into the controls, filling the chime choices from CChime.List. OK writes them back into the same
 * object the caller passed, so the caller sees the edits without a copy. OK with no chime selected
 * shows a message and leaves the dialog open. キャンセル closes through its own DialogResult and writes
 * nothing.
 */
using System;
using System.Windows.Forms;
namespace チャイム専科
{
    public class CScheduleAdd : Form
    {
        private readonly CScheduleData Data;

        public CScheduleAdd(CScheduleData _Data)
        {
            InitializeComponent();
            this.Data = _Data;
        }

        private void CScheduleAdd_Shown(object sender, EventArgs e)
        {
            // A new entry's StartTime is DateTime's default, which a DateTimePicker cannot hold.
            this.DTP_開始時刻.Value = DateTime.Today + this.Data.StartTime.TimeOfDay;
            this.CB_チャイム.Items.AddRange(CChime.List.ToArray());
            // A new entry has no Chime, so the list starts with nothing selected, and OK is
            // refused until the user picks one.
            this.CB_チャイム.SelectedItem = this.Data.Chime;
            this.NUD_回数.Value = this.Data.Count;
            this.TB_備考.Text = this.Data.Note;
        }

        private void B_OK_Click(object sender, EventArgs e)
        {
            if (this.CB_チャイム.SelectedItem == null)
            {
                MessageBox.Show("チャイムが未選択です。");
                return;
            }
            this.Data.StartTime = this.DTP_開始時刻.Value;
            this.Data.Chime = (CChime)this.CB_チャイム.SelectedItem;
            this.Data.Count = (int)this.NUD_回数.Value;
            this.Data.Note = this.TB_備考.Text;
            // Setting DialogResult closes the modal dialog and hands OK back to the caller's
            // ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        #region Windows フォーム デザイナで生成されたコード


        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.DTP_開始時刻 = new System.Windows.Forms.DateTimePicker();
            this.CB_チャイム = new System.Windows.Forms.ComboBox();
            this.NUD_回数 = new System.Windows.Forms.NumericUpDown();
            this.TB_備考 = new System.Windows.Forms.TextBox();
            this.B_OK = new System.Windows.Forms.Button();
            this.B_Cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.NUD_回数)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "開始時刻";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 50);
            this.label2.Name = "label2";
            this.label2.Text = "チャイム";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 85);
            this.label3.Name = "label3";
            this.label3.Text = "回数";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 120);
            this.label4.Name = "label4";
            this.label4.Text = "備考";
            // 
            // DTP_開始時刻
            // 
            this.DTP_開始時刻.CustomFormat = "H:mm";
            this.DTP_開始時刻.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DTP_開始時刻.Location = new System.Drawing.Point(90, 11);
            this.DTP_開始時刻.Name = "DTP_開始時刻";
            this.DTP_開始時刻.ShowUpDown = true;
            this.DTP_開始時刻.Size = new System.Drawing.Size(80, 23);
            this.DTP_開始時刻.TabIndex = 3;
            // 
            // CB_チャイム
            // 
            this.CB_チャイム.DisplayMember = "Name";
            this.CB_チャイム.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_チャイム.Location = new System.Drawing.Point(90, 46);
            this.CB_チャイム.Name = "CB_チャイム";
            this.CB_チャイム.Size = new System.Drawing.Size(160, 23);
            this.CB_チャイム.TabIndex = 4;
            // 
            // NUD_回数
            // 
            this.NUD_回数.Location = new System.Drawing.Point(90, 81);
            this.NUD_回数.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.NUD_回数.Name = "NUD_回数";
            this.NUD_回数.Size = new System.Drawing.Size(60, 23);
            this.NUD_回数.TabIndex = 5;
            // 
            // TB_備考
            // 
            this.TB_備考.Location = new System.Drawing.Point(90, 116);
            this.TB_備考.Name = "TB_備考";
            this.TB_備考.Size = new System.Drawing.Size(250, 23);
            this.TB_備考.TabIndex = 6;
            // 
            // B_OK
            // 
            this.B_OK.Location = new System.Drawing.Point(265, 6);
            this.B_OK.Name = "B_OK";
            this.B_OK.Size = new System.Drawing.Size(75, 29);
            this.B_OK.TabIndex = 1;
            this.B_OK.Text = "OK";
            this.B_OK.UseVisualStyleBackColor = true;
            this.B_OK.Click += new System.EventHandler(this.B_OK_Click);
            // 
            // B_Cancel
            // 
            this.B_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.B_Cancel.Location = new System.Drawing.Point(265, 42);
            this.B_Cancel.Name = "B_Cancel";
            this.B_Cancel.Size = new System.Drawing.Size(75, 29);
            this.B_Cancel.TabIndex = 2;
            this.B_Cancel.Text = "キャンセル";
            this.B_Cancel.UseVisualStyleBackColor = true;
            // 
            // CScheduleAdd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(352, 162);
            this.ControlBox = false;
            this.Controls.Add(this.B_Cancel);
            this.Controls.Add(this.B_OK);
            this.Controls.Add(this.TB_備考);
            this.Controls.Add(this.NUD_回数);
            this.Controls.Add(this.CB_チャイム);
            this.Controls.Add(this.DTP_開始時刻);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "CScheduleAdd";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "スケジュール明細";
            this.Shown += new System.EventHandler(this.CScheduleAdd_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.NUD_回数)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private DateTimePicker DTP_開始時刻;
        private ComboBox CB_チャイム;
        private NumericUpDown NUD_回数;
        private TextBox TB_備考;
        private Button B_OK;
        private Button B_Cancel;
    }
}
