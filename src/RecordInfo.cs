/*
 * Holds one record's score, relay score, ranks, combo and spin count as plain settable integers.
 */
using UnityEngine;


public class RecordInfo
{
    public RecordInfo()
    {
    }

    public int Score { get; set; }
    public int RelayScore { get; set; }
    public int Rank { get; set; }
    public int RelayRank { get; set; }
    public int Combo { get; set; }
    public int SpinCount { get; set; }
}
