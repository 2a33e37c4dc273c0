/*
 * Holds the references for an achievement display. All four fields stay null until Init is called
 * with a ReferenceCollector.
 */
namespace ETHotfix
{
    using ETModel;
    using UnityEngine;
    using UnityEngine.UI;

	public class UIAchivViewBind
	{
	    public UIImage AchiIcon;
		public UIImage RawImage;
		public Text AchiName;
		public Text AchiDes;

		public void Init(ReferenceCollector referenceCollector)
		{
			AchiIcon = referenceCollector.Get<GameObject>("achievement").GetComponent<UIImage>();
			// RawImage is filled from the "effect" object as a UIImage component.
			RawImage = referenceCollector.Get<GameObject>("effect").GetComponent<UIImage>();
			AchiName = referenceCollector.Get<GameObject>("name").GetComponent<Text>();
			AchiDes = referenceCollector.Get<GameObject>("des").GetComponent<Text>();
		}
	}
}
