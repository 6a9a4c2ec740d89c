/*
 * Int-backed directions Up, Down, Top, Bottom numbered 1 to 4.
 */
using System.Windows.Forms;

namespace JsDrawControl
{
    public enum ItemOrderDirection:int
    {
        Up = 0X1,
        Down,
        Top,
        Bottom
    }
}
