/*
 * Plays a short achievement popup and then closes it. On each show, three DOTween sequences start
 * together and animate the icon, the name and a RawImage light strip. An async 2000 ms wait then
 * closes the view. Close runs OnClose and then asks UIMgrComponent to close the view.
 */
namespace ETHotfix
{
    using ETModel;
    using UnityEngine;
    using DG.Tweening;
    /// <summary>
    /// 解锁枪皮成就界面
    /// </summary>
    [ObjectSystem]
    public class UIAchivViewAwakeSystem : AwakeSystem<UIAchivView, UIInfo, GameObject>
    {
        public override void Awake(UIAchivView self, UIInfo info, GameObject gameObject)
        {
            self.Awake(info, gameObject);
        }
    }


    [HideInHierarchy]
    public class UIAchivView : UIViewBase
    {
        private UIAchivViewBind _bind;

        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();

            // A new bind is created on every load, so it always points at the current GameObject's
            // references.
            this._bind = new UIAchivViewBind();
            var reference = this.GameObject.GetComponent<ReferenceCollector>();
            this._bind.Init(reference);
        }

        protected override void OnShow()
        {
            base.OnShow();
            this.AchiveAnims();
        }

        /// <summary>
        /// 成就出现消失动画
        /// 
        /// Icon:出现，缩小，放大，消失，
        /// Name:出现，放大，缩小，消失，出现
        /// RawImage：出现，加速旋转,按比例增加渐变出现，按比例增加渐变消失,摧毁
        /// </summary>
        private void AchiveAnims()
        {
            // The three sequences are created one after another in the same frame, so they run in
            // parallel rather than in order.
            SetAchiveInfo();
            AchivAnim();
            AchivNameAnim();
            RawImageAnim();
        }

        private void SetAchiveInfo()
        {
        }

        /// <summary>
        /// 成就图标动画
        /// </summary>
        private void AchivAnim()
        {
            // The icon moves to y 50 (0.05 s), grows to scale 3 (0.1 s), rises to y 200 (0.1 s),
            // shrinks to 0.1 (0.1 s), returns to 1 (0.1 s), holds for 1.5 s, and then shrinks to 0
            // (0.1 s), ending at 2.05 s.
            Sequence AchivIcon = DOTween.Sequence();
            AchivIcon.Append
            (this._bind.AchiIcon.transform.DOLocalMoveY(50, 0.05f).SetEase(Ease.Linear)
            );
            AchivIcon.Append
            (
            this._bind.AchiIcon.transform.DOScale(Vector3.one * 3, 0.1f).SetEase(Ease.Linear)
            );
            AchivIcon.Append
            (
            this._bind.AchiIcon.transform.DOLocalMoveY(200, 0.1f).SetEase(Ease.Linear)
            );
            AchivIcon.Append
            (
            this._bind.AchiIcon.transform.DOScale(Vector3.one * 0.1f, 0.1f).SetEase(Ease.Linear)
            );
            AchivIcon.Append
            (
            this._bind.AchiIcon.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.Linear)
            );
            AchivIcon.AppendInterval(1.5f);
            AchivIcon.Append
            (
            this._bind.AchiIcon.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.Linear)
            );
        }

        /// <summary>
        /// 成就名称动画
        /// </summary>
        private void AchivNameAnim()
        {
            Sequence AchivNameSque = DOTween.Sequence();
            // Inserted at 0.7 s, so later Appends start at 0.8 s. The name stretches to 2.5x from
            // 0.8 to 0.9 s, returns to 1x by 1.0 s, holds for 1 s, and then runs one more tween to
            // 1x followed by a 0.5 s pause.
            AchivNameSque.Insert(0.7f,
            this._bind.AchiName.transform.DOScaleX(1, 0.1f).SetEase(Ease.Linear)
            );
            AchivNameSque.Append
            (
            this._bind.AchiName.transform.DOScaleX(2.5f, 0.1f).SetEase(Ease.Linear)
            );
            AchivNameSque.Append
            (
            this._bind.AchiName.transform.DOScaleX(1, 0.1f).SetEase(Ease.Linear)
            );
            AchivNameSque.AppendInterval(1);
            AchivNameSque.Append
              (
                  this._bind.AchiName.transform.DOScaleX(1, 0.1f).SetEase(Ease.Linear)
              );
            AchivNameSque.AppendInterval(0.5f);
        }

        /// <summary>
        /// RawImage光效 ：出现，加速旋转
        ///             处于渐变出现时间内：增加图片长度
        ///                     渐变出现：半透明出现
        ///                     渐变消失：半透明消失
        /// </summary>
        private async void RawImageAnim()
        {
            // The strip collapses to x-scale 0 (0.05 s) and turns opaque (0.01 s). At 0.3 s it
            // fades to alpha 0.8 and widens to x 1 over 0.1 s. At 0.5 s it jumps to x 10 and fades
            // out over 0.1 s, followed by a 1 s interval.
            Sequence RawImageSque = DOTween.Sequence();

            RawImageSque.Insert
            (0,
            _bind.RawImage.transform.DOScaleX(0, 0.05f).SetEase(Ease.Linear)
            );
            RawImageSque.Append
            (
            _bind.RawImage.DOColor(new Color(1, 1, 1, 1), 0.01f).SetEase(Ease.Linear)
            );
            RawImageSque.Insert
            (0.3f,
            _bind.RawImage.DOColor(new Color(1, 1, 1, 0.8f), 0.1f).SetEase(Ease.Linear)
            );
            RawImageSque.Insert
            (0.3f,
            _bind.RawImage.transform.DOScaleX(1, 0.1f).SetEase(Ease.Linear)
            );
            RawImageSque.Insert
            (0.5f,
             _bind.RawImage.transform.DOScaleX(10, 0.01f).SetEase(Ease.Linear)
            );
            RawImageSque.Insert
            (0.5f,
            _bind.RawImage.DOColor(new Color(1, 1, 1, 0), 0.1f).SetEase(Ease.Linear)
            );
            RawImageSque.AppendInterval(1);
            // The wait runs independently of the tweens, so the view closes about 2 seconds after
            // it is shown, slightly before the icon's final shrink would end at 2.05 s.
            await ETModel.Game.Scene.GetComponent<TimerComponent>().WaitAsync(2000);
            Close();
        }

        protected override void OnClose()
        {
            base.OnClose();
            GameObjectUtility.SetActiveSafe(GameObject, false);

        }
        public void Close()
        {
            OnClose();
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UIAchivView>(this);
        }
    }
}
