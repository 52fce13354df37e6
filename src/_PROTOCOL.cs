/// <summary>
/// Holds protocol codes as short constants, with the ResourceType enum declared beside it. Because
/// each value is const, a received short can be matched in a switch using these names as case
/// labels. The compiler also copies the numbers into every caller, so changing a value means
/// rebuilding every assembly that uses it. The struct has no instance state. Codes sit in numeric
/// blocks and most RQ_/RS_ pairs are adjacent, but not every pair is, so no code may be derived
/// from its partner by arithmetic.
/// </summary>
public struct PROTOCOL
{
	/// <summary>
	/// The negative block starts at -32767, one above short.MinValue (-32768). Read through an
	/// unsigned 16-bit value these show up as large positives, for example (ushort)-32767 is 32769,
	/// so compare them only after casting back to short.
	/// </summary>
	public const short RQ_RESET_RECORD				= -32767;
	public const short RS_RESET_RECORD				= -32766;
	/// <summary>
	/// With this pair at -32765 and -32764, the four reset codes fill -32767 through -32764 with no
	/// gaps.
	/// </summary>
	public const short RQ_RESET_RANK_CHECK			= -32765;
	public const short RS_RESET_RANK_CHECK			= -32764;
	/// <summary>
	/// RS_INAPPCODE at -20219 has no RQ_ partner in this struct and stands alone before the
	/// transaction codes.
	/// </summary>
	public const short RS_INAPPCODE					= -20219;
	/// <summary>
	/// Transaction codes run from -20214 to -20210; RQ_CLOSE_TRANSACTION at -20212 has no RS_
	/// partner, so the second open pair begins at -20211.
	/// </summary>
	public const short RQ_OPEN_TRANSACTION			= -20214;
	public const short RS_OPEN_TRANSACTION			= -20213;
	public const short RQ_CLOSE_TRANSACTION			= -20212;
	public const short RQ_OPEN_TRANSACTION2			= -20211;
	public const short RS_OPEN_TRANSACTION2			= -20210;
	/// <summary>
	/// These two RS_ codes at -20203 and -20202 come before the RQ_ confirm codes at -20201 and
	/// -20200, the reverse of the usual order.
	/// </summary>
	public const short RS_CONFIRM_INAPP_RESULT		= -20203;
	public const short RS_CONFIRM_INAPP_RESULT2		= -20202;
	/// <summary>
	/// RQ_CONFIRM_INAPP_GOOGLE is -20201 while RS_CONFIRM_INAPP_GOOGLE is -20189, twelve apart, so
	/// a response code can't be computed as the request plus one.
	/// </summary>
	public const short RQ_CONFIRM_INAPP_GOOGLE		= -20201;
	public const short RQ_CONFIRM_INAPP_IOS			= -20200;
	/// <summary>
	/// From here the pairs are adjacent again: -20196 with -20195, and -20194 with -20193.
	/// </summary>
	public const short RQ_VERIFY_IAP_RECEIPT		= -20196;
	public const short RS_VERIFY_IAP_RECEIPT		= -20195;
	public const short RQ_BUYITEM					= -20194;
	public const short RS_BUYITEM					= -20193;
	public const short RS_CONFIRM_INAPP_GOOGLE		= -20189;
	/// <summary>
	/// The admin pair at -14335 and -14334 is the last negative block; every code after it is
	/// positive.
	/// </summary>
	public const short RQ_ADMIN_COMMAND				= -14335;
	public const short RS_ADMIN_COMMAND				= -14334;
	/// <summary>
	/// VIKING_SERVER_1_0 carries none of the RQ_, RS_ or DB_ prefixes, and at 256 it is the
	/// smallest positive value here.
	/// </summary>
	public const short VIKING_SERVER_1_0			= 256;
	/// <summary>
	/// 513 and 514 are both RQ_ codes with no RS_ partner in this struct.
	/// </summary>
	public const short RQ_SERVER_OPEN				= 513;
	public const short RQ_REPORT_CCU				= 514;
	/// <summary>
	/// The two RS_ error codes at 11265 and 11266 have no matching RQ_ codes.
	/// </summary>
	public const short RS_ERROR_REASON_FOR_DEBUG	= 11265;
	public const short RS_INTERNAL_ERROR			= 11266;
	/// <summary>
	/// The block from 16385 to 16455 holds the welcome and login codes, but it isn't contiguous;
	/// for example, 16399 to 16412 are unused.
	/// </summary>
	public const short RS_REGULAR_INSPECTION		= 16385;
	public const short RS_FORCE_DISCONNECT			= 16386;
	/// <summary>
	/// There are four welcome requests, at 16387, 16392, 16395 and 16455, and the single RS_WELCOME
	/// at 16394 comes before RQ_WELCOME at 16395.
	/// </summary>
	public const short RQ_WELCOME3					= 16387;
	public const short RQ_WELCOME_LITE				= 16392;
	public const short RS_WELCOME					= 16394;
	public const short RQ_WELCOME					= 16395;
	public const short RS_AUTHORIZED				= 16396;
	public const short RS_AUTHORIZED_FAILED			= 16397;
	public const short RS_LATEST_APPVERSION			= 16398;
	/// <summary>
	/// RQ_LOGIN_INFO2 at 16413 is one below RQ_LOGIN_INFO at 16414, and the RS_LOGIN_INFO codes and
	/// RS_LOGIN_FORWARD follow at 16415 to 16417.
	/// </summary>
	public const short RQ_LOGIN_INFO2				= 16413;
	public const short RQ_LOGIN_INFO				= 16414;
	public const short RS_LOGIN_INFO_OK				= 16415;
	public const short RS_LOGIN_INFO_FAILED			= 16416;
	public const short RS_LOGIN_FORWARD				= 16417;
	/// <summary>
	/// RS_LOGIN_OK at 16433 comes before RQ_READY_LOGIN and RQ_LOGIN, and 16437 and 16439 are
	/// unused in this struct.
	/// </summary>
	public const short RS_LOGIN_OK					= 16433;
	public const short RQ_READY_LOGIN				= 16434;
	public const short RS_READY_LOGIN				= 16435;
	public const short RQ_LOGIN						= 16436;
	public const short RS_LOGIN_FAILED				= 16438;
	public const short RQ_LOGIN_KAKAO				= 16440;
	public const short RQ_ENTERLOBBY				= 16441;
	/// <summary>
	/// RQ_SET_PROFILEURL through RS_GET_PROFILEINFO step from 16442 to 16446, and only the GET
	/// request has an RS_ code.
	/// </summary>
	public const short RQ_SET_PROFILEURL				= 16442;
	public const short RQ_SET_USERINFO				= 16443;
	public const short RQ_SET_PROFILEINFO			= 16444;
	public const short RQ_GET_PROFILEINFO			= 16445;
	public const short RS_GET_PROFILEINFO			= 16446;
	/// <summary>
	/// RS_LEVEL_EX at 16454 and RQ_WELCOME2 at 16455 close the login block, with 16447 to 16453
	/// unused.
	/// </summary>
	public const short RS_LEVEL_EX					= 16454;
	public const short RQ_WELCOME2					= 16455;
	/// <summary>
	/// Currency codes start at 18181, and the order within a pair varies: RQ_USE_GEM 18186 precedes
	/// RS_UPDATE_GEM 18187, but RS_UPDATE_SHIELDCOUNT 18194 precedes RQ_USE_SHIELDCOUNT 18195.
	/// </summary>
	public const short RQ_UPDATE_COIN				= 18181;
	public const short RS_UPDATE_COIN				= 18182;
	public const short RQ_USE_GEM					= 18186;
	public const short RS_UPDATE_GEM				= 18187;
	public const short RQ_USE_GAMEMONEY				= 18189;
	public const short RS_USE_GAMEMONEY				= 18190;
	public const short RS_UPDATE_UPGRADESTONECOUNT	= 18192;
	public const short RQ_USE_UPGRADESTONECOUNT		= 18193;
	public const short RS_UPDATE_SHIELDCOUNT		= 18194;
	public const short RQ_USE_SHIELDCOUNT			= 18195;
	public const short RS_UPDATE_STARCOUNT			= 18196;
	public const short RQ_USE_STARCOUNT				= 18197;
	public const short RS_UPDATE_GAMEFACTOR			= 18198;
	/// <summary>
	/// Heart and message-count codes run from 18201 to 18218 without gaps, and RQ_GET_HEART_MSG at
	/// 18205 is followed by the differently named RS_HEART_MSG_LIST at 18206.
	/// </summary>
	public const short RQ_GET_TOTAL_MSGCOUNT		= 18201;
	public const short RS_GET_TOTAL_MSGCOUNT		= 18202;
	public const short RQ_GET_HEART_MSGCOUNT		= 18203;
	public const short RS_GET_HEART_MSGCOUNT		= 18204;
	public const short RQ_GET_HEART_MSG				= 18205;
	public const short RS_HEART_MSG_LIST			= 18206;
	public const short RQ_SEND_HEART				= 18207;
	public const short RS_SEND_HEART				= 18208;
	/// <summary>
	/// RQ_SEND_HEART_NOTFRIEND at 18209 has no RS_ code of its own in this struct.
	/// </summary>
	public const short RQ_SEND_HEART_NOTFRIEND		= 18209;
	public const short RQ_CONFIRM_HEART				= 18210;
	public const short RS_CONFIRM_HEART				= 18211;
	public const short RQ_CHANGE_HEART_ACCEPT_SETTING	= 18212;
	public const short RS_CHANGE_HEART_ACCEPT_SETTING	= 18213;
	public const short RQ_SENT_HEART_LIST			= 18214;
	/// <summary>
	/// The sent-list codes are three consecutive values, 18215, 18216 and 18217, named BEGIN, plain
	/// and END.
	/// </summary>
	public const short RS_SENT_HEART_LIST_BEGIN		= 18215;
	public const short RS_SENT_HEART_LIST			= 18216;
	public const short RS_SENT_HEART_LIST_END		= 18217;
	public const short RQ_SEND_MESSAGE				= 18218;
	/// <summary>
	/// The upgrade-count and craft point codes resume at 18219 after RQ_SEND_MESSAGE, each
	/// RS_UPDATE_ code sitting one below its RQ_USE_ code.
	/// </summary>
	public const short RS_UPDATE_UPGRADEFAILEDCOUNT		= 18219;
	public const short RQ_USE_UPGRADEFAILEDCOUNT		= 18220;
	public const short RS_UPDATE_UPGRADESUCCCOUNT		= 18221;
	public const short RQ_USE_UPGRADESUCCCOUNT		= 18222;
	public const short RS_UPDATE_CRAFTPOINT		= 18223;
	public const short RQ_USE_CRAFTPOINT		= 18224;
	/// <summary>
	/// Message codes form a separate block from 18433 to 18440, with each RQ_ directly followed by
	/// its RS_.
	/// </summary>
	public const short RQ_GET_MSGCOUNT				= 18433;
	public const short RS_GET_MSGCOUNT				= 18434;
	public const short RQ_GET_MSG_LIST				= 18435;
	public const short RS_GET_MSG_LIST				= 18436;
	public const short RQ_GET_MSG_TEXT				= 18437;
	public const short RS_GET_MSG_TEXT				= 18438;
	public const short RQ_CONFIRM_MESSAGE			= 18439;
	public const short RS_CONFIRM_MESSAGE			= 18440;
	/// <summary>
	/// Announcement codes 19713 to 19716 and the lone option code 20737 form two small separate
	/// blocks.
	/// </summary>
	public const short RS_ANNOUNCE					= 19713;
	public const short RS_FRIENDS_NOTI				= 19714;
	public const short RQ_ANNOUNCE_POPUP			= 19715;
	public const short RS_ANNOUNCE_POPUP			= 19716;
	public const short RS_GAME_OPTION				= 20737;
	/// <summary>
	/// The game block starts at 23041; RQ_GAME_RESULT2 at 23041 lies six below RQ_GAME_RESULT at
	/// 23047.
	/// </summary>
	public const short RQ_GAME_RESULT2				= 23041;
	public const short RS_FRIENDS_STATUS			= 23042;
	public const short RS_SEND_GIFT_LIST			= 23043;
	public const short RS_FRIENDS_SAMESCHOOL		= 23044;
	public const short RQ_GAME_START				= 23045;
	public const short RS_GAME_START				= 23046;
	public const short RQ_GAME_RESULT				= 23047;
	public const short RS_GAME_RESULT				= 23048;
	public const short RS_LADDER_LAST_WEEK_RANK		= 23049;
	public const short RQ_CONFIRM_LAST_WEEK_RANK	= 23051;
	public const short RS_LADDER_RESET_REMAIN_SEC	= 23052;
	public const short RS_DECLINE_GIFT_FRIENDS_EX	= 23053;
	public const short RS_FRIENDS_STATUS_END	= 23054;
	public const short RS_LADDER_RESET	= 23055;
	public const short RQ_FRIENDS_UPDATED_STATUS = 23056;
	public const short RS_FRIENDS_UPDATED_STATUS = 23057;
	/// <summary>
	/// RQ_FRIENDS_STATUS is 23059 while RS_FRIENDS_STATUS is 23042, and RQ_LADDER_LAST_WEEK_RANK
	/// 23060 matches by name RS_LADDER_LAST_WEEK_RANK 23049, so these pairs are far apart.
	/// </summary>
	public const short RQ_FRIENDS_STATUS = 23059;
	public const short RQ_LADDER_LAST_WEEK_RANK = 23060;
	public const short RQ_GET_RELAYCOST = 23061;
	public const short RS_GET_RELAYCOST = 23062;
	public const short RQ_PLAY_HISTORY = 23063;
	public const short RS_PLAY_HISTORY = 23064;
	/// <summary>
	/// 23065 to 23070 are unused; the pet, avatar and character codes resume at 23071.
	/// </summary>
	public const short RQ_UPGRADE_PET = 23071;
	public const short RS_UPGRADE_PET = 23072;
	public const short RS_USER_INFO = 23073;
	public const short RQ_BUY_CHARACTER = 23074;
	/// <summary>
	/// RQ_BUY_CHARACTER 23074 is followed by the differently named RS_BUY_CHARINFO 23075, so
	/// pairing by name fails here.
	/// </summary>
	public const short RS_BUY_CHARINFO = 23075;
	public const short RQ_SELECT_CHARACTER = 23076;
	public const short RS_SELECT_CHARACTER = 23077;
	public const short RQ_SELECT_PETS = 23078;
	public const short RS_SELECT_PETS = 23079;
	public const short RQ_UPGRADE_AVATAR = 23080;
	public const short RS_UPGRADE_AVATAR = 23081;
	public const short RQ_EVOLVE_PET = 23082;
	public const short RS_EVOLVE_PET = 23083;
	public const short RQ_RELAY_RUN = 23084;
	public const short RS_RELAY_RUN = 23085;
	/// <summary>
	/// RS_LOBBYITEM at 23086 stands alone, and 23087 is unused.
	/// </summary>
	public const short RS_LOBBYITEM = 23086;
	public const short RQ_OPEN_MILEAGE_GACHABOX = 23088;
	public const short RS_OPEN_MILEAGE_GACHABOX = 23089;
	public const short RQ_INVITE_LIST = 23090;
	public const short RS_INVITE_LIST = 23091;
	public const short RQ_INVITE_USER = 23092;
	public const short RS_INVITE_USER = 23093;
	public const short RQ_FILL_COIN = 23094;
	public const short RS_FILL_COIN = 23095;
	public const short RQ_ADD_GACHAPOINT = 23096;
	public const short RS_ADD_GACHAPOINT = 23097;
	public const short RQ_CHECK_INVITE_COUNT = 23098;
	/// <summary>
	/// Shop list pairs leave 23101, 23102, 23105 and 23106 unused between them.
	/// </summary>
	public const short RQ_ITEMSHOP_LIST = 23099;
	public const short RS_ITEMSHOP_LIST = 23100;
	public const short RQ_CASHSHOP_LIST = 23103;
	public const short RS_CASHSHOP_LIST = 23104;
	public const short RQ_SHOP_EVENT_LIST = 23107;
	public const short RS_SHOP_EVENT_LIST = 23108;
	public const short RQ_UPGRADE_ABILITY = 23109;
	public const short RS_UPGRADE_ABILITY = 23110;
	/// <summary>
	/// RS_ADD_PET, RS_ADD_AVATAR and RS_PETCOUPON have no RQ_ codes here, and 23114 is unused
	/// before RQ_NOTIFY_EVENTCOMPLETE.
	/// </summary>
	public const short RS_ADD_PET = 23111;
	public const short RS_ADD_AVATAR = 23112;
	public const short RS_PETCOUPON = 23113;
	public const short RQ_NOTIFY_EVENTCOMPLETE = 23115;
	public const short RS_EVENT_REWARDED = 23116;
	public const short RS_SHOP_EVENT_LIST_INTERNAL = 23117;
	public const short RQ_LADDER_PARAM_TABLE = 23118;
	public const short RS_LADDER_PARAM_TABLE = 23119;
	/// <summary>
	/// RQ_SCHOOL_SCORES 23120 is followed by both RS_SCHOOL_SCORES 23121 and RS_SCHOOL_SCORE 23122,
	/// and 23123 is unused.
	/// </summary>
	public const short RQ_SCHOOL_SCORES = 23120;
	public const short RS_SCHOOL_SCORES = 23121;
	public const short RS_SCHOOL_SCORE = 23122;
	public const short RQ_REG_SCHOOL = 23124;
	public const short RS_REG_SCHOOL = 23125;
	/// <summary>
	/// RQ_UNREG_SCHOOL is 23126, but RS_UNREG_SCHOOL is 23173, while 23127 holds a differently
	/// named list code.
	/// </summary>
	public const short RQ_UNREG_SCHOOL = 23126;
	public const short RS_USER_SCHOOL_LIST = 23127;
	public const short RQ_SCHOOL_HISTORY = 23128;
	public const short RS_SCHOOL_HISTORY = 23129;
	public const short RQ_USE_SCHOOLTICKET = 23130;
	public const short RS_USE_SCHOOLTICKET = 23131;
	public const short RS_SCHOOL_LASTDAY_RECORD = 23132;
	public const short RS_USER_SCHOOLTICKET = 23133;
	public const short RQ_SCHOOL_TIER_RANK = 23134;
	public const short RS_SCHOOL_TIER_RANK = 23135;
	public const short RQ_REVENGE_SCHOOL = 23136;
	public const short RS_REVENGE_SCHOOL = 23137;
	public const short RQ_LASTWEEK_SCHOOLRANK = 23138;
	public const short RS_LASTWEEK_SCHOOLRANK = 23139;
	public const short RQ_CONFIRM_LASTWEEK_SCHOOLRANK = 23140;
	public const short RS_CONFIRM_LASTWEEK_SCHOOLRANK = 23141;
	public const short RQ_ATTACK_HISTORY = 23142;
	public const short RS_ATTACK_HISTORY = 23143;
	public const short RQ_TOP_SCHOOL_RANKERS = 23144;
	public const short RS_TOP_SCHOOL_RANKERS = 23145;
	public const short RS_GAME_SCHOOL_RESULT = 23146;
	public const short RS_SCHOOL_TIERCHANGE = 23147;
	public const short RS_SCHOOL_USERS = 23148;
	public const short RS_PROVOKE_SCHOOL = 23149;
	/// <summary>
	/// RS_ABILITY_PARAM 23153 and RS_MISC_PARAM 23156 follow RQ_GAME_PARAM 23152, with
	/// RQ_EXPERIENCE_GAME_START between them and 23155 unused.
	/// </summary>
	public const short RQ_UPGRADECOSTS = 23150;
	public const short RS_UPGRADECOSTS = 23151;
	public const short RQ_GAME_PARAM = 23152;
	public const short RS_ABILITY_PARAM = 23153;
	public const short RQ_EXPERIENCE_GAME_START = 23154;
	public const short RS_MISC_PARAM = 23156;
	public const short RS_ONETIME_DISCOUNT_EVENT = 23157;
	public const short RQ_RESPONSE_ONETIMESALE_EVENT = 23158;
	public const short RS_RESPONSE_ONETIMESALE_EVENT = 23159;
	public const short RQ_SCHOOL_SCORES2 = 23160;
	public const short RS_SCHOOL_SCORES2 = 23161;
	public const short RS_USER_GLOVE = 23162;
	public const short RQ_COUNTRY_TOP3RANKERS = 23163;
	public const short RS_COUNTRY_TOP3RANKERS = 23164;
	public const short RQ_GET_SCHOOL_RANKERS = 23165;
	public const short RS_GET_SCHOOL_RANKERS = 23166;
	/// <summary>
	/// 23167 to 23169 are unused, and RS_RECOMMEND_EXPR_AVATAR at 23170 has no RQ_ partner.
	/// </summary>
	public const short RS_RECOMMEND_EXPR_AVATAR = 23170;
	public const short RQ_TIER_SCHOOL_SCORES = 23171;
	public const short RS_TIER_SCHOOL_SCORES = 23172;
	public const short RS_UNREG_SCHOOL = 23173;
	public const short RQ_SEND_KINGOFSCHOOL_LADDER = 23174;
	public const short RS_SEND_KINGOFSCHOOL_LADDER = 23175;
	/// <summary>
	/// RQ_VOTE_KINGOFSCHOOL 23176 and RS_VOTE_KINGOFSCHOOL 23179 enclose the bingo rank pair at
	/// 23177 and 23178.
	/// </summary>
	public const short RQ_VOTE_KINGOFSCHOOL = 23176;
	public const short RQ_SCHOOL_BINGO_RANK = 23177;
	public const short RS_SCHOOL_BINGO_RANK = 23178;
	public const short RS_VOTE_KINGOFSCHOOL = 23179;
	
