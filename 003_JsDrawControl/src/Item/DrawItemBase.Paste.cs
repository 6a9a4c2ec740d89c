/*
 * Clones an item by writing it to an in-memory binary stream and building a new instance of the
 * same runtime type from that stream through its reader constructor; ID and tag, which
 * serialization leaves out, are copied afterwards.
 */
using System;
using System.IO;

namespace JsDrawControl.Item
{
    public abstract partial class DrawItemBase 
    {
        #region 複製
        /// <summary>
        /// アイテムの複製を作成します。
        /// </summary>
        /// <returns>複製したアイテム</returns>
        /// <remarks>識別子と付加情報も引き継ぎます。</remarks>
        public virtual object Clone()
        {
            IDrawItem clone = null;
            using (MemoryStream stream = new MemoryStream())
            {
                using (IO.BinaryDataWriter writer = (IO.BinaryDataWriter)IO.SerializerFactory.CreateBinaryDataWriter(stream))
                {
                    SerializeData(writer);
                }
                // Rewinds so the reader starts at the first column.
                stream.Seek(0L, SeekOrigin.Begin);
                // Activator needs the concrete subclass to declare a public constructor taking one
                // reader argument, or creation fails at run time.
                clone = (IDrawItem)Activator.CreateInstance(GetType(), new object[] { IO.SerializerFactory.CreateBinaryDataReader(stream) });
                clone.ItemID = _itemID;
                clone.Tag = _tag;
            }
            return clone;
        }
        #endregion 複製
    }
}
