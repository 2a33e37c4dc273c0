/*
 * Binds one sign-in day cell. Init looks up the model, the buttons, the count widgets and the icon
 * by key. It then takes the effect toggles from components on those objects. Model, Icon and
 * NoSignInBtn must be assigned before the toggle lines read components from them.
 */
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    /// <summary>
    /// SignInItem.prefab
    /// 自动生成代码请勿修改！
    /// </summary>
    public class UISignInViewItemBind
    {
	    public GameObject Model;    //UnityEngine.GameObject
	    public UIButton SignInBtn;    //ET.UIButton
	    public UIText CountText;    //UnityEngine.UI.Text
	    public GameObject RewardedObj;    
	    public UIImage Icon;    //ET.UIImage
	    public UIButton RewardedBtn;    //ET.UIButton
	    public UIButton NoSignInBtn;    //ET.UIButton
	    public GameObject CountObj;
	    public UIImageEffectToggle TitleEffectToggle;
	    public UIImageEffectToggle IconEffectToggle;
	    public ModelEffectToggle ModelEffectToggle;
        public void Init(ReferenceCollector reference)
        {
            this.Model = reference.Get<GameObject>("Model");
	        this.SignInBtn = reference.Get<GameObject>("Select").GetComponent<UIButton>();
	        // RewardedBtn and RewardedObj are both read from the key Rewarded, so they refer to
	        // the same object.
	        this.RewardedBtn = reference.Get<GameObject>("Rewarded").GetComponent<UIButton>();
	        // NoSignInBtn is the button on the object under the key bottom. Its object is also the
	        // fallback source for TitleEffectToggle.
	        this.NoSignInBtn = reference.Get<GameObject>("bottom").GetComponent<UIButton>();
	        this.CountText = reference.Get<GameObject>("counttext").GetComponent<UIText>();
	        this.RewardedObj = reference.Get<GameObject>("Rewarded");
            this.Icon = reference.Get<GameObject>("icon").GetComponent<UIImage>();
	        this.CountObj = reference.Get<GameObject>("count");
            var titleBg = reference.Get<GameObject>("TitleBg");
	        // Uses the toggle on TitleBg when both that lookup and its component are not null.
	        // Otherwise it uses the toggle on NoSignInBtn's object.
	        this.TitleEffectToggle = titleBg?.GetComponent<UIImageEffectToggle>()?? this.NoSignInBtn.gameObject.GetComponent<UIImageEffectToggle>();
	        this.IconEffectToggle = this.Icon.gameObject.GetComponent<UIImageEffectToggle>();
	        this.ModelEffectToggle = this.Model.GetComponent<ModelEffectToggle>();
        }
    }
}
