/*
 * Caches the close button and the grid root of the sign-in panel from a ReferenceCollector.
 * CloseBtn comes from the key CloseButton and ItemGridRoot from the key Grid.
 */
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    /// <summary>
    /// SignIn.prefab
    /// 自动生成代码请勿修改！
    /// </summary>
    public class UISignInViewBind
    {
	    public UIButton CloseBtn;    //ET.UIButton
	    public GameObject ItemGridRoot;
        public void Init(ReferenceCollector reference)
        {
	        this.CloseBtn = reference.Get<GameObject>("CloseButton").GetComponent<UIButton>();
	        this.ItemGridRoot = reference.Get<GameObject>("Grid");
        }
    }
}
