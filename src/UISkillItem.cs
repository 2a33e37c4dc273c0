/*
 * Binds the icon of one skill slot. The constructor stores the collector and resolves ItemImage.
 * SetItem then sets that image's sprite from the TeamSkillsConfig icon under the item image root.
 */
using ETModel;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
    /// <summary>
    /// 自动生成代码请勿修改！
    /// </summary>
    public class UISkillItem
    {
        private ReferenceCollector _rc;
        public UIImage ItemImage;  //ET.UIImage
        public UISkillItem(ReferenceCollector referenceCollector)
        {
            _rc = referenceCollector;
            this.Init();
        }

        public void Init()
        {
            this.ItemImage = _rc.Get<GameObject>("ItemImage").GetComponent<UIImage>();
        }

        public void SetItem(TeamSkillsConfig teamSkillsConfig)
        {
            UIUtility.SetSprite(ItemImage, EImagePath.ItemRoot, teamSkillsConfig.Icon);
        }
    }
}
