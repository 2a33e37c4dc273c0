/*
 * Binds an item's image, count text and shadow. SetItem looks up the ItemConfig by id and sets the
 * icon from the BackPack path. The two-argument form writes the count, and the one-argument form
 * clears it.
 */
using UnityEngine;

namespace ETHotfix
{
    using ETModel;

    public class UIItemBind
    {
        public UIImage ItemImage;
        public UIText ItemText;
        private ReferenceCollector _rc;
        public GameObject TextShadow;

        public UIItemBind(ReferenceCollector referenceCollector)
        {
            _rc = referenceCollector;
            Init();
        }

        public void Init()
        {
            ItemImage = _rc.Get<GameObject>("ItemImage").GetComponent<UIImage>();
            ItemText = _rc.Get<GameObject>("ItemText").GetComponent<UIText>();
            TextShadow = _rc.Get<GameObject>("TextShadow");
        }

        /// <summary>
        /// For example, SetItem(id, 3) shows "3" under the icon.
        /// </summary>
        public void SetItem(int id,int count)
        {
            ItemConfig itemConfig = ConfigUtility.TryGet<ItemConfig>(id);
            ItemImage.SetSprite(EImagePath.BackPack,itemConfig.icon);
            ItemText.text = count.ToString();
        }
        
        public void SetItem(int id)
        {
            ItemConfig itemConfig = ConfigUtility.TryGet<ItemConfig>(id);
            ItemImage.SetSprite(EImagePath.BackPack,itemConfig.icon);
            // The count text is emptied for callers that pass no quantity. SetItem never changes
            // TextShadow.
            ItemText.text = "";
        }
    }
}
