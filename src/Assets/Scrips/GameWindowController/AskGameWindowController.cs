/*
 * Runs a timed quiz: the start screen fetches questions, downloads every image they use while a
 * progress bar fills, then shows one question at a time with a ten-second timer. An answer comes
 * from a player click (OnClickChoose) or, when the timer runs out, from RandomAsk picking a random
 * option. Both reveal all marks, cost a heart on a wrong pick and start a countdown to the next
 * question. FixedUpdate drives three countdowns through flag fields, and lockChoose allows one
 * answer per question. When questions or hearts run out, the end screen shows the result and posts
 * the score and per-question outcomes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AskGameWindowController : MonoBehaviour {

	public UILabel nowQuestionNumber;
	public UILabel QuestionText;
	public UITexture QuestionImage;

	public GameObject beginObj;
	public GameObject questionObj;
	public GameObject endObj;

	public GameObject beginButton;
	public UISlider beginProgress;
	public UITexture tempDownloadImage;
	public UILabel loadingTipLabel;
	/// <summary>
	/// Counts ticks of SetLoadingLabel; its remainder mod 7 is the number of dots shown.
	/// </summary>
	private int nowLoadingTimes;

	private int nowQuestion;
	/// <summary>
	/// Image downloads finished so far, compared with needShowImageList.Count to know when loading
	/// is complete.
	/// </summary>
	private int nowLoadImageNumber;

	public List<GameObject> bloodList=new List<GameObject>();
	public List<GameObject> chooseTypeList=new List<GameObject>();

	/// <summary>
	/// Remaining hearts; SetBeginUI replaces the initial 10 with bloodList.Count.
	/// </summary>
	private int nowBlood=10;
	/// <summary>
	/// Distinct non-empty image URLs of the whole question pool, gathered before play begins.
	/// </summary>
	private List<string> needShowImageList=new List<string>();

	/// <summary>
	/// Set once an answer is taken, so a late click and the timeout cannot both grade the same
	/// question; SetQuestion clears it.
	/// </summary>
	private bool lockChoose;
	private bool beginAskMakeTime;
	private float nowAskTimeValue;
	private float maxAskTimeValue=10.0f;
	private int score;
	/// <summary>
	/// Each question id is added to both lists when shown, and the outcome removes it from the list
	/// it does not belong to.
	/// </summary>
	private List<string> rightList=new List<string>();
	private List<string> errorList=new List<string>();

	/// <summary>
	/// Option panel of the current question, set by SetChooseTextUI or SetChooseImageUI and used by
	/// RandomAsk on timeout.
	/// </summary>
	private Transform randomParent;

	void Start () {
		WindowManager.sInstance.HideFish();

		// The back action goes to OnClickBack, so leaving during a question pauses and asks first.
		CoroutineProvider.sInstance.theBack=OnClickBack;

		SetBeginUI();
	}
	
	void Update () {

	}

	public UISlider askProgress;
	public Transform askWarningIcon;
	private bool makeNextTime;
	/// <summary>
	/// Ends at 1 rather than 0, so from 3.9 the label shows 3, 2, 1 and the next question opens
	/// after about 2.9 seconds.
	/// </summary>
	private float nextTime=3.9f;
	public UILabel nextLabel;
	public TweenAlpha nextTweenAlpha;

	private bool makeOverTime;
	/// <summary>
	/// Same scheme as nextTime: from 2.9 the label shows 2 then 1, and the end screen opens after
	/// about 1.9 seconds.
	/// </summary>
	private float overTime=2.9f;
	public UILabel overLabel;
	public TweenAlpha overTweenAlpha;

	/// <summary>
	/// Inside FixedUpdate Time.deltaTime returns the fixed step, so each active countdown loses one
	/// fixed step per physics tick.
	/// </summary>
	void FixedUpdate(){
		if (beginAskMakeTime) {
			nowAskTimeValue-=Time.deltaTime;

			if(nowAskTimeValue>=0){
				SetAskProgress();
				// The warning icon slides between x 65 and 230 with the remaining fraction and
				// shows below 0.3, i.e. under 3 of the 10 seconds.
				Extend.SetPositionX(askWarningIcon,Mathf.Lerp(65,230,askProgress.value));

				if(askProgress.value<0.3f){
					ToolScript.ActiveObj(askWarningIcon.gameObject);
				}else{
					ToolScript.DisActiveObj(askWarningIcon.gameObject);
				}
			}else{
				// The flag is cleared before starting RandomAsk so it starts only once per expiry.
				beginAskMakeTime=false;
				ToolScript.DisActiveObj(askWarningIcon.gameObject);

				StartCoroutine(RandomAsk());
			}
		}

		if (makeNextTime) {
			nextTime-=Time.deltaTime;

			if(nextTime<=1f){
				makeNextTime=false;
				nextTweenAlpha.enabled=false;

				// Goes through the same path as pressing the next button.
				OnClickNextQuestion();
			}else{
				nextLabel.text="[FF3030]（"+((int)nextTime).ToString()+"s）[-]";
			}
		}

		if (makeOverTime) {
			overTime-=Time.deltaTime;
			
			if(overTime<=1f){
				makeOverTime=false;
				overTweenAlpha.enabled=false;
				
				OnClickOver();
			}else{
				overLabel.text="[FF3030]（"+((int)overTime).ToString()+"s）[-]";
			}
		}
	}

	void LoadQuestion(){
		GetServerDataControler.GDC.GetAskInfo(gameObject,null,null);
	}

	/// <summary>
	/// Timeout answer: picks a random option, runs a highlight through the options with growing
	/// delays so it lands on the pick, then grades it the way OnClickChoose does.
	/// </summary>
	IEnumerator RandomAsk(){
		if(!lockChoose){

			lockChoose=true;
			beginAskMakeTime=false;

			int length=randomParent.childCount;

			GameObject go=randomParent.GetChild(Random.Range(0,length)).gameObject;

			int number=int.Parse(go.name);

			// With 8+number+1 steps the last highlighted index is (8+number) % length, which
			// equals number for 2 or 4 options; e.g. pick 3 of 4 gives 12 steps, ending on 11 % 4
			// = 3.
			int loopTimes=8+number+1;

			Transform tempParent = randomParent;

			for(int i=0;i<loopTimes;i++){
				CloseChooseState(randomParent);

				// One frame passes between clearing and setting the highlight.
				yield return new WaitForEndOfFrame();

				ToolScript.ActiveObj(randomParent.transform.FindChild((i%length).ToString()+"/choose").gameObject);

				
				// The delay grows each step (0.05 s, 0.10 s, ...), slowing the spin toward the
				// end.
				yield return new WaitForSeconds(0.05f*(i+1));
			}

			// Panels type0 to type2 hold four options, the others two; every option's mark is
			// revealed and its button tinted.
			if(tempParent.gameObject.name=="type0" || tempParent.gameObject.name=="type1" || tempParent.gameObject.name=="type2"){
				for(int i=0;i<4;i++){
					ToolScript.ActiveObj(tempParent.FindChild(i+"/result").gameObject);
					
					SetSpriteName(tempParent.FindChild(i.ToString()));
				}
			}else{
				for(int i=0;i<2;i++){
					ToolScript.ActiveObj(tempParent.FindChild(i+"/result").gameObject);
					
					SetSpriteName(tempParent.FindChild(i.ToString()));
				}
			}

			// The result sprites were set to yes or no when the panel was filled, so the sprite
			// name serves as the answer key.
			if (go.transform.FindChild ("result").GetComponent<UISprite> ().spriteName == "test_result_no") {
				SubBlood();
				
				ShowNPC(AskManager.GetShowInfo("error"));

				// Wrong: the id stays only in errorList.
				rightList.RemoveAt(rightList.Count-1);

				// Out of hearts ends at once, without advancing nowQuestion.
				if(nowBlood==0){
					SetEndNext();
					
					yield break;
				}

			} else {
				ShowNPC(AskManager.GetShowInfo("right"));
				score++;
				
				// Right: the id stays only in rightList.
				errorList.RemoveAt(errorList.Count-1);
			}

			nowQuestion++;

			ShowNextQuestionButton();
		}
	}

	/// <summary>
	/// Builds right ids and wrong ids, each comma-joined, separated by an underscore; e.g. right
	/// [a, c] and wrong [b] give "a,c_b", and two empty lists give "_".
	/// </summary>
	string GetResultInfo(){
		string result=string.Empty;

		for (int i = 0, length = rightList.Count; i < length; i++) {
			if(i==0){
				result+=rightList[i];
			}else{
				result+=","+rightList[i];
			}
		}

		result+="_";
		
		for (int i = 0, length = errorList.Count; i < length; i++) {
			if(i==0){
				result+=errorList[i];
			}else{
				result+=","+errorList[i];
			}
		}

		return result;
	}

	void SetSpriteName(Transform temp){
		// Wrong options turn gray; the right one stays white.
		string sn=temp.FindChild ("result").GetComponent<UISprite> ().spriteName == "test_result_no" ? "test_button_gray" : "test_button_white";

		temp.GetComponent<UISprite>().spriteName=sn;

		temp.GetComponent<UISprite>().MarkAsChanged();
	}

	public void ShowNextQuestionButton(){
		// Ends after the last question or at zero hearts; otherwise restarts the 3.9 s next
		// countdown and its fade.
		if (nowQuestion == AskManager.askPool.Count || nowBlood==0) {
			SetEndNext();
		}else{
			nextTime=3.9f;
			makeNextTime=true;
			
			nextTweenAlpha.ResetToBeginning();
			
			nextTweenAlpha.PlayForward();
			
			ToolScript.ActiveObj(nextLabel.transform.parent.gameObject);
		}
	}

	/// <summary>
	/// Restores the next button's title and countdown start and hides the over button.
	/// </summary>
	void SetBeginNext(){
		nextTitle.text="下一题";
		nextTime=3.9f;
		
		ToolScript.DisActiveObj(overButton);
		
		ToolScript.ActiveObj(nextLabel.transform.parent.gameObject);
	}

	/// <summary>
	/// Swaps the next countdown for the over countdown and shows the over button in place of the
	/// next one.
	/// </summary>
	void SetEndNext(){
		makeNextTime=false;
		
		overTime=2.9f;
		makeOverTime=true;
		
		ToolScript.ActiveObj(overButton);
		
		ToolScript.DisActiveObj(nextLabel.transform.parent.gameObject);
	}

	IEnumerator SetLoadingLabel(){
		while (true) {
			yield return new WaitForSeconds(0.5f);

			nowLoadingTimes++;

			string content="羞羞的题目加载中";

			// Dots cycle from 0 to 6; e.g. tick 9 gives 9 % 7 = 2 dots.
			for(int i=0, length=nowLoadingTimes%7;i<length;i++){
				content+=".";
			}

			loadingTipLabel.text=content;
		}
	}

	public UILabel npcTipL;
	public UITexture npcL;
	public UILabel npcTipR;
	public UITexture npcR;

	/// <summary>
	/// Location "0" uses the left NPC, anything else the right; a mirror value other than "0" flips
	/// the picture 180 degrees about Y. Only one side stays visible, and null info changes nothing.
	/// </summary>
	void ShowNPC(AskNPCInfo info){
		if (info != null) {
			if(info.location=="0"){
				npcTipL.text=info.tip;
				npcL.mainTexture=ToolScript.GetImage(info.icon);

				if(info.mirror=="0"){
					npcL.transform.localEulerAngles=new Vector3 (0f, 0f, 0f);
				}else{
					npcL.transform.localEulerAngles=new Vector3 (0f, 180f, 0f);
				}

				ToolScript.DisActiveObj(npcR.transform.parent.gameObject);
				ToolScript.ActiveObj(npcL.transform.parent.gameObject);
			}else{
				npcTipR.text=info.tip;
				npcR.mainTexture=ToolScript.GetImage(info.icon);

				if(info.mirror=="0"){
					npcR.transform.localEulerAngles=new Vector3 (0f, 0f, 0f);
				}else{
					npcR.transform.localEulerAngles=new Vector3 (0f, 180f, 0f);
				}

				ToolScript.DisActiveObj(npcL.transform.parent.gameObject);
				ToolScript.ActiveObj(npcR.transform.parent.gameObject);
			}
		}
	}

	void CleanNPC(){
		List<GameObject> templist=new List<GameObject>();

		templist.Add(npcR.transform.parent.gameObject);
		templist.Add(npcL.transform.parent.gameObject);

		ToolScript.DisActiveObj(templist);
	}

	/// <summary>
	/// Resets all per-round state, shows every heart and the payment progress labels, and leaves
	/// only the start screen visible; OnClickTryAgain reuses it.
	/// </summary>
	void SetBeginUI(){
		ShowNPC(AskManager.GetShowInfo("rule"));

		score=0;
		nowQuestion=0;
		nowBlood=bloodList.Count;
		nowLoadImageNumber=0;

		lockChoose=false;
		beginAskMakeTime=false;
		nowIsQuestionState=false;
		makeOverTime=false;

		nowAskTimeValue=0;
		maxAskTimeValue=10f;

		SetBeginNext();

		needShowImageList.Clear();

		rightList.Clear();
		errorList.Clear();

		for (int i = 0, length = bloodList.Count; i < length; i++) {
			ToolScript.ActiveObj(bloodList[i]);
		}

		nowBuyLabel.text="("+MyUserInfoManager.sInstance.nowPayMoney.ToString()+"/"+MyUserInfoManager.sInstance.upLvNeedMoney.ToString()+")";

		failBuyTipLabel.text="*累积充值"+MyUserInfoManager.sInstance.upLvNeedMoney.ToString()+"咸钱，直接晋升见习污师。";

		ToolScript.ActiveObj (beginButton);

		List<GameObject> templist = new List<GameObject>();
		templist.Add (questionObj);
		templist.Add (endObj);
		templist.Add (beginProgress.gameObject);
		ToolScript.DisActiveObj (templist);

		ToolScript.ActiveObj (beginObj);
	}

	bool nowIsQuestionState;

	/// <summary>
	/// Entered once loading completes; the share button shows only when AskManager.shareUrl is set.
	/// </summary>
	void SetQuestionUI(){
		nowIsQuestionState=true;

		if (string.IsNullOrEmpty(AskManager.shareUrl)) {
			ToolScript.DisActiveObj(shareButton);
		}else{
			ToolScript.ActiveObj(shareButton);
		}

		SetQuestion ();

		List<GameObject> templist = new List<GameObject>();

		templist.Add (beginObj);
		templist.Add (endObj);

		ToolScript.DisActiveObj (templist);

		ToolScript.ActiveObj (questionObj);
	}

	public UITexture userHead;
	public UILabel userName,userName1;
	public UILabel scoreLabel;
	public UISprite lvSprite;

	public GameObject failEnd;
	public GameObject successEnd;

	public UILabel nowBuyLabel;
	public UILabel failBuyTipLabel;

	public UILabel nextTitle;

	public GameObject overButton;

	public GameObject normalResult;
	public GameObject lvUpResult;

	public TweenPosition flagTweenPosition;

	public GameObject shareButton;

	void SetEndUI(){
		nowIsQuestionState=false;
		
		// Both countdown flags are cleared so FixedUpdate fires neither again.
		makeNextTime=false;
		makeOverTime=false;


		// A normal user of kind "0" gets pass or fail: zero hearts fails, otherwise the kind
		// becomes "1" and the level-up result shows. Every other user gets a score-based result
		// and level sprite.
		if (MyUserInfoManager.sInstance.userType == UserType.normal && MyUserInfoManager.sInstance.userKind == "0") {

			if(nowBlood<=0){
				ToolScript.ActiveObj(failEnd);
				ToolScript.DisActiveObj(successEnd);

				ShowNPC(AskManager.GetShowInfo("normalLost"));
			}else{
				ToolScript.ActiveObj(lvUpResult);
				ToolScript.DisActiveObj(normalResult);

				ToolScript.DisActiveObj(failEnd);
				ToolScript.ActiveObj(successEnd);

				ShowNPC(AskManager.GetShowInfo("normalWin"));

				ToolScript.AddTextureToDownloadList(userHead,MyUserInfoManager.sInstance.uuId,MyUserInfoManager.sInstance.headUrl,MyUserInfoManager.sInstance.headVersion,DownloadImageType.HeadImage,null);
				userName.text=MyUserInfoManager.sInstance.otherName;
				userName1.text=MyUserInfoManager.sInstance.otherName;
				// Two-digit format, e.g. 7 shows as "07".
				scoreLabel.text=score.ToString("00");

				MyUserInfoManager.sInstance.userKind="1";
				lvSprite.spriteName="test_level_z_00";
			}

		} else {
			ToolScript.ActiveObj(normalResult);
			ToolScript.DisActiveObj(lvUpResult);

			ToolScript.DisActiveObj(failEnd);
			ToolScript.ActiveObj(successEnd);

			ShowNPC(AskManager.GetShowInfo(score));

			ToolScript.AddTextureToDownloadList(userHead,MyUserInfoManager.sInstance.uuId,MyUserInfoManager.sInstance.headUrl,MyUserInfoManager.sInstance.headVersion,DownloadImageType.HeadImage,null);
			userName.text=MyUserInfoManager.sInstance.otherName;
			userName1.text=MyUserInfoManager.sInstance.otherName;
			scoreLabel.text=score.ToString("00");
			lvSprite.spriteName=AskManager.GetShowInfoSpriteName(score);
		}

		// Score and the GetResultInfo string are sent in every branch.
		GetServerDataControler.GDC.SendAskResult (gameObject,score.ToString(),GetResultInfo(),null,null);

		List<GameObject> templist = new List<GameObject>();

		templist.Add (beginObj);
		templist.Add (questionObj);

		ToolScript.DisActiveObj (templist);

		ToolScript.ActiveObj (endObj);
	}

	/// <summary>
	/// Past the end of the pool this opens the end screen. Otherwise it resets the timer and lock,
	/// records the id in both result lists and fills the option panel chosen by the question's type
	/// and state.
	/// </summary>
	void SetQuestion(){
		AskInfoClass info=null;

		if (nowQuestion < AskManager.askPool.Count) {
			info=AskManager.askPool[nowQuestion];
		} else {
			SetEndUI();

			return ;
		}

		CleanNPC ();

		askProgress.value = 1.0f;

		lockChoose=false;

		makeNextTime=false;

		nowAskTimeValue=maxAskTimeValue;

		beginAskMakeTime = true;

		rightList.Add(info.id);
		errorList.Add(info.id);

		nowQuestionNumber.text = (nowQuestion+1).ToString("00");

		QuestionText.text = info.mainText;

		ToolScript.DisActiveObj(nextLabel.transform.parent.gameObject);

		if (info.type == "0") {//选择
			// randomList maps each display slot to an original option index, and result is the
			// slot holding the 1-based answer; e.g. answer "2" (index 1) with randomList [2,0,3,1]
			// gives slot 3.
			List<int> randomList=ToolScript.GetRandomChoose(4);
			int result=randomList.IndexOf(int.Parse(info.result)-1);

			if (info.state == "0") {//文本
				ToolScript.DisActiveObj(QuestionImage.gameObject);

				SetChooseTextUI(chooseTypeList[0].transform,4,new List<string>(){info.value[randomList[0]],info.value[randomList[1]],info.value[randomList[2]],info.value[randomList[3]]},result);

				SetChooseType(0);
			} else if (info.state == "1") {//图文

				ToolScript.AddTextureToDownloadList(QuestionImage,info.mainImage,DownloadImageType.Thumbnail,false);
				ToolScript.ActiveObj(QuestionImage.gameObject);
			
				SetChooseTextUI(chooseTypeList[1].transform,4,new List<string>(){info.value[randomList[0]],info.value[randomList[1]],info.value[randomList[2]],info.value[randomList[3]]},result);

				SetChooseType(1);
			} else {//图片
				ToolScript.DisActiveObj(QuestionImage.gameObject);

				SetChooseImageUI(chooseTypeList[2].transform,4,new List<string>(){info.image[randomList[0]],info.image[randomList[1]],info.image[randomList[2]],info.image[randomList[3]]},result);

				SetChooseType(2);
			}
		} else {//判断题
			// True/false options are not shuffled; the 1-based answer maps straight to its slot.
			int result=int.Parse(info.result)-1;

			if (info.state == "0") {//文本
				ToolScript.DisActiveObj(QuestionImage.gameObject);

				SetChooseTextUI(chooseTypeList[3].transform,2,new List<string> (){ info.value[0], info.value[1] },result);
					
				SetChooseType(3);
			}else if(info.state=="1"){//图文
				
				ToolScript.AddTextureToDownloadList(QuestionImage,info.mainImage,DownloadImageType.Thumbnail,false);
				ToolScript.ActiveObj(QuestionImage.gameObject);
				
				SetChooseTextUI(chooseTypeList[4].transform,2,new List<string>(){info.value[0],info.value[1]},result);
				
				SetChooseType(4);
			}else{//无图无文
				// Labels on panel 3 are emptied and SetChooseType(-1) hides every panel, while
				// randomParent still points at panel 3.
				ToolScript.DisActiveObj(QuestionImage.gameObject);

				SetChooseTextUI(chooseTypeList[3].transform,2,new List<string>(){string.Empty,string.Empty},result);

				SetChooseType(-1);
			}
		}

		ShowNPC(AskManager.GetShowInfo());
	}

	/// <summary>
	/// Hides the first five panels and shows the one at number; an out-of-range number such as -1
	/// leaves all hidden.
	/// </summary>
	void SetChooseType(int number){
		List<GameObject> templist=new List<GameObject>();
		
		templist.Add (chooseTypeList [0]);
		templist.Add (chooseTypeList [1]);
		templist.Add (chooseTypeList [2]);
		templist.Add (chooseTypeList [3]);
		templist.Add (chooseTypeList [4]);
		
		ToolScript.DisActiveObj (templist);
		
		if (number >= 0 && number < chooseTypeList.Count) {
			ToolScript.ActiveObj(chooseTypeList[number]);
		}
	}

	/// <summary>
	/// Makes parent the answer panel, then for each slot sets the text, hides highlight and mark,
	/// whitens the button and sets the mark to yes only at slot result.
	/// </summary>
	void SetChooseTextUI(Transform parent,int number,List<string> info,int result){
		randomParent=parent;

		for (int i = 0; i < number; i++) {
			parent.FindChild (i + "/Label").GetComponent<UILabel>().text=info[i];

			ToolScript.DisActiveObj(parent.FindChild(i+"/choose").gameObject);
			ToolScript.DisActiveObj(parent.FindChild(i+"/result").gameObject);

			parent.FindChild(i.ToString()).GetComponent<UISprite>().spriteName="test_button_white";

			if(result==i){
				parent.FindChild(i+"/result").GetComponent<UISprite>().spriteName="test_result_yes";
			}else{
				parent.FindChild(i+"/result").GetComponent<UISprite>().spriteName="test_result_no";
			}
		}
	}

	/// <summary>
	/// Like SetChooseTextUI, except each slot's image is queued for download in place of a label
	/// text.
	/// </summary>
	void SetChooseImageUI(Transform parent,int number,List<string> info,int result){
		randomParent=parent;
		
		for (int i = 0; i < number; i++) {
			ToolScript.AddTextureToDownloadList(parent.FindChild(i+"/image").GetComponent<UITexture>(),info[i],DownloadImageType.Thumbnail,false);
			
			ToolScript.DisActiveObj(parent.FindChild(i+"/choose").gameObject);
			ToolScript.DisActiveObj(parent.FindChild(i+"/result").gameObject);
			
			parent.FindChild(i.ToString()).GetComponent<UISprite>().spriteName="test_button_white";
			
			if(result==i){
				parent.FindChild(i+"/result").GetComponent<UISprite>().spriteName="test_result_yes";
			}else{
				parent.FindChild(i+"/result").GetComponent<UISprite>().spriteName="test_result_no";
			}
		}
	}
	
	///////////////其他功能
	void SetAskProgress(){
		if(nowAskTimeValue>=0){
			// Fraction of time left: 1 at the start, 0 at expiry.
			askProgress.value = nowAskTimeValue / maxAskTimeValue;
		}
	}

	/// <summary>
	/// Decrements first, so with 5 hearts a wrong answer hides bloodList[4]; indexes outside the
	/// list are ignored.
	/// </summary>
	void SubBlood(){
		nowBlood--;

		if (nowBlood >= 0 && nowBlood < bloodList.Count) {
			ToolScript.DisActiveObj(bloodList[nowBlood]);
		}
	}

	void CloseChooseState(Transform parent){
		// Children are found by the names "0", "1", ... up to childCount-1.
		for (int i = 0, length = parent.childCount; i < length; i++) {
			ToolScript.DisActiveObj(parent.FindChild(i.ToString()+"/choose").gameObject);
		}
	}

	//界面交互
	public void OnClickChoose(GameObject go){
		if (!lockChoose) {
			lockChoose=true;
			beginAskMakeTime=false;

			ToolScript.DisActiveObj(askWarningIcon.gameObject);

			int number=int.Parse(go.name);

			ToolScript.ActiveObj(go.transform.FindChild("choose").gameObject);

			
			Transform parent = go.transform.parent;
			
			if(parent.gameObject.name=="type0" || parent.gameObject.name=="type1" || parent.gameObject.name=="type2"){
				for(int i=0;i<4;i++){
					ToolScript.ActiveObj(parent.FindChild(i+"/result").gameObject);
					
					SetSpriteName(parent.FindChild(i.ToString()));
				}
			}else{
				for(int i=0;i<2;i++){
					ToolScript.ActiveObj(parent.FindChild(i+"/result").gameObject);
					
					SetSpriteName(parent.FindChild(i.ToString()));
				}
			}
			
			if (go.transform.FindChild("result").GetComponent<UISprite>().spriteName == "test_result_no") {
				SubBlood();
				
				ShowNPC(AskManager.GetShowInfo("error"));

				rightList.RemoveAt(rightList.Count-1);

				if(nowBlood==0){
					SetEndNext();

					return ;
				}
			} else {
				ShowNPC(AskManager.GetShowInfo("right"));
				score++;

				errorList.RemoveAt(errorList.Count-1);
			}

			nowQuestion++;

			ShowNextQuestionButton();
		}
	}

	/// <summary>
	/// During a question, records the running countdowns in pauseState ("0" both, "1" answer timer
	/// only, "2" next countdown only, "3" neither), stops them and asks for confirmation; elsewhere
	/// it just goes back.
	/// </summary>
	public void OnClickBack(){
		if (nowIsQuestionState) {
			if(beginAskMakeTime && makeNextTime){
				pauseState="0";
			}else if(beginAskMakeTime && !makeNextTime){
				pauseState="1";
			}else if(!beginAskMakeTime && makeNextTime){
				pauseState="2";
			}else{
				pauseState="3";
			}

			beginAskMakeTime=false;
			makeNextTime=false;

			WindowManager.sInstance.ShowTip(TipManagerState.WMS_OutAskGameTip,GetOutResult);
		}else{
			WindowManager.sInstance.GoToLastState();
		}
	}

	/// <summary>
	/// Written by OnClickBack, read by GetOutResult to resume.
	/// </summary>
	string pauseState="0";
	
	public void OnClickBeginGame(){
		beginProgress.value=0f;
		nowLoadImageNumber=0;

		needShowImageList.Clear();

		// Unity's string overload of StopCoroutine only stops coroutines started by name, which is
		// why the start below also uses the name.
		StopCoroutine("SetLoadingLabel");

		nowLoadingTimes=0;

		loadingTipLabel.text="羞羞的题目加载中";

		StartCoroutine("SetLoadingLabel");

		ToolScript.DisActiveObj(beginButton);

		ToolScript.ActiveObj(beginProgress.gameObject);

		LoadQuestion();
	}

	public void OnClickShare(){
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_ShareToThreePlatform,new List<string>(){"ask",AskManager.GetShowInfoText(score),string.Empty,string.Empty,string.Empty},ShareSuccessForThree);
	}

	public void OnClickBuy(){
		if (AllTempData.sInstance.isVisitor) {
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin, (WindowManager.CallBack)null, null);
		}else{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_ShopFromNormal, (WindowManager.CallBack)null, null);
		}
	}

	public void OnClickTryAgain(){
		SetBeginUI ();
	}

	public void OnClickNextQuestion(){
		makeNextTime=false;

		ToolScript.DisActiveObj(nextLabel.transform.parent.gameObject);

		SetQuestion ();
	}

	public void OnClickOver(){
		// A pending Invoke of SetEndUI is cancelled so the end screen is not built twice.
		if (IsInvoking ("SetEndUI")) {
			CancelInvoke ("SetEndUI");
		}

		SetEndUI ();
	}

	//回调函数
	public void GetAskInfoSuccess(){
		// Collects each distinct non-empty main and option image URL in the pool; with none, the
		// first question opens at once.
		for (int i = 0,length=AskManager.askPool.Count;i<length;i++) {

			if(!string.IsNullOrEmpty(AskManager.askPool[i].mainImage) && !needShowImageList.Contains(AskManager.askPool[i].mainImage)){
				needShowImageList.Add(AskManager.askPool[i].mainImage);
			}

			for(int t = 0, tLength=AskManager.askPool[i].image.Count;t<tLength;t++){
				if(!string.IsNullOrEmpty(AskManager.askPool[i].image[t]) && !needShowImageList.Contains(AskManager.askPool[i].image[t])){
					needShowImageList.Add(AskManager.askPool[i].image[t]);
				}
			}
		}

		if (needShowImageList.Count == 0) {
			SetQuestionUI();
		}else{
			for(int i=0,length=needShowImageList.Count;i<length;i++){
				// Every download targets the same tempDownloadImage; progress is counted through
				// LoadOneImageSuccess.
				ToolScript.AddTextureToDownloadList(tempDownloadImage,needShowImageList[i],DownloadImageType.Thumbnail,false,LoadOneImageSuccess);
			}
		}
	}
	
	public void GetAskInfoFail(){
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_CommonInfo,new List<string>(){"题目加载出错，请重试！"}, null ,null);

		// Restores the begin button so the player can retry.
		ToolScript.DisActiveObj (beginProgress.gameObject);
		ToolScript.ActiveObj (beginButton);
	}

	public void LoadOneImageSuccess(){
		nowLoadImageNumber++;

		// E.g. 2 of 3 images gives about 0.67; reaching the full count opens the first question.
		beginProgress.value=(float)nowLoadImageNumber/(float)(needShowImageList.Count);

		if (nowLoadImageNumber == needShowImageList.Count) {
			SetQuestionUI();
		}
	}

	/// <summary>
	/// Reply "0" resumes the countdowns recorded in pauseState, replaying the next fade wherever
	/// that countdown was running; any other reply leaves the window.
	/// </summary>
	public void GetOutResult(string value){
		if (value == "0") {
			switch(pauseState){
				case "0":
					beginAskMakeTime=true;
					makeNextTime=true;
					nextTweenAlpha.ResetToBeginning();
					nextTweenAlpha.PlayForward();
					break;
				case "1":
					beginAskMakeTime=true;
					makeNextTime=false;
					break;
				case "2":
					beginAskMakeTime=false;
					makeNextTime=true;
					nextTweenAlpha.ResetToBeginning();
					nextTweenAlpha.PlayForward();
					break;
				case "3":
					beginAskMakeTime=false;
					makeNextTime=false;
					break;
				default:
					break;
			}
		}else{
			WindowManager.sInstance.GoToLastState();
		}
	}

	//////////////////////////////////////////////分享成功
	public void ShareSuccessForThree(string Platform){
		// Reports the share, passing the platform name handed back by the share dialog.
		GetServerDataControler.GDC.Share(gameObject,"8",Platform,string.Empty,string.Empty,null,null);
	}
}
