/*
 * Caches the widgets of one daily charge store entry from a ReferenceCollector, for the store code
 * that fills in its prices, promotion, timer and rewards. Init must run before any field is read.
 * Most keys match the field names, but add2 and add3 read Add2 and Add3, Slot reads slot, and Name
 * reads NameText. Renaming a prefab object means changing the matching string here.
 */
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    /// <summary>
    /// ChargeDaily.prefab
    /// 自动生成代码请勿修改！
    /// </summary>
    public class UIStoreChargeDailyBind
    {
	    /// <summary>
	    /// add2, add3 and Item1 to Item3 are kept as bare GameObjects, so code can show or hide
	    /// them without a component lookup.
	    /// </summary>
	    public GameObject add2;    //UnityEngine.GameObject
	    public GameObject add3;    //UnityEngine.GameObject
	    public GameObject Item1;    //UnityEngine.GameObject
	    public GameObject Item2;    //UnityEngine.GameObject
	    public GameObject Item3;    //UnityEngine.GameObject
	    public UIText GoldCostText;    //UnityEngine.UI.Text
	    public UIText GoldCostTextLast;    //UnityEngine.UI.Text
	    public UIText PromotionText;    //UnityEngine.UI.Text
	    public GameObject PromotionIcon;    //UnityEngine.GameObject
	    public UIText Refresh;    //UnityEngine.UI.Text
	    public UIText Name;    //UnityEngine.UI.Text
	    public UIButton GoldButton;    //ET.UIButton
	    public UIText RemainTimeText;    //UnityEngine.UI.Text
	    public UIImage Bg;    //ET.UIImage
	    public GameObject SlotItem;    //UnityEngine.GameObject
	    public GameObject Slot;
	    public UIButton DetailButton;   //ET.UIButton

        public void Init(ReferenceCollector referenceCollector)
        {
	        this.Bg = referenceCollector.Get<GameObject>("Bg").GetComponent<UIImage>();
	        this.add2 = referenceCollector.Get<GameObject>("Add2");
	        this.add3 = referenceCollector.Get<GameObject>("Add3");
	        this.Item1 = referenceCollector.Get<GameObject>("Item1");
	        this.Item2 = referenceCollector.Get<GameObject>("Item2");
	        this.Item3 = referenceCollector.Get<GameObject>("Item3");
	        // SlotItem and Slot are looked up separately, from the keys SlotItem and slot, whose
	        // case differs.
	        this.SlotItem = referenceCollector.Get<GameObject>("SlotItem");
	        this.Slot= referenceCollector.Get<GameObject>("slot");
	        this.GoldCostText = referenceCollector.Get<GameObject>("GoldCostText").GetComponent<UIText>();
	        this.GoldCostTextLast = referenceCollector.Get<GameObject>("GoldCostTextLast").GetComponent<UIText>();
	        this.PromotionText = referenceCollector.Get<GameObject>("PromotionText").GetComponent<UIText>();
	        this.PromotionIcon = referenceCollector.Get<GameObject>("PromotionIcon");
	        this.Refresh = referenceCollector.Get<GameObject>("Refresh").GetComponent<UIText>();
	        this.Name = referenceCollector.Get<GameObject>("NameText").GetComponent<UIText>();
	        this.GoldButton = referenceCollector.Get<GameObject>("GoldButton").GetComponent<UIButton>();
	        this.RemainTimeText = referenceCollector.Get<GameObject>("RemainTimeText").GetComponent<UIText>();
	        this.DetailButton = referenceCollector.Get<GameObject>("DetailButton").GetComponent<UIButton>();
        }
    }
}
