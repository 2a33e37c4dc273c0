/*
 * Looks up the background button, icon, name, description and level widgets by name as soon as it
 * is constructed, so every field is set when the constructor returns. It adds no listener to Bg,
 * and filling the widgets is left to the caller.
 */
using ETModel;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
    /// <summary>
    /// 队友技能介绍
    /// </summary>
    public class UITeamSkillDesViewBind
    {
        private ReferenceCollector _rc;
        
        public UIButton Bg;
        public ETModel.UIImage IconImage;
        public ETModel.UIText NameText;
        public ETModel.UIText DesText;
        public ETModel.UIText LVText;

        public UITeamSkillDesViewBind(ReferenceCollector referenceCollector)
        {
            _rc = referenceCollector;
            Init();
        }

        public void Init()
        {
            Bg = _rc.Get<GameObject>("Bg").GetComponent<UIButton>();
            IconImage = _rc.Get<GameObject>("IconImage").GetComponent<ETModel.UIImage>();
            NameText = _rc.Get<GameObject>("NameText").GetComponent<ETModel.UIText>();
            DesText = _rc.Get<GameObject>("DesText").GetComponent<ETModel.UIText>();
            LVText = _rc.Get<GameObject>("LVText").GetComponent<ETModel.UIText>();
        }
    }
}
