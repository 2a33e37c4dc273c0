/*
 * Checks the first state after Ui.Start: every ETModel.Hotfix field is set, the main city and top
 * bar show the starting values, the bar follows a gold change after a host tick, and no error is
 * logged.
 */
using System.Linq;
using ETHotfix;
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void StartOpensTheMainCityAndTheTopBarFollowsTheHost()
		{
			Ui.Start();

			ETModel.Hotfix hotfix = ETModel.Game.Hotfix;
			Assert.All(typeof(ETModel.Hotfix).GetFields(), f => Assert.NotNull(f.GetValue(hotfix)));
			UIMainInterfaceTopView top = Ui.View<UIMainInterfaceTopView>();
			Assert.True(Ui.View<UIMainInterfaceView>().IsShow);
			Assert.True(top.IsShow);
			Assert.Equal("1", Ui.Text(top, "LevelText"));
			// A first start: the InitConfig row's money and gold, and an empty exp bar.
			InitConfig init = ConfigUtility.GetAll<InitConfig>().Cast<InitConfig>().OrderBy(c => c.Id).Last();
			Assert.Equal((init.Money.ToString(), init.Gold.ToString()), (Ui.Text(top, "MoneySum"), Ui.Text(top, "GoldSum")));
			Assert.Equal(0, Ui.Find(top, "Exp").GetComponent<UnityEngine.UI.Image>().fillAmount);

			ETModel.Game.ItemManager.AddItem(102, 500);
			Example.Host.Tick(1);
			Assert.Equal("500", Ui.Text(top, "GoldSum"));
			Assert.Empty(ETModel.Log.Errors);
		}
	}
}
