// Stand-in for the host's services (no engine, no network here): ads, analytics, camera move, chariot cooldown; the ads record what they were asked.
using System;
using System.Collections.Generic;

namespace ETModel
{
	public enum AdPlace
	{
		Treasurebox = 1,
		Quartermaster = 2,
	}

	// Shows no ad: the reward comes when the host calls Game.Hotfix.AdCallBack().
	public static class AdMgr
	{
		public static readonly List<(string Id, string Name, int Place, string Source)> Requests = new List<(string, string, int, string)>();

		public static void RewardShow(string id, string name, int place, string source) => Requests.Add((id, name, place, source));
		public static void ClearAdsCallBack() => Game.Hotfix.ClearAdCallBack?.Invoke();
	}

	public static class DataRangersMgr
	{
		public static void SetButtonClickEventTrack(string button)
		{
		}

		public static void SetShopEventTrack(string goods, int count)
		{
		}
	}

	public class CameraControl
	{
		public static CameraControl CameraMoveInstance { get; } = new CameraControl();

		public void OnStartBattle(Action callback) => callback?.Invoke();
	}

	public static class ChariotLevelMgr
	{
		public static long CdEndTime;

		public static long GetRemaindTime => Math.Max(0, (CdEndTime - TimeHelper.UnbiasedTimeNow()) / 1000);
		public static bool CheckIsCanPlay() => GetRemaindTime <= 0;
	}
}
