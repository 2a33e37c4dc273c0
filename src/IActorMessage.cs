/*
 * Protobuf message that also exposes a readable and writable ActorId.
 */
using Google.Protobuf;

namespace ETHotfix
{
	public interface IActorMessage: IMessage
	{
		long ActorId { get; set; }
	}
}
