using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
    public static class UIUtility
    {
        /// <summary>
        /// Sprite name of each gun type tab icon, keyed by ShowGunType (1 to 5).
        /// </summary>
        public static readonly Dictionary<int, string> GunType = new Dictionary<int, string>
        {
            { 1, "guntype_submachine" },
            { 2, "guntype_lwg" },
            { 3, "guntype_rifle" },
            { 4, "guntype_special" },
            { 5, "guntype_pistol" },
        };

        private static readonly Dictionary<string, Sprite> _sprites = new Dictionary<string, Sprite>();

        /// <summary>
        /// Shows the sprite "folder/name" for the folder the path names. The host here holds no
        /// sprite art, so each sprite is a blank one of that name, made once and kept.
        /// </summary>
        public static void SetSprite(this Image image, EImagePath path, string name, bool setNativeSize = false)
        {
            string key = $"{path}/{name}";
            if (!_sprites.TryGetValue(key, out Sprite sprite))
            {
                sprite = new Sprite { name = name };
                _sprites[key] = sprite;
            }
            image.sprite = sprite;
            if (setNativeSize)
            {
                image.SetNativeSize();
            }
        }

        /// <summary>
        /// The UI canvas draws in screen space, so a UI world position is its screen point.
        /// </summary>
        public static Vector2 UIWorldToScreenPoint(Vector3 worldPosition)
        {
            return new Vector2(worldPosition.x, worldPosition.y);
        }

        public static Vector2 ScreenPointToLocalPoint(RectTransform rectTransform, Vector2 screenPoint)
        {
            return rectTransform.InverseTransformPoint(screenPoint);
        }

        /// <summary>
        /// No icons come from outside the resources here; sprites load on their first SetSprite.
        /// </summary>
        public static void PreloadExternalIcon()
        {
        }
    }
}
