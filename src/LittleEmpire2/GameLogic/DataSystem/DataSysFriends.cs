/*
 * Holds the social data loaded from the server: friends, nearby players, invited users, gift
 * senders, crusade heroes and the city currently being visited. The dictionaries are keyed by user
 * id, and the lookup helpers answer relation questions against those keys. Clear empties the five
 * dictionaries but leaves the visit fields and HeroPowerList untouched.
 */
using System;
using System.Collections.Generic;
using view;
using rpc;

namespace LittleEmpire2.GameLogic.DataSystem
{
	public class FriendInfo
	{
		public PBViewUserSimple User;
        public bool HasSendGift;
		public int Index;
	}

    public class AroundPlayerInfo
    {
        public PBViewUserSimple User;
    }

    public class InviteUserInfo
    {
        public PBViewUserSimple User;
    }

    public class PowerFriendInfo
    {
        public PBViewFriendGift Gift;
    }

	public class DataSysFriends : DataSys
	{
		public int VisitType;
		public PBViewUserSimple VisitUser;
		public int VisitCityLevel;
		public List<PBViewBuilding> VisitBuilding;

		public List<int> VisitArmyData;
		public int VisitArmyVersion;

		/// <summary>
		/// Keyed by the friend's user id; UpdateFriendRelation and GetOtherUserType both look
		/// friends up by that key.
		/// </summary>
		public Dictionary<long, FriendInfo> Friends = new Dictionary<long,FriendInfo>();
		public Dictionary<long, AroundPlayerInfo> Players = new Dictionary<long, AroundPlayerInfo>();
		public Dictionary<long, InviteUserInfo> InviteUsers = new Dictionary<long, InviteUserInfo>();
        public Dictionary<long, PowerFriendInfo> PowerList = new Dictionary<long, PowerFriendInfo>();


		public List<int> HeroPowerList;

        public Dictionary<long, PBCrusadeFriendMessage.FriendHero> CrusadeList = new Dictionary<long, PBCrusadeFriendMessage.FriendHero>();
		public DataSysFriends(int id) : base(id)
		{
			VisitType = 0;
		}

		/// <summary>
		/// A relation for an id that is not in Friends is ignored.
		/// </summary>
		public void UpdateFriendRelation(PBViewFriendRelation Fr)
		{
			if(Friends.ContainsKey(Fr.friendId))
			{
				Friends[Fr.friendId].HasSendGift = Fr.alreadySend;
			}
		}

		public FriendInfo GetFriendInfo(long UserId)
		{
			// Uses the indexer, so an id that is not a friend throws KeyNotFoundException instead
			// of returning null.
			return Friends[UserId];
		}

        public List<long> GetGiftIds()
        {
            // Gift ids come back in the dictionary's enumeration order, one per PowerList entry.
            List<long> gids = new List<long>();
            foreach (PowerFriendInfo pf in PowerList.Values)
            {
                gids.Add(pf.Gift.giftId);
            }
            return gids;
        }

		public void Clear()
		{
			Friends.Clear();
			Players.Clear();
			InviteUsers.Clear();
            PowerList.Clear();
            CrusadeList.Clear();
		}

		public bool IsMyFriend(long userId)
		{
			// Scans the values and compares User.id instead of testing the key, so it costs time
			// in proportion to the number of friends.
			foreach(FriendInfo friend in Friends.Values)
			{
                if (friend.User.id == userId)
                {
                    return true;
                }
			}
			return false;
		}

        //根据ID确定此玩家与自己的关系
        public int GetOtherUserType(long userId)
        {
            // A user found in Friends is reported as FRIEND even if they are also in InviteUsers.
            // An id in neither dictionary stays STRANGER.
            int type = (int)UI.PlayerInteractionFrame.PlayerInteractionUserType.STRANGER;
            if (Friends.ContainsKey(userId))
            {
                type = (int)UI.PlayerInteractionFrame.PlayerInteractionUserType.FRIEND;
            }
            else if (InviteUsers.ContainsKey(userId))
            {
                type = (int)UI.PlayerInteractionFrame.PlayerInteractionUserType.INVITED_FRIEND;
            }

            return type;
        }
	}
}
