/*
 * Finds, by reflection, the sub-response on a PBBaseMessage that belongs to an action and returns
 * its commonResponse. It first tries the action name with a lowercased first letter, then the name
 * unchanged, so an action named BuyItem tries property buyItem and then BuyItem. It returns null
 * when neither property exists.
 */
using rpc;
using System;
using System.Reflection;

namespace LittleEmpire2.Base.Network.Http
{
    public static class PBBaseMessageExtension
	{
		public static PBCommonResponse GetCommonResponseOfAction (this PBBaseMessage message, PBBaseMessage.Action action)
		{
			string actionName = action.ToString();
			string[] propertyNames = new string[] { actionName.Substring(0, 1).ToLower() + actionName.Substring(1), actionName};

			PropertyInfo matchedPropertyInfo = null;
			for (int i = 0; i < propertyNames.Length && matchedPropertyInfo == null; i++)
			{
				matchedPropertyInfo = typeof(PBBaseMessage).GetProperty(propertyNames[i]);
			}
			PBCommonResponse commonResponse = null;
			if (matchedPropertyInfo != null)
			{
				object subResponse = matchedPropertyInfo.GetGetMethod().Invoke(message, null);
				Type subResponseType = subResponse.GetType();
				PropertyInfo commonResponseProperty = subResponseType.GetProperty("commonResponse");
				commonResponse = (PBCommonResponse)commonResponseProperty.GetGetMethod().Invoke(subResponse, null);
			}
			return commonResponse;
		}
	}
}
