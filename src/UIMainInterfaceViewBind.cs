/*
 * Caches references to the main interface widgets, pulled by key from a ReferenceCollector in
 * Init, for the view code that drives the screen. Every field stays null until Init runs.
 * UICDTimerDisplay and SignInImg are not read by their own key; they are read from components on
 * objects already looked up, so their owners must be assigned first.
 */
using System.Collections.Generic;
using ETModel;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
    /// <summary>
    /// MainInterface.prefab
    /// 自动生成代码请勿修改！
    /// </summary>
    public class UIMainInterfaceViewBind
    {
	    public UIButton StartButton;    //ET.UIButton
	    public UIButton CDButton;    //ET.UIButton
	    public UICDTimerDisplay UICDTimerDisplay;    //ET.UICDTimerDisplay
	    public Transform Content;    //UnityEngine.Transform
	    public GameObject Item;    //UnityEngine.GameObject
	    /// <summary>
	    /// ButtonList, ImageList and NameList are not assigned in Init and stay null until other
	    /// code sets them.
	    /// </summary>
	    public List<UIButton> ButtonList;    //UnityEngine.UI.Button
	    public List<UIImage> ImageList;   //UnityEngine.UI.Image
	    public List<UIText> NameList;   //UnityEngine.UI.Text
	    
	    public UIButton TestButton;    //ET.UIButton
	    public UIButton CharacterButton;    //ET.UIButton
	    public UIButton FriendButton;    //ET.UIButton
	    public UIButton BattleButton;    //ET.UIButton
	    public UIButton WeaponButton;    //ET.UIButton
	    public UIButton StoreButton;    //ET.UIButton

	    public GameObject SelectLevelItem;    //UnityEngine.GameObject
	    public UIButton CloseButton;    //ET.UIButton
	    public GameObject LevelContent;    //UnityEngine.GameObject
	    public UIButton AchievementButton;    //ET.UIButton
	    public UIButton SignInButton;    //ET.UIButton
	    public UIButton GMBtn;    //ET.UIButton
	    public Scrollbar ScrollbarHorizontal;    //UnityEngine.UI.Scrollbar
	    public UIImage SignInImg; //UIImage

	    public Transform LightingPoint;//UnityEngine.Transform
	    public Transform RotateBg;//UnityEngine.Transform
	    public Animation AchievementAnimation;
        public void Init(ReferenceCollector referenceCollector)
        {
	        this.StartButton = referenceCollector.Get<GameObject>("StartButton").GetComponent<UIButton>();
	        this.CDButton = referenceCollector.Get<GameObject>("CDButton").GetComponent<UIButton>();
	        // The timer display is read from the same object as CDButton, so this line depends on
	        // the line above it.
	        this.UICDTimerDisplay = this.CDButton.GetComponent<UICDTimerDisplay>();
	        this.Content = referenceCollector.Get<GameObject>("Content").transform;
	        // Calling .gameObject on a GameObject returns that same object, so Item is the
	        // looked-up object unchanged.
	        this.Item = referenceCollector.Get<GameObject>("Item").gameObject;
	        this.TestButton = referenceCollector.Get<GameObject>("TestButton").GetComponent<UIButton>();
	        this.CharacterButton = referenceCollector.Get<GameObject>("CharacterButton").GetComponent<UIButton>();
	        this.FriendButton = referenceCollector.Get<GameObject>("FriendButton").GetComponent<UIButton>();
	        this.BattleButton = referenceCollector.Get<GameObject>("BattleButton").GetComponent<UIButton>();
	        this.WeaponButton = referenceCollector.Get<GameObject>("WeaponButton").GetComponent<UIButton>();
	        this.StoreButton = referenceCollector.Get<GameObject>("StoreButton").GetComponent<UIButton>();
	        this.GMBtn = referenceCollector.Get<GameObject>("GMBtn").GetComponent<UIButton>();
            this.SelectLevelItem = referenceCollector.Get<GameObject>("SelectLevelItem");
            this.CloseButton = referenceCollector.Get<GameObject>("CloseButton").GetComponent<UIButton>();
            this.LevelContent = referenceCollector.Get<GameObject>("LevelContent");
            this.AchievementButton = referenceCollector.Get<GameObject>("AchievementButton").GetComponent<UIButton>();
            this.SignInButton = referenceCollector.Get<GameObject>("SignInButton").GetComponent<UIButton>();
            // SignInImg is the UIImage on the sign-in button's own object, so this line must stay
            // after the SignInButton assignment.
            this.SignInImg = this.SignInButton.GetComponent<UIImage>();
            this.ScrollbarHorizontal = referenceCollector.Get<GameObject>("ScrollbarHorizontal").GetComponent<Scrollbar>();
            this.LightingPoint = referenceCollector.Get<GameObject>("LightingPoint").transform;
            this.RotateBg = referenceCollector.Get<GameObject>("RotateBg").transform;
            // The Animation comes from the object under the key AchievementBtnRoot, which differs
            // from the field name.
            this.AchievementAnimation = referenceCollector.Get<GameObject>("AchievementBtnRoot").GetComponent<Animation>();
        }
    }
}
