/*
 * Lets an object write itself to IDataWriter and restore from IDataReader.
 */
namespace JsDrawControl.IO
{
    public interface ISerializable
    {
        void SerializeData(IDataWriter dw);
        void DeSerializeData(IDataReader dr);
    }
}
