/*
 * Base for units built around a Unity GameObject. The awake system hands the GameObject to
 * GameUnit.Awake, which stores it and its transform before calling the subclass's OnAwake, so
 * subclasses can use both from their first hook. GetCommonSlot finds named mount points through a
 * CommonSlotBind component on the same object and falls back to the unit's own transform; UniqueId
 * lazily takes the object's instance ID.
 */
using UnityEngine;
using ETModel;

namespace ETHotfix
{
    [ETModel.ObjectSystem]
    public class UnitAwakeSystem : AwakeSystem<GameUnit, UnityEngine.GameObject>
    {
        public override void Awake(GameUnit self, UnityEngine.GameObject gameObject)
        {
            self.Awake(gameObject);
        }
    }

    /// <summary>
    /// Subclasses must implement OnAwake and may override team and OnPreDestroy.
    /// </summary>
    public abstract class GameUnit : Entity
    {
        public virtual int team {get;set; }

        public bool InCache;
        public Transform TransForm;
        private CommonSlotBind _slotBind;
        private long _uniqueId;

        /// <summary>
        /// Computed on first read from the GameObject, so it needs Awake to have run first; zero
        /// marks a value not yet computed.
        /// </summary>
        public long UniqueId
        {
            get
            {
                if (_uniqueId == 0)
                {
                    _uniqueId = GameObject.GetInstanceID();
                }
                return _uniqueId;
            }
        }

        public void Awake(UnityEngine.GameObject gameObject)
        {
            // Both fields are set before OnAwake, because subclasses use them there to look up
            // components.
            this.GameObject = gameObject;
            TransForm = gameObject.transform;
            OnAwake();
        }

        public virtual void OnPreDestroy(bool fromPool)
        {
        }

        protected abstract void OnAwake();

        /// <summary>
        /// Returns a transform whenever the GameObject exists: without a CommonSlotBind it gives
        /// the unit's transform, and a slot with no bound object falls back to the unit's own
        /// object.
        /// </summary>
        public Transform GetCommonSlot(CommonSlot slot)
        {
            // Once found the component is kept; while it is absent it is looked up again on every
            // call.
            if (_slotBind == null)
            {
                _slotBind = GameObject.GetComponent<CommonSlotBind>();
            }

            if (_slotBind == null)
            {
                return TransForm;
            }
            GameObject go = null;
            switch (slot)
            {
                case CommonSlot.Muzzle_Sword:
                    go = _slotBind.Muzzle_Sword;
                    break;
                case CommonSlot.MainGunR:
                    go = _slotBind.MainGunR;
                    break;
                case CommonSlot.MainGunL:
                    go = _slotBind.MainGunL;
                    break;
                case CommonSlot.MainGunL1:
                    go = _slotBind.MainGunL1;
                    break;
                case CommonSlot.Grenades:
                    go = _slotBind.Grenades;
                    break;
                case CommonSlot.bodyCenter:
                    go = _slotBind.bodyCenter;
                    break;
                case CommonSlot.bodyTop:
                    go = _slotBind.bodyTop;
                    break;
                case CommonSlot.bodyFoot:
                    go = _slotBind.bodyFoot;
                    break;
                case CommonSlot.bodyBack:
                    go = _slotBind.bodyBack;
                    break;
                case CommonSlot.bodyWeapon:
                    go = _slotBind.bodyWeapon;
                    break;
                case CommonSlot.bodyWaistF:
                    go = _slotBind.bodyWaistF;
                    break;
                case CommonSlot.bodyWaistB:
                    go = _slotBind.bodyWaistB;
                    break;
                case CommonSlot.BodyGun1:
                    go = _slotBind.BodyGun1;
                    break;
                case CommonSlot.BodyGun2:
                    go = _slotBind.BodyGun2;
                    break;
                case CommonSlot.BodyGun3:
                    go = _slotBind.BodyGun3;
                    break;
                case CommonSlot.BodyGun4:
                    go = _slotBind.BodyGun4;
                    break;
                case CommonSlot.LeftHand:
                    go = _slotBind.LeftHand;
                    break;
                case CommonSlot.RightHand:
                    go = _slotBind.RightHand;
                    break;
                case CommonSlot.AimRoot:
                    go = _slotBind.AimRoot;
                    break;
                case CommonSlot.CheckEnemyRoot:
                    go = _slotBind.CheckEnemyRoot;
                    break;
                // None maps to the unit's root object; a CommonSlot value with no case leaves go
                // null and takes the fallback below.
                case CommonSlot.None:
                    go = GameObject;
                    break;
            }

            // Unity's bool check also counts a destroyed object as missing, so a destroyed mount
            // logs a warning and falls back to the unit's own object.
            if (!go)
            {
                Log.Warning($"找不到挂点, {GameObject.name}   slot:{slot}");
                go = GameObject;
            }

            return go.transform;
        }
}
}
