/*
 * Looks up the teammates view's nodes in a ReferenceCollector by fixed key strings and caches them
 * in public fields. For text and button nodes it also takes the UIText or UIButton component. The
 * constructor stores the collector and calls Init at once, so every field is filled before the
 * object is returned. Calling Init again re-reads all fields from the same collector. Each of the
 * three numbered slots has a transform, a name text, a close button and a shadow.
 */
using UnityEngine;
using UnityEngine.UI;
using ETModel;
using UnityEngine.EventSystems;

namespace ETHotfix
{
	public class UITeammatesViewBind
	{
	    /// <summary>
	    /// Source of every lookup in Init; each key passed to Get must match a name registered on
	    /// this collector.
	    /// </summary>
	    private ReferenceCollector _rc;

		public Transform TmTrans1;
		public UIText TmName1Text;
		public Transform TmTrans2;
		public UIText TmName2Text;
		public Transform TmTrans3;
		public UIText TmName3Text;
		public Transform Content;
		public GameObject TeammateItem;
		public UIButton CloseButton;
		public UIButton TmClose1Button;
		public UIButton TmClose2Button;
		public UIButton TmClose3Button;
		public GameObject Shadow1;
		public GameObject Shadow2;
		public GameObject Shadow3;
		public GameObject LevelUpTips;
		public GameObject TipsRoot;
		public UITeammatesViewBind(ReferenceCollector referenceCollector)
		{
			_rc = referenceCollector;
            this.Init();
		}

		public void Init()
		{
			TmTrans1 = _rc.Get<GameObject>("TmTrans1").transform;
			TmName1Text = _rc.Get<GameObject>("TmName1Text").GetComponent<UIText>();
			TmTrans2 = _rc.Get<GameObject>("TmTrans2").transform;
			TmName2Text = _rc.Get<GameObject>("TmName2Text").GetComponent<UIText>();
			TmTrans3 = _rc.Get<GameObject>("TmTrans3").transform;
			TmName3Text = _rc.Get<GameObject>("TmName3Text").GetComponent<UIText>();
			Content = _rc.Get<GameObject>("Content").transform;
			TeammateItem = _rc.Get<GameObject>("TeammateItem");
			CloseButton = _rc.Get<GameObject>("CloseButton").GetComponent<UIButton>();
			TmClose1Button = _rc.Get<GameObject>("TmClose1Button").GetComponent<UIButton>();
			TmClose2Button = _rc.Get<GameObject>("TmClose2Button").GetComponent<UIButton>();
			TmClose3Button = _rc.Get<GameObject>("TmClose3Button").GetComponent<UIButton>();
			Shadow1 = _rc.Get<GameObject>("Shadow1");
			Shadow2 = _rc.Get<GameObject>("Shadow2");
			Shadow3 = _rc.Get<GameObject>("Shadow3");
			LevelUpTips = _rc.Get<GameObject>("LevelUpTips");
			TipsRoot = _rc.Get<GameObject>("TipsRoot");
		}
	}
}
