// Stand-in for the host's effect factory: there are no particle effects to pool here.
namespace ETModel
{
	public static class EffectFactory
	{
		public static bool IsInit { get; private set; }

		public static void Init()
		{
			IsInit = true;
		}
	}
}
