/*
 * Registers the store view with the entity system: one system forwards Awake with its UI info and
 * GameObject, and the other calls the view's Update every frame.
 */
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    [ObjectSystem]
    public class UIStoreViewAwakeSystem : AwakeSystem<UIStoreView, UIInfo, GameObject>
    {
        public override void Awake(UIStoreView self, UIInfo info, GameObject gameObject)
        {
            self.Awake(info, gameObject);
        }
    }

    [ObjectSystem]
    public class UIStoreViewUpdateSystem : UpdateSystem<UIStoreView>
    {
        public override void Update(UIStoreView self)
        {
            self.Update();
        }
    }
}
