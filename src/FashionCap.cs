/*
 * Loads the cap model named by FashionCapId and, once the asset callback runs, attaches it under
 * the chosen slot, resets its transform, sets its layer and stores it in fashion for Destroy. When
 * the config row is missing it only logs and creates nothing.
 */
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    /// <summary>
    /// 帽子
    /// </summary>
    public class FashionCap : Fashion
    {

        public FashionCap(FashionData fashionData, GameObject parent, CommonSlot commonSlot = CommonSlot.None) : base(fashionData, parent, commonSlot){ }

        public override void CreateFashion(int layer)
        {
            var fashionCapConfig = Game.Scene.GetComponent<ConfigComponent>().Get(typeof(FashionCapConfig), FashionData.FashionCapId) as FashionCapConfig;
            if (fashionCapConfig == null)
            {
                Debug.Log("未获取到配置表数据");
                return;
            }

            ETModel.Game.Scene.GetComponent<ETModel.ResourcesComponent>().GetAsset(fashionCapConfig.Path, (model) =>
            {
                // Instantiating with no parent and then calling SetParent keeps the world
                // placement, so rotation, position and scale are reset to identity afterwards.
                var obj = UnityEngine.Object.Instantiate(model) as GameObject;
                obj.transform.SetParent(GetCommonSlot(this.Parent, this.CommonSlot));
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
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
