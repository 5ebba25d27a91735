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
		ArrayList arrayList = new ArrayList();
		List<ServerItem> list = new List<ServerItem>();
		foreach (int key2 in Data.serverLists.Keys)
		{
			list.Add(new ServerItem(key2, Data.serverLists[key2].name, Data.serverLists[key2].status, Data.serverLists[key2].timeZoneId));
		}
		ServerListCombineItem serverListCombineItem = new ServerListCombineItem(1);
		arrayList.Add(serverListCombineItem);
		// Recent servers are grouped two per row. An id not found in serverLists is skipped, and a
		// row with no matches is omitted.
		for (int i = 0; i < Data.lastLoginedServers.Count; i += 2)
		{
			ServerListCombineItem serverListCombineItem2 = new ServerListCombineItem(0);
			List<ServerItem> list2 = new List<ServerItem>();
			// The lambda captures the loop variable i, but Find runs immediately, so it reads the
			// current value.
			ServerItem serverItem = list.Find((ServerItem e) => e.serverId == Data.lastLoginedServers[i]);
			if (serverItem != null)
			{
				list2.Add(serverItem);
			}
			if (i + 1 < Data.lastLoginedServers.Count)
			{
				ServerItem serverItem2 = list.Find((ServerItem e) => e.serverId == Data.lastLoginedServers[i + 1]);
				if (serverItem2 != null)
				{
					list2.Add(serverItem2);
				}
			}
			if (list2.Count > 0)
			{
				serverListCombineItem2.itemList.AddRange(list2);
				arrayList.Add(serverListCombineItem2);
			}
		}
		ServerListCombineItem serverListCombineItem3 = new ServerListCombineItem(2);
		arrayList.Add(serverListCombineItem3);
		// All servers are listed two per row in dictionary key order. The last row holds one
		// server when the count is odd.
		for (int j = 0; j < list.Count; j += 2)
		{
			ServerListCombineItem serverListCombineItem4 = new ServerListCombineItem(0);
			List<ServerItem> list3 = new List<ServerItem>();
			for (int k = j; k < list.Count && k < j + 2; k++)
			{
				list3.Add(list[k]);
			}
			if (list3.Count > 0)
			{
				serverListCombineItem4.itemList.AddRange(list3);
				arrayList.Add(serverListCombineItem4);
			}
		}
		// Rows of type 1 and 2 act as section headers; type 0 rows hold up to two servers.
		listPopulator.InitTableView(arrayList, 0);
	}
}
