// Stand-in for the host's UI layer (no engine here): view info and enums, ReferenceCollector, UI components, tips that record their text.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ETModel
{
	public class UIInfo
	{
		public Type Type;
		public string ViewPath;
		public UILayer Layer;
		public UILoadType LoadType;
	}

	public enum UILayer
	{
		Mid,
		Hight,
		Top,
		Notify,
	}

	public enum UILoadType
	{
		Single,
		Resident,
	}

	public enum HotfixUIType
	{
		UIAccountUpgradeView,
		UISettingView,
		UIMainInterfaceView,
		UIAdvertisingBandView,
		UICultureJumpView,
		UIAdvertisingMoneyView,
		UINewChapterUnlockView,
		UIChapterCantUnlockView,
		UICommonRewardItemView,
		UIChargeRewardItemView,
		UIADRewardItemView,
	}

	// Holds its named descendants by name: the lookup is by name, so it also works on Instantiate'd copies.
	// A key it does not hold below itself refers to an object of the enclosing collector (an item's link to its view's slots, or to itself).
	public class ReferenceCollector : MonoBehaviour
	{
		public T Get<T>(string key) where T : class
		{
			GameObject go = Find(this.transform, key) ?? (this.transform.parent?.GetComponentInParent<ReferenceCollector>() is ReferenceCollector outer ? Find(outer.transform, key) : null);
			if (go == null)
			{
				return null;
			}
			return typeof(T).IsAssignableFrom(typeof(GameObject)) ? go as T : go.GetComponent(typeof(T)) as T;
		}

		internal static GameObject Find(Transform parent, string name)
		{
			foreach (Transform child in parent)
			{
				if (child.name == name)
				{
					return child.gameObject;
				}
				GameObject found = Find(child, name);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}

	public class UIText : Text
	{
	}

	public class UIButton : Button
	{
		public bool isEnable { get => this.interactable; set => this.interactable = value; }
	}

	public class UIImage : Image
	{
		public RectTransform RectTransform => (RectTransform)this.transform;
		public float Width { get => this.RectTransform.sizeDelta.x; set => this.RectTransform.sizeDelta = new Vector2(value, this.Height); }
		public float Height { get => this.RectTransform.sizeDelta.y; set => this.RectTransform.sizeDelta = new Vector2(this.Width, value); }
	}

	public class UIMaskScrollModel : MonoBehaviour
	{
		public void Set()
		{
		}
	}

	public class UICenterOnChild : MonoBehaviour
	{
		public void InitUI(bool twoItems)
		{
		}
	}

	// Plain stand-in of a scale tween: the end scale is set at once.
	public static class ScaleEffect
	{
		public static void SetScale(GameObject go, float time, Vector3 scale) => go.transform.localScale = scale;
	}

	public class UIImageEffectToggle : MonoBehaviour
	{
		public void ToggleEffect(bool on)
		{
		}
	}

	public class ModelEffectToggle : MonoBehaviour
	{
		public void Init(Renderer[] renderers)
		{
		}

		public void ToggleEffect(bool on)
		{
		}
	}

	public class UICDTimerDisplay : MonoBehaviour
	{
		public void InitTime(int seconds, Action onEnd)
		{
		}
	}

	// Slots are found by name among the model's descendants.
	public class CommonSlotBind : MonoBehaviour
	{
		private GameObject Slot(string name) => ReferenceCollector.Find(this.transform, name);

		public GameObject bodyCenter => Slot(nameof(bodyCenter));
		public GameObject bodyTop => Slot(nameof(bodyTop));
		public GameObject bodyFoot => Slot(nameof(bodyFoot));
		public GameObject bodyWeapon => Slot(nameof(bodyWeapon));
		public GameObject bodyWaistF => Slot(nameof(bodyWaistF));
		public GameObject bodyWaistB => Slot(nameof(bodyWaistB));
		public GameObject bodyBack => Slot(nameof(bodyBack));
		public GameObject Grenades => Slot(nameof(Grenades));
		public GameObject MainGunR => Slot(nameof(MainGunR));
		public GameObject MainGunL => Slot(nameof(MainGunL));
		public GameObject MainGunL1 => Slot(nameof(MainGunL1));
		public GameObject BodyGun1 => Slot(nameof(BodyGun1));
		public GameObject BodyGun2 => Slot(nameof(BodyGun2));
		public GameObject BodyGun3 => Slot(nameof(BodyGun3));
		public GameObject BodyGun4 => Slot(nameof(BodyGun4));
		public GameObject Muzzle_Sword => Slot(nameof(Muzzle_Sword));
		public GameObject LeftHand => Slot(nameof(LeftHand));
		public GameObject RightHand => Slot(nameof(RightHand));
		public GameObject AimRoot => Slot(nameof(AimRoot));
		public GameObject CheckEnemyRoot => Slot(nameof(CheckEnemyRoot));
	}

	public static class UITipView
	{
		public static string LastTip;

		public static void ShowTips(string tip, bool fade = false, float time = 2f)
		{
			LastTip = tip;
		}
	}

	public static class UIMissionLockTipView
	{
		public static string LastTip;

		public static void ShowTips(string tip) => LastTip = tip;
	}

	public class UIMgrComponent
	{
		// Nothing here queues an auto-resolve popup, so none is ever waiting to show.
		public bool OnTryShowAutoResolve() => false;

		public void CheckIsMaskAllUI()
		{
		}
	}
}
