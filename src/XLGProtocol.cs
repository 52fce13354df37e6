/*
 * Defines the purchase and in-app payment messages, with ids from -20219 to -20189. Each class
 * sets its id in m_Protocol in the constructor. Its Sync lists the fields between SyncBegin and
 * SyncEnd, and they are synced in the order Sync gives, not the order they are declared. Of these,
 * rs_buyitem is registered with a handler in NetworkSession, and that handler releases the lock on
 * -20194, the id of rq_buyitem.
 */
using System;
using System.Collections.Generic;

    /// <summary>
    /// Carries a single string under -20219, the lowest id in this file.
    /// </summary>
    public class rs_inappcode : XProtocol
    {
        public String inappcode;

        public rs_inappcode()
        {
            m_Protocol = -20219;
        }

        public override void Sync()
        {
            SyncBegin();
            Sync(ref inappcode);
            SyncEnd();
        }
    }

		/// <summary>
		/// Opens a purchase for one item code, with the market given as a signed byte.
		/// </summary>
		public class rq_open_transaction : XProtocol
    {
        public sbyte market;
        public String itemcode;

        public rq_open_transaction()
        {
            m_Protocol = -20214;
        }

        public override void Sync()
        {
            SyncBegin();
            Sync( ref market );
            Sync( ref itemcode );
            SyncEnd();
        }
    }

		/// <summary>
		/// Syncs the result byte first, then tranid, the same int field that rq_close_transaction,
		/// the confirm requests and the verify messages carry.
		/// </summary>
		public class rs_open_transaction : XProtocol
    {
        public byte result;
	        public int tranid;
		        public String itemcode;
		        public String marketpid;

        public rs_open_transaction()
        {
            m_Protocol = -20213;
        }

        public override void Sync()
        {
            SyncBegin();
            Sync( ref result );
Sync( ref tranid );
Sync( ref itemcode );
Sync( ref marketpid );
            SyncEnd();
        }
    }

		/// <summary>
		/// Closes a transaction by tranid, followed by a signed result code.
		/// </summary>
		public class rq_close_transaction : XProtocol
    {
        public int tranid;
        public sbyte resultcode;

        public rq_close_transaction()
        {
            m_Protocol = -20212;
        }

        public override void Sync()
        {
            SyncBegin();
            Sync( ref tranid );
Sync( ref resultcode );
            SyncEnd();
        }
    }

		/// <summary>
		/// This request and rs_open_transaction2 hold one long receiverid and differ only in id,
		/// -20211 against -20210.
		/// </summary>
		public class rq_open_transaction2 : XProtocol
    {
        public long receiverid;

        public rq_open_transaction2()
        {
            m_Protocol = -20211;
        }

        public override void Sync()
        {
            SyncBegin();
            Sync( ref receiverid );
            SyncEnd();
        }
    }

		public class rs_open_transaction2 : XProtocol
    {
        public long receiverid;

        public rs_open_transaction2()
        {
            m_Protocol = -20210;
        }

        public override void Sync()
        {
            SyncBegin();
            Sync( ref receiverid );
            SyncEnd();
        }
    }

    /// <summary>
    /// Syncs seven fields, from the result byte to the float price, with currency sent as a string
    /// just before price.
    /// </summary>
    public class rs_confirm_inapp_result : XProtocol
    {
        public byte result;
		public String itemcode;
		public String marketpid;
		public int tranid;
		public int gemcount;
		public String currency;
        public float price;

        public rs_confirm_inapp_result()
        {
            m_Protocol = -20203;
        }

        public override void Sync()
        {
            SyncBegin();
            Sync( ref result );
Sync( ref itemcode );
Sync( ref marketpid );
Sync( ref tranid );
Sync( ref gemcount );
Sync( ref currency );
Sync( ref price );
            SyncEnd();
        }
    }

		/// <summary>
		/// Pairs a long receiverid with a nickname string.
		/// </summary>
		public class rs_confirm_inapp_result2 : XProtocol
    {
        public long receiverid;
		public String nickname;

        public rs_confirm_inapp_result2()
        {
            m_Protocol = -20202;
        }

        public override void Sync()
        {
            SyncBegin();
            Sync( ref receiverid );
Sync( ref nickname );
            SyncEnd();
        }
    }
    
		/// <summary>
		/// Sends the store receipt and its signature as strings, after market, marketpid and
		/// tranid.
		/// </summary>
		public class rq_confirm_inapp_google : XProtocol
    {
        public sbyte market;
        public String marketpid;
        public int tranid;
        public String receipt;
        public String signature;

        public rq_confirm_inapp_google()
        {
            m_Protocol = -20201;
        }

        public override void Sync()
        {
            SyncBegin();
            Sync( ref market );
Sync( ref marketpid );
Sync( ref tranid );
Sync( ref receipt );
Sync( ref signature );
            SyncEnd();
        }
    }

    /// <summary>
    /// Unlike rq_confirm_inapp_google, it has no market or signature field.
    /// </summary>
    public class rq_confirm_inapp_ios : XProtocol
    {
        public String marketpid;
        public int tranid;
        //iphone 에서 utf-8 문자열을 사용하지 않으려 한다. PortPacket::operator >> (std::string& output) 때문에 Byte Array로 변환해서 받아준다.
        public List<byte> receipt;

        public rq_confirm_inapp_ios()
        {
            m_Protocol = -20200;
        }

        public override void Sync()
        {
            SyncBegin();
            Sync(ref marketpid);
            Sync(ref tranid);
            Sync(ref receipt);
            SyncEnd();
        }
    }

    /// <summary>
    /// Syncs receiverid last, after the receipt string.
    /// </summary>
    public class rq_verify_iap_receipt : XProtocol
    {
        public String marketpid;
        public int tranid;
        public String receipt;
        public long receiverid;

        public rq_verify_iap_receipt()
        {
            m_Protocol = -20196;
        }

        public override void Sync()
        {
            SyncBegin();
            Sync( ref marketpid );
Sync( ref tranid );
Sync( ref receipt );
Sync( ref receiverid );
            SyncEnd();
        }
    }

    /// <summary>
    /// Holds every field of rq_verify_iap_receipt, plus an int result synced first, a market byte
    /// and a marketorderid string.
    /// </summary>
    public class rs_verify_iap_receipt : XProtocol
    {
        public int result;
		public String marketpid;
		public int tranid;
		public sbyte market;
		public String receipt;
		public String marketorderid;
        public long receiverid;

        public rs_verify_iap_receipt()
        {
            m_Protocol = -20195;
        }

        public override void Sync()
        {
            SyncBegin();
            Sync( ref result );
Sync( ref marketpid );
Sync( ref tranid );
Sync( ref market );
Sync( ref receipt );
Sync( ref marketorderid );
Sync( ref receiverid );
            SyncEnd();
        }
    }

    /// <summary>
    /// All purchase details travel in one Buy_ItemData synced as a whole; its id, -20194, is the
    /// lock that Rs_BuyItem and Rs_BuyCharInfo release.
    /// </summary>
    public class rq_buyitem : XProtocol
    {
        public Buy_ItemData BuyItemData;


        public rq_buyitem()
        {
            m_Protocol = -20194;
        }

        public override void Sync()
        {
            SyncBegin();
            Sync(ref BuyItemData);
            SyncEnd();
        }
    }

		/// <summary>
		/// Parsed under -20193 by the lobby setup, although Rs_BuyItem reads none of these fields.
		/// </summary>
		public class rs_buyitem : XProtocol
    {
        public String itemcode;
        public sbyte result;
        public int gem;
        public int gamemoney;
        public rs_buyitem()
        {
            m_Protocol = -20193;
        }

        public override void Sync()
        {
            SyncBegin();
            Sync( ref itemcode );
Sync( ref result );
Sync( ref gem );
Sync( ref gamemoney );
            SyncEnd();
        }
    }

    /// <summary>
    /// Returns a signed result and a signeddata string.
    /// </summary>
    public class rs_confirm_inapp_google : XProtocol
    {
        public sbyte result;
        public String signeddata;

        public rs_confirm_inapp_google()
        {
            m_Protocol = -20189;
        }

        public override void Sync()
        {
            SyncBegin();
            Sync( ref result );
Sync( ref signeddata );
            SyncEnd();
        }
    }
