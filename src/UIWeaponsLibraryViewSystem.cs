/*
 * Connects the framework's awake and per-frame update events to UIWeaponsLibraryView: awake passes
 * the UIInfo and root GameObject to Awake, and each update calls the view's empty Update.
 */
using UnityEngine;
using UnityEngine.UI;
using ETModel;


namespace ETHotfix
{
    [ObjectSystem]
    public class UIWeaponsLibraryViewAwakeSystem : AwakeSystem<UIWeaponsLibraryView, UIInfo, GameObject>
    {
        public override void Awake(UIWeaponsLibraryView self, UIInfo info, GameObject gameObject)
        {
            self.Awake(info, gameObject);
        }
    }

    [ObjectSystem]
    public class UIWeaponsLibraryViewUpdateSystem : UpdateSystem<UIWeaponsLibraryView>
    {
        public override void Update(UIWeaponsLibraryView self)
        {
            self.Update();
        }
    }
}
