/*
 * Handler for mouse up during editing, taking ItemEditMouseEventArgs.
 */
using System.Windows.Forms;

namespace JsDrawControl.Item
{
    public delegate void ItemEditMouseUp_EventHandler(object sender, ItemEditMouseEventArgs e);
}
