// Stands in for msgpack-unity's ObjectPacker: unpacks with the package MessagePack.
using MessagePack;

namespace MsgPack
{
	public class ObjectPacker
	{
		public T Unpack<T>(byte[] buf)
		{
			return MessagePackSerializer.Deserialize<T>(buf);
		}
	}
}
