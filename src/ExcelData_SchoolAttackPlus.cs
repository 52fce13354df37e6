/*
 * Defines message classes, each with a distinct protocol number set in its constructor and a Sync
 * method. Each Sync passes the class's fields by reference to base Sync calls between
 * SyncBegin(false) and SyncEnd(false). The file ends with DataStackManager, which holds at most
 * one object per runtime type. Push replaces any earlier object of that type, and Pop hands it
 * back once and removes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class db_remove_user_school : XProtocol
{
	public db_remove_user_school()
	{
		// Every message here sets its own number in its constructor, and no two classes share one.
		this.m_Protocol = 25617;
	}

	public long userkey;
	/// <summary>
	/// The whole list goes to a single base Sync overload for List&lt;int&gt;, not element by
	/// element.
	/// </summary>
	public List<int> users;

	public override void Sync()
	{
		base.SyncBegin(false);
		base.Sync(ref this.userkey);
		// Fields are passed by ref so the base call can read or assign each one in place. The call
		// order is the field order, so adding or reordering a field changes the layout.
		base.Sync(ref this.users);
		base.SyncEnd(false);
	}
}

public class db_reload_schoollist : XProtocol
{
	public db_reload_schoollist()
	{
		this.m_Protocol = 25618;
	}

	public override void Sync()
	{
		// This message has no fields, so only its protocol number is carried between the begin and
		// end calls.
		base.SyncBegin(false);
		base.SyncEnd(false);
	}
}

public class db_start_new_schoolmatch : XProtocol
{
	public db_start_new_schoolmatch()
	{
		this.m_Protocol = 25619;
	}

	public override void Sync()
	{
		base.SyncBegin(false);
		base.SyncEnd(false);
	}
}

public class db_save_school_score : XProtocol
{
	/// <summary>
	/// Here schoolid is uint, while most other messages use int. The field's declared type picks
	/// which Sync overload runs, so changing a type changes what is passed.
	/// </summary>
	public uint schoolid;
	public byte tier;
	public long aggscore;
	public int playcount;

	public db_save_school_score()
	{
		this.m_Protocol = 25623;
	}

	public override void Sync()
	{
		base.SyncBegin(false);
		base.Sync(ref this.schoolid);
		base.Sync(ref this.tier);
		base.Sync(ref this.aggscore);
		base.Sync(ref this.playcount);
		base.SyncEnd(false);
	}
}

public class db_save_school_user_score : XProtocol
{
	public db_save_school_user_score()
	{
		this.m_Protocol = 25624;
	}

	public long userid;

	public ushort[] rank;

	public uint schoolid;
	public long score;
	public int maxscore;
	public int playcount;
	public byte charid;

	public override void Sync()
	{
		base.SyncBegin(false);
		base.Sync(ref this.userid);
		// Only the elements are passed, not the length, so rank must already exist with the
		// intended length before Sync runs; a null array throws here.
		for (int i = 0; i < this.rank.Length; i++)
		{
			base.Sync(ref this.rank[i]);
		}
		base.Sync(ref this.schoolid);
		base.Sync(ref this.score);
		base.Sync(ref this.maxscore);
		base.Sync(ref this.playcount);
		base.Sync(ref this.charid);
		base.SyncEnd(false);
	}
}

public class db_user_school_login : XProtocol
{
	public db_user_school_login()
	{
		this.m_Protocol = 25625;
	}

	public long userid;

	public override void Sync()
	{
		base.SyncBegin(false);
		base.Sync(ref this.userid);
		base.SyncEnd(false);
	}
}

public class db_save_school_attack_log : XProtocol
{
	public db_save_school_attack_log()
	{
		this.m_Protocol = 25626;
	}

	public int id;
	public int schoolid;
	public int attackschoolid;
	public int score;
	public long userid;
	public int regdate;

	public override void Sync()
	{
		base.SyncBegin(false);
		base.Sync(ref this.id);
		base.Sync(ref this.schoolid);
		base.Sync(ref this.attackschoolid);
		base.Sync(ref this.score);
		base.Sync(ref this.userid);
		base.Sync(ref this.regdate);
		base.SyncEnd(false);
	}
}

public class db_save_school_last_week_rank : XProtocol
{
	public db_save_school_last_week_rank()
	{
		this.m_Protocol = 25627;
	}

	public int schoolid;
	public byte tier;
	public long score;
	public byte rank;
	public uint playcount;

	public override void Sync()
	{
		base.SyncBegin(false);
		base.Sync(ref this.schoolid);
		base.Sync(ref this.tier);
		base.Sync(ref this.score);
		base.Sync(ref this.rank);
		base.Sync(ref this.playcount);
		base.SyncEnd(false);
	}
}

public class db_save_school_user_vote_count : XProtocol
{
	public db_save_school_user_vote_count()
	{
		this.m_Protocol = 25628;
	}

	public int schoolid;
	public long userid;
	public int votecount;

	public override void Sync()
	{
		base.SyncBegin(false);
		base.Sync(ref this.schoolid);
		base.Sync(ref this.userid);
		base.Sync(ref this.votecount);
		base.SyncEnd(false);
	}
}

public class db_load_user_school_score : XProtocol
{
	public db_load_user_school_score()
	{
		this.m_Protocol = 25629;
	}

	public long userid;
	public int schoolid;
	public int aggscore;
	public int highscore;
	public int playcount;

	public override void Sync()
	{
		base.SyncBegin(false);
		base.Sync(ref this.userid);
		base.Sync(ref this.schoolid);
		base.Sync(ref this.aggscore);
		base.Sync(ref this.highscore);
		base.Sync(ref this.playcount);
		base.SyncEnd(false);
	}
}

public class db_user_cache : XProtocol
{
	public db_user_cache()
	{
		this.m_Protocol = 25630;
	}

	public sbyte type;
	public long userid;
	public int val1;
	public int val2;

	public override void Sync()
	{
		base.SyncBegin(false);
		base.Sync(ref this.type);
		base.Sync(ref this.userid);
		base.Sync(ref this.val1);
		base.Sync(ref this.val2);
		base.SyncEnd(false);
	}
}

public class db_user_cache_loaded : XProtocol
{
	public db_user_cache_loaded()
	{
		this.m_Protocol = 25631;
	}

	public override void Sync()
	{
		base.SyncBegin(false);
		base.SyncEnd(false);
	}
}

/// <summary>
/// This class has the same fields and Sync order as db_rs_command below; the two differ only in
/// their protocol number.
/// </summary>
public class db_rq_command : XProtocol
{
	public db_rq_command()
	{
		this.m_Protocol = 25632;
	}

	public int command;
	public long param1;
	public long param2;

	public override void Sync()
	{
		base.SyncBegin(false);
		base.Sync(ref this.command);
		base.Sync(ref this.param1);
		base.Sync(ref this.param2);
		base.SyncEnd(false);
	}
}

public class db_rs_command : XProtocol
{
	public db_rs_command()
	{
		this.m_Protocol = 25633;
	}

	public int command;
	public long param1;
	public long param2;

	public override void Sync()
	{
		base.SyncBegin(false);
		base.Sync(ref this.command);
		base.Sync(ref this.param1);
		base.Sync(ref this.param2);
		base.SyncEnd(false);
	}
}

public class db_save_school_bingo : XProtocol
{
	public db_save_school_bingo()
	{
		this.m_Protocol = 25634;
	}

	public int schoolid;
	public int bingolines;
	public int bingocount;

	public override void Sync()
	{
		base.SyncBegin(false);
		base.Sync(ref this.schoolid);
		base.Sync(ref this.bingolines);
		base.Sync(ref this.bingocount);
		base.SyncEnd(false);
	}
}

public class db_save_kingofschool_ladder : XProtocol
{
	public db_save_kingofschool_ladder()
	{
		this.m_Protocol = 25635;
	}

	public int schoolid;
	public long aggscore;
	public int highscore;
	public int playcount;
	public int rank;
	/// <summary>
	/// The sbyte and byte fields each go to their own one-byte overload rather than being widened
	/// to int.
	/// </summary>
	public sbyte eliminated;

	public override void Sync()
	{
		base.SyncBegin(false);
		base.Sync(ref this.schoolid);
		base.Sync(ref this.aggscore);
		base.Sync(ref this.highscore);
		base.Sync(ref this.playcount);
		base.Sync(ref this.rank);
		base.Sync(ref this.eliminated);
		base.SyncEnd(false);
	}
}

public class db_load_user_kingofschool_vote : XProtocol
{
	public db_load_user_kingofschool_vote()
	{
		this.m_Protocol = 25636;
	}

	public long userid;
	public int schoolid;
	public byte rank;
	public byte eventend;

	public override void Sync()
	{
		base.SyncBegin(false);
		base.Sync(ref this.userid);
		base.Sync(ref this.schoolid);
		base.Sync(ref this.rank);
		base.Sync(ref this.eventend);
		base.SyncEnd(false);
	}
}

public class db_add_user_kingofschool_score : XProtocol
{
	public db_add_user_kingofschool_score()
	{
		this.m_Protocol = 25637;
	}

	public long userid;
	public int schoolid;
	public int score;

	public override void Sync()
	{
		base.SyncBegin(false);
		base.Sync(ref this.userid);
		base.Sync(ref this.schoolid);
		base.Sync(ref this.score);
		base.SyncEnd(false);
	}
}

public class db_end_kingofschool_ladder : XProtocol
{
	public db_end_kingofschool_ladder()
	{
		this.m_Protocol = 25638;
	}

	public byte newround;
	public byte maxround;

	public override void Sync()
	{
		base.SyncBegin(false);
		base.Sync(ref this.newround);
		base.Sync(ref this.maxround);
		base.SyncEnd(false);
	}
}

public class db_user_school_enterlobby : XProtocol
{
	public db_user_school_enterlobby()
	{
		this.m_Protocol = 25639;
	}

	public long userid;

	public override void Sync()
	{
		base.SyncBegin(false);
		base.Sync(ref this.userid);
		base.SyncEnd(false);
	}
}

public class DataStackManager
{
	/// <summary>
	/// Keys are System.Type values, and each value is the object last pushed for that type.
	/// </summary>
	private Hashtable	_DataStackTable		= new Hashtable();

	// 생성자
	public DataStackManager()
	{
	}

	/// <summary>
	/// The key is the object's runtime type, so a null argument throws before anything is stored.
	/// </summary>
	public void Push(object dataStack)
	{
		// Removing first lets Add succeed. Without it, Hashtable.Add would throw when a second
		// object of the same type is pushed.
		if(_DataStackTable.ContainsKey(dataStack.GetType()) == true)	// 이미 가지고 있으면
		{
			_DataStackTable.Remove(dataStack.GetType());				// 제거하고
		}

		_DataStackTable.Add(dataStack.GetType(), dataStack);			// 추가시키자
	}

	public T Pop<T>() where T: class, new()
	{
		// Lookup uses the static type T, so an object pushed as a subclass is not found by Pop of
		// its base class.
		System.Type type = typeof(T);
		if(_DataStackTable.ContainsKey(type) == true)
		{
			T dataStack = _DataStackTable[type] as T;
			// Popping removes the entry, so a second Pop for the same type returns null until
			// something is pushed again.
			_DataStackTable.Remove(type);
			return dataStack;
		}

		return null;
	}

	/// <summary>
	/// Drops every stored object at once, whatever its type.
	/// </summary>
	public void Clear()
	{
		_DataStackTable.Clear();
	}

}
