/*
 * Extension methods that turn any object into indented JSON and parse a JSON string back into a
 * given type through Unity's JsonUtility.
 */
using System.Security.Cryptography;
using UnityEngine;

namespace AssemblyCSharp
{
	public static class Helper  
	{
        public static string SerializeToJson<T>(this T serialize)
        {
            return UnityEngine.JsonUtility.ToJson(serialize, true);
        }

        public static T JsonToObject<T>(this string jsonString)
        {
            return UnityEngine.JsonUtility.FromJson<T>(jsonString);
        }
    }
}
