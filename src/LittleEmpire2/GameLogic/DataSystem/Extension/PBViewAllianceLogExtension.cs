/*
 * Converts an alliance log entry to and from a string-keyed dictionary used as a JSON object, with
 * the keys taken from the FieldName member names. Both directions use the same keys, so a map
 * written by ToJsonObject reads back through FromJsonObject.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Base.Util;
using view;

namespace LittleEmpire2.GameLogic.DataSystem.Extension
{
	public static class PBViewAllianceLogExtension
	{
		/// <summary>
		/// The member names are the JSON keys, so renaming a member changes the stored format. The
		/// createTime key is filled from, and read back into, the creatTime property.
		/// </summary>
		private enum FieldName
		{
			logId,
			textId,
			startPatternPos,
			textValue,
			createTime
		}

		private static string Name(this FieldName field)
		{
			return Enum.GetName(typeof(FieldName), field);
		}

		public static object ToJsonObject(this PBViewAllianceLog data)
		{
			var map = new Dictionary<string, object>();
			map[FieldName.logId.Name()] = data.logId;
			map[FieldName.textId.Name()] = data.textId;
			map[FieldName.startPatternPos.Name()] = data.startPatternPos;
			map[FieldName.textValue.Name()] = data.textValue;
			map[FieldName.createTime.Name()] = data.creatTime;
			return map;
		}

		public static void FromJsonObject(this PBViewAllianceLog data, object obj)
		{
			var map = (Dictionary<string, object>)obj;
			data.logId = JSONUtils.TryGetLong(map, FieldName.logId.Name());
			data.textId = JSONUtils.TryGet<string>(map, FieldName.textId.Name());
			data.startPatternPos = JSONUtils.TryGet<int>(map, FieldName.startPatternPos.Name());
			// textValue is cleared and refilled in place, and each element is turned into a string
			// with ToString.
			data.textValue.Clear();
			data.textValue.AddRange(JSONUtils.TryGet<List<object>>(map, FieldName.textValue.Name()).ConvertAll((e) => e.ToString()));
			data.creatTime = JSONUtils.TryGetLong(map, FieldName.createTime.Name());
		}
	}
}
