/*
 * Lists guns of one display type in a scrolling Content container, with an optional quality
 * filter. Loading builds the bind and wires the five type tabs, the close button and two rows of
 * five quality buttons; showing refreshes the per-type red points. InitGunItems(type, gunId)
 * switches the tab, hides every row, then walks Sort's order, reusing existing children before
 * cloning the GunItem template, and can scroll to a given gun. InitGunItems(type, quality) reuses
 * the stored type and filters rows by GunLevelConfig.Quality. Each row's item view gets callbacks
 * into this panel, so an item can change the pending gun id or rebuild the list. ShowGunType and
 * GunQuality carry the current filter between those rebuilds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ETModel;

namespace ETHotfix
{
    

    [HideInHierarchy]
    public class UIWeaponsLibraryView : UIViewBase
    {
        private UIWeaponsLibraryViewBind _bind;

        CreatureLevelConfig _creatureLevelConfig;                     //人类等级基础表配置
        GunBattleConfig _gunBattleConfig;                           //Ç¹ĐÍŐ˝Ň»±íĹäÖĂ
        GunBodyConfig _gunBodyConfig;                               //Ç¹ÉíĹäÖĂ±í

        int _creLvIndex;
        GunLevelConfig _gunLevelConfig;                             //Ç¹şóÇý±íĹäÖĂ

        /// <summary>
        /// Current tab as an int. Only InitGunItems(type, gunId) sets it; the quality buttons and
        /// OnUpdateView read it back, so a tab must be chosen before a quality click has anything
        /// meaningful to filter.
        /// </summary>
        public int ShowGunType;                                   //µ±Ç°Ç¹ĐÍŐ˝ĘľµÄŔŕĐÍ
        /// <summary>
        /// A value of -1 means no quality filter. The type overload resets it to -1 and the quality
        /// overload stores its argument here.
        /// </summary>
        public int GunQuality;                                  //µ±Ç°Ç¹ĐÍŐ˝ĘľĆ·ÖĘ

        /// <summary>
        /// Handed to each item view when it is built, and changed by items through
        /// UpdateGunIdAction. It is reset to 0 on close and at the start of each type rebuild.
        /// </summary>
        int _propertyChangeGunId;   //ÇĐ»»ËćĘÖ˛Ů×÷µÄŐ˝Ę¾Ç¹id   0ÎŞłőĘĽ

        List<Material> modelMaterials = new List<Material>();
        /// <summary>
        /// These values feed GetArea, which writes the clip rectangle into each material's _Area
        /// vector.
        /// </summary>
        public RectTransform scrollViewArea;
        float mWidth;
        float mHeight;
        float m_canvasScale;

        Canvas mCanvas;
        public Vector4 area;


        /// <summary>
        /// Row pitch used to scroll Content so that a target gun comes into view.
        /// </summary>
        const float _itemDistance = 240f;         //×ÓĽţżí¶Č     Ç¹Đ§ĹäÖĂ±íŔďµÄÇęŔäł¤¶Č
        const int _sortIndexRange = 1;

        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();

            var collector = GameObject.GetComponent<ReferenceCollector>();
            // The bind is rebuilt on each load; InitButtons then strips old listeners before
            // adding new ones, so each button keeps a single handler.
            _bind = new UIWeaponsLibraryViewBind(collector);
            InitButtons();
        }

        protected override void OnShow()
        {
            base.OnShow();

            Init();
            // Red points are refreshed on every show, not only on the first load.
            OnUpdateRedPoint();
        }

        protected override void OnClose()
        {
            base.OnClose();

            // RecycleSelfUIGun runs before the root is hidden, and the pending gun id goes back to
            // 0 so the next open starts without one.
            UICharacterModelMgr.GetInstance().RecycleSelfUIGun();                        //ÍęĽŇ˝çĂćĎÂÇ¹»Ř¸ř¶ÓÁĐ
            GameObjectUtility.SetActiveSafe(GameObject, false);
            SetPropertyChangeGunId(0);

        }

        public void Update()
        {

        }

        void Init()
        {
        }

        void OnUpdateRedPoint()
        {
            // Types 1 through 5 are cast to ShowGunType, so RedpointDic needs an entry for each of
            // them.
            for (int i = 1; i < 6; i++)
            {
                GameObjectUtility.SetActiveSafe(_bind.RedpointDic[(ShowGunType)i], ETModel.Game.RedPointMgr.CheckGunRedPointByGunType((ShowGunType)i));
            }

            List<int> redPointItemIds = ETModel.Game.RedPointMgr.GetRedPointItemIds(ERedPointType.GunStore);
            // Any pending GunStore item ids clear the GunStore red-point state, so opening this
            // panel consumes that badge; a null or empty list skips the clear.
            if (!((redPointItemIds == null) || (redPointItemIds.Count <= 0)))
            {
                ETModel.Game.RedPointMgr.ClearRedPointState(ERedPointType.GunStore);
            }
        }

        /// <summary>
        /// µĽŐŇŁŻµ±Ç°Ç¹ID×öŁŻŐąĘľ˛»Í¬ÖÖŔŕÇ¹ĐÍ
        /// </summary>
        public void ByGunIdInitGunItems()
        {
            // If the character's gun has no GunBattleConfig entry, GetGunShowGunType gives -1, and
            // that value is cast and passed on as the type.
            InitGunItems((ShowGunType)GetGunShowGunType());
        }

        public int GetGunShowGunType()
        {
            // Scans every GunBattleConfig and compares each one with the character's current gun
            // id; the first match's ShowGunType is returned.
            IConfig[] configs = ConfigUtility.GetAll<GunBattleConfig>();
            for (int i = 0; i < configs.Length; i++)
            {
                var gunConfig = configs[i] as GunBattleConfig;
                if (gunConfig.Id == ETModel.Game.CharacterDataMgr.GetGunId())
                {
                    return gunConfig.ShowGunType;
                }
            }
            return -1;
        }

        void SetPropertyChangeGunId(int gunId)
        {
            _propertyChangeGunId = gunId;
        }

        /// <summary>
        /// łőĘĽ»ŻŐ˝Ę¾¶ÔÓ¦ŔŕĐÍČŮĆ÷ÄÚµÄÇ¹Ăć°ĺ  ŐąĘľłőĘĽ»ŻŁş0  ÖŘ°ć»ŻŁş¸ř¶¨Ç¹Id
        /// </summary>
        /// <param name="type"></param>
        /// <param name="gunId">ÖŘ°ć»ŻŁş¸ř¶¨Ç¹id</param>
        public void InitGunItems(ShowGunType type , int gunId = 0)
        {
            // Switching type clears the pending gun id and the quality filter before the rows are
            // rebuilt.
            SetPropertyChangeGunId(0);

            ShowGunType = (int)type;
            GunQuality = -1;

            // Tab backgrounds start at index 0 while types start at 1, so type 3 lights
            // BgButtonsArr[2].
            ButtonBgState((int)type - 1);

            // Every row is hidden first, and the loop re-activates only as many as this type
            // needs, reusing them in child order.
            HideContentItems();

            GameObject gunItem = null;
            UIWeaponsLibraryItem itemView;

            // Taken before the loop, so clones added during the loop are not counted as reusable;
            // once index reaches this count, every further match clones the template.
            int childCount = _bind.Content.childCount;      //获取当前层级图片子扩展区域的子物体类标
            int index = 0;  

            int tagY = 0;
            int getGunIdofIndex = 0;

            GameObjectUtility.SetActiveSafe(_bind.Tiptext.gameObject, false);

            //生成（由大到小病放）
            List<GunBattleConfig> gunBattleConfigs = Sort();
            // Guns with cultivation data come first, then the rest, so within a tab the guns that
            // have data are listed first.
            for (int i = 0; i < gunBattleConfigs.Count; i++)
            {
                var gunBattleConfig = gunBattleConfigs[i];      //人类配置表类

                // gunLV is null for a gun without cultivation data and is passed to the item as it
                // is.
                var gunLV = GetGunCultivateData((int)gunBattleConfig.Id);  //人类等级新版配置表类
                var gunlvConfig = GetGunLevelConfig((int)gunBattleConfig.Id);

                if (gunBattleConfig.ShowGunType == (int)type)
                {
                    if (index < childCount)            //判断父物体层级是否大于子物体层级
                    {
                        gunItem = _bind.Content.GetChild(index).gameObject;        //获取当前层级的子物体
                        index++;                                           //当前层级加一

                    }
                    else                   //同啼父物体层级面板类型比导致子物体层级小时
                    {
                        // Cloned without a parent, then attached with worldPositionStays false so
                        // the template's local layout holds inside Content.
                        gunItem = UnityEngine.Object.Instantiate(_bind.GunItem);
                        gunItem.transform.SetParent(_bind.Content, false);
                    }

                    GameObjectUtility.SetActiveSafe(gunItem, true);

                    // A new item view wraps the row each time. Its callbacks let the item change
                    // the pending gun id, rebuild the list through InitGunItems, or rebuild with
                    // the current filter through OnUpdateView.
                    itemView = new UIWeaponsLibraryItem(gunItem.GetComponent<ReferenceCollector>(), gunBattleConfig , gunLV, gunlvConfig,_propertyChangeGunId);
                    itemView.UpdateGunIdAction = SetPropertyChangeGunId;
                    itemView.UpdateListAction = InitGunItems;
                    itemView.UpdateListsAction = OnUpdateView;
                    itemView.InitData();
                    // A gun whose Id is 12 gives a row named "GunItem12".
                    gunItem.name = string.Format("GunItem{0}", gunBattleConfig.Id);

                    // tagY counts only guns of this type, so getGunIdofIndex is the target's
                    // position within the tab. The target as the fourth such gun gives 3.
                    if (gunId != 0)
                    {
                        if (gunBattleConfig.Id == gunId)
                        {
                            getGunIdofIndex = tagY;
                        }

                        tagY++;
                    }
                }
            }

            // Index 3 moves Content to y = 240 * 2 = 480, putting the row above the target at the
            // top. Indices 0 and 1, including the default 0 when gunId is 0 or not found, return
            // to the top. An index at or past the count of all configs minus 1 leaves the position
            // as it was.
            if (getGunIdofIndex > 1 && getGunIdofIndex < gunBattleConfigs.Count - 1)
            {
                _bind.Content.localPosition = new Vector3(0, _itemDistance * (getGunIdofIndex - 1), 0);
            }
            else if (getGunIdofIndex <= 1)
            {
                _bind.Content.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        ///  又三对应类型里荣器的布局
        /// </summary>
        /// <param name="type"></param>
        public void InitGunItems(ShowGunType type, eGunQuality quality)
        {
            // Keeps ShowGunType, the tab background and the pending gun id, and only re-filters
            // the current type. A GunQuality of -1, as cast by OnUpdateView, lists the whole type
            // without scrolling.
            GunQuality = (int)quality;

            HideContentItems();

            GameObject gunItem = null;
            UIWeaponsLibraryItem itemView;

            int childCount = _bind.Content.childCount;      //获取当前层级图片子扩展区域的子物体类标
            int index = 0;
            int tag = 0;

            GameObjectUtility.SetActiveSafe(_bind.Tiptext.gameObject, false);

            //生成（由大到小病放）
            List<GunBattleConfig> gunBattleConfigs = Sort();
            for (int i = 0; i < gunBattleConfigs.Count; i++)
            {
                var gunBattleConfig = gunBattleConfigs[i];      //人类配置表类

                var gunLV = GetGunCultivateData((int)gunBattleConfig.Id);  //人类等级新版配置表类
                var gunlvConfig = GetGunLevelConfig((int)gunBattleConfig.Id);
                
                if (gunBattleConfig.ShowGunType == (int)type)
                {
                    if (GunQuality == -1)
                    {
                        if (index < childCount)            //判断父物体层级是否大于子物体层级
                        {
                            gunItem = _bind.Content.GetChild(index).gameObject;        //获取当前层级的子物体
                            index++;                                           //当前层级加一

                        }
                        else                   //同啼父物体层级面板类型比导致子物体层级小时
                        {
                            gunItem = UnityEngine.Object.Instantiate(_bind.GunItem);
                            gunItem.transform.SetParent(_bind.Content, false);
                        }

                        GameObjectUtility.SetActiveSafe(gunItem, true);

                        itemView = new UIWeaponsLibraryItem(gunItem.GetComponent<ReferenceCollector>(), gunBattleConfig, gunLV,gunlvConfig, _propertyChangeGunId);
                        itemView.UpdateGunIdAction = SetPropertyChangeGunId;
                        itemView.UpdateListAction = InitGunItems;
                        itemView.UpdateListsAction = OnUpdateView;
                        itemView.InitData();
                        gunItem.name = string.Format("GunItem{0}", gunBattleConfig.Id);
                    }
                    else
                    {
                        // Matches the gun's primary level config Quality against the enum's
                        // integer value.
                        if (gunlvConfig.Quality == (int)quality)
                        {
                            // Counts matches so the empty-result tip below can tell when the
                            // filter found nothing.
                            tag++;

                            if (index < childCount)            //判断父物体层级是否大于子物体层级
                            {
                                gunItem = _bind.Content.GetChild(index).gameObject;        //获取当前层级的子物体
                                index++;                                           //当前层级加一

                            }
                            else                   //同啼父物体层级面板类型比导致子物体层级小时
                            {
                                gunItem = UnityEngine.Object.Instantiate(_bind.GunItem);
                                gunItem.transform.SetParent(_bind.Content, false);
                            }

                            GameObjectUtility.SetActiveSafe(gunItem, true);

                            itemView = new UIWeaponsLibraryItem(gunItem.GetComponent<ReferenceCollector>(), gunBattleConfig, gunLV, gunlvConfig, _propertyChangeGunId);
                            itemView.UpdateGunIdAction = SetPropertyChangeGunId;
                            itemView.UpdateListAction = InitGunItems;
                            itemView.UpdateListsAction = OnUpdateView;
                            itemView.InitData();
                            gunItem.name = string.Format("GunItem{0}", gunBattleConfig.Id);
                        }
                    }
                }
            }

            // The tip appears only when a real quality filter matched nothing; the unfiltered list
            // never shows it.
            if (tag == 0 && (GunQuality != -1))
            {
                GameObjectUtility.SetActiveSafe(_bind.Tiptext.gameObject, true);   
            }
        }

        /// <summary>
        /// ¸üĐÂÇ¹ĆÁµÄĐĹĎ˘
        /// </summary>
        void OnUpdateView()
        {
            // Rebuilds with the stored type and quality, so a list refreshed by an item keeps the
            // player's current filter.
            InitGunItems((ShowGunType)ShowGunType , (eGunQuality)GunQuality);
        }

        /// <summary>
        /// °ŃŔĎÇ¹ŔŕĐÍĹäÖĂ±íĹźŐŐŔĎÇ¹µČĽ¶łýŇÔµçÁ¦Á¿ČĄĹĹĐňŁ¨´Ó´óµ˝Đˇ˛ˇ·ĹŁ©
        /// </summary>
        /// <returns></returns>
        List<GunBattleConfig> Sort()
        {
            // Makes two passes over the configs: first the guns with cultivation data, then those
            // without, each pass in config order. Configs A, B and C where only C has data give C,
            // A, B.
            IConfig[] configs = ConfigUtility.GetAll<GunBattleConfig>();
            List<GunBattleConfig> gunBattles = new List<GunBattleConfig>();

            //ŽŽœšひ»ÊęŸÝßœŒŻ ²ął䞚”ŒŒţId
            for (int i = 0; i < configs.Length; i++)
            {
                var gunConfig = configs[i] as GunBattleConfig;
                var gunLv = GetGunCultivateData((int)gunConfig.Id);

                if (gunLv != null)
                {
                    gunBattles.Add(gunConfig);
                }
               
            }

            for (int i = 0; i < configs.Length; i++)
            {
                var gunConfig = configs[i] as GunBattleConfig;
                var gunLv = GetGunCultivateData((int)gunConfig.Id);

                if (gunLv == null)
                {
                    gunBattles.Add(gunConfig);
                }
            }

            return gunBattles;
        }

        void HideContentItems()
        {
            // RecycleSelfUIGun runs before the rows are hidden, so each rebuild and close calls
            // it.
            UICharacterModelMgr.GetInstance().RecycleSelfUIGun();              //»ÚÁÎÇ¹»Ř¸ř¶ÓÁĐ
            for (int i = 0; i < _bind.Content.childCount; i++)
            {
                GameObjectUtility.SetActiveSafe(_bind.Content.GetChild(i).gameObject, false);
            }
        }

        #region łĄÇ˛Č¨ĎŢAŁşŐ˝Ę¾Ç¹µÄŔŕĐÍ ˝»»ĄŔŕĐÍ
        /// <summary>
        /// Each tab handler follows the same steps: hide that tab's red point, rebuild the list for
        /// its type, then hide every quality-open button and record the tab-switch click event.
        /// </summary>
        private void OnSubmachineButtonClicked()
        {
            GameObjectUtility.SetActiveSafe(_bind.RedpointDic[ETModel.ShowGunType.ChongFengQiang], false);
            InitGunItems(ETModel.ShowGunType.ChongFengQiang);
            CloseAllButtonsOpen();
        }

        private void OnLMGButtonClicked()
        {
            GameObjectUtility.SetActiveSafe(_bind.RedpointDic[ETModel.ShowGunType.QingJiQiang], false);
            InitGunItems(ETModel.ShowGunType.QingJiQiang);
            CloseAllButtonsOpen();
        }

        private void OnRifleButtonClicked()
        {
            GameObjectUtility.SetActiveSafe(_bind.RedpointDic[ETModel.ShowGunType.TongYongQiang], false);
            InitGunItems(ETModel.ShowGunType.TongYongQiang);
            CloseAllButtonsOpen();
        }

        private void OnSpecialButtonClicked()
        {
            GameObjectUtility.SetActiveSafe(_bind.RedpointDic[ETModel.ShowGunType.BiFuQiang], false);
            InitGunItems(ETModel.ShowGunType.BiFuQiang);
            CloseAllButtonsOpen();
        }

        private void OnPistolButtonClicked()
        {
            GameObjectUtility.SetActiveSafe(_bind.RedpointDic[ETModel.ShowGunType.ShoulQiang], false);
            InitGunItems(ETModel.ShowGunType.ShoulQiang);
            CloseAllButtonsOpen();
        }

        /// <summary>
        /// Exactly one background is active when num is in range; a num of -1 or past the end
        /// deactivates them all.
        /// </summary>
        void ButtonBgState(int num)
        {
            for (int i = 0; i < _bind.BgButtonsArr.Length; i++)
            {
                if (num == i)
                {
                    _bind.BgButtonsArr[i].SetActive(true);
                }
                else
                {
                    _bind.BgButtonsArr[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Rows are hidden before this view closes, and the characters view is then shown and
        /// refreshed from its callback.
        /// </summary>
        private void OnCloseButtonClicked()
        {
            HideContentItems();
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UIWeaponsLibraryView>(this);
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UICharactersView>((UICharactersView view) =>
            {
                view.RefreshData(true, false , false);
            });
        }

        #region Ç¹ĂćŔ©ŐąÇřÓňÇĐ¸îČý·˝˛ĺĽţżŞĘĽ
        /// <summary>
        /// Each model material gets the shader named after its current one with the ScrollViewClip
        /// suffix. mCanvas comes from the root's parent and must be set before GetArea, which reads
        /// its scale.
        /// </summary>
        private void Start()
        {
            for (int i = 0; i < modelMaterials.Count; i++)
            {
                modelMaterials[i].shader = Shader.Find(modelMaterials[i].shader.name + "ScrollViewClip");
            }

            mCanvas = GameObject.transform.parent.GetComponent<Canvas>();
            GetArea();
        }

        /// <summary>
        /// 获取扩展区域另一三元素
        /// </summary>
        public void GetArea()
        {
            // Both sides are scaled by the canvas's x scale, so a 600x400 rect on a canvas scaled
            // 0.5 becomes 300x200.
            m_canvasScale = mCanvas.transform.localScale.x;
            mWidth   = scrollViewArea.rect.width * m_canvasScale;
            mHeight  = scrollViewArea.rect.height * m_canvasScale;
            area     = CalculateArea(scrollViewArea.position, scrollViewArea.pivot);
            for (int i = 0; i < modelMaterials.Count; i++)
            {
                modelMaterials[i].SetVector("_Area", area);
            }
        }

        /// <summary>
        /// 切割三方插件要用的基础内容
        /// </summary>
        /// <param name="position"></param>
        /// <param name="pivot"></param>
        /// <returns></returns>
        private Vector4 CalculateArea(Vector3 position, Vector2 pivot)
        {
            // Returns the rect's bounds as left, bottom, right, top around its pivot. Position
            // (100, 50), size 300x200 and pivot (0.5, 0.5) give -50, -50, 250, 150.
            return new Vector4()
            {

                x = position.x - mWidth * pivot.x,
                y = position.y - mHeight * pivot.y,
                z = position.x + mWidth * (1 - pivot.x),
                w = position.y + mHeight * (1 - pivot.y)
            };
        }
        #endregion

        void HideAllQualityOpen()
        {
            for (int i = 0; i < _bind.QualityOpenArr.Length; i++)
            {
                GameObjectUtility.SetActiveSafe(_bind.QualityOpenArr[i], false);
            }
        }
        /// <summary>
        /// 获取导致对应的类型
        /// </summary>
        /// <param name="gunId"></param>
        /// <returns></returns>
        GunCultivateData GetGunCultivateData(int gunId)
        {
            //获取已解锁
            GunCultivateData[] gunCultivateDatas = ETModel.Game.GunCultivateMgr.GetGunCultivateDatas();

            // Returns the first entry whose GunTid matches, or null when the gun has no
            // cultivation data; Sort uses that null to split the two groups.
            for (int i = 0; i < gunCultivateDatas.Length; i++)
            {
                if (gunCultivateDatas[i].GunTid == gunId)
                {
                    return gunCultivateDatas[i];
                }
            }

            return null;
        }

        void SetQualityType()
        {
            HideAllQualityOpen();

            if(_gunLevelConfig != null)
            {
                for (int i = 0; i < _bind.QualityOpenArr.Length; i++)
                {
                    if (i == _gunLevelConfig.Quality - 1)
                    {
                        GameObjectUtility.SetActiveSafe(_bind.QualityOpenArr[i], true);
                    }
                }
            }
           
        }

        GunLevelConfig GetGunLevelConfig(int gunId)
        {
            // Only the primary level configs are searched; the first GunTid match wins, and null
            // means there is none.
            var gunLevelConfigs = ETModel.Game.GunCultivateMgr.GetPrimaryGunLevelConfigs();
            for (int i = 0; i < gunLevelConfigs.Length; i++)
            {
                if (gunLevelConfigs[i].GunTid == gunId)
                {
                    return gunLevelConfigs[i];
                }
            }

            return null;
        }
        #endregion

        #region 初始化、类型：类型+时机）

        private void InitButtons()
        {
            // Every listener is removed before any is added, so calling this again does not stack
            // handlers.
            _bind.SubmachineButton.onClick.RemoveAllListeners();
            _bind.LMGButton.onClick.RemoveAllListeners();
            _bind.RifleButton.onClick.RemoveAllListeners();
            _bind.SpecialButton.onClick.RemoveAllListeners();
            _bind.PistolButton.onClick.RemoveAllListeners();
            _bind.CloseButton.onClick.RemoveAllListeners();

            for (int i = 0; i < _bind.ButtonsOpenArr.Length; i++)
            {
                _bind.ButtonsOpenArr[i].onClick.RemoveAllListeners();
            }

            for (int i = 0; i < _bind.ButtonsArr.Length; i++)
            {
                _bind.ButtonsArr[i].onClick.RemoveAllListeners();
            }

            _bind.SubmachineButton.onClick.Add(OnSubmachineButtonClicked);
            _bind.LMGButton.onClick.Add(OnLMGButtonClicked);
            _bind.RifleButton.onClick.Add(OnRifleButtonClicked);
            _bind.SpecialButton.onClick.Add(OnSpecialButtonClicked);
            _bind.PistolButton.onClick.Add(OnPistolButtonClicked);
            _bind.CloseButton.onClick.Add(OnCloseButtonClicked);

            // ButtonsOpenArr and ButtonsArr each need at least five entries, in the order White,
            // Green, Blue, Purple, Orange.
            _bind.ButtonsOpenArr[0].onClick.Add(OnWhiteOpenClicked);
            _bind.ButtonsOpenArr[1].onClick.Add(OnGreenOpenClicked);
            _bind.ButtonsOpenArr[2].onClick.Add(OnBlueOpenClicked);
            _bind.ButtonsOpenArr[3].onClick.Add(OnPurpleOpenClicked);
            _bind.ButtonsOpenArr[4].onClick.Add(OnOrangeOpenClicked);

            _bind.ButtonsArr[0].onClick.Add(OnWhiteClicked);
            _bind.ButtonsArr[1].onClick.Add(OnGreenClicked);
            _bind.ButtonsArr[2].onClick.Add(OnBlueClicked);
            _bind.ButtonsArr[3].onClick.Add(OnPurpleClicked);
            _bind.ButtonsArr[4].onClick.Add(OnOrangeClicked);

        }

        /// <summary>
        /// 又三按钮点击类型
        /// </summary>
        private void OnWhiteOpenClicked()
        {
            // Clicking a lit open button hides it and rebuilds through the type overload, which
            // resets GunQuality to -1 and so drops the filter.
            GameObjectUtility.SetActiveSafe(_bind.ButtonsOpenArr[0].gameObject, false);
            InitGunItems((ShowGunType)ShowGunType);
        }

        private void OnGreenOpenClicked()
        {
            GameObjectUtility.SetActiveSafe(_bind.ButtonsOpenArr[1].gameObject, false);
            InitGunItems((ShowGunType)ShowGunType);
        }

        private void OnBlueOpenClicked()
        {
            GameObjectUtility.SetActiveSafe(_bind.ButtonsOpenArr[2].gameObject, false);
            InitGunItems((ShowGunType)ShowGunType);
        }

        private void OnPurpleOpenClicked()
        {
            GameObjectUtility.SetActiveSafe(_bind.ButtonsOpenArr[3].gameObject, false);
            InitGunItems((ShowGunType)ShowGunType);
        }

        private void OnOrangeOpenClicked()
        {
            GameObjectUtility.SetActiveSafe(_bind.ButtonsOpenArr[4].gameObject, false);
            InitGunItems((ShowGunType)ShowGunType);
        }

        /// <summary>
        /// 第七按钮点击类型
        /// </summary>
        private void OnWhiteClicked()
        {
            // Each quality button lights its own open button, then filters the current type by
            // that quality.
            InitButtonsOpenState(eGunQuality.White);
            InitGunItems((ShowGunType)ShowGunType, eGunQuality.White);
        }

        private void OnGreenClicked()
        {
            InitButtonsOpenState(eGunQuality.Green);
            InitGunItems((ShowGunType)ShowGunType , eGunQuality.Green);
        }

        private void OnBlueClicked()
        {
            InitButtonsOpenState(eGunQuality.Blue);
            InitGunItems((ShowGunType)ShowGunType, eGunQuality.Blue);
        }

        private void OnPurpleClicked()
        {
            InitButtonsOpenState(eGunQuality.Purple);
            InitGunItems((ShowGunType)ShowGunType, eGunQuality.Purple);
        }

        private void OnOrangeClicked()
        {
            InitButtonsOpenState(eGunQuality.Orange);
            InitGunItems((ShowGunType)ShowGunType, eGunQuality.Orange);
        }

        #region 按钮点击良持端类型选择
        /// <summary>
        /// 关闭所有类型选择开关
        /// </summary>
        void CloseAllButtonsOpen()
        {
            // Hides every quality-open button, as happens on each tab switch.
            for (int i = 0; i < _bind.ButtonsOpenArr.Length; i++)
            {
                GameObjectUtility.SetActiveSafe(_bind.ButtonsOpenArr[i].gameObject, false);
            }

            // This and InitButtonsOpenState report the click by the enum member's name through
            // DataRangersMgr.
            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.wuqileixingqieye.ToString());
        }

        /// <summary>
        /// 加载类型选择开关
        /// </summary>
        void InitButtonsOpenState(eGunQuality quality)
        {
            for (int i = 0; i < _bind.ButtonsOpenArr.Length; i++)
            {
                // (int)quality - 1 maps the enum value to its slot, so a value of 1 lights slot 0
                // and hides the others.
                if ((int)quality - 1 == i)
                {
                    GameObjectUtility.SetActiveSafe(_bind.ButtonsOpenArr[i].gameObject, true);
                }
                else
                {
                    GameObjectUtility.SetActiveSafe(_bind.ButtonsOpenArr[i].gameObject, false);
                }
            }

            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.wuqipinzhishaixuan.ToString());
        }
        #endregion

        #endregion
    }
}
