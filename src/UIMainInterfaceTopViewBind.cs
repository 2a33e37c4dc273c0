/*
 * Looks up the top bar widgets of the main interface by key in a ReferenceCollector and caches
 * them as typed fields, so view code can reach them without searching again. Init must run before
 * any field is read. Until then the single fields are null and the five-slot arrays hold only
 * nulls. Slot i of BtnObjArr, CommonButtonArr, ClickedButtonArr, ImageArr and NameArr all come
 * from keys built from the same digit i, so the five arrays stay parallel, one entry per tab.
 */
using ETModel;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
    /// <summary>
    /// MainInterface.prefab
    /// 自动生成代码请勿修改！
    /// </summary>
    public class UIMainInterfaceTopViewBind
    {
        public UIButton AccountButton;    //ET.UIButton
        public UIText LevelText;    //ETModel.UIText
        public UIImage Exp;    //UnityEngine.UI.Image
        public Text MoneySum;    //UnityEngine.UI.Text
        public UIButton MoneyAddButton;    //ET.UIButton
        public UIText GoldSum;    //UnityEngine.UI.Text
        public UIButton GoldAddButton;    //ET.UIButton
        public GameObject CharacterRedPoint;    //UnityEngine.GameObject
        public GameObject TeamerRedPoint;    //UnityEngine.GameObject
        public GameObject BoxRedPoint;    //UnityEngine.GameObject
        public UIButton SettingButton;    //ET.UIButton
		
		/// <summary>
		/// The arrays are sized to 5 to match the tab keys 0 through 4 read in Init. An index of 5
		/// or more throws IndexOutOfRangeException.
		/// </summary>
		public RectTransform[] BtnObjArr = new RectTransform[5];//UnityEngine.RectTransform
		public UIButton[] CommonButtonArr = new UIButton[5];//UIButton
		public RectTransform[] ClickedButtonArr = new RectTransform[5];//UnityEngine.RectTransform
		public RectTransform[] ImageArr = new RectTransform[5];//UnityEngine.RectTransform
		public GameObject[] NameArr = new GameObject[5];


        /// <summary>
        /// Each lookup result is dereferenced at once by GetComponent, so every key used here must
        /// resolve to an object that carries the requested component.
        /// </summary>
        public void Init(ReferenceCollector referenceCollector)
        {
            this.AccountButton = referenceCollector.Get<GameObject>("AccountButton").GetComponent<UIButton>();
            this.LevelText = referenceCollector.Get<GameObject>("LevelText").GetComponent<UIText>();
            this.Exp = referenceCollector.Get<GameObject>("Exp").GetComponent<UIImage>();
            this.MoneySum = referenceCollector.Get<GameObject>("MoneySum").GetComponent<UIText>();
            this.MoneyAddButton = referenceCollector.Get<GameObject>("MoneyAddButton").GetComponent<UIButton>();
            this.GoldSum = referenceCollector.Get<GameObject>("GoldSum").GetComponent<UIText>();
            this.GoldAddButton = referenceCollector.Get<GameObject>("GoldAddButton").GetComponent<UIButton>();
            this.SettingButton = referenceCollector.Get<GameObject>("SettingButton").GetComponent<UIButton>();

            // The red-dot markers are kept as bare GameObjects. Their keys start in lower case,
            // and BoxRedPoint is read from the key storeRedPoint rather than a name matching the
            // field.
            this.CharacterRedPoint = referenceCollector.Get<GameObject>("characterRedPoint");
            this.TeamerRedPoint = referenceCollector.Get<GameObject>("teamerRedPoint");
            this.BoxRedPoint = referenceCollector.Get<GameObject>("storeRedPoint");
			// Each tab is filled in one block of five lines. For tab 0 the keys are 0,
			// CommonButton0, ClickedButton0, Image0 and Name0, and every later block swaps in its
			// own digit. Adding a tab needs all five keys in the prefab and larger arrays.
			this.BtnObjArr[0] = referenceCollector.Get<GameObject>("0").GetComponent<RectTransform>();
			this.CommonButtonArr[0] = referenceCollector.Get<GameObject>("CommonButton0").GetComponent<UIButton>();
			this.ClickedButtonArr[0] = referenceCollector.Get<GameObject>("ClickedButton0").GetComponent<RectTransform>();
			this.ImageArr[0] = referenceCollector.Get<GameObject>("Image0").GetComponent<RectTransform>();
			this.NameArr[0] =  referenceCollector.Get<GameObject>("Name0");
			this.BtnObjArr[1] = referenceCollector.Get<GameObject>("1").GetComponent<RectTransform>();
			this.CommonButtonArr[1] = referenceCollector.Get<GameObject>("CommonButton1").GetComponent<UIButton>();
			this.ClickedButtonArr[1] = referenceCollector.Get<GameObject>("ClickedButton1").GetComponent<RectTransform>();
			this.ImageArr[1] = referenceCollector.Get<GameObject>("Image1").GetComponent<RectTransform>();
			this.NameArr[1] =  referenceCollector.Get<GameObject>("Name1");
			this.BtnObjArr[2] = referenceCollector.Get<GameObject>("2").GetComponent<RectTransform>();
			this.CommonButtonArr[2] = referenceCollector.Get<GameObject>("CommonButton2").GetComponent<UIButton>();
			this.ClickedButtonArr[2] = referenceCollector.Get<GameObject>("ClickedButton2").GetComponent<RectTransform>();
			this.ImageArr[2] = referenceCollector.Get<GameObject>("Image2").GetComponent<RectTransform>();
			this.NameArr[2] =  referenceCollector.Get<GameObject>("Name2");
			this.BtnObjArr[3] = referenceCollector.Get<GameObject>("3").GetComponent<RectTransform>();
			this.CommonButtonArr[3] = referenceCollector.Get<GameObject>("CommonButton3").GetComponent<UIButton>();
			this.ClickedButtonArr[3] = referenceCollector.Get<GameObject>("ClickedButton3").GetComponent<RectTransform>();
			this.ImageArr[3] = referenceCollector.Get<GameObject>("Image3").GetComponent<RectTransform>();
			this.NameArr[3] =  referenceCollector.Get<GameObject>("Name3");
			this.BtnObjArr[4] = referenceCollector.Get<GameObject>("4").GetComponent<RectTransform>();
			this.CommonButtonArr[4] = referenceCollector.Get<GameObject>("CommonButton4").GetComponent<UIButton>();
			this.ClickedButtonArr[4] = referenceCollector.Get<GameObject>("ClickedButton4").GetComponent<RectTransform>();
			this.ImageArr[4] = referenceCollector.Get<GameObject>("Image4").GetComponent<RectTransform>();
			this.NameArr[4] =  referenceCollector.Get<GameObject>("Name4");
			}
    }
}
