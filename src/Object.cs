namespace ETHotfix
{
	/// <summary>
	/// Base of the script layer's objects; categories fill themselves in BeginInit.
	/// </summary>
	public abstract class Object : ISupportInitialize
	{
		public virtual void BeginInit()
		{
		}

		public virtual void EndInit()
		{
		}
	}
}
