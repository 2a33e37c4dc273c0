/*
 * Caches the widgets of one gold charge store entry from a ReferenceCollector. Init must run
 * before any field is used.
 */
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    /// <summary>
    /// ChargeGold.prefab
    /// 自动生成代码请勿修改！
    /// </summary>
    public class UIStoreChargeGoldBind
    {
	   public UIText DoubleText;    //UnityEngine.UI.Text
	    public GameObject FirstObj;    
	    public UIText GoldCount;    //UnityEngine.UI.Text
	    public UIText CostText;    //UnityEngine.UI.Text
	    public UIButton GoldButton;    //ET.UIButton
	    public UIImage IconImage;	//UIImage
	    public UIText Name;     //UIText

        public void Init(ReferenceCollector referenceCollector)
        {
	        this.DoubleText = referenceCollector.Get<GameObject>("DoubleText").GetComponent<UIText>();
	        // FirstObj comes from the key first, GoldCount from goldCount, and IconImage from
	        // IconImgae. The prefab object names must keep that exact spelling and case.
	        this.FirstObj = referenceCollector.Get<GameObject>("first");
	        this.GoldCount = referenceCollector.Get<GameObject>("goldCount").GetComponent<UIText>();
	        this.CostText = referenceCollector.Get<GameObject>("CostText").GetComponent<UIText>();
	        this.GoldButton = referenceCollector.Get<GameObject>("GoldButton").GetComponent<UIButton>();
	        this.IconImage = referenceCollector.Get<GameObject>("IconImgae").GetComponent<UIImage>();
	        this.Name = referenceCollector.Get<GameObject>("NameText").GetComponent<UIText>();
        }
    }
}
