/*
 * Handler for mouse move during editing, taking ItemEditMouseEventArgs.
 */
using System.Windows.Forms;

namespace JsDrawControl.Item
{
    public delegate void ItemEditMouseMove_EventHandler(object sender, ItemEditMouseEventArgs e);
}
