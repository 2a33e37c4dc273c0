/*
 * Registers the framework systems for the character upgrade view: the awake system passes the UI
 * info and root object to the view's Awake, and the update system calls its Update every frame so
 * the reel keeps moving.
 */
using ETModel;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace ETHotfix
{
    /// <summary>
    ///  热更层UICharactersUpgradeView对应脚本
    /// </summary>
    [ObjectSystem]
    public class UICharactersUpgradeViewAwakeSystem: AwakeSystem<UICharactersUpgradeView, UIInfo, GameObject>
    {
        public override void Awake(UICharactersUpgradeView self, UIInfo info, GameObject gameObject)
        {
            self.Awake(info,gameObject);
        }
    }

    [ObjectSystem]
    public class UICharactersUpgradeViewUpdateSystem: UpdateSystem<UICharactersUpgradeView>
    {
        public override void Update(UICharactersUpgradeView self)
        {
            self.Update();
        }
    }
}
