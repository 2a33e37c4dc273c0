/*
 * Abstract base for one worn model part. It holds the character root (Parent), the slot to attach
 * to and the fashion data, and leaves loading and removal to subclasses through CreateFashion and
 * Destroy. Subclasses find where to attach by calling GetCommonSlot, which reads the
 * CommonSlotBind on Parent and falls back to Parent itself. GetCommonSlotType turns a config slot
 * name into the enum by comparing member names, so config strings must match the spelling and case
 * exactly. The created object goes into the public fashion field, which FashionMgr reads directly
 * when destroying.
 */
using ETModel;
using System;
using UnityEngine;

namespace ETHotfix
{
    /// <summary>
    /// 装备(帽子衣服裤子披风)
    /// </summary>
    public abstract class Fashion
    {
        /// <summary>
        ///父节点
        /// </summary>
        public GameObject Parent;

        /// <summary>
        /// 挂点位置
        /// </summary>
        public CommonSlot CommonSlot;
        /// <summary>
        /// 穿戴的时装
        /// </summary>
        public FashionData FashionData;
        /// <summary>
        /// 当前部位时装对象
        /// </summary>
        public GameObject fashion;

        /// <summary>
        /// The slot defaults to None, which makes GetCommonSlot attach to Parent itself;
        /// FashionOther replaces CommonSlot later from its config.
        /// </summary>
        public Fashion(FashionData fashionData, GameObject parent, CommonSlot commonSlot = CommonSlot.None)
        {
            this.Parent = parent;
            this.FashionData = fashionData;
            this.CommonSlot = commonSlot;
        }

        /// <summary>
        /// 通过 挂点名字 获取挂点类型
        /// </summary>
        /// <param name="slotName"></param>
        /// <returns></returns>
        public CommonSlot GetCommonSlotType(string slotName)
        {
            // Enum.GetValues walks every member and the first exact name match wins; for example
            // "bodyTop" gives bodyTop, but "BodyTop" matches nothing.
            foreach (CommonSlot type in Enum.GetValues(typeof(CommonSlot)))
            {
                Debug.Log(type.ToString());
                if (type.ToString() == slotName)
                {
                    return type;
                }
            }
            // An unknown name yields None, so the part attaches to the root object.
            return CommonSlot.None;
        }
        /// <summary>
        /// 通过参数获得挂接点
        /// </summary>
        public Transform GetCommonSlot(GameObject gameObject, CommonSlot slot)
        {
            // The object must carry a CommonSlotBind for every slot other than None; FashionMgr
            // only logs an error when it is missing.
            var slotbind = gameObject.GetComponent<CommonSlotBind>();
            GameObject slotObject = null;
            switch (slot)
            {
                case CommonSlot.Muzzle_Sword:
                    slotObject = slotbind.Muzzle_Sword;
                    break;
                case CommonSlot.MainGunR:
                    slotObject = slotbind.MainGunR;
                    break;
                case CommonSlot.MainGunL:
                    slotObject = slotbind.MainGunL;
                    break;
                case CommonSlot.MainGunL1:
                    slotObject = slotbind.MainGunL1;
                    break;
                case CommonSlot.Grenades:
                    slotObject = slotbind.Grenades;
                    break;
                case CommonSlot.bodyCenter:
                    slotObject = slotbind.bodyCenter;
                    break;
                case CommonSlot.bodyTop:
                    slotObject = slotbind.bodyTop;
                    break;
                case CommonSlot.bodyFoot:
                    slotObject = slotbind.bodyFoot;
                    break;
                case CommonSlot.bodyBack:
                    slotObject = slotbind.bodyBack;
                    break;
                case CommonSlot.bodyWeapon:
                    slotObject = slotbind.bodyWeapon;
                    break;
                case CommonSlot.bodyWaistF:
                    slotObject = slotbind.bodyWaistF;
                    break;
                case CommonSlot.bodyWaistB:
                    slotObject = slotbind.bodyWaistB;
                    break;
                case CommonSlot.BodyGun1:
                    slotObject = slotbind.BodyGun1;
                    break;
                case CommonSlot.BodyGun2:
                    slotObject = slotbind.BodyGun2;
                    break;
                case CommonSlot.BodyGun3:
                    slotObject = slotbind.BodyGun3;
                    break;
                case CommonSlot.BodyGun4:
                    slotObject = slotbind.BodyGun4;
                    break;
                case CommonSlot.LeftHand:
                    slotObject = slotbind.LeftHand;
                    break;
                case CommonSlot.RightHand:
                    slotObject = slotbind.RightHand;
                    break;
                case CommonSlot.AimRoot:
                    slotObject = slotbind.AimRoot;
                    break;
                case CommonSlot.CheckEnemyRoot:
                    slotObject = slotbind.CheckEnemyRoot;
                    break;


                case CommonSlot.None:
                    {
                        slotObject = gameObject;
                        break;
                    }
            }
            // Unity's overloaded bool check treats a destroyed slot object as missing too, as it
            // does a value with no case, such as GunDecorateBack.
            if (!slotObject)
            {
                Log.Warning($"找不到挂点, {gameObject.name}" + "   slot:" + slot);
                // Falling back to the root means the part still appears at the object's origin
                // instead of the call failing.
                slotObject = gameObject;
            }
            return slotObject.transform;
        }
        /// <summary>
        /// Overrides declare no default for layer, so calls made through a subclass-typed reference
        /// must pass one.
        /// </summary>
        public abstract void CreateFashion(int layer = (int)LayerEnum.UI);

        public abstract void Destroy();
    }
}
