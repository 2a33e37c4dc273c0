/*
 * Wraps one reward item prefab. The constructor stores the collector and binds the icon, count
 * text and shadow. SetItem then sets the icon from the item's config and shows either the count or
 * blank text.
 */
using ETModel;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
    /// <summary>
    /// RewardItem.prefab
    /// 自动生成代码请勿修改！
    /// </summary>
    public class UIRewardItemBind
    {
        private ReferenceCollector _rc;
        public UIImage ItemImage;  //ET.UIImage
        public UIText ItemText;  //UnityEngine.UI.Text
	    public GameObject TextShadow;  
        public UIRewardItemBind(ReferenceCollector referenceCollector)
        {
            _rc = referenceCollector;
            this.Init();
        }

        public void Init()
        {
            this.ItemImage = _rc.Get<GameObject>("ItemImage").GetComponent<UIImage>();
            this.ItemText = _rc.Get<GameObject>("ItemText").GetComponent<UIText>();
            this.TextShadow = _rc.Get<GameObject>("TextShadow");
        }

        /// <summary>
        /// Looks up the item config for id and sets the sprite under EImagePath.ItemRoot to its
        /// icon. With count 3 the text reads 3.
        /// </summary>
        public void SetItem(int id, int count)
        {
            ItemConfig itemConfig = ConfigUtility.TryGet<ItemConfig>(id);
            UIUtility.SetSprite(ItemImage, EImagePath.ItemRoot, itemConfig.icon);
            ItemText.text = count.ToString();
        }
        
        /// <summary>
        /// Works like the two-argument overload but clears the count text instead of showing a
        /// number.
        /// </summary>
        public void SetItem(int id)
        {
            ItemConfig itemConfig = ConfigUtility.TryGet<ItemConfig>(id);
            UIUtility.SetSprite(ItemImage, EImagePath.ItemRoot, itemConfig.icon);
            ItemText.text = "";
        }
    }
}
