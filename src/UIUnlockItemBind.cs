/*
 * Binds an unlock-list item in its constructor by fetching an image, a name text and a goto button
 * from a ReferenceCollector; the image comes from the node keyed UnlockItem.
 */
using UnityEngine;
using ETModel;
using UnityEngine.EventSystems;

namespace ETHotfix
{
	public class UIUnlockItemBind
	{
		public UIImage ItemImage;
		public UIText Name;
	    private ReferenceCollector _rc;

		public UIButton GotoBtn;
		public UIUnlockItemBind(ReferenceCollector referenceCollector)
		{
			_rc = referenceCollector;
            ItemImage = _rc.Get<GameObject>("UnlockItem").GetComponent<UIImage>();
			Name = _rc.Get<GameObject>("Name").GetComponent<UIText>();
			GotoBtn = referenceCollector.Get<GameObject>("GotoBtn").GetComponent<UIButton>();
		}
	}
}