	/// <summary>
	/// The stage block starts at 23190 after the unused range 23180 to 23189, and
	/// RS_USER_STAGE_INFO 23190 sits one below RQ_USER_STAGE_INFO 23191.
	/// </summary>
	public const short RS_USER_STAGE_INFO = 23190;
	public const short RQ_USER_STAGE_INFO = 23191;
	public const short RQ_SET_USER_STAGE_INFO = 23192;
	public const short RS_SET_USER_STAGE_INFO = 23193;
	/// <summary>
	/// RS_CLASSCHANGE 23194 has no RQ_ code; the selection and stage result pairs after it follow
	/// RQ_ then RS_ order.
	/// </summary>
	public const short RS_CLASSCHANGE = 23194;
	public const short RQ_SELECT_UNIT = 23195;
	public const short RS_SELECT_UNIT = 23196;
	public const short RQ_SELECT_STONE = 23197;
	public const short RS_SELECT_STONE = 23198;
	public const short RQ_STAGE_RESULT = 23199;
	public const short RS_STAGE_RESULT = 23200;
	/// <summary>
	/// The level and experience updates at 23201 and 23202 are RS_ codes with no RQ_ partners.
	/// </summary>
	public const short RS_USER_LEVEL_UPDATE = 23201;
	public const short RS_USER_EXP_UPDATE = 23202;
	public const short RQ_STONE_UPGRADE = 23203;
	public const short RS_STONE_UPRAGDE = 23204;
	
	
	/// <summary>
	/// The message box and toast codes at 23240 and 23241 are RS_ codes with no RQ_ partners.
	/// </summary>
	public const short RS_MESSAGEBOX				= 23240;
	public const short RS_MESSAGETOAST				= 23241;
	
