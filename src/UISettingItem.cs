/*
 * Binds one language row in a settings list and reports clicks on it. Init caches the widgets and
 * replaces any earlier click listener with OnChooseLanButtonClicked. It shows Mask only on the row
 * whose index equals lanIndex and stores the row's language string. A click shows Mask and passes
 * Index and that stored string to ChooseLanAction.
 */
using ETModel;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
    

    /// <summary>
    /// 自动生成代码请勿修改！
    /// </summary>
    public class UISettingItem
    {
        public int Index;
        public UIButton ChooseLanButton;    //UnityEngine.UI.Button
        public UIText LanText;  //UnityEngine.UI.Text
        public UIText LangeText;  //UnityEngine.UI.Text
        public UIText LanDropText;  //UnityEngine.UI.Text
        public GameObject Mask; //UnityEngine.GameObject
        public System.Action<int, string> ChooseLanAction;
        private string _cacheLan;
        public void Init(ReferenceCollector referenceCollector, string curLan, int lanIndex, int index)
        {
            Index = index;
            ChooseLanButton = referenceCollector.Get<GameObject>("ChooseLanButton").GetComponent<UIButton>();
            LanText = referenceCollector.Get<GameObject>("LanText").GetComponent<UIText>();
            LangeText = referenceCollector.Get<GameObject>("LangeText").GetComponent<UIText>();
            LanDropText = referenceCollector.Get<GameObject>("LanDropText").GetComponent<UIText>();
            Mask = referenceCollector.Get<GameObject>("Mask");
            // Clearing the listeners first means a row that runs Init again still fires its
            // handler only once per click.
            ChooseLanButton.onClick.RemoveAllListeners();
            ActionHelper.Add(ChooseLanButton.onClick, OnChooseLanButtonClicked);
            // With lanIndex 2, only the row whose index is 2 starts with its mask shown.
            GameObjectUtility.SetActiveSafe(Mask, lanIndex == index);
            LanText.text = curLan;
            _cacheLan = curLan;
        }
        
        private void OnChooseLanButtonClicked()
        {
            // This turns on only this row's mask. Nothing in this class hides the masks of other
            // rows.
            GameObjectUtility.SetActiveSafe(Mask, true);
            ChooseLanAction?.Invoke(Index,_cacheLan);
        }
    }
}
