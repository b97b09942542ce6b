/*
 * Builds placeholder model objects filled with random values for cards, serial stories, replies,
 * users, authors, crowdfunding and candidate pages. Callers reach it through the lazily created
 * sInstance; the top-level builders fan out into smaller Set* and Get* helpers, which draw on
 * GetRandomImageUrl, GetRandomTime and GetCardIdList. Many builders fill and return the object
 * passed in, creating one when it is null, and some also write into shared managers such as
 * CardDetailInfoManager and OtherUserInfoManager. Random values come from UnityEngine.Random.Range
 * with integer bounds, so each upper bound is excluded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class FakeInfo {
	public FakeInfo(){}
	private static FakeInfo instance = null;
	/// <summary>
	/// Created on first access and reused afterwards; the public constructor still allows separate
	/// instances.
	/// </summary>
	public static FakeInfo sInstance{
		get{
			if(instance == null){
				instance = new FakeInfo();
			}
			return instance;
		}
	}

	//伪造 cardSampleInfoClass
	public List<CardSampleInfoClass> GetFakeCardSampleData(int beginNumber,int count){
		List<CardSampleInfoClass> temp = new List<CardSampleInfoClass>();
		for(int i=0;i<count;i++){
			temp.Add(GetFakeCardSampleData(null,(beginNumber+i).ToString()));
		}
		return temp;
	}
	//伪造卡片基础信息
	public CardSampleInfoClass GetFakeCardSampleData(CardSampleInfoClass temp,string id,CardType type = CardType.none){
		if(temp == null){
			temp = new CardSampleInfoClass();
		}
		temp.id = id;
		if(type == CardType.none){
			temp.type = (CardType)UnityEngine.Random.Range(1,8);
		}else{
			temp.type = type;
		}
		temp = SetCardInfo(temp);
		return temp;
	}

	//伪造连载基础信息
	public List<CardSampleInfoClass> GetFakeStorySampleData(int beginNumber,int count){
		List<CardSampleInfoClass> temp = new List<CardSampleInfoClass>();
		for(int i=0;i<count;i++){
			CardSampleInfoClass cardInfo = new CardSampleInfoClass();
			cardInfo.userId = (beginNumber+i).ToString();
			cardInfo.id = (beginNumber+i).ToString();
			cardInfo.type = CardType.serials;
			cardInfo.userName = "aa";
			cardInfo.refreshId = "0";
			cardInfo.likeNumber = 0;
			cardInfo.releasedTime = DateTime.Now;
			cardInfo.title = "某个连载的作品"+i;
			List<string> imagestemp = new List<string>();
			imagestemp.Add(sInstance.GetRandomImageUrl());
			cardInfo.imageList = imagestemp;
			cardInfo.text = "这是一个测试"+i;
			cardInfo.WidgetSize = Factory.GetCellHeigth(cardInfo,false);
			temp.Add(cardInfo);
		}
		return temp;
	}

	//伪造详情中的回复记录
	public void GetFakeReplyInfoData(int beginNumber,int count){
		List<ReplyInfoClass> temp = new List<ReplyInfoClass>();
		for(int i=0;i<count;i++){
			ReplyInfoClass cardInfo = new ReplyInfoClass();
			cardInfo = SetReplyInfoClass(cardInfo,beginNumber+i,i);
			temp.Add(cardInfo);
		}
		CardDetailInfoManager.sInstance.TempTopic.replayList = temp;
		CardDetailInfoManager.sInstance.TempTopic.id = "1";
		CardDetailInfoManager.sInstance.TempTopic.cardType = CardType.theme;
	}

	/// <summary>
	/// WidgetSize is computed right after the ids, before text, images and nested replies are
	/// filled, so the height comes from the object as it stands at that point. isSender is true for
	/// even Index values, e.g. Index 4 gives true.
	/// </summary>
	public ReplyInfoClass SetReplyInfoClass(ReplyInfoClass reinfo,int beginNum,int Index){
		reinfo.userId = (beginNum+Index).ToString();
		reinfo.id = (beginNum+Index).ToString();
		reinfo.WidgetSize = Factory.GetCellHeigth(reinfo,string.Empty);
		reinfo.userHead = sInstance.GetRandomImageUrl();
		reinfo.userName = "帅的被追杀"+Index;
		reinfo.pTitle = "追捕吊炸天的男子";
		reinfo.releaseTime = GetRandomTime();
		reinfo.text = "这是一个回复。。。。。。。。。。。。。。。。。。。。。。。。。。。。。。";
		reinfo.floornumber = Index.ToString();
		reinfo.imageList = new List<string>();
		reinfo.imageList.Add(sInstance.GetRandomImageUrl());
		reinfo.imageList.Add(sInstance.GetRandomImageUrl());
		reinfo.info = new List<ReplyInfoClass.ReplyText>();
		ReplyInfoClass.ReplyText rt= new ReplyInfoClass.ReplyText();
		rt.isSender = Index%2 == 0?true:false;
		rt.otherName = "炫酷吊炸天2";
		rt.releaseTime = GetRandomTime();
		rt.text = "好人一生平安";
		// The same rt variable is changed and added again, giving two nested entries built from
		// one ReplyText.
		reinfo.info.Add(rt);
		rt.isSender = Index%2 == 0?true:false;
		rt.otherName = "炫酷吊炸天1";
		rt.releaseTime = GetRandomTime();
		rt.text = "好人一生平安";
		reinfo.info.Add(rt);
		return reinfo;
	}

	//用户基础信息
	public List<UserBaseInfo> GetUserSampleInfo(string info){
		List<UserBaseInfo> temp = new List<UserBaseInfo>();
		for(int i=0;i<10;i++){
			UserBaseInfo infoTemp = new UserBaseInfo();
			infoTemp = SetUserSampleInfo(infoTemp);
			temp.Add(infoTemp);
		}
		return temp;
	}
	public UserBaseInfo SetUserSampleInfo(UserBaseInfo temp){
		if(temp == null){
			temp = new UserBaseInfo();
		}
		// Range(0,0xffff) gives 0 to 65534, padded to seven digits, e.g. 42 becomes "0000042";
		// uuId copies it, so both ids match.
		temp.refreshId = UnityEngine.Random.Range(0,0xffff).ToString("0000000");
		temp.uuId = temp.refreshId;
		// A draw from 0 to 11 splits into thirds: 8-11 gives "0", 4-7 gives "1", 0-3 gives "2".
		int randomNumber = UnityEngine.Random.Range(0,12);
		if(randomNumber >= 8){
			temp.careState = "0";
		}else if(randomNumber < 8 && randomNumber >= 4){
			temp.careState = "1";
		}else{
			temp.careState = "2";
		}
		temp.refreshTime = sInstance.GetRandomTime().ToString();
		temp.headUrl = sInstance.GetRandomImageUrl();
		temp.headVersion = "0";
		temp.otherName = "关注或粉丝"+UnityEngine.Random.Range(0,1000).ToString();
		temp.lv = UnityEngine.Random.Range(0,100).ToString();
		temp.CareNumber = UnityEngine.Random.Range(0,100000);
		temp.FansNumber = UnityEngine.Random.Range(0,100000);
		temp.WidgetSize = Factory.GetCellHeigth(temp);
		return temp;
	}
	//伪造 Detail  
	public UserBaseInfo SetUserDetailInfo(UserBaseInfo temp){
		int randomNumber = UnityEngine.Random.Range(0,10);
		if(randomNumber >= 5){
			temp.careState = "0";
		}else{
			temp.careState = "1";
		}
		temp.CareNumber = UnityEngine.Random.Range(0,100000);
		temp.FansNumber = UnityEngine.Random.Range(0,100000);
		temp.CardNumber = UnityEngine.Random.Range(20,100);
		// Numbering starts at the current list length, so repeated calls continue the ids, e.g. a
		// list of 10 receives "10" to "19".
		List<CardSampleInfoClass> list = sInstance.GetFakeCardSampleData(temp.cardList.Count,10);
		for(int i=0,max_i=list.Count;i<max_i;i++){
			temp.cardList.Add(list[i]);
		}
		return temp;
	}

	//伪造作者的Detail
	public AuthorUserInfo SetAuthorDetailInfo(AuthorUserInfo temp,string id = null){
		if(temp == null){
			temp = new AuthorUserInfo();
		}
		if(id != null){
			temp.uuId = id;
		}
		int randomNumber = UnityEngine.Random.Range(0,10);
		if(randomNumber >= 5){
			temp.careState = "0";
		}else{
			temp.careState = "1";
		}
		temp.headUrl = GetRandomImageUrl();
		temp.otherName = "用户名"+UnityEngine.Random.Range(0,100).ToString();
		temp.CareNumber = UnityEngine.Random.Range(0,100000);
		temp.FansNumber = UnityEngine.Random.Range(0,100000);
		temp.CardNumber = UnityEngine.Random.Range(20,100);
		temp.lv = UnityEngine.Random.Range(0,100).ToString();
		List<CardSampleInfoClass> list = sInstance.GetFakeCardSampleData(temp.cardList.Count,10);
		for(int i=0,max_i=list.Count;i<max_i;i++){
			temp.cardList.Add(list[i]);
		}
		// Story ids start after the cards just added, e.g. an empty cardList yields cards "0"-"9"
		// and stories "10"-"19".
		List<CardSampleInfoClass> list2 = sInstance.GetFakeStorySampleData(temp.cardList.Count,10);
		// Bounded by list.Count, which equals list2.Count because both builders were asked for ten
		// items.
		for(int i=0,max_i=list.Count;i<max_i;i++){
			temp.storySamplelist.Add(list2[i]);
			// The title is replaced after the item is placed in storySamplelist, overriding the
			// one set by GetFakeStorySampleData.
			list2[i].title = "连载帖子000000000000"+i;
		}
		return temp;
	}

	/// <summary>
	/// temp must be non-null. uTy draws 1 or 2; countGold ranges from 100 to 65533.
	/// </summary>
	public CrowdfundingInfoClass.sampleUser SetSampleUserInfo(CrowdfundingInfoClass.sampleUser temp){
		temp.uuid = UnityEngine.Random.Range(0,0xffff).ToString("0000000");
		temp.headUrl = GetRandomImageUrl();
		temp.headVersion = "0";
		temp.uTy = (UserType)UnityEngine.Random.Range(1,3);
		temp.name = "捐献人"+UnityEngine.Random.Range(0,1000).ToString();
		temp.lv = UnityEngine.Random.Range(0,100).ToString();
		temp.countGold = UnityEngine.Random.Range(100,0xfffe).ToString();
		temp.prizeInfo = string.Empty;
		return temp;
	}

	public RewardUserInfo SetRewardUserInfo(RewardUserInfo temp){
		if(temp == null){
			temp = new RewardUserInfo();
		}
		// Gold ranges from 100 to 7999, and the nested user is a fresh record from
		// SetUserSampleInfo.
		temp.gold = UnityEngine.Random.Range(100,8000).ToString();
		temp.userInfo = SetUserSampleInfo(null);
		return temp;
	}

	/// <summary>
	/// storyId is stored as given; authorId is random when not supplied. likeState is "0" or "1",
	/// ChapterName 1 to 20, and 10 to 19 images and expressions are appended.
	/// </summary>
	public StoryChapterInfoClass SetStoryChapterInfo(StoryChapterInfoClass temp,string storyId,string authorId = null){
		if(temp == null){
			temp = new StoryChapterInfoClass();
		}
		temp.id = UnityEngine.Random.Range(0,0xffff).ToString("00000");
		if(authorId != null){
			temp.authorId = authorId;
		}else{
			temp.authorId = UnityEngine.Random.Range(0,0xffff).ToString("00000");
		}
		temp.likeState = UnityEngine.Random.Range(0,2).ToString();
		temp.title = "小标题"+UnityEngine.Random.Range(10,550).ToString();
		temp.ChapterName = UnityEngine.Random.Range(1,21).ToString();
		temp.likeNumber = UnityEngine.Random.Range(10,55000).ToString();
		temp.shareNumber = UnityEngine.Random.Range(10,55000).ToString();
		temp.releaseTime = DateTime.Now;
		temp.beforeId = "4325";
		temp.beforeId = "4332";
		temp.mainImage = GetRandomImageUrl();
		temp.storyId = storyId;
		int randCout = UnityEngine.Random.Range(10,20);
		for(int i=0;i<randCout;i++){
			temp.imageInfo.Add(GetRandomImageUrl());
		}
		randCout = UnityEngine.Random.Range(10,20);
		for(int i=0;i<randCout;i++){
			temp.expressionList.Add(GetRandomImageUrl());
		}
		// Appends 50 ids that differ from those already in the chapter's list.
		temp.cardIdList = GetCardIdList(50,temp.cardIdList);
		return temp;
	}

	/// <summary>
	/// info is wrapped into a stage label, e.g. "2" gives "第2阶段"; number is stored unchanged.
	/// </summary>
	public CrowdfundingInfoClass.ProgressInfo SetProgressInfo(CrowdfundingInfoClass.ProgressInfo temp,string info,int number){
		temp.info = "第"+info+"阶段";
		temp.number = number;
		temp.result = "目标达成结果"; 
		return temp;
	}

	public List<NoticeInfoClass> GetNoticeInfo(){
		List<NoticeInfoClass> temp = new List<NoticeInfoClass>();
		for(int i=0;i<10;i++){
			NoticeInfoClass notice = new NoticeInfoClass();
			notice.id = UnityEngine.Random.Range(0,0xffff).ToString("0000000");
			// Range(1,6) gives notice types 1 to 5.
			notice.type = (NoticeType)UnityEngine.Random.Range(1,6);
			notice.targetId = UnityEngine.Random.Range(0,0xffff).ToString("0000000");
			notice.title = "测试通知";
			// The random time is round-tripped through its string form before being stored.
			notice.sendTime = DateTime.Parse(sInstance.GetRandomTime().ToString());
			notice.info = "这些全是测试内容";
			notice.number = UnityEngine.Random.Range(0,100).ToString();
			notice.gold = UnityEngine.Random.Range(0,100).ToString();
			notice.WidgetSize = Factory.GetCellHeigth(notice);
			temp.Add(notice);
		}
		return temp;
	}

	public PrizeInfo GetPrizeInfo(PrizeInfo temp){
		if(temp == null){
			temp = new PrizeInfo();
		}
		// Prize names use a three-digit number from 2 to 899; the attached card is always of
		// candidates type.
		temp.prizeName = UnityEngine.Random.Range(2,900).ToString("000")+"奖";
		temp.card = GetFakeCardSampleData(null,UnityEngine.Random.Range(0,0xfffe).ToString("00000"),CardType.candidates);
		return temp;
	}


	///伪造 众筹类
	public CrowdfundingInfoClass GetCrowCrowdfundingData(CrowdfundingInfoClass temp,string id,string state){
		if(temp == null){
			temp = new CrowdfundingInfoClass();
		}
		temp.id = id;
		temp.nowState = state;
		temp.mainTitle = "主标题"+UnityEngine.Random.Range(2,9999).ToString();
		temp.sTitle = "子标题"+UnityEngine.Random.Range(2,9999).ToString();
		int randCout = UnityEngine.Random.Range(100,500);
		for(int i=0;i<randCout;i++){
			temp.text += UnityEngine.Random.Range(0,10).ToString();
		}
		temp.mainImage = GetRandomImageUrl();
		randCout = UnityEngine.Random.Range(3,20);
		for(int i=0;i<randCout;i++){
			temp.imageList.Add(GetRandomImageUrl());
		}
		temp.nowGold = UnityEngine.Random.Range(0,0xffff);
		temp.stepGold = UnityEngine.Random.Range(1,10);
		temp.endTimePay = GetRandomTime("0");
		temp.endTimePrize = GetRandomTime("0");
		temp.GetPrizeNumber = UnityEngine.Random.Range(2,15);
		randCout = UnityEngine.Random.Range(3,12);
		for(int i=0;i<randCout;i++){
			temp.AuthorList.Add(SetAuthorDetailInfo(new AuthorUserInfo(),null));
		}
		randCout = UnityEngine.Random.Range(5,11);
		for(int i=0;i<randCout;i++){
			temp.topUserList.Add(SetSampleUserInfo(new CrowdfundingInfoClass.sampleUser()));
		}
		randCout = UnityEngine.Random.Range(5,30);
		for(int i=0;i<randCout;i++){
			temp.winerList.Add(SetSampleUserInfo(new CrowdfundingInfoClass.sampleUser()));
		}
		randCout = UnityEngine.Random.Range(1,6);
		for(int i=0;i<randCout;i++){
			// Progress stages are numbered from 1 with thresholds 3000, 13000, 23000 and so on,
			// one per stage, up to five stages.
			temp.progressList.Add(SetProgressInfo(new CrowdfundingInfoClass.ProgressInfo(),(i+1).ToString(),i*10000+3000));
		}
		return temp;
	} 

	///伪造 候选类
	public CandidatesInfoClass GetCandidatesData(CandidatesInfoClass temp,string id,string state){
		if(temp == null){
			temp = new CandidatesInfoClass();
		}
		temp.id = id;
		temp.nowState = state;
		temp.collectionState = UnityEngine.Random.Range(0,2) == 0 ?true:false;
		temp.title = "主标题"+UnityEngine.Random.Range(2,9999).ToString();
		temp.mainImage = GetRandomImageUrl();
		int randCout = UnityEngine.Random.Range(100,200);
		for(int i=0;i<randCout;i++){
			temp.introduct += UnityEngine.Random.Range(0,10).ToString();
		}
		randCout = UnityEngine.Random.Range(100,2000);
		for(int i=0;i<randCout;i++){
			temp.text += UnityEngine.Random.Range(0,10).ToString();
		}
		randCout = UnityEngine.Random.Range(3,20);
		for(int i=0;i<randCout;i++){
			temp.imageList.Add(GetRandomImageUrl());
		}
		temp.candidatesCount = UnityEngine.Random.Range(20,5000).ToString();
		temp.endTime = GetRandomTime("0");
		temp.candidatesIdList = GetCardIdList(50,temp.candidatesIdList);
		randCout = 10;
		for(int i=0;i<randCout;i++){
			temp.prizeList.Add(GetPrizeInfo(null));
		}
		return temp;
	} 
	
	//伪造连载详情
	public StoryInfo GetStoryInfoData(StoryInfo temp,string id){
		if(temp == null){
			temp = new StoryInfo();
		}
		temp.id = id;
		temp.workName = "XXX连载"+UnityEngine.Random.Range(2,9999).ToString();
		temp.mainImage = GetRandomImageUrl();
		temp.clickNumber = UnityEngine.Random.Range(0,0xffff).ToString();
		temp.popularNumber = UnityEngine.Random.Range(0,0xffff).ToString();
		temp.likeNumber = UnityEngine.Random.Range(0,0xffff).ToString();
		temp.shareNumber = UnityEngine.Random.Range(0,0xffff).ToString();
		int randCout = UnityEngine.Random.Range(100,500);
		for(int i=0;i<randCout;i++){
			temp.introduction += UnityEngine.Random.Range(0,10).ToString();
		}
		temp.singleAuthor = UnityEngine.Random.Range(0,9999).ToString("00000");
		// The indexer stores the author under its id, replacing any earlier entry with the same
		// id.
		OtherUserInfoManager.sInstance.authorList[temp.singleAuthor] = sInstance.SetAuthorDetailInfo(null,temp.singleAuthor);
		randCout = UnityEngine.Random.Range(3,12);
		for(int i=0;i<randCout;i++){
			temp.authorList.Add(SetAuthorDetailInfo(new AuthorUserInfo(),null));
		}
		randCout = UnityEngine.Random.Range(3,22);
		for(int i=0;i<randCout;i++){
			StoryChapterInfoClass _temp = SetStoryChapterInfo(null,temp.id,null);
			// A chapter id already in the shared table is redrawn until unused, so Add on the next
			// line cannot hit a duplicate key; the story keeps only the ids.
			while(CardDetailInfoManager.sInstance.StoryChapterList.ContainsKey(_temp.id)){
				_temp.id = UnityEngine.Random.Range(0,0xffff).ToString("00000");
			}
			CardDetailInfoManager.sInstance.StoryChapterList.Add(_temp.id,_temp);
			temp.storySampleInfo.Add(_temp.id);
		}
		randCout = UnityEngine.Random.Range(3,11);
		for(int i=0;i<randCout;i++){
			temp.weekUserInfo.Add(SetRewardUserInfo(null));
		}
		randCout = UnityEngine.Random.Range(3,11);
		for(int i=0;i<randCout;i++){
			temp.monthUserInfo.Add(SetRewardUserInfo(null));
		}
		randCout = UnityEngine.Random.Range(3,11);
		for(int i=0;i<randCout;i++){
			temp.allUserInfo.Add(SetRewardUserInfo(null));
		}
		return temp;
	} 

	//假的id列表
	public List<string> GetCardIdList(int number,List<string> old){
		for(int i=0;i<number;i++){
			string _temp = UnityEngine.Random.Range(0,0xfffe).ToString("00000");
			if(old.Contains(_temp)){
				i--;
				continue;
			}else{
				old.Add(_temp);
			}
		};
		return old;
	}

	//伪造卡片信息具体类
	private CardSampleInfoClass SetCardInfo(CardSampleInfoClass temp){
		temp.WidgetSize = Factory.GetCellHeigth(temp,false);
		switch(temp.type){
		case CardType.oneByOneCard:
		case CardType.theme:
		case CardType.candidates:
		return SetItemType0(temp);
		case CardType.chains:
		case CardType.serials:
		return SetItemType1(temp);
		case CardType.collect:
		return SetItemType2(temp);
		case CardType.crowdfunding:
		return SetItemType3(temp);
		}
		return temp;
	}

	///创建 单图帖子
	private CardSampleInfoClass SetItemType0(CardSampleInfoClass temp){
		temp.userId = UnityEngine.Random.Range(0,0xffff).ToString();
		temp.userHead = GetRandomImageUrl();
		temp.userHeadVersion = "0";
		temp.userName = "昵称"+UnityEngine.Random.Range(0,1000).ToString("0000");
		temp.userLv = UnityEngine.Random.Range(0,9999).ToString("0000");
		DateTime time = GetRandomTime();
		temp.releasedTime = time;
		temp.title = "标题"+UnityEngine.Random.Range(0,1000).ToString("0000");
		int count = UnityEngine.Random.Range(1,11);
		for(int i=0;i<count;i++){
			temp.imageList.Add(GetRandomImageUrl());
		}
		temp.likeNumber = UnityEngine.Random.Range(0,9999);
		temp.speakNumber = UnityEngine.Random.Range(0,9999);
		temp.shareNumber = UnityEngine.Random.Range(0,9999);
		return temp;
	}

	///创建 story
	private CardSampleInfoClass SetItemType1(CardSampleInfoClass temp){
		temp.userId = UnityEngine.Random.Range(0,0xffff).ToString();
		temp.userHead = GetRandomImageUrl();
		temp.userHeadVersion = "0";
		temp.userName = "昵称"+UnityEngine.Random.Range(0,1000).ToString("0000");
		temp.userLv = UnityEngine.Random.Range(0,9999).ToString("0000");
		DateTime time = GetRandomTime();
		temp.releasedTime = time;
		temp.title = "标题"+UnityEngine.Random.Range(0,1000).ToString("0000");
		temp.imageList.Add(GetRandomImageUrl());
		temp.likeNumber = UnityEngine.Random.Range(0,9999);
		temp.speakNumber = UnityEngine.Random.Range(0,9999);
		temp.shareNumber = UnityEngine.Random.Range(0,9999);
		return temp;
	}

	///创建 candidates
	private CardSampleInfoClass SetItemType2(CardSampleInfoClass temp){
		temp.title = "标题"+UnityEngine.Random.Range(0,1000).ToString("0000");
		DateTime time = GetRandomTime();
		temp.releasedTime = time;
		temp.imageList.Add(GetRandomImageUrl());
		temp.candidatesNumber = UnityEngine.Random.Range(0,9999);
		return temp;
	}

	///创建 众筹
	private CardSampleInfoClass SetItemType3(CardSampleInfoClass temp){
		temp.title = "标题"+UnityEngine.Random.Range(0,1000).ToString("0000");
		DateTime time = GetRandomTime();
		temp.releasedTime = time;
		temp.imageList.Add(GetRandomImageUrl());
		return temp;
	}

	//获取一个真的图片地址
	public string GetRandomImageUrl(){
		return AllTempData.sInstance.downloadImageUrl + "Cartoon/20160201/"+UnityEngine.Random.Range(0,355).ToString("000")+".jpg";
	}

	//获取一个随机的时间
	public DateTime GetRandomTime(){
		DateTime time = new DateTime(UnityEngine.Random.Range(2010,2017),UnityEngine.Random.Range(1,13),UnityEngine.Random.Range(1,28),UnityEngine.Random.Range(1,24),UnityEngine.Random.Range(1,60),UnityEngine.Random.Range(1,60));
		return time;
	}
	/// <summary>
	/// Only the state "0" selects the later year range; any other value uses the earlier range, and
	/// the remaining fields follow the same bounds as the parameterless version.
	/// </summary>
	public DateTime GetRandomTime(string state){
		//	方法重写 用于获取大于现在的时间
		DateTime time = new DateTime(state == "0" ? UnityEngine.Random.Range(2017,2019) : UnityEngine.Random.Range(2010,2016),
			UnityEngine.Random.Range(1,13),
			UnityEngine.Random.Range(1,28),
			UnityEngine.Random.Range(1,24),UnityEngine.Random.Range(1,60),UnityEngine.Random.Range(1,60));
		return time;
	}
}
