// Stand-in for the host's model units (no engine here): gun and character holders, gun loading, animator enums, fashion data.
using System;
using UnityEngine;

namespace ETModel
{
	public static class ThirdPersonController
	{
		public enum EAnimatorParam
		{
			switchNormaGunIndex,
		}
	}

	public static class ThirdPersonParam
	{
		public enum EShootGunType
		{
			None,
			chongfen1,
			chongfen2,
			chongfen3,
			chongfen4,
			chongfen5,
			TongYong1,
			TongYong2,
			TongYong3,
			TongYong4,
			TongYong5,
			BiFuQiang,
			ShoulQiang,
			CBoss,
			ABoss,
		}

		public enum EMoveStyle
		{
			徒手,
			冲锋枪,
			通用枪,
			毕复枪,
			狄奥多喜,
			穆尔塔吉尔,
			抽卡枪,
			指南针均匀移动,
		}
	}

	public class Gun
	{
		public GameObject GameObject;
		public Transform TransForm;
	}

	public class Character
	{
		public GameObject GameObject;
		public Transform TransForm;
	}

	// Gun models are the prefabs named by GunBattleConfig (Model, or TryUseMode for a trial display).
	public static class GunFactory
	{
		public static void CreateGun(int gunId, bool isUI, Action<Gun> callback)
		{
			var config = ETHotfix.ConfigUtility.TryGet<ETHotfix.GunBattleConfig>(gunId);
			if (config == null)
			{
				callback(null);
				return;
			}
			Game.Scene.GetComponent<ResourcesComponent>().GetAsset(config.Model, o =>
			{
				var go = (GameObject)UnityEngine.Object.Instantiate(o);
				callback(new Gun { GameObject = go, TransForm = go.transform });
			});
		}

		public static void LoadUIModel(Transform parent, int gunId, Action<GameObject> callback, bool isTry)
		{
			var config = ETHotfix.ConfigUtility.TryGet<ETHotfix.GunBattleConfig>(gunId);
			if (config == null)
			{
				callback(null);
				return;
			}
			string path = isTry && !string.IsNullOrEmpty(config.TryUseMode) ? config.TryUseMode : config.Model;
			Game.Scene.GetComponent<ResourcesComponent>().GetAsset(path, o => callback((GameObject)UnityEngine.Object.Instantiate(o, parent)));
		}
	}

	public class FashionData
	{
		public int FashionId, FashionCapId, FashionBootsId, FashionOtherId;

		public FashionData(int fashionId, int fashionCapId)
		{
			this.FashionId = fashionId;
			this.FashionCapId = fashionCapId;
		}
	}
}
