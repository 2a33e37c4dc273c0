/*
 * Looks up the YesBtn and NoBtn objects by key and keeps their UIButton components; both fields
 * stay null until Init runs.
 */
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    /// <summary>
    /// ExitTaskView.prefab
    /// </summary>
    public class UIExitTaskViewBind
    {
        public UIButton YesBtn;    //ET.UIButton
        public UIButton NoBtn;    //ET.UIButton

        public void Init(ReferenceCollector referenceCollector)
        {
            this.YesBtn = referenceCollector.Get<GameObject>("YesBtn").GetComponent<UIButton>();
            this.NoBtn = referenceCollector.Get<GameObject>("NoBtn").GetComponent<UIButton>();
        }
    }
}
