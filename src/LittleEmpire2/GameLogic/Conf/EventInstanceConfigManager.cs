/*
 * Builds the raid configs from one list and looks one up by type and belong type. The lookup
 * returns the first match in list order, or null with a warning.
 */
using System;
using System.Collections.Generic;
using config;
using System.Linq;


namespace LittleEmpire2.GameLogic.Conf
{
	public class EventInstanceConfigManager
	{
		/// <summary>
		/// Null until InitConfig runs, so GetConfig must not be called before it.
		/// </summary>
		List<EventInstanceConfig> configList ;

		public EventInstanceConfigManager()
		{


		}

		public void InitConfig(List<PBRaidConf> pbConfList)
		{
			// Each call replaces the whole list rather than adding to it.
			configList = pbConfList.Select (e => new EventInstanceConfig (e)).ToList ();

		}

		/// <summary>
		/// Gets the config. based on type, belongtype
		/// </summary>
		/// <returns>The config.</returns>
		/// <param name="type">Type.</param>
		/// <param name="belongType">Belong type.</param>
		public EventInstanceConfig GetConfig(int type, int belongType)
		{

			var config = configList.Find (e => e.Type == type && belongType == e.BelongType);
			if (config == null) {
				Logger.LogWarning ("Failed to load event instance config for type: " + type + ", belong type: " + belongType);
			}
			return config;
		}
	}
}
