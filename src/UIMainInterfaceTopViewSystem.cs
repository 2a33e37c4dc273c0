/*
 * Registers the main interface top view with the EventSystem. The awake system hands the UIInfo
 * and GameObject it was created with to the view's Awake. The update system gives the view a tick
 * every frame.
 */
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    [ObjectSystem]
    public class UIMainInterfaceTopViewAwakeSystem: AwakeSystem<UIMainInterfaceTopView, UIInfo, GameObject>
    {
        public override void Awake(UIMainInterfaceTopView self, UIInfo info, GameObject gameObject)
        {
            self.Awake(info, gameObject);
        }
    }

    [ObjectSystem]
    public class UIMainInterfaceTopViewUpdateSystem: UpdateSystem<UIMainInterfaceTopView>
    {
        /// <summary>
        /// Forwards the framework's per-frame tick to the view's own Update.
        /// </summary>
        public override void Update(UIMainInterfaceTopView self)
        {
            self.Update();
        }
    }
}
