/*
 * Stores friends by LoginId. UpdateRanks builds two ordered snapshots, one by Score and one by
 * RelayScore, and writes each friend's position back into its RecordInfo. The sorted lists change
 * only in UpdateRanks and Clear, so after AddFriend they are stale until UpdateRanks runs again.
 * Enumeration yields the dictionary's values in no defined order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class FriendsList : IEnumerable<Friend>
{
    #region members
    /// <summary>
    /// One entry per LoginId.
    /// </summary>
    private Dictionary<uint, Friend> _FriendDictionry = new Dictionary<uint, Friend>();

    System.Collections.IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    #endregion

    #region properties
    public List<Friend> SortedFriendList { get; private set; }
    public List<Friend> SortedRelayFriendList { get; private set; }
    #endregion

    #region methods
    public FriendsList(){
        SortedFriendList = new List<Friend>();
        SortedRelayFriendList = new List<Friend>();
    }

    public void AddFriend(Friend friend) {
        if (friend == null) {
            UnityEngine.Debug.LogWarning("Friend is null ");
            return;
        }

        // LoginId is unsigned, so this rejects only 0.
        if (friend.LoginId <= 0) {
            UnityEngine.Debug.LogWarning("Friend LoginId Error");
            return;
        }

        // Remove before Add makes a friend with an existing LoginId replace the old entry instead
        // of throwing on the duplicate key.
        _FriendDictionry.Remove(friend.LoginId);
        _FriendDictionry.Add(friend.LoginId, friend);
    }

    public void UpdateRanks() {
        // Sorts by descending Score. Every friend needs a non-null RecordInfo or the comparison
        // throws.
        Friend[] sortedFriends = GetSortedFriends((lhs, rhs) => rhs.RecordInfo.Score.CompareTo(lhs.RecordInfo.Score));
        SortedFriendList.Clear();

        int rank = 1;
        foreach (var f in sortedFriends) {
            // Equal scores still get distinct consecutive ranks: scores 90, 90, 70 give ranks 1,
            // 2, 3. Array.Sort does not keep the order of the tied pair.
            f.RecordInfo.Rank = rank++; 
            SortedFriendList.Add(f);
        }

        rank = 1;
        sortedFriends = GetSortedFriends((lhs, rhs) => rhs.RecordInfo.RelayScore.CompareTo(lhs.RecordInfo.RelayScore));
        SortedRelayFriendList.Clear();
        foreach (var f in sortedFriends) {
            f.RecordInfo.RelayRank = rank;
            SortedRelayFriendList.Add(f);
            rank++;
        }
    }

    public Friend GetFriendInfo(uint loginId) {
        Friend friend;
        // Returns null for an unknown id.
        _FriendDictionry.TryGetValue(loginId, out friend);
        return friend;
    }

    public Friend[] GetFriends() {
        // Returns a new array, so sorting or changing it leaves the dictionary untouched.
        Friend[] friends = new Friend[_FriendDictionry.Count];
        _FriendDictionry.Values.CopyTo(friends, 0);

        return friends;
    }

    public Friend[] GetSortedFriends(Comparison<Friend> comparison) {
        Friend[] friends = GetFriends();
        Array.Sort(friends, comparison);

        return friends;

    }

    public void Clear() {
        _FriendDictionry.Clear();
        SortedFriendList.Clear();
        SortedRelayFriendList.Clear();
    }

    public int Count() {
        return _FriendDictionry.Count;
    }

    public IEnumerator<Friend> GetEnumerator()
    {
        return _FriendDictionry.Values.GetEnumerator();
    }
    #endregion
}
