/*
 * Reads a config text asset from the config.unity3d bundle through ResourcesComponent, and turns a
 * single JSON row into an object with JsonHelper.
 */
using System;

namespace ETHotfix
{
    public static class ConfigHelper
    {
        public static string GetText(string key)
        {
            try
            {
                UnityEngine.TextAsset v = (UnityEngine.TextAsset)ETModel.Game.Scene.GetComponent<ETModel.ResourcesComponent>().GetAsset("config.unity3d", key);
                return v.text;
            }
            catch (Exception e)
            {
                // Any failure, including a missing asset or a failed cast to TextAsset, is
                // rethrown with the key attached.
                throw new Exception($"load config file fail, key: {key}", e);
            }
        }
        
        public static T ToObject<T>(string str)
        {
            return JsonHelper.FromJson<T>(str);
        }
    }
}
