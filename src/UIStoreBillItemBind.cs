/*
 * Binds one bill entry in the store. Init caches the name, remaining, image, cost button and cost
 * text widgets, then wires the cost button to OnBillCostButtonClicked. InitData resets the entry
 * to empty texts and a fixed sprite from the item image root.
 */
using ETModel;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
	/// <summary>
	/// 自动生成代码请勿修改！
	/// </summary>
	public class UIStoreBillItemBind
	{
		public int Index;
		public UIText BillNameText;  //UnityEngine.UI.Text
		public UIText RemainText;  //UnityEngine.UI.Text
		public UIImage BillImgae;   //ET.UIImage
		public UIButton BillCostButton;    //ET.UIButton
		public UIText BiilCostGoldText;  //UnityEngine.UI.Text
		public void Init(ReferenceCollector referenceCollector)
		{
			this.BillNameText = referenceCollector.Get<GameObject>("BillNameText").GetComponent<UIText>();
			this.RemainText = referenceCollector.Get<GameObject>("RemainText").GetComponent<UIText>();
			this.BillImgae = referenceCollector.Get<GameObject>("BillImgae").GetComponent<UIImage>();
			this.BillCostButton = referenceCollector.Get<GameObject>("BillCostButton").GetComponent<UIButton>();
			this.BiilCostGoldText = referenceCollector.Get<GameObject>("BiilCostGoldText").GetComponent<UIText>();
			// Removing the old listeners first keeps repeated Init calls from stacking handlers on
			// the same button.
			BillCostButton.onClick.RemoveAllListeners();
			ActionHelper.Add(BillCostButton.onClick, OnBillCostButtonClicked);
		}

		public void InitData()
		{
			this.BillNameText.text = "";
			this.RemainText.text = "";
			UIUtility.SetSprite(this.BillImgae,EImagePath.ItemRoot,"pause_ui_tc_ztjm_x1");
			BiilCostGoldText.text = "";
		}
		

		private void OnBillCostButtonClicked()
		{
			Debug.Log("OnBillCostButtonClicked");
		}

    }
}
