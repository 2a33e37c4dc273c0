/*
 * Shows a character level-up as a reel of six attribute items that spins, then stops on the rolled
 * attribute and shows its bonus. OnShow and the reroll button both call Init, which clears the
 * arrows and bonus texts, shows the old and new level and the old stats, and starts one spin per
 * LevelDataType entry. Update, driven by the update system in the companion file, moves every item
 * down by _moveSpeed each frame and wraps items past the bottom to just above the topmost one. At
 * each spin's end it snaps the reel to the rolled attribute. Both buttons are ignored while spins
 * remain.
 */
using UnityEngine;
using UnityEngine.UI;
using ETModel;

namespace ETHotfix
{
	[HideInHierarchy]
	public class UICharactersUpgradeView : UIViewBase
	{
		private UICharactersUpgradeViewBind _bind;

		/// <summary>
		/// Items that reach _endPosY (-347) are moved back up; _startPosY works out to 225.
		/// </summary>
		private const float _startPosY = 130 + 95;

		private const float _endPosY = - 610 + 263;

		/// <summary>
		/// Each spin runs from this value down to -1, so one spin lasts about 4.65 seconds.
		/// </summary>
		private float _interval = 3.65f;

		private float _moveSpeed = 0.001f;

		//动画是否开始
		private bool _startAnimation = false;

		private int[] _sortArr = new int[6];

		//排序索引
		private int[] _sortIndex0 = new[] { 0, 1, 2, 3, 4, 5 };

		/// <summary>
		/// Each array is the order 0..5 rotated by one more step; SetAnimationEndPos picks the
		/// array whose third entry is the rolled item, which puts that item in the third row.
		/// </summary>
		private int[] _sortIndex1 = new[] { 1, 2, 3, 4, 5, 0 };

		private int[] _sortIndex2 = new[] { 2, 3, 4, 5, 0, 1 };

		private int[] _sortIndex3 = new[] { 3, 4, 5, 0, 1, 2 };

		private int[] _sortIndex4 = new[] { 4, 5, 0, 1, 2, 3 };

		private int[] _sortIndex5 = new[] { 5, 0, 1, 2, 3, 4 };

		//缓动总次数
		private int _totalTime = 0;

		//缓动计时器
		private float _timer = 0f;

		//当前缓动是否完成
		private bool _isFinish = false;

		/// <summary>
		/// Zero-based attribute of the last spin; if a LevelDataType entry is outside 1..6, it
		/// keeps the previous spin's value.
		/// </summary>
		int index = 0;

		protected override void OnLoadingFinish()
		{
			base.OnLoadingFinish();

			var rc = GameObject.GetComponent<ReferenceCollector>();
			this._bind = new UICharactersUpgradeViewBind(rc);

			this._bind.GoButton.onClick.Add(this.OnCloseButtonClicked);
			this._bind.RandomButton.onClick.Add(this.OnAdButton);
		}

		protected override void OnShow()
		{
			base.OnShow();
			this.Init();
		}

		protected override void OnClose()
		{
			base.OnClose();
			this.GameObject.SetActiveSafe(false);
			Game.GuideMgr.ShowGuideId(8);
		}

		public void Update()
		{
			if (_startAnimation == true)
			{
				// Spinning stops once every LevelDataType entry has been used.
				if (_totalTime <= 0)
				{
					_startAnimation = false;
					return;
				}

				// Uses deltaTime, so spin length is the same at any frame rate.
				_timer -= Time.deltaTime;

				// The speed changes once per frame: it rises by 0.4 while at least 2.5 seconds
				// remain and falls by 0.3 once 1 second or less remains.
				if (_timer >= 2.5f)
				{
					this._moveSpeed += 0.4f;
				}

				if (_timer <= 1.0f)
				{
					this._moveSpeed -= 0.3f;
				}

				// Between 0 and -1 the reel is held still and snapped every frame, while _isFinish
				// lets the bonus be applied only once.
				if (_timer <= 0f)
				{
					this._moveSpeed = 0f;

					if (!_isFinish)
					{
						AnimationEndData(_totalTime);
						ShowProperty();
						_isFinish = true;
                    }

                    SetAnimationEndPos(index);
                }

				if (_timer <= -1.0f)
				{
					// After the pause the timer restarts and one spin is used up; the spin sound
					// plays only if another spin follows, since Init already played it for the
					// first.
					_timer = _interval;

					_totalTime -= 1;

					if (_totalTime > 0)
					{
						Game.Sound.PlayUiAudioOneShot(1014);
					}

					_isFinish = false;
				}

				for (int i = 0; i < this._bind.ItemsArr.Length; i++)
				{
					// Wrapping happens before the move, so a wrapped item is placed one row above
					// the current top item.
					if (this._bind.ItemsArr[i].transform.localPosition.y <= _endPosY)
					{
						this._bind.ItemsArr[i].transform.localPosition =
							new Vector3(0, GetStartPosY(), 0);
					}
				}

				for (int i = 0; i < this._bind.ItemsArr.Length; i++)
				{
					this._bind.ItemsArr[i].transform.localPosition =
						new Vector3(0, this._bind.ItemsArr[i].transform.localPosition.y - _moveSpeed, 0);
				}
			}
		}

		private float GetStartPosY()
		{
			// maxY starts at 0, so if every item is below 0, the wrapped item goes to 95.
			float maxY = 0;

			for (int i = 0; i < this._bind.ItemsArr.Length; i++)
			{
				if (this._bind.ItemsArr[i].transform.localPosition.y > maxY)
				{
					maxY = this._bind.ItemsArr[i].transform.localPosition.y;
				}
			}

			return maxY + 95;
		}

