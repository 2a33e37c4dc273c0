/*
 * Spawns display character models for UI. The first CreateCharacterModel resolves a creature row
 * to its character row and default fashion ids. The second loads the body prefab asynchronously,
 * places it, freezes its physics, dresses it through one shared FashionMgr and equips a gun, then
 * passes the UIcharacter to the callback. Because the instance is shared through GetInstance,
 * every caller uses the same FashionMgr, and each new model replaces its list of parts.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ETHotfix
{
    public class UICharacterModelMgr
    {


        public Dictionary<int, ETModel.Gun> _uiGuns = new Dictionary<int, ETModel.Gun>();

        private static UICharacterModelMgr _instance;
        /// <summary>
        /// 全程共享一个数据类
        /// </summary>
        /// <returns></returns>
        public static UICharacterModelMgr GetInstance()
        {
            //需要的时候，创建自己的实例
            if (_instance == null)
            {
                // _instance is static, so the object created on the first call is reused for the
                // rest of the run.
                _instance = new UICharacterModelMgr();
            }
            //给返回去
            return _instance;
        }


        /// <summary>
        /// 时装控制器
        /// </summary>
        private FashionMgr _fashionMgr = new FashionMgr();


        private UIcharacter _uISelfcharacter;

        private UIcharacter _uIcharacter;

        public void CreateCharacterModel(ModeParameter modeParameter, System.Action<UIcharacter> backCall = null)
        {

            // When either row is missing, the call ends silently and the callback is never
            // invoked.
            var creatureConfig = ConfigUtility.TryGet<CreatureConfig>(modeParameter.TableId);
            if (creatureConfig == null) return;
            var characterConfig = ConfigUtility.TryGet<CharacterConfig>(creatureConfig.CharacterID);
            if (characterConfig == null) return;
            var fashionData = new ETModel.FashionData(
                                        characterConfig.DefaultFashionId,
                                        characterConfig.DefaultFashionCapId
                                        );
            CreateCharacterModel(fashionData, modeParameter, creatureConfig, backCall);
        }

        

        public void CreateCharacterModel(ETModel.FashionData fashionData, ModeParameter modeParameter, CreatureConfig creatureConfig, System.Action<UIcharacter> backCall)
        {
            // The body prefab path comes from FashionId; the cap and other parts are loaded
            // afterwards by the FashionMgr.
            var fashionConfig = ConfigUtility.TryGet<FashionConfig>(fashionData.FashionId);

            ETModel.Game.Scene.GetComponent<ETModel.ResourcesComponent>().GetAsset(fashionConfig.Path, (model) =>
            {
                // Local position and scale and world rotation are then set explicitly from
                // ModeParameter, whatever placement instantiation left.
                GameObject characterObj = UnityEngine.Object.Instantiate(model, modeParameter.CharacterParent, true) as GameObject;
                characterObj.SetActive(true);
                characterObj.transform.localPosition = modeParameter.ModePos;
                characterObj.transform.localScale = modeParameter.ModeScale;
                characterObj.transform.rotation = Quaternion.Euler(modeParameter.ModeRot);
                // Turning gravity off and freezing all constraints keeps the display model still;
                // the prefab must have a Rigidbody.
                characterObj.GetComponent<Rigidbody>().useGravity = false;
                characterObj.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                //new了一个组件时是默认打开的， 这里我们把展示的UI时装胶囊碰撞关掉
                characterObj.GetComponents<CapsuleCollider>()[0].enabled = false;
                // The prefab must carry at least two CapsuleColliders, or indexing [1] throws.
                characterObj.GetComponents<CapsuleCollider>()[1].enabled = false;

                // Parts load asynchronously, so they may attach after backCall has already run.
                CreateFashionModel(fashionData, characterObj, modeParameter.Layer);
                // Keyed by the GameObject's instance id, so each spawned model gets its own
                // UIcharacter.
                UIcharacter uiCharacter = ComponentFactory.CreateWithId<UIcharacter, GameObject>(characterObj.GetInstanceID(), characterObj);

                // Creature id 1 takes the player's gun through CreateSelfEquipMode; every other id
                // uses its configured MainWeaponID.
                if (creatureConfig.Id == 1)
                {
                    CreateSelfEquipMode(uiCharacter, modeParameter.Layer, creatureConfig);
                }
                else
                {
                    CreateEquipMode(uiCharacter, modeParameter.Layer, creatureConfig);
                }
                characterObj.name = creatureConfig.CharacterID.ToString();
                GameObjectUtility.SetLayer(characterObj.transform, modeParameter.Layer);
                
                if (backCall != null) backCall(uiCharacter);
                
            });

        }

        

        /// <summary>
        /// 创建UI 穿戴时装及武器
        /// </summary>
        /// <param name="gameObject"></param>
        /// <param name="layer"></param>
        public void CreateFashionModel(ETModel.FashionData fashionData, GameObject gameObject, int layer)
        {
            _fashionMgr.InitFashion(fashionData, gameObject);
            _fashionMgr.CreateFashion(layer);
        }




        /// <summary>
        /// UI自己装备武器以及测试枪
        /// </summary>
        /// <param name="uIcharacter"></param>
        /// <param name="layer"></param>
        public void CreateSelfEquipMode(UIcharacter uIcharacter, int layer = 15, CreatureConfig creatureConfig = null)
        {
            _uISelfcharacter = uIcharacter;
            // When AdTryGunMgr.GetEquipGunLevelConfig returns a config, its GunTid is used;
            // otherwise CharacterDataMgr's gun id is used.
            int tid = ETModel.Game.AdTryGunMgr.GetEquipGunLevelConfig() == null ? ETModel.Game.CharacterDataMgr.GetGunId() : ETModel.Game.AdTryGunMgr.GetEquipGunLevelConfig().GunTid;
            _uISelfcharacter.EquipGun(tid, layer);
        }
        /// <summary>
        /// UI装备武器以及测试枪  配置的武器
        /// </summary>
        /// <param name="uIcharacter"></param>
        /// <param name="layer"></param>
        public void CreateEquipMode(UIcharacter uIcharacter, int layer = 15, CreatureConfig creatureConfig=null)
        {
            // creatureConfig defaults to null but is dereferenced here, so callers must pass it.
            uIcharacter.EquipGun(creatureConfig.MainWeaponID, layer);
        }


        public void RecycleSelfUIGun()
        {
            // Affects only the last self character set by CreateSelfEquipMode.
            if (_uISelfcharacter != null) _uISelfcharacter.HideGuns();
        }





        /// <summary>
        /// 模型参数
        /// </summary>
        public class ModeParameter
        {
            public int TableId;
            public Transform CharacterParent;
            /// <summary>
            /// ModePos becomes the local position under CharacterParent, ModeRot the world Euler
            /// rotation and ModeScale the local scale.
            /// </summary>
            public Vector3 ModePos;
            public Vector3 ModeRot;
            public Vector3 ModeScale;
            public int Layer;

            public ModeParameter(int tableId, Transform characterParent, Vector3 modePos, Vector3 modeRot, Vector3 modeScale, int layer)
            {
                this.TableId = tableId;
                this.CharacterParent = characterParent;
                this.ModePos = modePos;
                this.ModeRot = modeRot;
                this.ModeScale = modeScale;
                this.Layer = layer;
            }
        }

    }
}
