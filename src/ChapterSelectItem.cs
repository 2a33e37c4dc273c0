/*
 * Drives one chapter card on a chapter-select screen. It binds the card's UI through
 * ChapterSelectItemBind, fills it from a ChapterConfig and the player's star total, and keeps a
 * caller-supplied list of LevelSelectItem rows in step with the chapter's missions. UpdateData
 * reruns SetData and InitData but not InitMissionItems, so mission rows are refilled only when the
 * card is clicked and UpdateMissionItems runs. Lock, cooldown and pass state are read from the
 * game-wide managers each time and are not stored here. Clicks report the chapter id to the owner
 * through the callback passed to the constructor.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using ETModel;
using UnityEngine;

namespace ETHotfix
{
	public class ChapterSelectItem
	{
		/// <summary>
		/// Set from the config Id in SetData. It is also the value passed to the click callback and
		/// used for the unlock lookups.
		/// </summary>
		public int ChapterId;
		private ReferenceCollector _rc;
		private ChapterConfig _chapterConfig;
		/// <summary>
		/// Supplied by the caller. This class appends rows to it and toggles their visibility, but
		/// never removes any.
		/// </summary>
		private List<LevelSelectItem> _selectLevelList;
		private bool _state;
		private int _starsSum;
		/// <summary>
		/// True when the latest map click selected a card whose choose box was hidden. It gates the
		/// click tracking events.
		/// </summary>
		private bool _isChange;
		private ChapterSelectItemBind _bind;
		private Action<int> _mapStateAction;

		/// <summary>
		/// True while the account level is below the chapter's UnlockNeedLevel, for example when 10
		/// is needed at level 8.
		/// </summary>
		public bool IsAccountLvLimit =>
			_chapterConfig.UnlockNeedLevel > ETModel.Game.AccountMgr.GetLevel();

		public bool HasCDTime => _chapterConfig.HasCDTime == 1;
		/// <summary>
		/// Only chapter 0 can be in cooldown. It counts as in cooldown while
		/// ChariotLevelMgr.CheckIsCanPlay returns false.
		/// </summary>
		public bool IsInCD => ChapterId == 0 && !ChariotLevelMgr.CheckIsCanPlay();


		/// <summary>
		/// Tween targets for ZoomIn and ZoomOut. The x and y axes are scaled and z is set to 0.
		/// </summary>
		private Vector3 _zoomIn = new Vector3(1.1f, 1.1f, 0);
		private Vector3 _zoomOut = new Vector3(0.9f, 0.9f, 0);
		
		private const float scaleDuration = 0.2f;

		/// <summary>
		/// The order is fixed: SetData must set _chapterConfig before Init binds the UI, and the
		/// bind must exist before InitData and InitMissionItems read it.
		/// </summary>
		public ChapterSelectItem(ReferenceCollector referenceCollector, ChapterConfig config, int starsSum,
			List<LevelSelectItem> selectLevelList, Action<int> action)
		{
			_selectLevelList = selectLevelList;
			_rc = referenceCollector;
			_mapStateAction = action;
			SetData(config, starsSum);
			Init();
			InitData();
			InitMissionItems();
		}

		private void Init()
		{
			_bind = new ChapterSelectItemBind();
			_bind.Init(_rc);
			// Each button's listeners are cleared before its handler is added, so running Init
			// again does not stack handlers.
			_bind.MapImageButton.onClick.RemoveAllListeners();
			ActionHelper.Add(_bind.MapImageButton.onClick, OnMapImageButtonClicked);
			_bind.LockButton.onClick.RemoveAllListeners();
			ActionHelper.Add(_bind.LockButton.onClick, OnLockButtonClicked);
			_bind.ADButton.onClick.RemoveAllListeners();
			ActionHelper.Add(_bind.ADButton.onClick, OnADButtonClicked);
			ActionHelper.Add(_bind.CDButton.onClick, OnCDButtonClicked);
		}

		/// <summary>
		/// Refresh path for an existing card. The header, lock and pass state are redrawn, but the
		/// mission rows wait for the next click.
		/// </summary>
		public void UpdateData(ChapterConfig config, int starsSum)
		{
			SetData(config, starsSum);
			InitData();
		}

		public void SetChooseBox(bool bo)
		{
			_bind.ChooseBox.gameObject.SetActiveSafe(bo);
		}

		public void UpdateLanguageText()
		{
			_bind.MapName.text = G.R(_chapterConfig.Name);
		}

		private void SetData(ChapterConfig config, int starsSum)
		{
			_chapterConfig = config;
			ChapterId = (int) config.Id;
			_starsSum = starsSum;
		}

		private void InitData()
		{
			// Every refresh starts the card at the zoomed-out scale, so a card that was zoomed in
			// shrinks back.
			ZoomOut();
			UpdateLanguageText();
			UIUtility.SetSprite(_bind.MapImage, EImagePath.PlanetMap, this._chapterConfig.IconPath);

			// The pass icon shows only when the chapter has more than one mission,
			// CheckPassChapterMissions returns true, and the star count is at least StarCount. For
			// example, 4 missions all passed with 25 of 30 stars keeps it hidden.
			_bind.PassIcon.SetActiveSafe((_chapterConfig.MissionIds.Length > 1 && ETModel.Game.ChapterUnlockMgr.CheckPassChapterMissions((int) _chapterConfig.Id)) && !(ETModel.Game.ChallengeDataMgr.GetStarCount() < _chapterConfig.StarCount));

			RefreshUnlock();
		}

		public void ZoomIn()
		{
			// Tweens the card root to 1.1 scale over 0.2 seconds; ZoomOut tweens to 0.9 the same
			// way.
			_rc.gameObject.transform.DOScale(_zoomIn, scaleDuration).SetEase(Ease.Flash);
		}

		public void ZoomOut()
		{
			_rc.gameObject.transform.DOScale(_zoomOut, scaleDuration).SetEase(Ease.Flash);
		}
		/// <summary>
		/// 点击关卡的锁
		/// </summary>
		private void OnLockButtonClicked()
		{
			if (_chapterConfig.IsOpen == 1)
			{
				//如果是距离下一章解锁还差少量星星情况
				//弹tips还需要x星解锁下一章节
				if (ETModel.Game.ChapterUnlockMgr.CheckIsNearLockChapterId((int) _chapterConfig.Id)&&
				    ETModel.Game.ChallengeDataMgr.GetStarCount() < _chapterConfig.StarCount)
				{
					// The tip shows current over required stars, for example 25/30.
					UIMissionLockTipView.ShowTips(
						$"{ETModel.Game.ChallengeDataMgr.GetStarCount()}/{_chapterConfig.StarCount}");
				}
				else
				{
					// Otherwise the lock is explained by the account level, or, failing that, by
					// the previous chapter.
					if (IsAccountLvLimit)
					{
						UITipView.ShowTips(G.R("等级不足"),true,2);
					}
					else
					{
						UITipView.ShowTips(G.R("需要完成前一章节"),true,2);
					}
				}
			}
			else
			{
				// An IsOpen value other than 1 marks a chapter that is not available yet.
				UITipView.ShowTips(G.R("敬请期待"),true,2);
			}	
			
		}

		private void OnCDButtonClicked()
		{
			UITipView.ShowTips(G.R("车辆维修中，请等待"),true,2);
		}

		private void OnADButtonClicked()
		{
		}

		/// <summary>
		/// 点击章节事件
		/// </summary>
		private void OnMapImageButtonClicked()
		{
			// Records whether this click newly selects the card, before the box is forced on
			// below.
			if (_bind.ChooseBox.gameObject.activeSelf == false)
			{
				_isChange = true;
			}
			else
			{
				_isChange = false;
			}

			// The owner is told first; then this card's box is shown and its mission rows are
			// rebuilt.
			_mapStateAction?.Invoke(ChapterId);

			_bind.ChooseBox.gameObject.SetActiveSafe(true);
			UpdateMissionItems();
			
			// A repeat click on an already chosen card still refreshes the rows but sends no
			// tracking event.
			if(_isChange == false)
				return;
			
			// The tracking event depends on which overlay is showing: the AD button first,
			// otherwise an unlocked card whose mask is hidden. A locked card without the AD button
			// sends nothing.
			if (_bind.ADButton.gameObject.activeSelf)
			{
				DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.keshiwanzhangjietubiao.ToString());
			}
			else if(_bind.Mask.activeSelf == false)
			{
				DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.yijiesuozhangjietubiao.ToString());
			}
		}

		/// <summary>
		/// 初始化站点item
		/// </summary>
		private void InitMissionItems()
		{
			// Reuses existing rows by index and instantiates new rows from SelectLevelItem under
			// LvContent only past the end of the list. For example, 3 rows and 5 missions reuse 3
			// rows and create 2.
			for (int i = 0; i < this._chapterConfig.MissionIds.Length; i++)
			{
				MissionConfig missionConfig = ConfigUtility.TryGet<MissionConfig>(this._chapterConfig.MissionIds[i]);

				if (i < _selectLevelList.Count)
				{
					_selectLevelList[i].InitData(missionConfig, _chapterConfig, _state, _starsSum, i);
					_selectLevelList[i].SetItemObjActive(true);
				}
				else
				{
					GameObject missionObj = UnityEngine.Object.Instantiate(_bind.SelectLevelItem, _bind.LvContent, false);
					LevelSelectItem item = new LevelSelectItem(missionObj.GetComponent<ReferenceCollector>(),
						missionConfig, _chapterConfig, _state, _starsSum, i);
					_selectLevelList.Add(item);
					missionObj.SetActiveSafe(true);
				}
			}
		}
		
		private void UpdateMissionItems()
		{
			// This assumes InitMissionItems already grew the list to at least MissionIds.Length, or
			// the index throws.
			for (int i = 0; i < this._chapterConfig.MissionIds.Length; i++)
			{
				MissionConfig missionConfig = ConfigUtility.TryGet<MissionConfig>(this._chapterConfig.MissionIds[i]);
				_selectLevelList[i].InitData(missionConfig, _chapterConfig, _state, _starsSum, i);
				_selectLevelList[i].SetItemObjActive(true);
			}

			// Rows beyond this chapter's mission count stay in the list but are hidden. For
			// example, 5 rows for 3 missions hides rows 3 and 4.
			if (_chapterConfig.MissionIds.Length < _selectLevelList.Count)
			{
				int count = _chapterConfig.MissionIds.Length;
				for (int i = count; i < _selectLevelList.Count; i++)
				{
					_selectLevelList[i].SetItemObjActive(false);
				}
			}

			// Falls back to row 0 when no row reports IsSelected.
			int index = 0;
			//如果是进入当前章节，则需要选中正在打的那关，否则定位到当前章节能进的最远的一关，不一定真是最新最大的
			if (ETModel.Game.ChapterUnlockMgr.CurSelectedChapter == _chapterConfig.Id)
			{
				for (int i = 0; i < _selectLevelList.Count; i++)
				{
					if (_selectLevelList[i].IsSelected)
					{
						index = i;
						break;
					}
				}
			}
			else
			{
				index = NewestMissionIndex();
			}
			_selectLevelList[index].LocateToThis(index);
		}

		//找当前章节最新站点的index
		private int NewestMissionIndex()
		{
			// Walks the missions in order and stops at the first one that cannot be entered,
			// returning the last enterable index. For example, enterable missions 0 and 1 followed
			// by a locked mission 2 give 1, and a locked first mission gives 0.
			var index = 0;
			var cur = 0;

			while (cur < _chapterConfig.MissionIds.Length)
			{
				if (ETModel.Game.ChapterUnlockMgr.CanEnterMission(this._chapterConfig.MissionIds[cur]))
				{
					index = cur;
				}
				else
				{
					break;
				}
				cur ++;
			}

			return index;
		}

		public void RefreshUnlock()
		{
			// A locked chapter shows either its level requirement with the star widgets hidden, or
			// the star ratio of _starsSum over StarCount. An unlocked chapter leaves the condition
			// text as it was.
			var isUnlock = ETModel.Game.ChapterUnlockMgr.ChapterIsUnlock(ChapterId);
			var canAD = false;
			if (!isUnlock)
			{
				if (IsAccountLvLimit)
				{
					_bind.Condition.text = G.R("解锁等级") + string.Format(" {0}",_chapterConfig.UnlockNeedLevel);
					ToggleCondition(false);
				}
				else
				{
					_bind.Condition.text = G.R("解锁条件");
					_bind.CurStarText.text = this._starsSum.ToString();
					_bind.SumStarText.text = this._chapterConfig.StarCount.ToString();
					ToggleCondition(true);
				}
			}
			// The mask covers locked cards. ConditionObj depends only on IsOpen, not on the lock
			// state.
			_bind.Mask.SetActiveSafe(!isUnlock);
			_bind.ADButton.gameObject.SetActiveSafe(canAD);
			
			_bind.ConditionObj.SetActiveSafe(_chapterConfig.IsOpen == 1);
		}
		
		/// <summary>
		/// Shows or hides the four star-ratio widgets together.
		/// </summary>
		private void ToggleCondition(bool toggle)
		{
			_bind.CurStarText.gameObject.SetActive(toggle);
			_bind.SumStarText.gameObject.SetActive(toggle);
			_bind.Star.SetActive(toggle);
			_bind.Division.SetActive(toggle);
		}

		/// <summary>
		/// When turned on, the lock shows only if IsInCD holds. The timer then counts down the
		/// remaining time, cast to int, and calls EndCD when it finishes.
		/// </summary>
		public void ToggleCDMask(bool isOn)
		{
			if (isOn)
			{
				var isInCD = IsInCD;
				_bind.CDLock.SetActiveSafe(isInCD);
				if (isInCD)
				{
					_bind.UICDTimerDisplay.InitTime((int) ChariotLevelMgr.GetRemaindTime, EndCD);
				}
			}
			else
				_bind.CDLock.SetActiveSafe(false);
		}

		public void EndCD()
		{
			_bind.CDLock.SetActiveSafe(false);
			// Requires UIMainInterfaceView to be loaded and cached as a Single view, since it is
			// told here that this card's cooldown has ended.
			UIMainInterfaceView tempMainView = Game.Scene.GetComponent<UIMgrComponent>().TryGetSingleView<UIMainInterfaceView>() as UIMainInterfaceView;
			tempMainView.OnCDFinish(this);
		}

		/// <summary>
		/// Queries ChapterUnlockMgr on every call instead of reading a cached flag.
		/// </summary>
		public bool IsUnlock()
		{
			return ETModel.Game.ChapterUnlockMgr.ChapterIsUnlock(ChapterId);
		}
	}
}
