/*
 * Builds and tracks the worn parts for one character object. InitFashion replaces the list with a
 * cap on bodyTop, boots on bodyFoot and, only when FashionOtherId is positive, an extra part whose
 * slot comes from its config. CreateFashion then asks each part to load itself on the given layer,
 * and DestroyFashion destroys each part's created object. InitFashion must run first, because an
 * empty list makes the other two calls do nothing.
 */
using System.Collections.Generic;
using ETModel;
using UnityEngine;


namespace ETHotfix
{
    public class FashionMgr
    {
        private List<Fashion> fashions = new List<Fashion>();

        /// <summary>
        /// 初始化FashionControl
        /// </summary>
        public void InitFashion(
            FashionData fashionData,
            GameObject gameObject)
        {
            fashions.Clear();
            var common_slotbind = gameObject.GetComponent<CommonSlotBind>();
            if (common_slotbind == null)
            {
                Debug.LogError("这个对象身上没有CommonSlotBind组件");
            }
            fashions.Add(new FashionCap(fashionData, gameObject, CommonSlot.bodyTop));
            fashions.Add(new FashionBoots(fashionData, gameObject, CommonSlot.bodyFoot));
            //如果fashionData.FashionOtherId 有数据 才可以创建
            if(fashionData.FashionOtherId>0)
                fashions.Add(new FashionOther(fashionData, gameObject, CommonSlot.None));
        }

        /// <summary>
        /// 创建时装
        /// </summary>
        public void CreateFashion(int layer = 15)
        {
            if (fashions.Count == 0) return;
            foreach (var item in fashions)
            {
                item.CreateFashion(layer);
            }
        }


        /// <summary>
        /// 销毁时装
        /// </summary>
        public void DestroyFashion()
        {
            if (fashions.Count == 0) return;
            foreach (var item in fashions)
            {
                UnityEngine.Object.Destroy(item.fashion);
            }
        }
    }
}
