/*
 * Handler signature for deserialization events, taking sender and DeSerializeEventArgs.
 */
namespace JsDrawControl.IO
{
    public delegate void DeSerializeEvent_Handler(object sender, DeSerializeEventArgs e); 
}
