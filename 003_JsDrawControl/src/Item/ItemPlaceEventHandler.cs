/*
 * Handler signature for item placement, taking sender and ItemPlaceEvetArgs.
 */
using System.Windows.Forms;

namespace JsDrawControl.Item
{
    public delegate void ItemPlace_EventHandler(object sender, ItemPlaceEvetArgs e);
}
