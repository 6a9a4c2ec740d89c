/*
 * Handler signature for edit start, taking sender and ItemEditStartEventArgs.
 */
using System.Windows.Forms;

namespace JsDrawControl.Item
{
    public delegate void ItemEditStart_Eventhandler(object sender, ItemEditStartEventArgs e);
}