	/// <summary>
	/// Push codes run from 23297 to 23304 with 23301 unused, and the two group codes have no RS_
	/// codes.
	/// </summary>
	public const short RQ_REGISTER_PUSH				= 23297;
	public const short RS_REGISTER_PUSH				= 23298;
	public const short RQ_UNREGISTER_PUSH			= 23299;
	public const short RS_UNREGISTER_PUSH			= 23300;
	public const short RQ_SEND_PUSH					= 23302;
	public const short RQ_REGISTER_PUSH_GROUP		= 23303;
	public const short RQ_UNREGISTER_PUSH_GROUP		= 23304;
	
	/// <summary>
	/// The block from 23326 to 23383 mixes nickname, profile, side, coupon, invite, gem, bingo and
	/// paper card codes.
	/// </summary>
	public const short RQ_GET_NICKNAME				= 23326;
	public const short RS_GET_NICKNAME				= 23327;
	public const short RQ_GET_PROFILEURLS			= 23328;
	public const short RS_GET_PROFILEURLS			= 23329;
	/// <summary>
	/// RQ_SELECT_SIDE_CONFIRM 23330 comes before RQ_SELECT_SIDE 23331, and RS_SIDE_SCORE,
	/// RQ_CONFIRM_CENTURYBATTLE and RQ_CHANGE_OPENINFOTOPUBLIC have no partners here.
	/// </summary>
	public const short RQ_SELECT_SIDE_CONFIRM		= 23330;
	public const short RQ_SELECT_SIDE				= 23331;
	public const short RS_SELECT_SIDE				= 23332;
	public const short RS_SIDE_SCORE				= 23333;
	public const short RQ_CONFIRM_CENTURYBATTLE		= 23334;
	public const short RQ_CHANGE_OPENINFOTOPUBLIC	= 23335;
	/// <summary>
	/// 23336 to 23340 are unused before the overtake codes at 23341 and 23342.
	/// </summary>
	public const short RS_FRIEND_OVERTAKEME			= 23341;
	public const short RS_REOVERTAKE_FRIEND			= 23342;
	public const short RQ_GET_NICKNAMESCHOOL		= 23343;
	public const short RS_GET_NICKNAMESCHOOL		= 23344;
	public const short RQ_USE_COUPON				= 23345;
	public const short RS_USE_COUPON				= 23346;
	public const short RQ_GET_INVITER_LIST			= 23347;
	public const short RS_GET_INVITER_LIST			= 23348;
	/// <summary>
	/// 23350 is unused after RQ_INVITEE_SELECT_FRIEND, and the two RQ_FREE_GEM variants at 23351
	/// and 23352 come before the single RS_FREE_GEM at 23353.
	/// </summary>
	public const short RQ_INVITEE_SELECT_FRIEND		= 23349;
	public const short RQ_FREE_GEM					= 23351;
	public const short RQ_FREE_GEM_ALL				= 23352;
	public const short RS_FREE_GEM					= 23353;
	public const short RQ_EVENT_COUNTER				= 23354;
	public const short RS_EVENT_COUNTER				= 23355;
	/// <summary>
	/// Bingo codes run from 23356 to 23362, with RS_BINGO_CARD_STATUS 23358 placed between the
	/// status pair and the collect pair.
	/// </summary>
	public const short RQ_BINGO_STATUS				= 23356;
	public const short RS_BINGO_STATUS				= 23357;
	public const short RS_BINGO_CARD_STATUS			= 23358;
	public const short RQ_BINGO_COLLECT_RESULT		= 23359;
	public const short RS_BINGO_COLLECT_RESULT		= 23360;
	public const short RQ_BINGO_OPEN_CARD			= 23361;
	public const short RS_BINGO_OPEN_CARD			= 23362;
	/// <summary>
	/// 23363 to 23365 are unused; paper card codes then run from 23366 to 23374, with
	/// RS_PAPERCARD_LIST 23368 standing alone.
	/// </summary>
	public const short RQ_PAPERCARD_STATUS			= 23366;
	public const short RS_PAPERCARD_STATUS			= 23367;
	public const short RS_PAPERCARD_LIST			= 23368;
	public const short RQ_PAPERCARD_OPEN			= 23369;
	public const short RS_PAPERCARD_OPEN			= 23370;
	public const short RQ_PAPERCARD_EQUIP			= 23371;
	public const short RS_PAPERCARD_EQUIP			= 23372;
	public const short RQ_PAPERCARD_SELL			= 23373;
	public const short RS_PAPERCARD_SELL			= 23374;
	/// <summary>
	/// 23375 is unused, and the EXTBILL codes at 23376 to 23378 repeat the layout of the free gem
	/// codes: two RQ_ variants, then one RS_.
	/// </summary>
	public const short RQ_EXTBILL_GEM				= 23376;
	public const short RQ_EXTBILL_GEM_ALL			= 23377;
	public const short RS_EXTBILL_GEM				= 23378;
	public const short RQ_PAPERCARD_MERGE			= 23379;
	public const short RS_PAPERCARD_MERGE			= 23380;
	public const short RQ_DORMANT_SELECT_FRIEND		= 23381;
	public const short RS_DORMANT_SELECT_FRIEND		= 23382;
	/// <summary>
	/// RS_PAPERCARD_ADD at 23383 is the highest value outside the foreground and DB_ blocks.
	/// </summary>
	public const short RS_PAPERCARD_ADD			= 23383;
	
	
	/// <summary>
	/// The foreground and background codes at 25348 and 25349 are RQ_ codes with no RS_ partners.
	/// </summary>
	public const short RQ_ENTER_FOREGROUND			= 25348;
		public const short RQ_ENTER_BACKGROUND			= 25349;
		/// <summary>
		/// The DB_ block starts at 25601 with DP_SAVE_GAMEMONEY and runs without gaps to 25619.
		/// </summary>
		public const short DP_SAVE_GAMEMONEY = 25601;
		public const short DB_UPDATE_COIN = 25602;
		public const short DB_RELOAD_ANNOUNCE = 25603;
		public const short DB_LOAD_SCHOOL_LADDER = 25604;
		public const short DB_CHANGE_SCHOOL_TIER = 25605;
		public const short DB_LOAD_SCHOOL_LADDER_COMPLETE = 25606;
		public const short DB_RELOAD_LEVEL_TABLE = 25607;
		public const short DB_RESET_LADDER = 25608;
		public const short DB_RESET_SCHOOL_LADDER_COMPLETE = 25609;
		public const short DB_SCHOOL_LADDER_SORT = 25610;
		public const short DB_RELOAD_CONFIG = 25611;
		public const short DB_RELOAD_ALL = 25612;
		public const short DB_CLOSE_SESSION = 25613;
		public const short DB_UPDATE_LADDER_SCORE = 25614;
		public const short DB_SHUTDOWN = 25615;
		public const short DB_SAVE_PLAY_HISTORY = 25616;
		public const short DB_REMOVE_USER_SCHOOL = 25617;
		public const short DB_RELOAD_SCHOOLLIST = 25618;
		public const short DB_START_NEW_SCHOOLMATCH = 25619;
		
