/*
 * Handler signature for serialization events, taking sender and SerializeEventArgs.
 */
namespace JsDrawControl.IO
{
    public delegate void SerializeEvent_Handler(object sender, SerializeEventArgs e);
}
