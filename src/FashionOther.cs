/*
 * Loads the extra part named by FashionOtherId and attaches it to the slot named in that config's
 * SlotName, not the slot given to the constructor. The name is resolved only inside the asset
 * callback, so CommonSlot holds the constructor value until loading finishes. When the config row
 * is missing the method logs and creates nothing. A slot name that matches no enum member attaches
 * the part to the root object.
 */
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    /// <summary>
    /// 其他
    /// </summary>
    public class FashionOther : Fashion
    {

        public FashionOther(FashionData fashionData, GameObject parent, CommonSlot commonSlot = CommonSlot.None) : base(fashionData, parent, commonSlot) { }

        public override void CreateFashion(int layer)
        {
            var fashionOtherConfig = Game.Scene.GetComponent<ConfigComponent>().Get(typeof(FashionOtherConfig), FashionData.FashionOtherId) as FashionOtherConfig;
            if(fashionOtherConfig==null)
            {
                Debug.Log("未获取到配置表数据");
                return;
            }

            ETModel.Game.Scene.GetComponent<ETModel.ResourcesComponent>().GetAsset(fashionOtherConfig.Path, (model) =>
            {
                //拿到配置表上 名字 转换为类型
                this.CommonSlot = GetCommonSlotType(fashionOtherConfig.SlotName);
                // The object is parented to the configured slot, keeping its local transform so it
                // turns and scales with that slot.
                var obj = UnityEngine.Object.Instantiate(model, GetCommonSlot(this.Parent, this.CommonSlot),false) as GameObject;
                obj.transform.localPosition = Vector3.zero;
                GameObjectUtility.SetLayer(obj.transform, layer);
                fashion = obj;
            });
        }

        public override void Destroy()
        {
            if (fashion != null)
            {
                UnityEngine.Object.Destroy(fashion);
            }
        }
    }
}
