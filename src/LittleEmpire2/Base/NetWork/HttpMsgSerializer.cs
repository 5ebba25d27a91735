/*
 * Keeps a static table from integer ids to types and converts between objects and JSON text
 * through JsonFx, so a caller can deserialize by id without naming the type.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

namespace LittleEmpire2.Base.NetWork
{
	internal class HttpMsgSerializer
	{
		public static Dictionary<int, Type> tyDic = new Dictionary<int, Type>();

		public static void RegisterType(int id, Type ty)
		{
			if (tyDic.ContainsKey(id))
			{
				Logger.LogWarning("duplicate id: " + id);
				return;
			}

			tyDic.Add(id, ty);
		}

		public static void UnRegiserType(int id)
		{
			if (tyDic.ContainsKey(id))
			{
				tyDic.Remove(id);
			}
		}

		public static System.Object Deserialize(int id, string data)
		{
			// An unregistered id is logged and yields null instead of throwing.
			if (!tyDic.ContainsKey(id))
			{
				Logger.LogWarning("unregistered id: " + id);
				return null;
			}

			Type ty = tyDic[id];
			return JsonReader.Deserialize(data, ty);
		}

		public static T Deserialize<T>(string data)
		{
			return JsonReader.Deserialize<T>(data);
		}

		public static string Serialize(System.Object obj)
		{
			// Null input returns null rather than JSON text.
			if (obj == null)
			{
				return null;
			}

			return JsonWriter.Serialize(obj);
		}
	}
}
