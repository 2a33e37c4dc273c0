/*
 * Caches the weapon library view's nodes from a ReferenceCollector. These are five gun-type tab
 * buttons with their backgrounds and red points, five quality buttons in plain and open forms, the
 * list content and item template, a close button and a tip. The constructor calls Init at once, so
 * all fields are set when it returns.
 */
using UnityEngine;
using UnityEngine.UI;
using ETModel;
using System.Collections.Generic;
namespace ETHotfix
{
	public class UIWeaponsLibraryViewBind
	{
		private ReferenceCollector _rc;

		public UIButton SubmachineButton;
		public UIButton LMGButton;
		public UIButton RifleButton;
		public UIButton PistolButton;
		public UIButton SpecialButton;
		/// <summary>
		/// Indexed 0 Submachine, 1 LMG, 2 Rifle, 3 Special, 4 Pistol, which is not the order of the
		/// tab button fields above (Pistol comes before Special there).
		/// </summary>
		public GameObject[] BgButtonsArr  = new GameObject[5];
		public Transform Content;
		public GameObject GunItem;
		public UIButton CloseButton;
		/// <summary>
		/// QualityOpenArr and ButtonsOpenArr read the same five nodes, one as GameObjects and one
		/// as their UIButton components. Indexes 0 to 4 run White, Green, Blue, Purple, Orange, and
		/// ButtonsArr follows the same order.
		/// </summary>
		public GameObject[] QualityOpenArr  = new GameObject[5];
		public UIButton[] ButtonsOpenArr  = new UIButton[5];
		public UIButton[] ButtonsArr  = new UIButton[5];
		public GameObject Tiptext;
		/// <summary>
		/// Keyed by ShowGunType; the LWG key maps to the node named LMGRedpoint.
		/// </summary>
		public Dictionary<ShowGunType, GameObject> RedpointDic;


		public UIWeaponsLibraryViewBind(ReferenceCollector referenceCollector)
		{
			_rc = referenceCollector;
            this.Init();
		}

		public void Init()
		{
			SubmachineButton = _rc.Get<GameObject>("SubmachineButton").GetComponent<UIButton>();
			LMGButton = _rc.Get<GameObject>("LMGButton").GetComponent<UIButton>();
			RifleButton = _rc.Get<GameObject>("RifleButton").GetComponent<UIButton>();
			PistolButton = _rc.Get<GameObject>("PistolButton").GetComponent<UIButton>();
			SpecialButton = _rc.Get<GameObject>("SpecialButton").GetComponent<UIButton>();
			BgButtonsArr[0] = _rc.Get<GameObject>("SubmachineBg");
			BgButtonsArr[1] = _rc.Get<GameObject>("LMGBg");
			BgButtonsArr[2] = _rc.Get<GameObject>("RifleBg");
			BgButtonsArr[3] = _rc.Get<GameObject>("SpecialBg");
			BgButtonsArr[4] = _rc.Get<GameObject>("PistolBg");
			Content = _rc.Get<GameObject>("Content").transform;
			GunItem = _rc.Get<GameObject>("GunItem");
			CloseButton = _rc.Get<GameObject>("CloseButton").GetComponent<UIButton>();
			QualityOpenArr[0] = _rc.Get<GameObject>("WhiteOpen");
			QualityOpenArr[1] = _rc.Get<GameObject>("GreenOpen");
			QualityOpenArr[2] = _rc.Get<GameObject>("BlueOpen");
			QualityOpenArr[3] = _rc.Get<GameObject>("PurpleOpen");
			QualityOpenArr[4] = _rc.Get<GameObject>("OrangeOpen");
			ButtonsOpenArr[0] = _rc.Get<GameObject>("WhiteOpen").GetComponent<UIButton>();
			ButtonsOpenArr[1] = _rc.Get<GameObject>("GreenOpen").GetComponent<UIButton>();
			ButtonsOpenArr[2] = _rc.Get<GameObject>("BlueOpen").GetComponent<UIButton>();
			ButtonsOpenArr[3] = _rc.Get<GameObject>("PurpleOpen").GetComponent<UIButton>();
			ButtonsOpenArr[4] = _rc.Get<GameObject>("OrangeOpen").GetComponent<UIButton>();
			ButtonsArr[0] = _rc.Get<GameObject>("White").GetComponent<UIButton>();
			ButtonsArr[1] = _rc.Get<GameObject>("Green").GetComponent<UIButton>();
			ButtonsArr[2] = _rc.Get<GameObject>("Blue").GetComponent<UIButton>();
			ButtonsArr[3] = _rc.Get<GameObject>("Purple").GetComponent<UIButton>();
			ButtonsArr[4] = _rc.Get<GameObject>("Orange").GetComponent<UIButton>();
			Tiptext = _rc.Get<GameObject>("Tiptext");

			// A new dictionary is built on every Init call, so a reference to the old dictionary
			// kept elsewhere does not see the new entries.
			RedpointDic = new Dictionary<ShowGunType, GameObject>();
			RedpointDic[ShowGunType.Pistol] = _rc.Get<GameObject>("PistolRedpoint");
			RedpointDic[ShowGunType.Special] = _rc.Get<GameObject>("SpecialRedpoint");
			RedpointDic[ShowGunType.Rifle] = _rc.Get<GameObject>("RifleRedpoint");
			RedpointDic[ShowGunType.LWG] = _rc.Get<GameObject>("LMGRedpoint");
			RedpointDic[ShowGunType.Submachine] = _rc.Get<GameObject>("SubmachineRedpoint");
		}
	}
}
