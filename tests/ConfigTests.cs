/*
 * Loads the config tables through ConfigComponent, checks shipped values, and checks that a broken
 * or clashing ChapterConfig line stops loading with that line quoted in the error. Parallel runs
 * are off for the whole assembly because these tests share the static game scene and
 * ResourcesComponent.ResRoot.
 */
using System;
using System.IO;
using ETHotfix;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class ConfigTests
	{
		private static void LoadConfigs(string resRoot)
		{
			// Closing first lets the component be added to a fresh scene; ResRoot must be set
			// before AddComponent, which reads the tables and is where a bad line throws.
			Game.Close();
			ETModel.ResourcesComponent.ResRoot = resRoot;
			Game.Scene.AddComponent<ConfigComponent>();
		}

		[Fact]
		public void ShippedTablesLoadThroughConfigComponent()
		{
			LoadConfigs(null);

			Assert.Equal("港口", ConfigUtility.TryGet<ChapterConfig>(1).Name);
			Assert.Equal(7, ConfigUtility.GetAll<StoreConfig>().Length);
			Assert.Equal("Sound/UI/Click", ((SoundConfig)ConfigUtility.GetConfigs<SoundConfig>()[1001]).Path);
			Assert.Equal(0.1f, ((TeamSkillConfig)ConfigUtility.GetAll<TeamSkillConfig>(1)[1]).Value);
			Assert.Equal(0.8f, ConfigUtility.SoundConfig2SoundInfos()[1002].Volume);
		}

		[Theory]
		[InlineData("{\"Id\":1,\"Name\":")]
		[InlineData("{\"Id\":0,\"Name\":\"again\"}")]
		public void BadOrRepeatedLineAbortsLoadingWithTheLine(string line)
		{
			string root = Path.Combine(Path.GetTempPath(), "res-" + Guid.NewGuid().ToString("N"));
			string config = Path.Combine(root, "config");
			Directory.CreateDirectory(config);
			// A null ResRoot falls back to the shipped tables' root, which the next line reads
			// back.
			ETModel.ResourcesComponent.ResRoot = null;
			foreach (string file in Directory.GetFiles(Path.Combine(ETModel.ResourcesComponent.ResRoot, "config")))
			{
				File.Copy(file, Path.Combine(config, Path.GetFileName(file)));
			}
			File.AppendAllText(Path.Combine(config, "ChapterConfig.txt"), "\n" + line + "\n");

			Exception e = Assert.ThrowsAny<Exception>(() => LoadConfigs(root));
			Assert.Contains(line, e.Message);
			Directory.Delete(root, true);
		}
	}
}
