/*
 * Config row contract; each implementing entry exposes a settable long Id.
 */
namespace ETHotfix
{
	public interface IConfig
	{
		long Id { get; set; }
	}
}
