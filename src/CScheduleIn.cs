/*
 * Shows and edits one CScheduleOfDay passed in by the caller, displaying its entries in a grid and
 * its name in a text box. Each grid row keeps a reference to its CScheduleData in the hidden
 * C_Object column, which the edit and delete handlers read back. Adding, editing and deleting
 * change the passed object at once and then call View to rebuild the grid. The name is written
 * back only when OK is pressed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
namespace チャイム専科
{
    public class CScheduleIn : Form
    {
        /// <summary>
        /// Shared with the caller, so changes made here are seen by it directly.
        /// </summary>
        private readonly CScheduleOfDay Schedule;

        public CScheduleIn(CScheduleOfDay _Schedule)
        {
            InitializeComponent();
            this.Schedule = _Schedule;
        }

        private void CScheduleIn_Shown(object sender, EventArgs e)
        {
            this.TB_Name.Text = this.Schedule.Name;
            this.View();
        }

        private void View()
        {
            // Clearing first keeps repeated calls from duplicating rows; a start time of 8:05
            // shows as "8 : 05".
            this.DGB_明細.Rows.Clear();
            foreach (var q in Schedule.DataList)
                this.DGB_明細.Rows.Add(new object[]{q, q.StartTime.ToString("H : mm"),
                    q.Chime.Name, q.Count, q.Note});
        }

        private void B_追加_Click(object sender, EventArgs e)
        {
            CScheduleData q = new CScheduleData();
            // The new blank entry joins the schedule only if the dialog returns OK, so a cancelled
            // add leaves nothing behind.
            using (CScheduleAdd frm = new CScheduleAdd(q))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    this.Schedule.AddData(q);
                    this.View();
                }
            }
        }

        private void B_変更_Click(object sender, EventArgs e)
        {
            this.変更Action();
        }

        private void DGB_明細_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only a left double-click opens the editor.
            if (e.Button == MouseButtons.Left)
            {
                this.変更Action();
			}
        }

        private void 変更Action()
        {

            // Only a single-row selection is edited; zero or several selected rows do nothing.
            if (this.DGB_明細.SelectedRows.Count == 1)
            {
                CScheduleData q = (CScheduleData)this.DGB_明細.SelectedRows[0].Cells["C_Object"].Value;
                if (q != null)
                {
                    using (CScheduleAdd frm = new CScheduleAdd(q))
                    {
                        if (frm.ShowDialog() == DialogResult.OK)
                        {
                            // CScheduleAdd edits q in place, so only a redraw is needed.
                            this.View();
                        }
                    }
                }
            }
        }


        private void B_削除_Click(object sender, EventArgs e)
        {
            if (this.DGB_明細.SelectedRows.Count > 0)
            {
                foreach (DataGridViewRow row in this.DGB_明細.SelectedRows)
                {
                    // The grid is rebuilt only after the loop, so the selected rows stay valid
                    // while they are read.
                    CScheduleData data = (CScheduleData)row.Cells["C_Object"].Value;
                    this.Schedule.DataList.Remove(data);
                }
                this.View();
            }
        }

        private void B_OK_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only name keeps the dialog open.
            if (string.IsNullOrWhiteSpace(this.TB_Name.Text))
            {
                MessageBox.Show("名称が未入力です。");
                return;
            }
            this.Schedule.Name = this.TB_Name.Text;
            // Setting DialogResult closes the modal dialog; B_Cancel closes it without assigning
            // Name.
            this.DialogResult = DialogResult.OK;
        }

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード


        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.DGB_明細 = new System.Windows.Forms.DataGridView();
            this.C_Object = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_開始時刻 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_チャイム = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_回数 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_備考 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.B_追加 = new System.Windows.Forms.Button();
            this.B_変更 = new System.Windows.Forms.Button();
            this.B_削除 = new System.Windows.Forms.Button();
            this.B_OK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.TB_Name = new System.Windows.Forms.TextBox();
            this.B_Cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.DGB_明細)).BeginInit();
            this.SuspendLayout();
            // 
            // DGB_明細
            // 
            this.DGB_明細.AllowUserToAddRows = false;
            this.DGB_明細.AllowUserToDeleteRows = false;
            this.DGB_明細.AllowUserToResizeRows = false;
            this.DGB_明細.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DGB_明細.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.DGB_明細.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DGB_明細.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.C_Object,
            this.C_開始時刻,
            this.C_チャイム,
            this.C_回数,
            this.C_備考});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DGB_明細.DefaultCellStyle = dataGridViewCellStyle2;
            this.DGB_明細.Location = new System.Drawing.Point(14, 58);
            this.DGB_明細.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.DGB_明細.Name = "DGB_明細";
            this.DGB_明細.ReadOnly = true;
            this.DGB_明細.RowHeadersVisible = false;
            this.DGB_明細.RowTemplate.Height = 21;
            this.DGB_明細.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DGB_明細.Size = new System.Drawing.Size(428, 244);
            this.DGB_明細.TabIndex = 8;
            this.DGB_明細.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DGB_明細_CellMouseDoubleClick);
            // 
            // C_Object
            // 
            this.C_Object.HeaderText = "Object";
            this.C_Object.Name = "C_Object";
            this.C_Object.ReadOnly = true;
            this.C_Object.Visible = false;
            // 
            // C_開始時刻
            // 
            this.C_開始時刻.HeaderText = "開始時刻";
            this.C_開始時刻.Name = "C_開始時刻";
            this.C_開始時刻.ReadOnly = true;
            this.C_開始時刻.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.C_開始時刻.Width = 65;
            // 
            // C_チャイム
            // 
            this.C_チャイム.HeaderText = "チャイム";
            this.C_チャイム.Name = "C_チャイム";
            this.C_チャイム.ReadOnly = true;
            this.C_チャイム.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.C_チャイム.Width = 120;
            // 
            // C_回数
            // 
            this.C_回数.HeaderText = "回数";
            this.C_回数.Name = "C_回数";
            this.C_回数.ReadOnly = true;
            this.C_回数.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.C_回数.Width = 40;
            // 
            // C_備考
            // 
            this.C_備考.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.C_備考.HeaderText = "備考";
            this.C_備考.Name = "C_備考";
            this.C_備考.ReadOnly = true;
            this.C_備考.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // B_追加
            // 
            this.B_追加.Location = new System.Drawing.Point(456, 111);
            this.B_追加.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.B_追加.Name = "B_追加";
            this.B_追加.Size = new System.Drawing.Size(75, 29);
            this.B_追加.TabIndex = 8;
            this.B_追加.Text = "追加";
            this.B_追加.UseVisualStyleBackColor = true;
            this.B_追加.Click += new System.EventHandler(this.B_追加_Click);
            // 
            // B_変更
            // 
            this.B_変更.Location = new System.Drawing.Point(456, 148);
            this.B_変更.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.B_変更.Name = "B_変更";
            this.B_変更.Size = new System.Drawing.Size(75, 29);
            this.B_変更.TabIndex = 8;
            this.B_変更.Text = "変更";
            this.B_変更.UseVisualStyleBackColor = true;
            this.B_変更.Click += new System.EventHandler(this.B_変更_Click);
            // 
            // B_削除
            // 
            this.B_削除.Location = new System.Drawing.Point(456, 184);
            this.B_削除.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.B_削除.Name = "B_削除";
            this.B_削除.Size = new System.Drawing.Size(75, 29);
            this.B_削除.TabIndex = 8;
            this.B_削除.Text = "削除";
            this.B_削除.UseVisualStyleBackColor = true;
            this.B_削除.Click += new System.EventHandler(this.B_削除_Click);
            // 
            // B_OK
            // 
            this.B_OK.Location = new System.Drawing.Point(456, 6);
            this.B_OK.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.B_OK.Name = "B_OK";
            this.B_OK.Size = new System.Drawing.Size(75, 29);
            this.B_OK.TabIndex = 1;
            this.B_OK.Text = "OK";
            this.B_OK.UseVisualStyleBackColor = true;
            this.B_OK.Click += new System.EventHandler(this.B_OK_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 15);
            this.label1.TabIndex = 10;
            this.label1.Text = "名称";
            // 
            // TB_Name
            // 
            this.TB_Name.Location = new System.Drawing.Point(56, 11);
            this.TB_Name.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.TB_Name.Name = "TB_Name";
            this.TB_Name.Size = new System.Drawing.Size(279, 23);
            this.TB_Name.TabIndex = 11;
            // 
            // B_Cancel
            // 
            this.B_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.B_Cancel.Location = new System.Drawing.Point(456, 42);
            this.B_Cancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.B_Cancel.Name = "B_Cancel";
            this.B_Cancel.Size = new System.Drawing.Size(75, 29);
            this.B_Cancel.TabIndex = 12;
            this.B_Cancel.Text = "キャンセル";
            this.B_Cancel.UseVisualStyleBackColor = true;
            // 
            // CScheduleIn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(542, 315);
            this.ControlBox = false;
            this.Controls.Add(this.B_Cancel);
            this.Controls.Add(this.TB_Name);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.B_OK);
            this.Controls.Add(this.B_削除);
            this.Controls.Add(this.DGB_明細);
            this.Controls.Add(this.B_変更);
            this.Controls.Add(this.B_追加);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "CScheduleIn";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "スケジュール登録/編集";
            this.Shown += new System.EventHandler(this.CScheduleIn_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.DGB_明細)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DataGridView DGB_明細;
        private Button B_追加;
        private Button B_変更;
        private Button B_削除;
        private Button B_OK;
        private Label label1;
        private TextBox TB_Name;
        private DataGridViewTextBoxColumn C_Object;
        private DataGridViewTextBoxColumn C_開始時刻;
        private DataGridViewTextBoxColumn C_チャイム;
        private DataGridViewTextBoxColumn C_回数;
        private DataGridViewTextBoxColumn C_備考;
        private Button B_Cancel;
    }
}
