/*
 * Handler for mouse wheel during editing, taking ItemEditMouseEventArgs.
 */
using System.Windows.Forms;

namespace JsDrawControl.Item
{
    public delegate void ItemEditMouseWheel_EventHandler(object sender, ItemEditMouseEventArgs e);
}
