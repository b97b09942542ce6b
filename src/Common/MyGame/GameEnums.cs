// The project's enums. Members are those the scripts use; values follow the casts, comparisons and server fields.

// Main windows that WindowManager.ChangeState switches between (order of WindowManager.GetWindowName).
public enum WindowManagerState
{
	WMS_NULL,
	WMS_First,
	WMS_Login,
	WMS_Invite,
	WMS_Recommend,
	WMS_Care,
	WMS_World,
	WMS_World1,
	WMS_Setting,
	WMS_Search,
	WMS_BBS,
	WMS_BBS1,
	WMS_BBS2,
	WMS_BBS3,
	WMS_UserInfo,
	WMS_FollowList,
	WMS_FansList,
	WMS_NormalUserInfo,
	WMS_AuthorUserInfo,
	WMS_MyCardList,
	WMS_MyCollectList,
	WMS_NoticeList,
	WMS_CardNoticeList,
	WMS_CardShow,
	WMS_ChangeOwnInfo,
	WMS_DownloadStory,
	WMS_Crowdfunding,
	WMS_Candidates,
	WMS_StoryInfo,
	WMS_StoryRead,
	WMS_Game,
	WMS_Guide,
	WMS_AllNotice,
	WMS_FloorInfo,
	WMS_NoticFloorInfo,
	WMS_AskGame,
	WMS_BuyCardShow,
	WMS_BuyCardMoreCellInfo,
	WMS_ShowStoreGoodsInfo,
	WMS_MyStoreOrderInfo,
	WMS_UserInfoChange,
	WMS_GoodsBuyInfo,
	WMS_StoreOrderList,
	WMS_OrderDetail,
	WMS_Active,
	WMS_GameOCrow,
	WMS_GameCrowDetail
}

// Tip windows that WindowManager.ShowTip opens (order of WindowManager.RefreshTipState, then the other tips).
public enum TipManagerState
{
	WMS_NULL,
	WMS_VersionTip,
	WMS_Reward,
	WMS_Guide,
	WMS_Game,
	WMS_Prize,
	WMS_Report,
	WMS_TextTip,
	WMS_BigImage,
	WMS_JoinCrow,
	WMS_DeleteCard,
	WMS_DeleteReplay,
	WMS_ShopFromNormal,
	WMS_ShopFromCrow,
	WMS_CandidatesSend,
	WMS_Protocol,
	WMS_OutTip,
	WMS_VistorLogin,
	WMS_GoToAskTip,
	WMS_GuideTipCheck,
	WMS_OpenBoxAnimationTip,
	WMS_NormalProtocolTip,
	WMS_OutAskGameTip,
	WMS_BoxOpenTip,
	WMS_BuyCardTip,
	WMS_Center,
	WMS_CommonInfo,
	WMS_ContestRule,
	WMS_Default,
	WMS_GuideWordRead,
	WMS_Invite2,
	WMS_KLShare,
	WMS_Share,
	WMS_Share3,
	WMS_ShareControler,
	WMS_ShareThree,
	WMS_ShareToThreePlatform,
	WMS_Univeraltip,
	TMS_Info_For_Share,
	TMS_Int_Two,
	No_Chick_Message
}

// Card (post) type: the server's pTy, also sent back as the sty/type of like, collect, share and reward.
// pTy 1,4,5,8,10,11,13,14,16 are the posts shown in CardShowWindow (GetServerDataControler ty 13/95);
// Share folds 6/7 to 6 and SetLike folds serials to chains; collect of 2/12 sends the id as sid;
// candidates info uses 2, crowdfunding info 3, a story chapter 7; FakeInfo's Random.Range(1,8) draws 1..7.
public enum CardType
{
	none = 0,
	theme = 1,			// 主题
	collect = 2,		// 收集 (candidates collection)
	crowdfunding = 3,	// 众筹
	candidates = 4,		// 人气
	oneByOneCard = 5,
	chains = 6,			// 故事线
	serials = 7,		// 章节
	relation = 8,		// 相关
	storeCard = 9,
	top = 10,			// 置顶
	kolTalk = 11,		// KOL评论
	buy = 12,			// 购买
	vote = 13,			// 投票
	video = 14,			// 视频
	ad = 15,			// client-side advertisement cell
	storyIntroduce = 16	// 故事简介
}

// Picture shown by the centre tip (SingleTipWindowController: npc_popup_01.. in this order).
public enum TipImageType
{
	sendCardSuccess,
	likeSuccess,
	collectSuccess,
	reportSuccess,
	cleanSuccess,
	error,
	noMore,
	replaySuccess,
	cardByDelete,
	shareSuccess,
	floorByDelete,
	saveSuccess,
	copySuccess
}

// Kind of a notice (NoticeInfoItemController's Setinfo0..8 in this order; FakeInfo draws 1..5).
public enum NoticeType
{
	none = 0,
	crowdfundingChance,
	crowdfundingWiner,
	candidatesWiner,
	inviteResult,
	message,
	buyGold,
	replyCard,
	replyFloorCard,
	buyCardSuccess
}

// Kind of picture that ToolScript downloads.
public enum DownloadImageType
{
	HeadImage,
	Thumbnail,
	frame,
	headBase,
	StoryImage,
	Expression,
	ad
}

// User kind: the server's uTy + 1 (uTy 0 normal user, 1 author/KOL); sent back as (int)userType - 1.
public enum UserType
{
	none = 0,
	normal = 1,
	kol = 2,
	official = 3
}

// Pull state of RefreshTool.
public enum RefreshState
{
	none,
	refreshUp,
	refreshDown
}

// How UserSampleInfoItemController shows a user.
public enum UserSampleInfoShowType
{
	follow
}

// Parts of the build chosen by the OutPutChange editor tool (no part is named in the scripts).
public enum PartVersion
{
}

// Kind of an asset bundle (AssetbundleInfoClass.type; no kind is named in the scripts).
public enum assetbundleType
{
}

// Share/collect type sent as sty/type for pages that are not cards (same numbering as CardType).
public enum ShareTypeManager
{
	STM_BuyCard = 12
}
