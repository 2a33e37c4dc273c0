using UnityEngine;

namespace ETHotfix
{
    /// <summary>
    /// 靴子
    /// </summary>
    public class FashionBoots : Fashion
    {
        public FashionBoots(ETModel.FashionData fashionData, GameObject parent, CommonSlot commonSlot = CommonSlot.None) : base(fashionData, parent, commonSlot)
        {
        }

        public override void CreateFashion(int layer)
        {
            // A missing boots config means nothing is created and fashion stays null, so Destroy
            // does nothing.
            var fashionBootsConfig = ConfigUtility.TryGet<FashionBootsConfig>(FashionData.FashionBootsId);
            if (fashionBootsConfig == null)
            {
                return;
            }
            // The asset loads through a callback, so fashion is set only after it runs; Destroy
            // called before then leaves the later object alive.
            ETModel.Game.Scene.GetComponent<ETModel.ResourcesComponent>().GetAsset(fashionBootsConfig.Path, (model) =>
            {
                // Passing false keeps the prefab's local transform under the slot, so the boots turn
                // and scale with it; the position is reset to the slot origin right after.
                var obj = UnityEngine.Object.Instantiate(model, GetCommonSlot(this.Parent, this.CommonSlot), false)as GameObject;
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
