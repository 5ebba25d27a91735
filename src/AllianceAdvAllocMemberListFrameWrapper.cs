/*
 * Fetches, for one alliance adventure drop, the members who applied for it, then fills an infinite
 * list. Applicants come first under a header entry, and the remaining alliance members follow
 * under a second header. The list is only built once the server reply reports success.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using LittleEmpire2.Base.InfiniteList;
using System.Linq;
using UnityEngine;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using view;
using rpc;

public class AllianceAdvAllocMemberListFrameWrapper : MonoBehaviour  {

public InfiniteListPopulator infiList;

public GameObject RewardObj;

void Start()
{
}
void InitApplyList(int gid)
{
// Shows the drop itself above the list before the request is sent.
RewardObj.GetComponent<VipRewardItem>().InitVipRewardInfo(gid,-1,0, string.Empty);
HttpAllianceSender.SendPBAllianceInstanceDropAppDetail(gid,(req,msg) =>
{
if (msg.allianceInstanceDropAppDetail.commonResponse.success) {
view.PBViewUser self = App.Game.DataSysMgr.DataSysUser.ViewUser;
ArrayList datas = new ArrayList();
List<long> ApplyList = msg.allianceInstanceDropAppDetail.response.uid;

if (ApplyList.Count > 0) {

// The uid -1 entry marks the applicants section and is added only when someone applied.
datas.Add(new AllianceAdvAllocMemberItemData(gid, -1));
ApplyList.ForEach(e => datas.Add(new AllianceAdvAllocMemberItemData(gid, e)) );
}

List<long> membersId = self.alliance.members.Select( member => member.id).ToList<long>();
// Members who applied are taken out here, so each member appears in only one section.
membersId.RemoveAll(e => ApplyList.Contains(e)) ;

if (membersId.Count > 0) {
// The uid -2 entry marks the non-applicant section.
datas.Add(new AllianceAdvAllocMemberItemData(gid, -2));
membersId.ForEach( e => datas.Add(new AllianceAdvAllocMemberItemData(gid, e)) );
}
infiList = GetComponentInChildren<InfiniteListPopulator>();
infiList.InitTableView(datas, 0);
}
});
}

void Awake() {
XDataAllianceAdvAllocMemberListFrameWrapper baseType = GetComponent<XDataAllianceAdvAllocMemberListFrameWrapper>();
if (baseType != null) {
enabled = baseType.enabled;
RewardObj = baseType.RewardObj;
}
}
}
