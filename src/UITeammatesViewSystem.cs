/*
 * Registers the framework hooks for UITeammatesView. The awake system passes the UIInfo and
 * GameObject to Awake. The update system calls the view's Update on each tick, which only does
 * work between RefreshData and close.
 */
using ETModel;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace ETHotfix
{
    [ObjectSystem]
    public class UITeammatesViewAwakeSystem : AwakeSystem<UITeammatesView,UIInfo,GameObject>
    {
        public override void Awake(UITeammatesView self,UIInfo info,GameObject gameObject)
        {
            self.Awake(info,gameObject);
        }
    }

    [ObjectSystem]
    public class UITeammatesViewUpdateSystem : UpdateSystem<UITeammatesView>
    {
        public override void Update(UITeammatesView self)
        {
            self.Update();
        }
    }
}
