/*
 * Plain holders for one row of a battle opponent list or a top-ranking list, each carrying either
 * a regular PVP or a cross-arena payload.
 */
using System;
using LittleEmpire2.GameLogic.Conf;
using UnityEngine;
using view;

namespace LittleEmpire2.GameLogic.DataSystem
{
    public class BattleItemInfo
    {
        public int Index;
        public bool Self = false;
        public PBViewPVPOpponent Opponent;
        public PBViewCrossArenaOpponent opp;
    }

    public class TopListItemInfo
    {
        public PBViewPVPRankItem TopItem;
        public PBViewCrossPVPRankItem crossArenaTopItem;
    }
}