		private void Init()
		{
			Game.Sound.PlayUiAudioOneShot(1014);

			this._bind.AniEndShow.SetActiveSafe(false);

			InitAnimationData();

			HideAllArrows();

			ClearAddHpTexts();

			ShowLevel();

			ShowProperty();

			this._startAnimation = true;

			_isFinish = false;
		}

		//初始化动画数据
		private void InitAnimationData()
		{
			// One spin per LevelDataType entry; an empty array means Update stops on its first
			// frame.
			_totalTime = Game.CharacterDataMgr.LevelDataType.Length;

			_timer = _interval;
		}

		//隐藏所有箭头
		private void HideAllArrows()
		{
			for (int i = 0; i < this._bind.ArrowsArr.Length; i++)
			{
				this._bind.ArrowsArr[i].gameObject.SetActiveSafe(false);
			}
		}

		//清空加值提示
		private void ClearAddHpTexts()
		{
			for (int i = 0; i < this._bind.AddHpTextsArr.Length; i++)
			{
				this._bind.AddHpTextsArr[i].text = string.Empty;
			}
		}

		//显示升级等级
		private void ShowLevel()
		{
			int lv = Game.CharacterDataMgr.GetCharacterLevel();

			// At level 5 this shows 4 on the left and 5 on the right.
			this._bind.LvLeftText.text = (lv - 1).ToString();

			this._bind.LvRightText.text = (lv).ToString();
		}

		//显示升级属性
		private void ShowProperty()
		{
			// The same old stats are shown at Init and again after each spin.
			var oldCharacterData = Game.CharacterDataMgr.GetOldCharacterData();

			this._bind.ValueTextsArr[0].text = oldCharacterData.Hp.ToString();

			this._bind.ValueTextsArr[1].text = oldCharacterData.Attack.ToString();

			// Crit and Physique are stored as fractions and shown as floored percents: 0.156
			// becomes 15%.
			this._bind.ValueTextsArr[2].text = Mathf.FloorToInt(oldCharacterData.Crit * 100).ToString() + "%";

			this._bind.ValueTextsArr[3].text = oldCharacterData.Defence.ToString();

			this._bind.ValueTextsArr[4].text = oldCharacterData.Cure.ToString();

			this._bind.ValueTextsArr[5].text = Mathf.FloorToInt(oldCharacterData.Physique * 100).ToString() + "%";
		}

		private void OnCloseButtonClicked()
		{
			// Closing is blocked until all spins have finished.
			if (this._startAnimation == true)
			{
				return;
			}

			Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UICharactersUpgradeView>(this);

			var creatureLevelConfig = Game.CharacterDataMgr.GetCurConfig();

			// One skill intro opens for each team skill of the current level config that IsUnLock
			// reports as unlocked.
			for (int i = 0; i < creatureLevelConfig.TeamSkillId.Length; i++)
			{
				if (Game.TeamSkillMgr.IsUnLock(creatureLevelConfig.TeamSkillId[i]))
				{
					var config = Game.TeamSkillMgr.GetConfig(creatureLevelConfig.TeamSkillId[i]);

					UISkillsIntroduceView.Show(config);
				}
			}

			// The characters view opens only when the config lists no team skills.
			if (creatureLevelConfig.TeamSkillId.Length == 0)
			{
				Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UICharactersView>(
					(view) => view.RefreshData(true, true, true));
			}
		}

		private void OnAdButton()
		{
			if (this._startAnimation == true)
			{
				return;
			}

			// Init restarts the spin only in ResetUpData's callback.
			Game.CharacterDataMgr.ResetUpData(() =>
			{
				Init();
			});
		}

		//设置动画结束状态位置
		private void SetAnimationEndPos(int index)
		{
			int[] indexArr = null;

			if (this._sortIndex0[2] == index)
			{
				indexArr = _sortIndex0;
			}
			else if (this._sortIndex1[2] == index)
			{
				indexArr = _sortIndex1;
			}
			else if (this._sortIndex2[2] == index)
			{
				indexArr = _sortIndex2;
			}
			else if (this._sortIndex3[2] == index)
			{
				indexArr = _sortIndex3;
			}
			else if (this._sortIndex4[2] == index)
			{
				indexArr = _sortIndex4;
			}
			else if (this._sortIndex5[2] == index)
			{
				indexArr = _sortIndex5;
			}

			// Rows go from y 130 down in steps of 95, so the items land at 130, 35, -60, -155,
			// -250 and -345, all above the -347 wrap line; the rolled item lands at -60.
			for (int i = 0; i < indexArr.Length; i++)
			{
				this._bind.ItemsArr[indexArr[i]].transform.localPosition = new Vector3(0, 130 - (i * 95), 0);
			}
		}

		//动画结束
		private void AnimationEndData(int totalTime)
		{
			// Uses the last LevelDataType entry first, so with totalTime 3 it reads [2].
			index = Game.CharacterDataMgr.LevelDataType[totalTime - 1];

			// index = 0无加值属性
			if (index < 1 || index > 6)
			{
				return;
			}

			index -= 1;

			float point = Game.CharacterDataMgr.GetPropertyAddition((EAttributeType)(index + 1));

			// Bonuses of 1 or more are shown as plain numbers, and smaller ones as whole percents
			// through the P0 format, so 0.05 reads as 5%.
			this._bind.AddHpTextsArr[index].text = point >= 1 ? point.ToString() : string.Format("{0:P0}", point);

			this._bind.ArrowsArr[index].SetActiveSafe(true);

			this._bind.AniEndShow.SetActiveSafe(true);

			this._bind.ObtainTextValue.text = point >= 1 ? point.ToString() : string.Format("{0:P0}", point);

			this._bind.ObtainText.text = G.R(Game.CharacterDataMgr.GetPropertyName((EAttributeType)(index + 1)));
		}
	}
}
