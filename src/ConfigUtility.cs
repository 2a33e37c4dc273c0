/*
 * Static shortcuts that fetch ConfigComponent from Game.Scene on each call and forward typeof(T)
 * as the row type, plus two helpers built on the tables. GetMaterialEffect picks an array of
 * effect names by surface material. SoundConfig2SoundInfos turns the sound table into the
 * SoundInfos map that Init hands to the sound system.
 */
using System.Collections.Generic;
using ETModel;
using SoundInfos = System.Collections.Generic.Dictionary<long, ETModel.SoundInfo>;

namespace ETHotfix
{
    public static class ConfigUtility
    {
        public static string[] GetMaterialEffect(EntityMaterial material, HitEffectConfig effectDeploy)
        {
            // A null config yields null. A material other than Flesh, Concrete or Metal, or a null
            // or empty list for it, falls back to Default: for example, Metal with Metal = []
            // returns Default.
            if (effectDeploy == null) return null;
            string[] effectNames = null;
            switch (material)
            {
                case EntityMaterial.Flesh:
                    effectNames = effectDeploy.Flesh;
                    break;
                case EntityMaterial.Concrete:
                    effectNames = effectDeploy.Concrete;
                    break;
                case EntityMaterial.Metal:
                    effectNames = effectDeploy.Metal;
                    break;
            }

            if (effectNames == null || effectNames.Length == 0) return effectDeploy.Default;
            return effectNames;
        }

        /// <summary>
        /// T selects the table and is the row type returned. The id is an int, so rows whose Id is above int range cannot
        /// be reached this way.
        /// </summary>
        public static T TryGet<T>(int id) where T : class
        {
            // A missing id returns null, and a T with no registered category throws from
            // GetCategory.
            return Game.Scene.GetComponent<ConfigComponent>().TryGet<T>(id) as T;
        }

        public static IConfig[] GetAll<T>(int multipleTableId)
        {
            // Returns null when that multiple-table id was not loaded.
            return Game.Scene.GetComponent<ConfigComponent>().GetAll(typeof(T), multipleTableId);
        }

        public static IConfig[] GetAll<T>()
        {
            return Game.Scene.GetComponent<ConfigComponent>().GetAll(typeof(T));
        }
        
        public static Dictionary<long, IConfig> GetConfigs<T>()
        {
            return Game.Scene.GetComponent<ConfigComponent>().GetConfigs(typeof(T));
        }

        public static Dictionary<long, IConfig> GetConfigs<T>(int multipleTableId)
        {
            return Game.Scene.GetComponent<ConfigComponent>().GetConfigs(typeof(T), multipleTableId);
        }

        /// <summary>
        /// 仅限map_xxx 场景配置表
        /// </summary>
        public static int TryGetCount<T>()
        {
            // Builds the whole row array only to read its length.
            return Game.Scene.GetComponent<ConfigComponent>().GetAll(typeof(T)).Length;
        }

        public static SoundInfos SoundConfig2SoundInfos()
        {
            SoundInfos soundInfos = new SoundInfos();
            var sounds = GetConfigs<SoundConfig>();
            foreach (var soundConfigs in sounds)
            {
                // Rows that are not SoundConfig are skipped. Each kept row reuses its table Id as
                // the key, so the Add cannot meet a duplicate.
                if(soundConfigs.Value is SoundConfig soundConfig)
                {
                    SoundInfo info = new SoundInfo(soundConfig.Path, soundConfig.Volume);
                    soundInfos.Add(soundConfigs.Key, info);
                }
            }

            return soundInfos;
        }
    }
}
