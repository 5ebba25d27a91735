/*
 * Fills a fixed set of slots from a reward list. Slot i shows reward i, and slots past the list's
 * end are hidden. For example, five slots and three rewards show the first three. Rewards past the
 * slot count are ignored, and each slot must carry a LotteryItem.
 */
using System.Collections.Generic;
using LittleEmpire2.GameLogic.UI.Utils;
using view;
using UnityEngine;

public class RecruitPreviewConatiner : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject[] Items;

    private void InitiateByData(object data) {
        var Rewards = (List<PBViewReward>)data;
        for (int i = 0; i < Items.Length; i++) {
            if (i < Rewards.Count) {
                Items[i].SetActive(true);
                Items[i].GetComponent<LotteryItem>().RefreshRewardItem(Rewards[i]);
            } else {
                Items[i].SetActive(false);
            }
        }
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    private void Awake() {
        var orign = GetComponent<XDataRecruitPreviewConatiner>();
        if (orign != null) {
            enabled = orign.enabled;
            Items = orign.Items;
           
        }
    }
}
