// Stand-in for the Unity editor's AssetDatabase: an asset saved under a Resources folder is written in the JSON
// form that the Resources stand-in reads back.
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace UnityEditor
{
    public static class AssetDatabase
    {
        public static void CreateAsset(Object asset, string path)
        {
            string relative = path.Substring(path.LastIndexOf("Resources/") + "Resources/".Length);
            string file = Path.Combine(Resources.Root, Path.ChangeExtension(relative, ".json"));
            JObject json = JObject.Parse(JsonUtility.ToJson(asset));
            json.AddFirst(new JProperty("$type", asset.GetType().FullName));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, json.ToString());
        }
    }
}
