// Stand-in for the host's effect factory: there are no particle effects to pool here.
namespace ETModel
{
	public static class EffectFactory
	{
		public static void Init()
		{
		}
	}
}
