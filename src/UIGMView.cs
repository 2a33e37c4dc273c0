/*
 * A GM panel that reads numbers typed into text fields and applies them to the player's state
 * through the game managers: items, account experience, missions, teammates, guns, gun parts, a
 * buff and local storage. UIGMViewAwakeSystem forwards the framework's Awake to the view.
 * OnLoadingFinish then looks up every button by name in the ReferenceCollector and binds its
 * handler. Each handler reads its input with int.Parse at click time, so an empty or non-numeric
 * field throws before any manager is called. Closing goes through UIMgrComponent, and OnClose then
 * hides the root object.
 */
using ETModel;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
    /// <summary>
    /// Called by the ET object system with the view's UIInfo and instantiated GameObject, and
    /// passes both straight to UIViewBase.Awake.
    /// </summary>
    [ObjectSystem]
    public class UIGMViewAwakeSystem: AwakeSystem<UIGMView, UIInfo, GameObject>
    {
        public override void Awake(UIGMView self, UIInfo info, GameObject gameObject)
        {
            self.Awake(info, gameObject);
        }
    }



    [HideInHierarchy]
    public class UIGMView: UIViewBase
    {
        /// <summary>
        /// Set once loading finishes. Every handler reads its input fields through it, so no
        /// handler may run before OnLoadingFinish.
        /// </summary>
        private ReferenceCollector referenceCollector;

        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();
            referenceCollector = GameObject.GetComponent<ReferenceCollector>();
            // Each key must exist in the ReferenceCollector and its object must carry a UIButton,
            // or the lookup chain fails while loading.
            ActionHelper.Add(referenceCollector.Get<GameObject>("OpenGunPartBtn").GetComponent<UIButton>().onClick, OnOpenGunPartBtn); 
            ActionHelper.Add(referenceCollector.Get<GameObject>("OpenGunBtn").GetComponent<UIButton>().onClick, OnOpenGunBtn);
            ActionHelper.Add(referenceCollector.Get<GameObject>("OpenAllGunBtn").GetComponent<UIButton>().onClick, OnOpenAllGunBtn);
            ActionHelper.Add(referenceCollector.Get<GameObject>("OpenTeamerBtn").GetComponent<UIButton>().onClick, OnOpenTeamerBtn);
            ActionHelper.Add(referenceCollector.Get<GameObject>("OpenAllTeamerBtn").GetComponent<UIButton>().onClick, OnOpenAllTeamerBtn);
            ActionHelper.Add(referenceCollector.Get<GameObject>("OpenMissionBtn").GetComponent<UIButton>().onClick, OnOpenMissionBtn);
            ActionHelper.Add(referenceCollector.Get<GameObject>("OpenAllMissionBtn").GetComponent<UIButton>().onClick, OnOpenAllMissionBtn);
            ActionHelper.Add(referenceCollector.Get<GameObject>("AddLevelBtn").GetComponent<UIButton>().onClick, OnAddLevelBtn);
            ActionHelper.Add(referenceCollector.Get<GameObject>("AddGoldBtn").GetComponent<UIButton>().onClick, OnAddGoldBtn);
            ActionHelper.Add(referenceCollector.Get<GameObject>("AddMoneyBtn").GetComponent<UIButton>().onClick, OnAddMoneyBtn);
            // The close button is bound to Close, which makes the same UIMgrComponent call as
            // OnCloseButtonClicked.
            ActionHelper.Add(referenceCollector.Get<GameObject>("CloseBtn").GetComponent<UIButton>().onClick, Close);
            ActionHelper.Add(referenceCollector.Get<GameObject>("InvincbleBtn").GetComponent<UIButton>().onClick, OnAddInvincibleBuffBtn);
            ActionHelper.Add(referenceCollector.Get<GameObject>("delectBtn").GetComponent<UIButton>().onClick, OnDeleteAllBtn);
            
        }

        private void OnCloseButtonClicked()
        {

            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UIGMView>(this);
        }
        protected override void OnShow()
        {
            base.OnShow();
              
        }

        protected override void OnClose()
        {
            base.OnClose();
            // Deactivates the root object after the base close.
            GameObjectUtility.SetActiveSafe(this.GameObject, false);
        }


        /// <summary>
        /// 加钱
        /// </summary>
        private void OnAddMoneyBtn()
        {
            Text txt = referenceCollector.Get<GameObject>("MoneyOutPut").GetComponent<Text>();
            int num = int.Parse(txt.text);
            
            // Adds the parsed count of item 101, passing false and the string "GM工具" to
            // ItemManager.AddItem.
            ETModel.Game.ItemManager.AddItem(101, num, false, "GM工具");
        }

        /// <summary>
        /// 加金币
        /// </summary>
        private void OnAddGoldBtn()
        {
            Text txt = referenceCollector.Get<GameObject>("GoldOutPut").GetComponent<Text>();
            int num = int.Parse(txt.text);
            // Same as OnAddMoneyBtn, but for item 102.
            ETModel.Game.ItemManager.AddItem(102, num, false, "GM工具");
        }

        /// <summary>
        /// 添加等级
        /// </summary>
        private void OnAddLevelBtn()
        {
            Text txt = referenceCollector.Get<GameObject>("LevelOutPut").GetComponent<Text>();
            int num = int.Parse(txt.text);
            int level = ETModel.Game.AccountMgr.GetLevel();
            float curExp = ETModel.Game.AccountMgr.GetExp();
            float needTotalExp = 0;
            // Sums the Exp of the AccountUpgradeConfig entries keyed from the current level up to
            // level + num - 1, then grants the total in one AddExp call. For example, level 5 and
            // num 3 with a config count of 7 add entries 5 and 6, then stop at 7 because 7 <= 7.
            for (int i = 0; i < num; i++)
            {
                int addLevel = level + i;
                // Stops at the end of the config table, so asking for more levels than exist
                // grants only what the table holds. A num of 0 or less adds zero experience.
                if (ConfigUtility.TryGetCount<AccountUpgradeConfig>() <= addLevel)
                    break;
                var accountLevelCfg = ConfigUtility.TryGet<AccountUpgradeConfig>(addLevel);
                needTotalExp += accountLevelCfg.Exp;
            }

            ETModel.Game.AccountMgr.AddExp(needTotalExp);
        }

        /// <summary>
        /// 添加关卡，任务
        /// </summary>
        private void OnOpenMissionBtn()
        {
            Text txt = referenceCollector.Get<GameObject>("MissionOutPut").GetComponent<Text>();
            int num = int.Parse(txt.text);
            IConfig[] missionCfgs = ConfigUtility.GetAll<MissionConfig>();
            // Walks the missions in GetAll order, passing each one and writing its GM challenge
            // data. It returns right after the mission whose Id equals num, so that mission is
            // included. If no Id matches, every mission is passed.
            for (int i = 0; i < missionCfgs.Length; i++)
            {
                MissionConfig cfg = missionCfgs[i] as MissionConfig;

                ETModel.Game.ChapterUnlockMgr.PassMission((int) cfg.Id);
                ETModel.Game.ChallengeDataMgr.GMSetMissionChallengeData((int) cfg.Id);
                if (cfg.Id == num)
                    return;
            }
        }

        private void OnOpenAllMissionBtn()
        {
            IConfig[] missionCfgs = ConfigUtility.GetAll<MissionConfig>();
            for (int i = 0; i < missionCfgs.Length; i++)
            {
                MissionConfig cfg = missionCfgs[i] as MissionConfig;
                // Unlike OnOpenMissionBtn, this only passes missions and writes no challenge data.
                ETModel.Game.ChapterUnlockMgr.PassMission((int) cfg.Id);
      
            }
        }

        /// <summary>
        /// 添加队员
        /// </summary>
        private void OnOpenTeamerBtn()
        {
            Text txt = referenceCollector.Get<GameObject>("TeamerOutPut").GetComponent<Text>();
            int num = int.Parse(txt.text);
            // The parsed number is passed unchanged to TeamerMgr.OnAddTeamer.
            ETModel.Game.TeamerMgr.OnAddTeamer(num);
        }

        private void OnOpenAllTeamerBtn()
        {
            ETModel.Game.TeamerMgr.OpenAllTeamer();
        }

        private void OnOpenGunBtn()
        {
            Text txt = referenceCollector.Get<GameObject>("GunOutPut").GetComponent<Text>();
            int num = int.Parse(txt.text);

            GunLevelConfig[] gunLevelCfgs = ETModel.Game.GunCultivateMgr.GetPrimaryGunLevelConfigs();
            // Adds the gun once for each primary gun level config whose GunTid equals the input,
            // using that config's Quality cast to eGunQuality. A tid with no matching config adds
            // nothing.
            for (int i = 0; i < gunLevelCfgs.Length; i++)
            {
                if (gunLevelCfgs[i].GunTid == num)
                {
                    ETModel.Game.GunCultivateMgr.OnAddGun(gunLevelCfgs[i].GunTid, (eGunQuality) gunLevelCfgs[i].Quality);
                }
            }
        }

        private void OnOpenAllGunBtn()
        {
            ETModel.Game.GunCultivateMgr.OnOpenAll();
        }

        /// <summary>
        /// 添加枪零件
        /// </summary>
        private void OnOpenGunPartBtn()
        {
            Text txtType = referenceCollector.Get<GameObject>("GunTypeOutPut").GetComponent<Text>();
            Text txtNum = referenceCollector.Get<GameObject>("GunTypeCountOutPut").GetComponent<Text>();
            int gunType = int.Parse(txtType.text);
            int num = int.Parse(txtNum.text);
            // Only types 1 to 5 are cast to ShowGunType; any other value shows a tip and adds no
            // parts. Both fields are parsed before this check.
            if (gunType < 1 || gunType > 5)
                UITipView.ShowTips("输入类型错误");
            else 
                ETModel.Game.GunCultivateMgr.OnAddGunPart((ShowGunType)gunType, num, "GM命令");
        }

        private void Close()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UIGMView>(this);
        }

        private void OnAddInvincibleBuffBtn()
        {
            // Buff 30 is given to the master player and to every battle teammate.
            AddBuffToAll(30);
        }

        private void OnDeleteAllBtn()
        {
            LocalStorage.DeleteKeyAll();
        }
        
        private void AddBuffToAll(int buffid)
        {
            // The three nulls fill the remaining AddBuff arguments. The player gets the buff
            // first, then each TeamerBattleData's Teamer in the order GetBattleDatas returns them.
            ETModel.Game.MasterPlayer.BuffManager.AddBuff(buffid, null, null, null);
            TeamerBattleData[] tbattleDatas = ETModel.Game.TeamerMgr.GetBattleDatas();
            for (int i = 0; i < tbattleDatas.Length; i++)
            {
                tbattleDatas[i].Teamer.BuffManager.AddBuff(buffid, null, null, null);
            }
        }
    }
}
