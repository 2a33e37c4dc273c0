/*
 * Helpers for Unity GameObjects and Transforms: they clear children, reset a local pose, reparent
 * or detach, toggle active state only on change, and set a layer down a hierarchy. Bind and UnBind
 * call SetParent first and then ResetTransform, so a reparented child sits at its new parent's
 * origin with unit scale and no rotation. ResetTransform, Bind, UnBind and SetLayer test
 * transforms with Unity's bool conversion, which skips both null and destroyed objects.
 */
using UnityEngine;

namespace ETHotfix
{
    public static class GameObjectUtility
    {
       
        /// <summary>
        /// 销毁游戏物体下所有子物体
        /// </summary>
        public static void DestroyAllChild(this GameObject obj, string dontDestroyName = null)
        {
            // Object.Destroy takes effect after the current frame, so the children stay in place
            // while this loop walks them.
            foreach (Transform item in obj.transform)
            {
                // The match is a case-sensitive substring test, so "Bg" spares both "Bg" and
                // "TopBg"; spared children also stay attached.
                if (!string.IsNullOrEmpty(dontDestroyName) && item.gameObject.name.Contains(dontDestroyName))
                    continue;
                UnityEngine.Object.Destroy(item.gameObject);
            }

            // With no name to spare, detaches every child, so childCount reads zero at once instead
            // of only after the deferred destroys.
            if (string.IsNullOrEmpty(dontDestroyName))
                obj.transform.DetachChildren();
        }
        /// <summary>
        /// 重置子物体transform的缩放、位置、朝向为默认。
        /// </summary>
        /// <param name="transform"></param>
        public static void ResetTransform(Transform transform)
        {
            // Unity's bool conversion is false for null and for destroyed objects alike, so either
            // one makes this a no-op.
            if (transform)
            {
                transform.localScale = Vector3.one;
                transform.localPosition = Vector3.zero;
                transform.localRotation = Quaternion.identity;
            }
        }
        /// <summary>
        /// Transform空间内把child绑定在parent上。
        /// </summary>
        /// <param name="parentTransform">父节点transform</param>
        /// <param name="childTransform">子节点transform</param>
        /// <param name="resetChildTransform">是否要重置子物体的transform，这样绑定到父节点上的子节点将在父节点上。</param>
        public static void Bind(Transform parentTransform, Transform childTransform, bool resetChildTransform = true)
        {
            if (!childTransform)
                return;

            // A destroyed parent also counts as false here, so the child goes to the scene root
            // instead.
            if (parentTransform)
                childTransform.SetParent(parentTransform);
            else
                childTransform.SetParent(null);

            if (resetChildTransform)
                ResetTransform(childTransform);
        }

        /// <summary>
        /// 解除子物体与父节点的绑定(如果有的话)
        /// </summary>
        /// <param name="childTransform">子物体</param>
        /// <param name="resetTransform">是否需要重置transform</param>
        public static void UnBind(Transform childTransform, bool resetTransform = true)
        {
            if (childTransform)
            {
                childTransform.SetParent(null);
                if (resetTransform)
                    ResetTransform(childTransform);
            }
        }

        /// <summary>
        /// 如果不一致才修改，优化性能
        /// </summary>
        public static void SetActiveSafe(this GameObject gameObj, bool b)
        {
            // activeSelf ignores the parents' state, so an object already set active under an
            // inactive parent returns here unchanged.
            if (gameObj.activeSelf == b)
                return;
            gameObj.SetActive(b);
        }


        /// <summary>
        /// 设置当前节点及其所有子孙节点的层级
        /// </summary>
        /// <param name="transform">当前节点</param>
        /// <param name="layer">目标层级</param>
        public static void SetLayer(this Transform transform, int layer)
        {
            if (transform)
            {
                // The result includes this transform itself but leaves out inactive descendants,
                // so those keep their old layer.
                Transform[] childs = transform.GetComponentsInChildren<Transform>();

                if (childs != null)
                {
                    for (int i = 0, length = childs.Length; i < length; i++)
                    {
                        Transform item = childs[i];
                        item.gameObject.layer = layer;
                    }
                }
            }
        }
    }
}
