/*
 * Builds the server selection list for an InfiniteListPopulator, which is found under this object
 * in OnEnable, so InitServerList has to run after the object is enabled. The rows are a header
 * made with 1, then the recently logged-in servers two per row, then a header made with 2, then
 * every known server two per row.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using config;
using LittleEmpire2;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;

public class ServerSelectFrameWapper : MonoBehaviour
{
	private InfiniteListPopulator listPopulator;

	private void Start()
	{
	}

	private void OnEnable()
	{
		listPopulator = gameObject.GetComponentInChildren<InfiniteListPopulator>();
	}

	private void Update()
	{
	}

	private void InitServerList()
	{
		DataSysLocalAccount Data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
		ArrayList rows = new ArrayList();
		List<ServerItem> servers = new List<ServerItem>();
		foreach (int serverId in Data.serverLists.Keys)
		{
			// Servers follow the enumeration order of serverLists.
			servers.Add(new ServerItem(serverId, Data.serverLists[serverId].name, Data.serverLists[serverId].status, Data.serverLists[serverId].timeZoneId));
		}
		ServerListCombineItem recentHeader = new ServerListCombineItem(1);
		rows.Add(recentHeader);
		// Pairs the recent ids: [5, 9, 3] gives rows (5, 9) and (3). Ids not found in serverLists
		// are dropped, and a row left empty is not added.
		for (int i = 0; i < Data.lastLoginedServers.Count; i += 2)
		{
			ServerListCombineItem recentRow = new ServerListCombineItem(0);
			List<ServerItem> rowServers = new List<ServerItem>();
			ServerItem firstServer = servers.Find((ServerItem e) => e.serverId == Data.lastLoginedServers[i]);
			if (firstServer != null)
			{
				rowServers.Add(firstServer);
			}
			if (i + 1 < Data.lastLoginedServers.Count)
			{
				ServerItem secondServer = servers.Find((ServerItem e) => e.serverId == Data.lastLoginedServers[i + 1]);
				if (secondServer != null)
				{
					rowServers.Add(secondServer);
				}
			}
			if (rowServers.Count > 0)
			{
				recentRow.itemList.AddRange(rowServers);
				rows.Add(recentRow);
			}
		}
		ServerListCombineItem allHeader = new ServerListCombineItem(2);
		rows.Add(allHeader);
		for (int j = 0; j < servers.Count; j += 2)
		{
			ServerListCombineItem row = new ServerListCombineItem(0);
			List<ServerItem> rowServers = new List<ServerItem>();
			// Seven servers give rows of 2, 2, 2 and 1.
			for (int k = j; k < servers.Count && k < j + 2; k++)
			{
				rowServers.Add(servers[k]);
			}
			if (rowServers.Count > 0)
			{
				row.itemList.AddRange(rowServers);
				rows.Add(row);
			}
		}
		listPopulator.InitTableView(rows, 0);
	}
}
