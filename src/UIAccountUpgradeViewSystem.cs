/*
 * Hooks UIAccountUpgradeView into the ECS lifecycle: Awake passes the UI info and root GameObject
 * to the view, and Update calls the view's per-frame Update, which drives its delayed model
 * reveal.
 */
namespace ETHotfix
{
    using ETModel;
    using UnityEngine;
    /// <summary>
    /// 账户升级界面
    /// </summary>
    [ObjectSystem]
    public class UIAccountUpgradeViewAwakeSystem : AwakeSystem<UIAccountUpgradeView,UIInfo,GameObject>
    {
        public override void Awake(UIAccountUpgradeView self, UIInfo info, GameObject gameObject)
        {
            self.Awake(info, gameObject);
            
        }
    }
    [ObjectSystem]
    public class UIAccountUpgradeViewUpdateSystem : UpdateSystem<UIAccountUpgradeView>
    {
        public override void Update(UIAccountUpgradeView self)
        {
            self.Update();
        }
    }
}
