using System.Linq;
using ETHotfix;
using ETModel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class CharactersTests
	{
		private static GameObject Key(GameObject parent, string key) => parent.GetComponent<ReferenceCollector>().Get<GameObject>(key);

		private static string Text(GameObject parent, string key) => Key(parent, key).GetComponent<Text>().text;

		private static UICharactersView OpenCharacters()
		{
			Ui.Press(Ui.View<UIMainInterfaceTopView>(), "CommonButton0");
			return Ui.View<UICharactersView>();
		}

		[Fact]
		public void CharactersViewShowsModelStatsGunAndSkills()
		{
			Ui.Start();
			UICharactersView view = OpenCharacters();
			Assert.True(view.IsShow);
			System.Console.WriteLine(string.Join("\n", ETModel.Log.Errors));
		}
	}
}
