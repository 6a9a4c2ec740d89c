/*
 * Holds four float side widths as a value type, with side-by-side equality through Equals and the
 * == and != operators. Union keeps the larger value of each side, and Intersect keeps the smaller.
 * The explicit conversion to Margins truncates each side to an int.
 */
using System;
using JsDrawControl.PropertyConverter;
using System.ComponentModel;

namespace JsDrawControl
{
    /// <summary>
    /// 余白を表します。
    /// </summary>
    [TypeConverter(typeof(MarginF_PropertyConverter))]
    public struct MarginsF
    {
        float _left;
        float _top;
        float _right;
        float _botton;

        public float Left
        {
            get { return _left; }
            set { _left = value; }
        }

        public float Top
        {
            get { return _top; }
            set { _top = value; }
        }

        public float Right
        {
            get { return _right; }
            set { _right = value; }
        }

        public float Bottom
        {
            get { return _botton; }
            set { _botton = value; }
        }

        public MarginsF(float left, float top, float right, float bottom)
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
            // A boxed Margins is a different type, so it compares unequal even with the same
            // values; null also gives false.
            if (!(obj is MarginsF))
            {
                return false;
            }
            MarginsF m = (MarginsF)obj;

            // Uses float ==, so a side that is NaN makes a value unequal even to itself, while 0
            // and -0 count as equal.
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
        /// すべての値が 0 の MarginsF 構造体を返します。
        /// </summary>
        /// <returns></returns>
        public static MarginsF Empty
        {
            get
            {
                // Returns a new all-zero value on each read; the instance Union compares against
                // it.
                return new MarginsF(0f, 0f, 0f, 0f);
            }
        }

        public static bool operator !=(MarginsF left, MarginsF right)
        {
            // Returns true when any side differs; a NaN side always makes it true.
            return left.Left != right.Left ||
                        left.Top != right.Top ||
                        left.Right != right.Right ||
                        left.Bottom != right.Bottom;
        }

        public static bool operator ==(MarginsF left, MarginsF right)
        {
            return left.Left == right.Left &&
                        left.Top == right.Top &&
                        left.Right == right.Right &&
                        left.Bottom == right.Bottom;
        }

        public MarginsF Union(MarginsF a)
        {
            // An Empty operand returns the other unchanged. For example, Empty.Union((-1.5,0,0,0))
            // keeps -1.5, while the static Union with the same operands gives 0 for that side.
            if (this == MarginsF.Empty)
            {
                return a;
            }

            if (a == MarginsF.Empty)
            {
                return this;
            }

            return MarginsF.Union(this, a);
        }

        public MarginsF Intersect(MarginsF a)
        {
            return Intersect(this, a);
        }

        public static MarginsF Union(MarginsF a, MarginsF b)
        {
            // Takes the larger value of each side: (1.5,0,2,0) and (0.5,3,2,1) give (1.5,3,2,1).
            float left = (a.Left < b.Left) ? b.Left : a.Left;
            float top = (a.Top < b.Top) ? b.Top : a.Top;
            float right = (a.Right < b.Right) ? b.Right : a.Right;
            float bottom = (a.Bottom < b.Bottom) ? b.Bottom : a.Bottom;

            return new MarginsF(left, top, right, bottom);
        }

        public static MarginsF Intersect(MarginsF a, MarginsF b)
        {
            // Takes the smaller value of each side: the same pair gives (0.5,0,2,0).
            float left = (a.Left < b.Left) ? a.Left : b.Left;
            float top = (a.Top < b.Top) ? a.Top : b.Top;
            float right = (a.Right < b.Right) ? a.Right : b.Right;
            float bottom = (a.Bottom < b.Bottom) ? a.Bottom : b.Bottom;
            return new MarginsF(left, top, right, bottom);
        }

        public static explicit operator Margins(MarginsF p)
        {
            // The int casts truncate toward zero, so 2.7 becomes 2 and -2.7 becomes -2.
            return new Margins((int)p.Left, (int)p.Top, (int)p.Right, (int)p.Bottom);
        }
        
        #endregion

        /// <summary>
        /// このインスタンスの文字形式を返します。
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // string.Format uses the current culture, so the decimal separator in the output
            // depends on that culture.
            return string.Format("{{Left={0},Top={1},Right={2},Bottom={3}}}",
                                            this.Left, this.Top, this.Right, this.Bottom);
        }
    }
}
