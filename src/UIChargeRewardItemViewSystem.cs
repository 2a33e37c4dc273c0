/*
 * Hooks the charge reward item view into the EventSystem. Its awake system passes the UIInfo and
 * GameObject it was created with to the view's own Awake. It also registers an update system for
 * the view.
 */
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    [ObjectSystem]
    public class UIChargeRewardItemViewAwakeSystem : AwakeSystem<UIChargeRewardItemView, UIInfo, GameObject>
    {
        public override void Awake(UIChargeRewardItemView self, UIInfo info, GameObject gameObject)
        {
            self.Awake(info, gameObject);
        }
    }

    [ObjectSystem]
    public class UIChargeRewardItemViewUpdateSystem : UpdateSystem<UIChargeRewardItemView>
    {
        /// <summary>
        /// Left empty; this item view runs nothing per frame.
        /// </summary>
        public override void Update(UIChargeRewardItemView self)
        {
        }
    }
}
