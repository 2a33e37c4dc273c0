/*
 * Protobuf message with a settable integer RpcId, which IResponse also carries.
 */
using Google.Protobuf;

namespace ETHotfix
{
	public interface IRequest: IMessage
	{
		int RpcId { get; set; }
	}
}
