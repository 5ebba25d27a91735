/*
 * Wraps the JSON reader and writer helpers and reads typed values out of the dictionaries they
 * produce. Load logs any exception and returns null, while Save passes its item and file name
 * straight to the writer helper.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;
using LitJson;

namespace Assets.Scripts.Base.Util
{
	public static class JSONUtils
	{
		public static object Load(string fileName)
		{
			JsonReaderHelper jsonReaderHelper = new JsonReaderHelper();
			try
			{
				return jsonReaderHelper.Read(fileName);
			}
			catch (Exception ex)
			{
				Debug.LogError("JSONUtils.Load Exception: " + ex.Message + " " + ex.StackTrace);
			}
			return null;
		}

		public static void Save(object item, string fileName)
		{
			JsonWriterHelper jsonWriterHelper = new JsonWriterHelper();
			jsonWriterHelper.Save(fileName, item);
		}

		public static T TryGet<T>(Dictionary<string, object> map, string key)
		{
			T result;
			if (map.ContainsKey(key))
			{
				// This is an exact unbox, so a stored value of another type throws
				// InvalidCastException. A missing key gives default(T).
				result = (T)map[key];
			}
			else
			{
				result = default(T);
			}
			return result;
		}

		public static long TryGetLong(Dictionary<string, object> map, string key)
		{
			long result;
			if (map.ContainsKey(key))
			{
				object obj = map[key];
				// A boxed int cannot be unboxed straight to long, so it is unboxed as int and then
				// widened. Any type other than int or long throws.
				if (obj is int)
				{
					result = (int)obj;
				}
				else
				{
					result = (long)obj;
				}
			}
			else
			{
				result = 0L;
			}
			return result;
		}
	}
}
