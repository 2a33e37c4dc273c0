/*
 * Init fills the fields from the prefab's ReferenceCollector, using a key equal to each field's
 * name. Buttons take their UIButton component and the two language texts their UIText. Item,
 * Bottom and BottomDrop stay bare GameObjects, and Content becomes a Transform. Every field is
 * null until Init runs, and both quality arrays start as three nulls.
 */
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    /// <summary>
    /// SettingView.prefab
    /// QualityObjs and QualityButtons are read from "QualityObj1".."QualityObj3" and
    /// "QualityButton1".."QualityButton3", in the order Low, Centre, High.
    /// </summary>
    public class UISettingViewBind
    {
        public UIButton Bg;    //ET.UIButton
        public UIButton MusicOpenButton;    //ET.UIButton
        public UIButton MusicCloseButton;    //ET.UIButton
        public UIButton SoundOpenButton;    //ET.UIButton
        public UIButton SoundCloseButton;    //ET.UIButton
        public UIButton ChooseLanButton;    //ET.UIButton
        public UIButton CloseChooseButton;    //ET.UIButton
        public UIButton LowOpenButton;    //ET.UIButton
        public UIButton CentreOpenButton;    //ET.UIButton
        public UIButton HighOpenButton;    //ET.UIButton
        /// <summary>
        /// Both arrays are filled in the same loop, so QualityObjs[i] and QualityButtons[i] belong
        /// to the same quality level.
        /// </summary>
        public GameObject[] QualityObjs = new GameObject[3];
        public GameObject[] QualityButtons = new GameObject[3];
        public GameObject Item;    //UnityEngine.GameObject
        public GameObject Bottom;    //UnityEngine.GameObject
        public GameObject BottomDrop;    //UnityEngine.GameObject
        public Transform Content;    //UnityEngine.Transform
        public UIText LanText;    //ETModel.UIText
        public UIText LanDropText;    //ETModel.UIText

        public void Init(ReferenceCollector referenceCollector)
        {
            this.Bg = referenceCollector.Get<GameObject>("Bg").GetComponent<UIButton>();
            this.MusicOpenButton = referenceCollector.Get<GameObject>("MusicOpenButton").GetComponent<UIButton>();
            this.MusicCloseButton = referenceCollector.Get<GameObject>("MusicCloseButton").GetComponent<UIButton>();
            this.SoundOpenButton = referenceCollector.Get<GameObject>("SoundOpenButton").GetComponent<UIButton>();
            this.SoundCloseButton = referenceCollector.Get<GameObject>("SoundCloseButton").GetComponent<UIButton>();
            this.ChooseLanButton = referenceCollector.Get<GameObject>("ChooseLanButton").GetComponent<UIButton>();
            this.CloseChooseButton = referenceCollector.Get<GameObject>("CloseChooseButton").GetComponent<UIButton>();
            // The Low, Centre and High open buttons are read under their own keys, separately from
            // the QualityButtons array.
            this.LowOpenButton = referenceCollector.Get<GameObject>("LowOpenButton").GetComponent<UIButton>();
            this.CentreOpenButton = referenceCollector.Get<GameObject>("CentreOpenButton").GetComponent<UIButton>();
            this.HighOpenButton = referenceCollector.Get<GameObject>("HighOpenButton").GetComponent<UIButton>();
            // The bound 3 matches both array lengths; for example, i = 1 reads QualityObj2 and
            // QualityButton2, the Centre entries.
            for (int i = 0; i < 3; i++)
            {
                this.QualityObjs[i] = referenceCollector.Get<GameObject>("QualityObj" + (i + 1));
                this.QualityButtons[i] = referenceCollector.Get<GameObject>("QualityButton" + (i + 1));
            }
            // Item, Bottom and BottomDrop are kept as GameObjects, with no component taken.
            this.Item = referenceCollector.Get<GameObject>("Item");
            this.Bottom = referenceCollector.Get<GameObject>("Bottom");
            this.BottomDrop = referenceCollector.Get<GameObject>("BottomDrop");
            // Content is the only field stored as a Transform, taken from the object's transform
            // rather than through GetComponent.
            this.Content = referenceCollector.Get<GameObject>("Content").transform;
            this.LanText = referenceCollector.Get<GameObject>("LanText").GetComponent<UIText>();
            // Unity's GetComponent gives null if the looked-up object has no UIText, so that field
            // would be null.
            this.LanDropText = referenceCollector.Get<GameObject>("LanDropText").GetComponent<UIText>();
        }
    }
}
