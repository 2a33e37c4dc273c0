/*
 * Request message with an RpcId from IRequest and a settable ActorId.
 */
namespace ETHotfix
{
	public interface IActorRequest: IRequest
	{
		long ActorId { get; set; }
	}
}
