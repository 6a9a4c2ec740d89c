/*
 * Packs the Enabled flags of a list of adjusters into one int and back, with element i mapped to
 * bit i. For lists of up to 32 adjusters, SetStatus(GetStatus()) leaves every flag as it was.
 * ToString lists the adjuster names. Dispose drops the list reference without touching the
 * adjusters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Drawing.Design;
using JsDrawControl.UITypeEditor;
using JsDrawControl.Item.Adjuster;

namespace JsDrawControl.Item
{
    /// <summary>
    /// アジャスタのステータスクラスです。
    /// </summary>
    [Editor(typeof(AdjusterStatusUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public class AdjusterStatus : IDisposable
    {
        /// <summary>
        /// アジャスタリストを取得します。
        /// <remarks>
        /// 内部からのみ取得可能です。
        /// </remarks>
        /// </summary>
        [Browsable(false)]
        public List<IAdjuster> AdjusterList
        {
            get;
            set;
        }

        /// <summary>
        /// 呼び出し元に解放されたかどうか
        /// </summary>
        protected bool disposed;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="adjusterList">アジャスタリスト</param>
        public AdjusterStatus(List<IAdjuster> adjusterList)
        {
            // The list is held by reference, so later changes to its contents or order change
            // which bit stands for which adjuster.
            AdjusterList = adjusterList;
        }

        /// <summary>
        /// Finalizer
        /// </summary>
        ~AdjusterStatus()
        {
            Dispose(false);
        }

        /// <summary>
        /// ステータス取得
        /// </summary>
        public virtual int GetStatus()
        {
            int status = 0;

            if (AdjusterList != null)
            {
                int tmp = 1;

                // Bit i is set when element i is enabled; for example enabled, disabled, enabled
                // gives 1 + 4 = 5. The 32nd adjuster uses the sign bit, and after 32 shifts tmp is
                // 0, so any later adjusters add nothing.
                foreach (IAdjuster adjuster in AdjusterList)
                {
                    if (adjuster.Enabled)
                    {
                        status += tmp;
                    }
                    tmp <<= 1;
                }
            }

            return status;
        }

        /// <summary>
        /// ステータス設定
        /// </summary>
        public virtual void SetStatus(int status)
        {
            // A null list, including after Dispose, leaves the call with nothing to do.
            if (AdjusterList == null)
            {
                return;
            }

            int tmp = 1;
            foreach (IAdjuster adjuster in AdjusterList)
            {
                // Every adjuster is assigned, not only the flagged ones: SetStatus(5) on three
                // adjusters enables the first and third and disables the second. From the 33rd
                // adjuster on, tmp is 0, so those adjusters are always disabled.
                if ((status & tmp) == 0)
                {
                    adjuster.Enabled = false;
                }
                else
                {
                    adjuster.Enabled = true;
                }
                tmp <<= 1;
            }
        }

        /// <summary>
        /// このインスタンスの文字形式を返します。
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            if (AdjusterList != null)
            {
                foreach (IAdjuster adjuster in AdjusterList)
                {
                    // A comma goes only between names, e.g. "{A,B}"; an empty or null list gives
                    // "{}".
                    if (0 < sb.Length)
                    {
                        sb.Append(",");
                    }
                    sb.Append(adjuster.Name);
                }
            }
            return string.Format("{{{0}}}", sb.ToString());
        }

        /// <summary>
        /// リソースを解放します。
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Only the reference is dropped; afterwards GetStatus returns 0 and SetStatus does
                // nothing.
                AdjusterList = null;
            }
            disposed = true;
        }
    }
}
