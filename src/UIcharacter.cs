/*
 * Manages a displayed character's equipped gun and the animator pose that goes with it. EquipGun
 * reads the gun's battle config, records its gun type, hides every cached gun, then shows the
 * cached one or creates, mounts and caches a new one. Update runs each frame and turns the
 * recorded gun type into a move style number for the animator, so a change made by EquipGun shows
 * on the next frame. OnAwake runs once the base class has stored the GameObject; it caches the
 * Animator and takes the starting gun type from the player's main gun.
 */
using UnityEngine;
using System.Collections.Generic;
using ETModel;

namespace ETHotfix
{
    [ETModel.ObjectSystem]
    public class UIcharacterAwakeSystem : AwakeSystem<UIcharacter, UnityEngine.GameObject>
    {
        public override void Awake(UIcharacter self, UnityEngine.GameObject gameObject)
        {
            self.Awake(gameObject);
        }
    }
    [ETModel.ObjectSystem]
    public class UIcharacterUpdateSystem : UpdateSystem<UIcharacter>
    {
        public override void Update(UIcharacter self)
        {
            self.Update();
        }
    }
    public class UIcharacter : GameUnit
    {
        public static Dictionary<int, Gun> _uiGuns;
        /// <summary>
        /// Created guns keyed by gun id; entries are only ever added, so equipping the same id
        /// again reuses its object instead of creating another.
        /// </summary>
        public Dictionary<int, Gun> _guns = new Dictionary<int, Gun>();
        private Animator _animator;
        public ThirdPersonParam.EShootGunType GunActionType;
        /// <summary>
        /// Applies the move style every frame from GunActionType, whether or not it changed.
        /// </summary>
        public void Update()
        {
            SetMoveStyle(GunActionType);
        }

        /// <summary>
        /// Groups gun types into move styles: chongfen1 through chongfen5 all give one style, and
        /// TongYong1 through TongYong5 give another; any type not checked here keeps the default
        /// assigned before the checks. The chosen enum value is cast to int and passed on as a
        /// float.
        /// </summary>
        public void SetMoveStyle(ThirdPersonParam.EShootGunType gunActionType, bool banNet = false)
        {
            ThirdPersonParam.EMoveStyle moveStyle = ThirdPersonParam.EMoveStyle.指南针均匀移动;

            if (gunActionType == ThirdPersonParam.EShootGunType.None)
            {
                moveStyle = ThirdPersonParam.EMoveStyle.徒手;
            }
            else if (gunActionType == ThirdPersonParam.EShootGunType.chongfen1 || gunActionType == ThirdPersonParam.EShootGunType.chongfen2 || gunActionType == ThirdPersonParam.EShootGunType.chongfen3||gunActionType == ThirdPersonParam.EShootGunType.chongfen4|| gunActionType == ThirdPersonParam.EShootGunType.chongfen5)
            {
                moveStyle = ThirdPersonParam.EMoveStyle.冲锋枪;
            }
            else if (gunActionType == ThirdPersonParam.EShootGunType.BiFuQiang)
            {
                moveStyle = ThirdPersonParam.EMoveStyle.毕复枪;
            }
            else if (gunActionType == ThirdPersonParam.EShootGunType.TongYong1 || gunActionType == ThirdPersonParam.EShootGunType.TongYong2 || gunActionType == ThirdPersonParam.EShootGunType.TongYong3 || gunActionType == ThirdPersonParam.EShootGunType.TongYong4 || gunActionType == ThirdPersonParam.EShootGunType.TongYong5)
            {
                moveStyle = ThirdPersonParam.EMoveStyle.通用枪;
            }
            else if (gunActionType == ThirdPersonParam.EShootGunType.ShoulQiang)
            {
                moveStyle = ThirdPersonParam.EMoveStyle.狄奥多喜;
            }
            else if (gunActionType == ThirdPersonParam.EShootGunType.CBoss)
            {
                moveStyle = ThirdPersonParam.EMoveStyle.穆尔塔吉尔;
            }
            else if( gunActionType == ThirdPersonParam.EShootGunType.ABoss)
            {
                moveStyle = ThirdPersonParam.EMoveStyle.抽卡枪;
            }

            SetFloat(ThirdPersonController.EAnimatorParam.switchNormaGunIndex, (int)moveStyle, 0, 0, banNet);
        }

        public void SetFloat(ThirdPersonController.EAnimatorParam e, float value, float dampTime = 0, float deltaTime = 0, bool banNet = false)
        {
            // Only the "MoveStyle" animator parameter is written, and nothing happens when no
            // Animator was found.
            if (_animator) _animator.SetFloat("MoveStyle", value);
        }

        /// <summary>
        /// layer is applied only when a gun is first created; a reused cached gun keeps the layer
        /// from its creation.
        /// </summary>
        public void EquipGun(int gunId, int layer = 15)
        {
            GunBattleConfig gunBattleConfig = ConfigUtility.TryGet<GunBattleConfig>(gunId);

            GunActionType = (ThirdPersonParam.EShootGunType)gunBattleConfig.GunType;
            HideGuns();
            // Because all cached guns were just hidden, the reused gun is the only cached gun left
            // shown.
            if (_guns.ContainsKey(gunId))
            {
                _guns[gunId].GameObject.SetActive(true);
            }
            else
                GunFactory.CreateGun(gunId, true, (gun) =>
                {
                    if (gun == null) return;

                    GameObjectUtility.SetLayer(gun.TransForm, layer);
                    // TakeUpSlot must spell a CommonSlot name exactly, since Enum.Parse throws on
                    // any other text.
                    CommonSlot slot = (CommonSlot)System.Enum.Parse(typeof(CommonSlot), gunBattleConfig.TakeUpSlot);
                    Bind(gun, slot);
                    _guns.Add(gunId, gun);
                });
        }

        /// <summary>
        /// Puts the gun under the slot's transform, or under the unit's own transform if none comes
        /// back, then resets local position, rotation and scale so the gun sits exactly on the
        /// mount point.
        /// </summary>
        void Bind(Gun gun, CommonSlot slot)
        {
            var mount = GetCommonSlot(slot);
            gun.TransForm.SetParent(mount ? mount.transform : this.TransForm);
            gun.TransForm.localPosition = Vector3.zero;
            gun.TransForm.localRotation = Quaternion.identity;
            gun.TransForm.localScale = Vector3.one;
        }

        public void HideGuns()
        {
            // Only deactivates; guns stay in _guns for reuse by EquipGun.
            using (var iter = _guns.GetEnumerator())
            {
                while (iter.MoveNext())
                {
                    var gun = iter.Current.Value;
                    GameObjectUtility.SetActiveSafe(gun.GameObject, false);
                }
            }
        }

        protected override void OnAwake()
        {
            IsFromPool = false;
            // GameUnit.Awake has already set GameObject, so this lookup works here; the MoveSpeed
            // call below needs an Animator on that same object.
            _animator = this.GameObject.GetComponent<Animator>();
            // Seeding from the main gun lets the first Update pose the character before any
            // EquipGun call.
            GunBattleConfig gunBattleConfig = ConfigUtility.TryGet<GunBattleConfig>(Game.CreatureData.EquipData.MainGunId);
            GunActionType = (ThirdPersonParam.EShootGunType)gunBattleConfig.GunType;
            _animator.SetFloat("MoveSpeed", 1);
        }
    }
}
