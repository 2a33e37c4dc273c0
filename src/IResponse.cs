/*
 * Protobuf reply carrying an error code, a message string and an RpcId.
 */
using Google.Protobuf;

namespace ETHotfix
{
	public interface IResponse: IMessage
	{
		int Error { get; set; }
		string Message { get; set; }
		int RpcId { get; set; }
	}
}
