/*
 * Passes the framework's awake call, with its UI info and root object, on to the settings view.
 */
using ETModel;
using UnityEngine;


namespace ETHotfix
{
    [ObjectSystem]
    public class UISettingViewAwakeSystem : AwakeSystem<UISettingView, UIInfo,GameObject>
    {
        public override void Awake(UISettingView self, UIInfo info,GameObject gameObject)
        {
            self.Awake(info,gameObject);
        }
    }
}
