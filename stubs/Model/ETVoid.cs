// Stand-in for the host's fire-and-forget task type: work here completes at once.
namespace ETModel
{
	public struct ETVoid
	{
		public void Coroutine()
		{
		}
	}
}
