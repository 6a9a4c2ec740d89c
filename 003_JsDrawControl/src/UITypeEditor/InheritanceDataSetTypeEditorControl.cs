/*
 * Check-list control for editing the inheritance flags of an InheritanceDataSet. SetValue turns
 * each of the six flag enums into one row per positive enum value, shown as member.flag and
 * checked when its bits are set. It records the member and bit of every row in _entries, in row
 * order. GetValue rebuilds the flags from the check states: members that produced rows are reset
 * and ORed from their checked rows, and members skipped by SetValue keep their original value. The
 * result is a new InheritanceDataSet for the same Item, so SetValue must be called first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JsDrawControl.DataSet;

namespace JsDrawControl.UITypeEditor
{
    /// <summary>
    /// InheritanceDataSetTypeEditor がドロップダウン表示する継承フラグの編集コントロール
    /// </summary>
    /// <remarks>
    /// 継承項目(InheritanceMember)ごとにフラグを「項目.フラグ」の形で一覧にします。
    /// None の項目はアイテムが持たない項目なので表示せず、None のまま返します。
    /// </remarks>
    public class InheritanceDataSetTypeEditorControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private CheckedListBox flagList;

        /// <summary>編集中の値</summary>
        private InheritanceDataSet _value;
        /// <summary>一覧の各行に対応する継承項目とフラグ（行の順）</summary>
        private List<KeyValuePair<InheritanceMember, long>> _entries = new List<KeyValuePair<InheritanceMember, long>>();

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.flagList = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // flagList
            // 
            this.flagList.CheckOnClick = true;
            this.flagList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flagList.FormattingEnabled = true;
            this.flagList.Location = new System.Drawing.Point(0, 0);
            this.flagList.Margin = new System.Windows.Forms.Padding(0);
            this.flagList.Name = "flagList";
            this.flagList.Size = new System.Drawing.Size(200, 160);
            this.flagList.TabIndex = 0;
            // 
            // InheritanceDataSetTypeEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flagList);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "InheritanceDataSetTypeEditorControl";
            this.Size = new System.Drawing.Size(200, 160);
            this.ResumeLayout(false);
        }

        public InheritanceDataSetTypeEditorControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 編集する値を設定し、一覧を作り直します。
        /// </summary>
        /// <param name="value">継承情報</param>
        public void SetValue(InheritanceDataSet value)
        {
            // _entries and the list rows are cleared and filled together, so row i always matches
            // _entries[i]. On null the list stays empty and GetValue returns null.
            _value = value;
            _entries.Clear();
            flagList.Items.Clear();

            if (value == null)
            {
                return;
            }

            // These calls set the row order only; GetValue does not depend on it because each row
            // carries its own member.
            AddEntries(InheritanceMember.Status, (long)value.Status, typeof(InheritanceStatus));
            AddEntries(InheritanceMember.FillDataSet, (long)value.FillDataSet, typeof(InheritanceFillDataSet));
            AddEntries(InheritanceMember.LineDataSet, (long)value.LineDataSet, typeof(InheritanceLineDataSet));
            AddEntries(InheritanceMember.DrawDataSet, (long)value.DrawDataSet, typeof(InheritanceDrawDataSet));
            AddEntries(InheritanceMember.TextDataSet, (long)value.TextDataSet, typeof(InheritanceTextDataSet));
            AddEntries(InheritanceMember.ImageDataSet, (long)value.ImageDataSet, typeof(InheritanceImageDataSet));
        }

        /// <summary>
        /// 一覧のチェック状態から新しい継承情報を作成して返します。
        /// </summary>
        /// <returns>編集後の継承情報（同じアイテムを指す新しいインスタンス）</returns>
        public InheritanceDataSet GetValue()
        {
            // Without a non-null value from SetValue there is nothing to rebuild.
            if (_value == null)
            {
                return null;
            }

            // 一覧に出ていない項目(None)は元の値のまま、出ている項目はチェックされたフラグの和にする
            Dictionary<InheritanceMember, long> flags = new Dictionary<InheritanceMember, long>();
            flags[InheritanceMember.Status] = (long)_value.Status;
            flags[InheritanceMember.FillDataSet] = (long)_value.FillDataSet;
            flags[InheritanceMember.LineDataSet] = (long)_value.LineDataSet;
            flags[InheritanceMember.DrawDataSet] = (long)_value.DrawDataSet;
            flags[InheritanceMember.TextDataSet] = (long)_value.TextDataSet;
            flags[InheritanceMember.ImageDataSet] = (long)_value.ImageDataSet;

            foreach (KeyValuePair<InheritanceMember, long> entry in _entries)
            {
                // Members that have rows are reset first so that an unchecked bit is dropped.
                // Members without rows keep the value copied above.
                flags[entry.Key] = 0;
            }
            for (int i = 0; i < _entries.Count; i++)
            {
                if (flagList.GetItemChecked(i))
                {
                    // Example: if Status has rows for bits 1 and 4 and only the 4 row is checked,
                    // Status becomes 0 | 4 = 4.
                    flags[_entries[i].Key] |= _entries[i].Value;
                }
            }

            return new InheritanceDataSet(_value.Item,
                (InheritanceStatus)flags[InheritanceMember.Status],
                (InheritanceFillDataSet)flags[InheritanceMember.FillDataSet],
                (InheritanceLineDataSet)flags[InheritanceMember.LineDataSet],
                (InheritanceDrawDataSet)flags[InheritanceMember.DrawDataSet],
                (InheritanceTextDataSet)flags[InheritanceMember.TextDataSet],
                (InheritanceImageDataSet)flags[InheritanceMember.ImageDataSet]);
        }

        /// <summary>
        /// 継承項目のフラグ（None/Default 以外の各ビット）を一覧に追加します。
        /// </summary>
        private void AddEntries(InheritanceMember member, long value, Type enumType)
        {
            // A value of -1 gives the member no rows. GetValue never resets such a member, so it
            // is returned unchanged.
            if (value == -1L)
            {
                return;
            }

            foreach (object flag in Enum.GetValues(enumType))
            {
                long bit = Convert.ToInt64(flag);
                // Values of zero or below get no row, and each positive enum value gets one, even
                // one that combines several bits.
                if (bit <= 0)
                {
                    continue;
                }
                _entries.Add(new KeyValuePair<InheritanceMember, long>(member, bit));
                // The row starts checked when any of its bits is set in the current value.
                // Example: value 5 with flag 4 gives 5 & 4 = 4, so the row is checked.
                flagList.Items.Add(member + "." + Enum.GetName(enumType, flag), (value & bit) != 0);
            }
        }
    }
}
