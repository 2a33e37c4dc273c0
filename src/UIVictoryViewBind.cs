/*
 * Reads the same keys as UIFailerViewBind plus NextBtn. Each field is filled from the prefab's
 * ReferenceCollector under a key equal to its name. Buttons, texts and images then take their
 * UIButton, UIText or UIImage component, and the Dollar fields keep the bare GameObject. Every
 * field is null until Init runs, and each of the five arrays holds three nulls until then.
 */
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    /// <summary>
    /// VictoryView.prefab
    /// The star and task arrays are read from the keys "StartShow1".."StartShow3", "StartHide1"..,
    /// "ImageShow1".., "ImageHide1".. and "TaskText1"..; index i uses the key ending in i + 1.
    /// </summary>
    public class UIVictoryViewBind
    {
        public UIButton HomeBtn;    //ET.UIButton
        public UIButton ReplayBtn;    //ET.UIButton
        public UIButton NextBtn;    //ET.UIButton
        public UIButton ContinueBtn;    //ET.UIButton
        public UIText SectionText;    //ETModel.UIText
        public UIText LvText;    //ETModel.UIText
        public UIText ExpAddText;    //ETModel.UIText
        public UIText Item1Count1;    //ETModel.UIText
        public UIImage ExpImage1;    //ETModel.UIImage
        public UIImage ExpImage2;    //ETModel.UIImage
        public GameObject Item2Dollar;    //UnityEngine.GameObject
        public GameObject Item3Dollar;    //UnityEngine.GameObject
        /// <summary>
        /// The array length of 3 matches the loop bound in Init; changing one means changing the
        /// other.
        /// </summary>
        public GameObject[] StartShow = new GameObject[3];
        public GameObject[] StartHide = new GameObject[3];
        public GameObject[] ImageShow = new GameObject[3];
        public GameObject[] ImageHide = new GameObject[3];
        public UIText[] TaskText = new UIText[3];

        public void Init(ReferenceCollector referenceCollector)
        {
            this.HomeBtn = referenceCollector.Get<GameObject>("HomeBtn").GetComponent<UIButton>();
            this.ReplayBtn = referenceCollector.Get<GameObject>("ReplayBtn").GetComponent<UIButton>();
            // NextBtn is the one button this view reads that the failure view does not.
            this.NextBtn = referenceCollector.Get<GameObject>("NextBtn").GetComponent<UIButton>();
            this.ContinueBtn = referenceCollector.Get<GameObject>("ContinueBtn").GetComponent<UIButton>();
            this.SectionText = referenceCollector.Get<GameObject>("SectionText").GetComponent<UIText>();
            this.LvText = referenceCollector.Get<GameObject>("LvText").GetComponent<UIText>();
            this.ExpAddText = referenceCollector.Get<GameObject>("ExpAddText").GetComponent<UIText>();
            this.Item1Count1 = referenceCollector.Get<GameObject>("Item1Count1").GetComponent<UIText>();
            // Unity's GetComponent gives null when the object lacks a UIImage, leaving that field
            // null.
            this.ExpImage1 = referenceCollector.Get<GameObject>("ExpImage1").GetComponent<UIImage>();
            this.ExpImage2 = referenceCollector.Get<GameObject>("ExpImage2").GetComponent<UIImage>();
            // Item2Dollar and Item3Dollar are kept as GameObjects, with no component taken.
            this.Item2Dollar = referenceCollector.Get<GameObject>("Item2Dollar");
            this.Item3Dollar = referenceCollector.Get<GameObject>("Item3Dollar");
            // The bound 3 matches the array lengths; for example, i = 2 reads StartShow3,
            // StartHide3, ImageShow3, ImageHide3 and TaskText3, and a fourth key would never be
            // read.
            for (int i = 0; i < 3; i++)
            {
                this.StartShow[i] = referenceCollector.Get<GameObject>("StartShow" + (i + 1));
                this.StartHide[i] = referenceCollector.Get<GameObject>("StartHide" + (i + 1));
                this.ImageShow[i] = referenceCollector.Get<GameObject>("ImageShow" + (i + 1));
                this.ImageHide[i] = referenceCollector.Get<GameObject>("ImageHide" + (i + 1));
                // Only TaskText entries take a component; the other four arrays keep the
                // GameObjects themselves.
                this.TaskText[i] = referenceCollector.Get<GameObject>("TaskText" + (i + 1)).GetComponent<UIText>();
            }
        }
    }
}
