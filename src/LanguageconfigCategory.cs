/*
 * Config category whose rows each carry an Id, a LocID and SimpleCN, SimpleTW and English strings.
 */
namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class LanguageconfigCategory : ACategory<Languageconfig>
	{
	}


	public class Languageconfig: IConfig
	{
		public long Id { get; set; }
		public string LocID;
		public string SimpleCN;
		public string SimpleTW;
		public string English;

	}
}
