/*
 * Holds four integer side widths as a value type, with field-by-field equality through Equals and
 * the == and != operators. Union keeps the larger value of each side, and Intersect keeps the
 * smaller. The explicit conversion turns the sides into floats of a MarginsF.
 */
using System;
using JsDrawControl.PropertyConverter;
using System.ComponentModel;

namespace JsDrawControl
{
    /// <summary>
    /// 余白を表します。
    /// </summary>
    [TypeConverter(typeof(Margin_PropertyConverter))]
    public struct Margins
    {
        int _left;
        int _top;
        int _right;
        int _botton;

        public int Left
        {
            get { return _left; }
            set { _left = value; }
        }

        public int Top
        {
            get { return _top; }
            set { _top = value; }
        }

        public int Right
        {
            get { return _right; }
            set { _right = value; }
        }

        public int Bottom
        {
            get { return _botton; }
            set { _botton = value; }
        }

        public Margins(int left, int top, int right, int bottom)
        {
            _left = left;
            _top = top;
            _right = right;
            _botton = bottom;
        }

        #region Object メソッド

        /// <summary>
        /// このインスタンスが指定されたオブジェクトに等しいかどうかを返します。
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // A boxed MarginsF is a different type, so it compares unequal even with the same
            // values; null also gives false.
            if (!(obj is Margins))
            {
                return false;
            }
            Margins m = (Margins)obj;
            
            return 
                this.Left == m.Left &&
                this.Top == m.Top &&
                this.Right == m.Right &&
                this.Bottom == m.Bottom;
        }

        /// <summary>
        /// このインスタンスのハッシュ コードを返します。
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

        #region Static Method

        /// <summary>
        /// すべての値が 0 の Margins 構造体を返します。
        /// </summary>
        /// <returns></returns>
        public static Margins Empty
        {
            get
            {
                // Returns a new zero value on each read; the instance Union uses it to detect an
                // unset operand.
                return new Margins(0, 0, 0, 0);
            }
        }

        public static bool operator !=(Margins left, Margins right)
        {
            // True when any side differs, which is exactly the negation of ==.
            return left.Left != right.Left ||
                        left.Top != right.Top ||
                        left.Right != right.Right ||
                        left.Bottom != right.Bottom;
        }

        public static bool operator ==(Margins left, Margins right)
        {
            return left.Left == right.Left &&
                        left.Top == right.Top &&
                        left.Right == right.Right &&
                        left.Bottom == right.Bottom;
        }

        public Margins Union(Margins a)
        {
            // An Empty operand returns the other one unchanged, which differs from the per-side
            // maximum when a side is negative. Empty.Union((-2,0,0,0)) gives (-2,0,0,0), while
            // Margins.Union(Empty, (-2,0,0,0)) gives (0,0,0,0).
            if (this == Margins.Empty)
            {
                return a;
            }
            
            if (a == Margins.Empty)
            {
                return this;
            }

            return Margins.Union(this, a);
        }

        public Margins Intersect(Margins a)
        {
            // There is no Empty shortcut here, so intersecting with Empty turns every positive
            // side into 0.
            return Intersect(this, a);
        }

        public static Margins Union(Margins a, Margins b)
        {
            // Takes the larger value of each side: (1,5,2,0) and (3,4,2,1) give (3,5,2,1).
            int left = (a.Left < b.Left) ? b.Left : a.Left;
            int top = (a.Top < b.Top) ? b.Top : a.Top;
            int right = (a.Right < b.Right) ? b.Right : a.Right;
            int bottom = (a.Bottom < b.Bottom) ? b.Bottom : a.Bottom;

            return new Margins(left, top, right, bottom);
        }

        public static Margins Intersect(Margins a, Margins b)
        {
            // Takes the smaller value of each side: the same pair gives (1,4,2,0).
            int left = (a.Left < b.Left) ? a.Left : b.Left;
            int top = (a.Top < b.Top) ? a.Top : b.Top;
            int right = (a.Right < b.Right) ? a.Right : b.Right;
            int bottom = (a.Bottom < b.Bottom) ? a.Bottom : b.Bottom;
            return new Margins(left, top, right, bottom);
        }

        public static explicit operator MarginsF(Margins p)
        {
            // Each int becomes a float; values beyond 2^24 in magnitude may be rounded.
            return new MarginsF(p.Left, p.Top, p.Right, p.Bottom);
        }

        #endregion

        /// <summary>
        /// このインスタンスの文字形式を返します。
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // For example, this gives "{Left=1,Top=2,Right=3,Bottom=4}".
            return string.Format("{{Left={0},Top={1},Right={2},Bottom={3}}}",
                                           this.Left, this.Top, this.Right, this.Bottom);
        }
    }
}
