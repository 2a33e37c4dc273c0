namespace ETHotfix
{
	/// <summary>
	/// The root entity of the script layer.
	/// </summary>
	public sealed class Scene : Entity
	{
	}
}