		/// <summary>
		/// 25620 to 25622 are unused; the school save codes resume at 25623 and run to 25629.
		/// </summary>
		public const short DB_SAVE_SCHOOL_SCORE = 25623;
		public const short DB_SAVE_SCHOOL_USER_SCORE = 25624;
		public const short DB_USER_SCHOOL_LOGIN = 25625;
		public const short DB_SAVE_SCHOOL_ATTACK_LOG = 25626;
		public const short DB_SAVE_SCHOOL_LAST_WEEK_RANK = 25627;
		public const short DB_SAVE_SCHOOL_USER_VOTE_COUNT = 25628;
		public const short DB_LOAD_USER_SCHOOL_SCORE = 25629;
		
		/// <summary>
		/// DB_USER_CACHE 25630 through DB_USER_SCHOOL_ENTERLOBBY 25639 continue without gaps, so
		/// 25639 is the largest code in the struct.
		/// </summary>
		public const short DB_USER_CACHE = 25630;
		public const short DB_USER_CACHE_LOADED = 25631;
		public const short DB_RQ_COMMAND = 25632;
		public const short DB_RS_COMMAND = 25633;
		public const short DB_SAVE_SCHOOL_BINGO = 25634;
		public const short DB_SAVE_KINGOFSCHOOL_LADDER = 25635;
		public const short DB_LOAD_USER_KINGOFSCHOOL_VOTE = 25636;
		public const short DB_ADD_USER_KINGOFSCHOOL_SCORE = 25637;
		public const short DB_END_KINGOFSCHOOL_LADDER = 25638;
		public const short DB_USER_SCHOOL_ENTERLOBBY = 25639;
}

/// <summary>
/// ResourceType sets None to 0 explicitly, and the later members count up from there: FaceTex 1,
/// AnimEvent 2, Direction 3, Particle 4. Inserting a member before Particle would shift its value.
/// </summary>
public enum ResourceType
{
    None = 0,
    FaceTex,
    AnimEvent,
    Direction,
    Particle,
}
