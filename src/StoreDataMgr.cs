/*
 * Keeps the shop's per-item purchase counts and cooldown start times in LocalStorage, under keys
 * made of a prefix plus the store config id, and runs the flows that spend and grant items.
 * Construction restores each counted item's remaining count from config when no refresh time is
 * stored or TimeHelper judges the day new. It then caches the stored cooldown start of every item
 * with a positive Countdown in _cdTimeDic. Box and ad flows check the remaining count, the
 * cooldown or both first, then decrement the count, restart the cooldown and grant the reward. The
 * ad flows do those later steps only inside Game.OnAdCallBack.
 */
using ETModel;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ETHotfix
{
    public class StoreDataMgr
    {
        /// <summary>
        /// Values start at 1 and follow store config ids; DropBoxItem casts ids to this enum and
        /// OpenBox matches ids 2 to 4 as literals, so both must stay in step.
        /// </summary>
        public enum E_StoreItem
        {
            Gold=1, //黄金
            FreeBox, //免费宝箱
            GoldBox, //黄金宝箱
            RareBox,//顶级宝箱
            Money_Low,
            Money_Middle,
            Money_Hight,
        }
        private StoreConfig _storeConfig;
        private CommonConfig _commonConfig;

        /// <summary>
        /// 品目剩余限购数量 key
        /// </summary>
        private string _itemRemainTime = "ItemRaminTime";
        /// <summary>
        /// 是否已经第一次刷新
        /// </summary>
        private string _isRefreshed = "IsRefreshed";
        /// <summary>
        /// 刷新时间
        /// </summary>
        private string _refreshTime = "RefreshTime";
        /// <summary>
        /// 第一次开箱 key
        /// </summary>
        private string FirstKey = "StoreFirstKey";
        /// <summary>
        /// 免费宝箱CD key
        /// </summary>
        private string ADBoxCDTime = "ADBoxCDTime";
        /// <summary>
        /// id对应的cd 时间戳
        /// </summary>
        private Dictionary<int, long> _cdTimeDic;
        /// <summary>
        /// The refresh check runs before the cooldown cache is built, and the store config table is
        /// read once for each.
        /// </summary>
        public StoreDataMgr()
        {
            //检查是否需要刷新数据
            if (IsRefreshData())
            {
                // Stamping the refresh time is what makes later constructions on the same day skip
                // the reset and keep counts already spent.
                SetRefreshTime();
                SetInitItemRemainTime();
                
            }
            else
            {
                Debug.Log("今天已经刷新过了");
            }
            _cdTimeDic = new Dictionary<int, long>();
            var storeConfigArray = ConfigUtility.GetAll<StoreConfig>();
            foreach (StoreConfig storeconfig in storeConfigArray)
            {
                // Items without a positive Countdown get no entry, so the cooldown methods never
                // treat them as cooling down.
                if (storeconfig.Countdown <= 0)
                    continue;
                // Loads the persisted start time, or 0 when none is stored; the cooldown checks
                // read 0 as no cooldown running.
                _cdTimeDic.Add((int)storeconfig.Id, GetCdTime((int)storeconfig.Id));
            }
        }

        /// <summary>
        /// 初始化存储品目数据
        /// </summary>
        private void SetInitItemRemainTime()
        {
            var storeConfigList = ConfigUtility.GetAll<StoreConfig>();

            foreach (var item in storeConfigList)
            {
                var storeConfig = item as StoreConfig;
                // Configs with a negative RemainTime get no stored count here; GetItemRemainTime
                // writes their config value on first read instead.
                if (storeConfig.RemainTime < 0)
                    continue;
                // SaveInt overwrites, so each refresh restores the full configured count instead
                // of adding to what is left.
                LocalStorage.SaveInt(_itemRemainTime + storeConfig.Id, storeConfig.RemainTime);

            }
        }
        /// <summary>
        /// 外部设置品目剩余可购买数量
        /// </summary>
        public void SetItemRemainTime(int id)
        {
            // A missing key is not created here; a count exists only after a refresh or a
            // GetItemRemainTime call.
            if (LocalStorage.Contains(_itemRemainTime + id))
            {
                int RemainTime = LocalStorage.GetInt(_itemRemainTime + id);
                // Clamps at zero: a stored 1 becomes 0, and a stored 0 or negative value is saved
                // as 0.
                if (RemainTime > 0)
                    RemainTime -= 1;
                else
                    RemainTime = 0;

                LocalStorage.SaveInt(_itemRemainTime + id, RemainTime);
            }
            else
            {
                Debug.Log("不存在该存储key" + _itemRemainTime + id);
            }
        }
        /// <summary>
        ///  外部根据品目获取可购买数量
        /// </summary>
        public int GetItemRemainTime(int id)
        {
            _storeConfig = ConfigUtility.TryGet<StoreConfig>(id);
            if (LocalStorage.Contains(_itemRemainTime + id))
                return LocalStorage.GetInt(_itemRemainTime + id);
            else
            {
                // On first read the configured limit is persisted, so later calls to this method
                // and to SetItemRemainTime find a key.
                LocalStorage.Save(_itemRemainTime + id, _storeConfig.RemainTime);
                return _storeConfig.RemainTime;
            }
        }
        /// <summary>
        /// 外部查询该品目能否继续购买
        /// </summary>
        public bool RemainTimeIsEnough(int id)
        {
            if (LocalStorage.Contains(_itemRemainTime + id))
            {
                int RemainTime = LocalStorage.GetInt(_itemRemainTime + id);
                // Only a stored count above zero allows buying; a missing key counts as exhausted.
                return RemainTime > 0;
            }
            else
            {
                Debug.Log("不存在该存储key");
                return false;
            }
        }
        /// <summary>
        /// 查询是否有免费宝箱可以打开(每日限一次)
        /// </summary>
        public bool CanBuyFreeBox()
        {
            //遍历商店宝箱表 只查找免费宝箱与商店广告部分，看是否可以打开宝箱
            var storeConfigList = ConfigUtility.GetAll<StoreConfig>();

            foreach (var item in storeConfigList)
            {
                var storeConfig = item as StoreConfig;
                int itemId = (int)storeConfig.Id;
                //类型1为黄金，每天可以次数为-1,此次修改为不存储剩余免费的可次数用完，下次刷新后免费区域显示不存在“用完”状态，也可以进行开箱
                if ((storeConfig.Type == 1 || storeConfig.Type == 5) && RemainTimeIsEnough(itemId) && !IsInCdTime(itemId))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 设置刷新时间
        /// </summary>
        public void SetRefreshTime()
        {
            // Stored as text; IsRefreshData parses it back with
            // TimeHelper.ConvertStringToDateTime.
            LocalStorage.SaveString(_refreshTime, TimeHelper.UnbiasedTimeNow().ToString());
        }

        /// <summary>
        /// 是否应该刷新数据(true为需要刷新)
        /// </summary>
        /// <returns></returns>
        public bool IsRefreshData()
        {
            // When no refresh time is stored, as on a first run, a refresh is always needed.
            if (LocalStorage.Contains(_refreshTime))
            {
                _commonConfig = ConfigUtility.TryGet<CommonConfig>(1);
                DateTime refreshTime = TimeHelper.ConvertStringToDateTime(LocalStorage.GetString(_refreshTime));
                // The current time passes through the same string form as the stored one, so both
                // are parsed the same way before CheckDateIsNew compares them.
                DateTime nowTime = TimeHelper.ConvertStringToDateTime(TimeHelper.UnbiasedTimeNow().ToString());
                return TimeHelper.CheckDateIsNew(nowTime, refreshTime);
            }
            else return true;
        }

        /// <summary>
        /// 设置免费宝箱CD
        /// </summary>
        public void SetCdTime(int id)
        {
            // The start is persisted as a string and mirrored in _cdTimeDic, so IsInCdTime sees it
            // without reading storage again.
            LocalStorage.SaveString(ADBoxCDTime + id.ToString(), TimeHelper.UnbiasedTimeNow().ToString());
            if (!_cdTimeDic.ContainsKey(id))
            {
                _cdTimeDic.Add(id, TimeHelper.UnbiasedTimeNow());
            }else
            {
                _cdTimeDic[id] = TimeHelper.UnbiasedTimeNow();
            }
        }

        /// <summary>
        /// 获取免费宝箱CD
        /// </summary>
        public long GetCdTime(int id)
        {
            if (LocalStorage.Contains(ADBoxCDTime + id.ToString()))
            {
                // long.Parse expects the integer text written by SetCdTime and throws on anything
                // else.
                return long.Parse(LocalStorage.GetString(ADBoxCDTime + id.ToString()));
            }
            else
                return 0;
        }

        public long GetCdToNowTime(int id)
        {
            if (!_cdTimeDic.ContainsKey(id))
                return 0;
            if (_cdTimeDic[id] <= 0)
                return 0;

            StoreConfig tmpConfig = ConfigUtility.TryGet<StoreConfig>(id);
            // Gives the seconds left, truncated toward zero. For example, start 10000, Countdown
            // 60 and now 40000 give 10000 + 60000 - 40000 = 30000, returned as 30. The result is
            // negative once the cooldown has expired.
            long tmpTime = _cdTimeDic[id] + tmpConfig.Countdown * 1000 - TimeHelper.UnbiasedTimeNow();
            return tmpTime / 1000;
        }
        public bool IsInCdTime(int id)
        {
            StoreConfig tmpConfig = ConfigUtility.TryGet<StoreConfig>(id);
            if (tmpConfig.Countdown <= 0) return false;
            if (!_cdTimeDic.ContainsKey(id)) return false;
            if (_cdTimeDic[id] <= 0) return false;
            // The comparison is inclusive, so the item still counts as cooling down at the instant
            // start + Countdown*1000 equals now.
            if (_cdTimeDic[id]+tmpConfig.Countdown*1000>=TimeHelper.UnbiasedTimeNow())
                return true;

            return false;

        }

        /// <summary>
        /// 掉落宝箱奖励
        /// </summary>
        /// <param name="id"></param>
        public void DropBoxItem(int id,int boxType)
        {
            // The flag is read before it is written, so the first open passes true to
            // GetBoxDropById even though the key now exists.
            bool openedBefore = LocalStorage.Contains(FirstKey+id);
            StoreConfig _storeConfig = ConfigUtility.TryGet<StoreConfig>(id);
            if (!openedBefore)
            {
                LocalStorage.SaveInt(FirstKey+id, 1);
            }
            // result[0] and result[1] go to AddItem in the positions the other calls use for item
            // id and amount.
            var result = ETModel.Game.BoxDropMgr.GetBoxDropById(_storeConfig.BoxdropId, !openedBefore);

            UIBoxOpenEffectView.Show(boxType, result, id);
            string itemName;
            // The id is cast to E_StoreItem, so ids 2 to 4 get box names and any other id is
            // recorded as undefined.
            switch ((E_StoreItem)id)
            {
                case E_StoreItem.FreeBox:
                    itemName = "免费宝箱";
                    break;
                case E_StoreItem.GoldBox:
                    itemName = "黄金宝箱";
                    break;
                case E_StoreItem.RareBox:
                    itemName = "顶级宝箱";
                    break;
                default:
                    itemName = "未定义";
                    break;
            }
            ETModel.Game.ItemManager.AddItem(result[0], result[1], false, itemName,id);

            Debug.Log("drop " + result[0] + " " + result[1]);
        }

        public void OpenBox(int id)
        {
            StoreConfig tmpConfig = ConfigUtility.TryGet<StoreConfig>(id);
            //先判断剩余次数情况
            if (GetItemRemainTime(id) <= 0)
            {
                UITipView.ShowTips(G.R("次数已用完，请明天再来"), true, 2);
                return;
            }

            

            // GoldBar is cast to int before it is compared with Cost; when it falls short, only
            // the tip is shown and nothing is spent.
            if ((int)ETModel.Game.ItemManager.GoldBar < tmpConfig.Cost)
            {
                UITipView.ShowTips(G.R("黄金不足"), true, 2);
            }
            else
            {
                string boxType;
                switch (id)
                {
                    case 2:
                        boxType = "免费宝箱";
                        break;
                    case 3:
                        boxType = "黄金宝箱";
                        break;

                    case 4:
                        boxType = "顶级宝箱";
                        break;
                    default:
                        boxType = "未定义";
                        break;
                        
                }
                
                DataRangersMgr.SetShopEventTrack(tmpConfig.Name, 1);
                // Spends Cost of item 102 first, then decrements the remaining count, then rolls
                // the drop.
                ETModel.Game.ItemManager.UseItemByCount(102, tmpConfig.Cost, boxType);

                SetItemRemainTime(id);
                // Only config types 2 and 3 roll a drop, using effect style 1 and 2 respectively.
                if (tmpConfig.Type == 2)
                    DropBoxItem(id, 1);
                if (tmpConfig.Type == 3)
                    DropBoxItem(id, 2);

            }
            
        }


        public void BuyGold(int id)
        {
            // Returns with no tip while the item is cooling down.
            if (IsInCdTime(id))
                return;
            AdMgr.ClearAdsCallBack();
            // Assigning with = replaces any handler already held by Game.OnAdCallBack; the count
            // decrement, cooldown start and reward all wait for this callback.
            Game.OnAdCallBack =() =>  {

                DataRangersMgr.SetShopEventTrack("商店广告黃金",1);
                SetItemRemainTime(id);
                SetCdTime(id);
                StoreConfig tmpConfig = ConfigUtility.TryGet<StoreConfig>(id);
                ETModel.Game.ItemManager.AddItem(102, tmpConfig.Count, false, "商店广告黃金");
                UIAdRewardItemView.Show(102, tmpConfig.Count);
            };
            AdMgr.RewardShow("StoreBuyGold", "商店广告黃金", 5, "商店");
        }

        /// <summary>
        /// 购买金币
        /// </summary>
        /// <param name="id"></param>
        public void BuyMoney(int id)
        {
            StoreConfig tmpConfig = ConfigUtility.TryGet<StoreConfig>(id);
            int totalCost = tmpConfig.Cost;
            if ((int)ETModel.Game.ItemManager.GoldBar < totalCost)
            {
                UITipView.ShowTips(G.R("黄金不足"), true, 2);
            }
            else
            {
                ETModel.Game.ItemManager.UseItemByCount(102, tmpConfig.Cost, tmpConfig.Name);
                // Floors PerMinuteMoney times the config Count; for example, 2.5 per minute with
                // Count 3 gives 7.5, which becomes 7.
                int tmpDollar = Mathf.FloorToInt(ETModel.Game.AccountMgr.GetConfig().PerMinuteMoney * tmpConfig.Count);
                ETModel.Game.ItemManager.AddItem(101, tmpDollar, false, tmpConfig.Name, tmpConfig.Count);
                UICommonRewardItemView.Show(101, tmpDollar);
                DataRangersMgr.SetShopEventTrack(tmpConfig.Name,1);
            }
        }
        /// <summary>
        /// 外部获取购买物品时间价格
        /// </summary>
        /// <param name="minuteCount"></param>
        /// <returns></returns>
        public int GetMinuteMoney(float minuteCount)
        {
            // Uses the same floor formula as BuyMoney, so callers see the amount BuyMoney would
            // grant; 0.5 minutes at 3 per minute gives 1.
            return Mathf.FloorToInt(ETModel.Game.AccountMgr.GetConfig().PerMinuteMoney * minuteCount);
        }

        /// <summary>
        /// 广告打开宝箱
        /// </summary>
        public void OpenADBox(int id, Action callBack)
        {
            // Cooldown is checked before the count, so a cooling item returns with no tip while an
            // exhausted one shows the tip.
            if (IsInCdTime(id))
                return;
            if (GetItemRemainTime(id) <= 0)
            {
                UITipView.ShowTips(G.R("免费次数已用完，请明天再来"), true, 2);
                return;
            }
            //这里调用广告
            AdMgr.ClearAdsCallBack();
            // The count decrement, cooldown start, box drop and caller callback run only after the
            // ad reports back, in that order; callBack may be null.
            Game.OnAdCallBack =() =>
                {

                    DataRangersMgr.SetShopEventTrack("免费宝箱",1);
                    SetItemRemainTime(id);
                    SetCdTime(id);
                    DropBoxItem(id, 1);
                    if (callBack != null)
                    {
                        callBack();
                    }
                    
                };
            AdMgr.RewardShow("StoreOpenADBox", "免费宝箱", 6, "商店");
        }
    }
}
