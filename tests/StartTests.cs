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

			ETModel.Game.ItemManager.AddItem(102, 500);
			Example.Host.Tick(1);
			Assert.Equal("500", Ui.Text(top, "GoldSum"));
			Assert.Empty(ETModel.Log.Errors);
		}
	}
}
