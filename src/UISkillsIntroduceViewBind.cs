/*
 * Caches the widgets of the skills introduction panel from a ReferenceCollector. Init must run
 * before any field is used. Each field is read by a key that matches its name.
 */
using ETModel;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
    /// <summary>
    /// SkillsIntroduce.prefab
    /// 自动生成代码请勿修改！
    /// </summary>
    public class UISkillsIntroduceViewBind
    {
	    public UIText Title;    //ETModel.UIText
	    public GameObject Rewards;    //UnityEngine.GameObject
	    public GameObject SkillItem;    //UnityEngine.GameObject
	    public UIButton Bg;    //ET.UIButton
        public GameObject Slot;  //UnityEngine.GameObject
		public UIText SkillNameText;  //ETModel.UIText
		public UIText SkillIntroText;  //ETModel.UIText
        public void Init(ReferenceCollector referenceCollector)
        {
	        // Bg is read as a UIButton rather than an image, so the background object must carry
	        // that component.
	        this.Bg = referenceCollector.Get<GameObject>("Bg").GetComponent<UIButton>();
	        this.Title = referenceCollector.Get<GameObject>("Title").GetComponent<UIText>();
	        this.Rewards = referenceCollector.Get<GameObject>("Rewards");
	        this.SkillItem = referenceCollector.Get<GameObject>("SkillItem");
            this.Slot = referenceCollector.Get<GameObject>("Slot");
	        this.SkillNameText = referenceCollector.Get<GameObject>("SkillNameText").GetComponent<UIText>();
	        this.SkillIntroText = referenceCollector.Get<GameObject>("SkillIntroText").GetComponent<UIText>();
        }
    }
}
