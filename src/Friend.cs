/*
 * Plain data holder for one friend: ids, name, profile image, grade values, the IsPossive flags
 * and the RecordInfo that FriendsList ranks and writes ranks into.
 */
using UnityEngine;

public class Friend
{
	public uint LoginId			{ get; set; }
	public uint CharacterID		{ get; set; }
	public uint WeponeID		{ get; set; }
	public string Name			{ get; set; }
	public Texture2D ProfileTexture	{ get; set; }
	public int Grade			{ get; set; }
	public int GradePoint		{ get; set; }
	public bool IsPossiveInvite	{ get; set; }
	public bool IsPossiveGift	{ get; set; }
	public RecordInfo RecordInfo	{ get; set; }
}
