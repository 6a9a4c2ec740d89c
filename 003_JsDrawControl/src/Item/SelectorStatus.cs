/*
 * Stores a list of selectors and packs their Enabled flags into one int, with element i mapped to
 * bit i; SetStatus unpacks such a value back onto the same list. The bit positions follow the list
 * order, so a status value only applies meaningfully to a list in the same order. ToString joins
 * the selector names, and Dispose only drops the list reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Drawing.Design;
using JsDrawControl.UITypeEditor;

namespace JsDrawControl.Item
{
    /// <summary>
    /// セレクタのステータスクラスです。
    /// </summary>
    [Editor(typeof(SelectorStatusUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public class SelectorStatus : IDisposable
    {
        /// <summary>
        /// セレクタリストを取得します。
        /// <remarks>
        /// 内部からのみ取得可能です。
        /// </remarks>
        /// </summary>
        [Browsable(false)]
        public List<Selector> SelectorList
        {
            // Replacing the list changes which selector each bit refers to.
            get { return _selectorList; }
            set { _selectorList = value; }
        }
        /// <summary>
        /// セレクタリスト
        /// </summary>
        protected List<Selector> _selectorList;
        /// <summary>
        /// 呼び出し元に解放されたかどうか
        /// </summary>
        protected bool disposed;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="selectorList"></param>
        public SelectorStatus(List<Selector> selectorList)
        {
            // Held by reference, not copied.
            _selectorList = selectorList;
        }

        /// <summary>
        /// Finalizer
        /// </summary>
        ~SelectorStatus()
        {
            Dispose(false);
        }

        /// <summary>
        /// ステータス取得
        /// </summary>
        public virtual int GetStatus()
        {
            int status = 0;

            if (_selectorList != null)
            {
                int tmp = 1;

                // For example, a disabled selector followed by two enabled ones gives 2 + 4 = 6.
                // The 32nd selector uses the sign bit, and after 32 shifts tmp is 0, so any later
                // selectors are never counted.
                foreach (Selector selector in _selectorList)
                {
                    if (selector.Enabled)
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
        /// <param name="status"></param>
        public virtual void SetStatus(int status)
        {
            // A null list, including after Dispose, makes this call do nothing.
            if (_selectorList == null)
            {
                return;
            }

            int tmp = 1;
            foreach (Selector selector in _selectorList)
            {
                // Each selector is set from its own bit; SetStatus(6) on three selectors disables
                // the first and enables the other two. From the 33rd selector on, tmp is 0, so
                // those selectors are always disabled.
                if ((status & tmp) == 0)
                {
                    selector.Enabled = false;
                }
                else
                {
                    selector.Enabled = true;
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

            if (_selectorList != null)
            {
                foreach (Selector selector in _selectorList)
                {
                    // Names are separated by commas, e.g. "{A,B}"; an empty or null list gives
                    // "{}".
                    if (0 < sb.Length)
                    {
                        sb.Append(",");
                    }
                    sb.Append(selector.Name);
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
                // The selectors themselves are not disposed; afterwards GetStatus returns 0 and
                // SetStatus does nothing.
                _selectorList = null;
            }
            disposed = true;
        }
    }
}
