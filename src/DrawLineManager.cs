using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;

public class DrawLineManager : MonoBehaviour
{
	//圆点游戏数据结构定义
	private List<GameObject> sourceDotList = new List<GameObject>(); // this is the list of all dot sprite object,use for generate line between dots points
	private List<GameObject> systemAnswerDotList = new List<GameObject>();
	private List<GameObject> playerPickedDotList = new List<GameObject>(); //this is the current dots player selected

	//特殊线段定义
	private List<SpecialRuleLineData> specialRuleLineDataList = new List<SpecialRuleLineData>(); // game stage special lines data list
	private List<LineRenderer> specialRuleLineRenderList = new List<LineRenderer>(); // the specialRuleLine LineRenderer container for prefab initial
	private List<GameObject> inOrderNumberList = new List<GameObject>(); // the inorder specialRuleLine number container for prefab initial

	private Text debugTips;
	private Text coinAmount;
	private Text stageName;
	private Text lineNumber;
	private GameObject startDotObject;
	private GameObject currentDotObject;
	private GameObject startTagSprite;
	private GameObject answerDotSprite;
	private GameObject numberSprite;
	private GameObject mouseSprite;
	private GameObject currentDotSprite;
	public GameObject gameDialogUIPause;
	public GameObject gameDialogUIHint;
	public GameObject gameDialogUIAnswer;
	public GameObject gameDialogUIGuide;
	public GameObject nextLevelButton;
	public GameObject guidePanel;
	public List<Material> multipleLineMaterial;

	private LineRenderer mouseLineRenderer;//是随着鼠标移动选择圆点时动态绘制的，给自己关于当前鼠标位置的判断
	private LineRenderer playerLineRenderer;//绘制实时玩家选择过的所有线路的轨迹
	private LineRenderer systemLineRenderer;//绘制系统答案所有线路
	private LineRenderer specialLineRendererSingleDirection;//绘制单向线段
	private LineRenderer specialLineRendererInOrder;//绘制有序线段
	private LineRenderer specialLineRendererMultiple;//绘制任意多次重绘线段

	private Button prevButton;
	private Button replayButton;
	private Button lookAHintButton;
	private Button lookAnswerButton;
	private Button settingButton;

	private Color currentMissionColor;

	public Sprite soundOff;
	public Sprite soundOn;
	public StageIdData currentStageIdData;
	public static int currentMissionId;
	public static int currentStageId;
	private GameStageData currentGameStageData;
	private int[] currentAnswerDots;
	private int[] currentSpecialDots;
	public bool isSuccessful = false;
	public bool isAnswerMode = false;
	public bool isHintMode = false;
	private bool isShowingDialog = false;

	private static int fromStagePassSceneAndNewStage = 0; // special handler for stagePassScene way

	public static int ANSWER_NEED_COIN = 3; // configurable, answer mode consume 3 orange
	public static int HINT_NEED_COIN = 1; // configurable, hint mode consume 1 orange

	private Vector3[] drawGroundCorners = new Vector3[4];//corners of draw ground, we are filtering out mouse point out of this scope

	private Stopwatch stopWatch = new Stopwatch();

	private static DrawLineManager _instance;
	public static DrawLineManager Instance
	{
		get
		{
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
	}

	void Start()
	{
		currentMissionId = TableMission.GetMissionId(TableMission.wantedMission);
		currentStageId = StagesTable.currentStageID;
		if (fromStagePassSceneAndNewStage > 0)
		{
			currentStageId = fromStagePassSceneAndNewStage;
			fromStagePassSceneAndNewStage = 0;
		}
		if(currentMissionId==1 && currentStageId == 1){
			guidePanel.SetActive(true);
		}
		currentMissionColor = GameManager.Instance.GetMissionColor (currentMissionId);
		initGameObjects ();
		InitStageData();
		BindClickEvents();
		InitSystemDots();
		ReStartStageStopWatch();

		StatisticsManager.Instance.record (UsageKeys.GAME_SHOWN + currentMissionId + "_" + currentStageId);

		AdsManager.getInstance().ShowReward("ad_game_native");

		//if the game manager asks for a guide on this stage, show the guide dialog
		if (GameManager.Instance.ShowGuidType (currentMissionId, currentStageId) > 0) {
			gameDialogUIGuide.SetActive (true);
			SetIsShowingDialog (true);
		}
		MusicController.Music.BG_Game_play ();//in game music

	}

	void OnDestroy()
	{
		// Prior to the game scene destroy, we hide native ad banner 
		AdsManager.getInstance().CloseNativeAds();

	}

	private void initGameObjects()
	{
		playerLineRenderer = GameObject.Find("UserDrawLine").GetComponent<LineRenderer>();
		playerLineRenderer.startColor = currentMissionColor;
		playerLineRenderer.endColor = currentMissionColor;

		systemLineRenderer = GameObject.Find("SystemDrawLine").GetComponent<LineRenderer>();
		mouseLineRenderer = GameObject.Find("MouseDrawLine").GetComponent<LineRenderer>();
		mouseLineRenderer.startColor = currentMissionColor;
		mouseLineRenderer.endColor = currentMissionColor;

		specialLineRendererSingleDirection = GameObject.Find("SpecialDrawLineSingleDirection").GetComponent<LineRenderer>();
		specialLineRendererInOrder = GameObject.Find("SystemDrawLineInOrder").GetComponent<LineRenderer>();
		specialLineRendererMultiple = GameObject.Find("SpecialDrawLineMultiple").GetComponent<LineRenderer>();

		prevButton = GameObject.Find("PrevButton").GetComponent<Button>();
		replayButton = GameObject.Find("ReplayButton").GetComponent<Button>();
		lookAHintButton = GameObject.Find("LookAHintButton").GetComponent<Button>();
		lookAnswerButton = GameObject.Find("LookAnswerButton").GetComponent<Button>();
		settingButton = GameObject.Find ("SettingButton").GetComponent<Button> ();

		debugTips = GameObject.Find("DebugTips").GetComponent<Text>();
		stageName = GameObject.Find("StageName").GetComponent<Text>();
		coinAmount = GameObject.Find("CoinAmount").GetComponent<Text>();
		lineNumber = GameObject.Find("LineNumber").GetComponent<Text>();
		//initial the corner points of draw ground panel
		GameObject.Find ("DrawGround").GetComponent<RectTransform>().GetWorldCorners(drawGroundCorners);

		GameObject answerDotSpriteFromPrefab = (GameObject)Resources.Load("Prefabs/AnswerDotSprite");
		answerDotSprite = Instantiate (answerDotSpriteFromPrefab);
		answerDotSprite.name = "AnswerDotSprite";
		answerDotSprite.transform.position = new Vector3 (0f, 0f, 10f);
		answerDotSprite.transform.SetParent(GameObject.Find("Main Camera").transform, false);
		answerDotSprite.SetActive(false);

		currentDotSprite = Instantiate(answerDotSpriteFromPrefab);
		currentDotSprite.name = "CurrentDotSprite";
		currentDotSprite.transform.position = new Vector3(0f, 0f, 10f);
		currentDotSprite.transform.SetParent(GameObject.Find("Main Camera").transform, false);
		currentDotSprite.GetComponent<SpriteRenderer>().color = currentMissionColor;
		currentDotSprite.SetActive(false);

		GameObject numberSpriteFromPrefab = (GameObject)Resources.Load("Prefabs/NumberSprite");
		numberSprite = Instantiate (numberSpriteFromPrefab);
		numberSprite.name = "NumberSprite";
		numberSprite.transform.position = new Vector3 (0f, 0f, 10f);
		numberSprite.transform.SetParent(GameObject.Find("Main Camera").transform, false);
		numberSprite.SetActive(false);

		GameObject startTagSpriteFromPrefab = (GameObject)Resources.Load("Prefabs/StartTagSprite");
		startTagSprite = Instantiate (startTagSpriteFromPrefab);
		startTagSprite.name = "StartTagSprite";
		startTagSprite.transform.position = new Vector3 (0f, 0f, 10f);
		startTagSprite.transform.SetParent(GameObject.Find("Main Camera").transform, false);
		startTagSprite.SetActive(false);

		GameObject mouseSpriteFromPrefab = (GameObject)Resources.Load("Prefabs/MouseSprite");
		mouseSprite = Instantiate (mouseSpriteFromPrefab);
		mouseSprite.name = "MouseSprite";
		mouseSprite.transform.position = new Vector3 (0f, 0f, 10f);
		mouseSprite.transform.SetParent(GameObject.Find("Main Camera").transform, false);
		mouseSprite.GetComponent<SpriteRenderer>().color = currentMissionColor;
		mouseSprite.SetActive(false);
	}

	//initial game stage map path data, for comparing player selected path and answer 
	private void InitStageData()
	{
		stageName.text = currentMissionId + "-" + currentStageId;
		currentGameStageData = GameDataManager.gameData.FindGameStageData(currentMissionId, currentStageId);
		specialRuleLineDataList.Clear();
		if (currentGameStageData == null)
		{
			return;
		}
		//we put different line path definition together inside one S class file, and let all stage share a common way
		for (int i = 0; i < currentGameStageData.Lines.Count; i++)
		{
			GameStageData.Line line = currentGameStageData.Lines[i];
			if (line.IsSpecial())
			{
				SpecialRuleLineData specialRuleLineData = new SpecialRuleLineData();
				specialRuleLineData.headIndex = line.first;
				specialRuleLineData.tailIndex = line.second;
				// The three rule checks run in this order and each overwrites the previous one, so
				// a line flagged for several rules keeps only the last match: Multiple beats
				// InOrder, which beats SingleDirection.
				if (line.direction > 0)
				{
					specialRuleLineData.ruleType = SpecialRuleType.SingleDirection;
					specialRuleLineData.ruleValue = 0;
				}
				if (line.orderNumber > 0)
				{
					specialRuleLineData.ruleType = SpecialRuleType.InOrder;
					specialRuleLineData.ruleValue = line.orderNumber;
				}
				// A repeat count of 1 is an ordinary line and adds no rule; only 2 or more makes
				// it Multiple.
				if (line.repeatCount > 1)
				{
					specialRuleLineData.ruleType = SpecialRuleType.Multiple;
					specialRuleLineData.ruleValue = line.repeatCount;
				}
				// Lines flagged special that match none of the three checks keep ruleType Tradition
				// and are dropped.
				if (specialRuleLineData.ruleType != SpecialRuleType.Tradition)
				{
					specialRuleLineDataList.Add(specialRuleLineData);
				}
			}
		}
		isSuccessful = false;
	}

	//bind all buttons under game UI
	private void BindClickEvents()
	{
		prevButton.onClick.AddListener(() =>
			{OnPrevButtonClick();});
		replayButton.onClick.AddListener(() =>
			{OnReplayButtonClick();});
		if(nextLevelButton){
			nextLevelButton.GetComponent<Button>().onClick.AddListener(() =>
				{OnNextLevelButtonClick();});
		}
		lookAHintButton.onClick.AddListener(() =>
			{OnLookAHintButtonClick();});
		lookAnswerButton.onClick.AddListener(() =>
			{OnLookAnswerButtonClick();});
		settingButton.onClick.AddListener (() =>
			{OnSettingButtonClick();});
	}

	//intial game UI dots iput initial data for the stage, create all dot source sprite and put them into a list for usage
	private void InitSystemDots()
	{
		if (sourceDotList.Count > 0)
		{
			foreach (GameObject objDot in sourceDotList)
			{
				Destroy(objDot);
			}
			sourceDotList.Clear();
		}
		systemAnswerDotList.Clear();
		if (currentGameStageData != null)
		{
			GameObject dotSpriteFromPrefab = (GameObject)Resources.Load("Prefabs/DotSprite");
			Vector3 position = new Vector3(0.0f, 0.0f, 0.0f);
			//for different device with special screen size, we want to put dots more closer of far away from each other
			float scaleFactor = 1.0f;
			// Taller screens shrink the dot spread: height/width above 1.75 uses 0.9, above 1.9
			// uses 0.8; the second check runs after the first so the smaller factor wins on the
			// tallest screens.
			if ((float)Screen.height / Screen.width > 1.75f) {
				scaleFactor = 0.9f;
			}
			if ((float)Screen.height / Screen.width > 1.9f) {
				scaleFactor = 0.8f;
			}
			for (int i = 0; i < currentGameStageData.Points.Count; i++)
			{
				position.x = currentGameStageData.Points[i].x * scaleFactor;
				position.y = currentGameStageData.Points[i].y * scaleFactor;
				GameObject singleDot = Instantiate(dotSpriteFromPrefab);
				singleDot.name = "Dot" + i;
				Vector3 adjustPosition = new Vector3 (-240f, -240f, 0f);
				position += adjustPosition;
				// The offset is picked by exact float equality against the same literals assigned
				// above, so any new scale value must also get its own branch here or it falls into
				// the last one.
				if(scaleFactor == 1f) {
					adjustPosition = new Vector3 (60f, 60f, 0f);
				} else if(scaleFactor == 0.9f) {
					adjustPosition = new Vector3 (78f, 60f, 0f);
				} else {
					adjustPosition = new Vector3 (96f, 60f, 0f);
				}
				position += adjustPosition;
				// The y axis of the stage data grows downward, so it is flipped to match world
				// space where y grows upward.
				position.y = -position.y;
				// Stage coordinates are in a 90-unit grid; dividing by 90 and scaling by 1.2 turns
				// one grid step into 1.2 world units. Example at scale 1: x = 90 gives (90 - 240 +
				// 60) * 1.2 / 90 = -1.2.
				position.x = position.x * 1.2f / 90f;
				position.y = position.y * 1.2f / 90f;
				position.z = 10f;
				singleDot.transform.position = position;
				singleDot.transform.SetParent(GameObject.Find("Main Camera").transform, false);//set game object's parent to the UI 
				singleDot.transform.localScale = dotSpriteFromPrefab.transform.localScale;
				singleDot.SetActive(true);
				sourceDotList.Add(singleDot);
			}
			for (int i = 0; i < currentGameStageData.Answer.Count; i++)
			{
				// Each answer entry is an index into sourceDotList, so the answer path must only name
				// dots that were created above; the list holds the same dot object once per visit, so
				// a dot crossed twice appears twice.
				systemAnswerDotList.Add(sourceDotList[currentGameStageData.Answer[i]]);
			}
		}
	}

	//intial UI status and palyer's data under ui layer
	private void InitUI()
	{
		coinAmount.text = PlayerDataManager.playerData.GetCoin().ToString();
		if (playerPickedDotList.Count > 0)
		{
			lineNumber.text = (playerPickedDotList.Count - 1).ToString() + " Line";
		}else{
			lineNumber.text = "0 Line";
		}

		//initial system answer rendered by source data
		if (systemLineRenderer.positionCount == 0)
		{
			systemLineRenderer.startColor = GameManager.Instance.GetSystemLightGrayColor ();
			systemLineRenderer.endColor = GameManager.Instance.GetSystemLightGrayColor ();
			systemLineRenderer.positionCount = systemAnswerDotList.Count;
			for (int i = 0; i < systemAnswerDotList.Count; i++)
			{
				systemLineRenderer.SetPosition(i, systemAnswerDotList[i].transform.position);
			}
		}

		for (int i = 0; i < specialRuleLineDataList.Count; i++)
		{
			SpecialRuleLineData specialRuleLineData = specialRuleLineDataList[i];
			if (specialRuleLineData.ruleType == SpecialRuleType.SingleDirection)
			{
				//per special rule LineRenderer object only initial once and wait for coming data without collect data everytime
				if (specialRuleLineRenderList.Count > i)
				{
					continue;
				}
				LineRenderer lineRenderer = Instantiate(specialLineRendererSingleDirection);
				lineRenderer.name = "SpecialRuleLine" + specialRuleLineData.ruleType + i;
				lineRenderer.positionCount = 2;
				lineRenderer.SetPosition(0, sourceDotList[specialRuleLineData.headIndex].transform.position);
				lineRenderer.SetPosition(1, sourceDotList[specialRuleLineData.tailIndex].transform.position);
				specialRuleLineRenderList.Add(lineRenderer);
			} else if (specialRuleLineData.ruleType == SpecialRuleType.Multiple)
			{
				if (specialRuleLineRenderList.Count > i)
				{
					LineRenderer lineRenderer = specialRuleLineRenderList[i];
					// Once a Multiple line has been drawn its full number of times its guide line
					// is hidden by clearing its points.
					if (specialRuleLineData.ruleValue == specialRuleLineData.currentDrawTimes)
					{
						lineRenderer.positionCount = 0;
					}else
					{
						//if it is one time left rendering the line, set color to highlight colored material
						if(specialRuleLineData.ruleValue == (specialRuleLineData.currentDrawTimes + 1)){
							// Picks one of the highlight materials by mission: missions 1-4 map to
							// indices 0-3, and every fifth mission (remainder 0) also uses index
							// 0, so multipleLineMaterial needs at least four entries.
							int colorIndex = currentMissionId%5;
							if(colorIndex>0){
								colorIndex = colorIndex - 1;
							}else{
								colorIndex = 0;
							}
							lineRenderer.material = multipleLineMaterial[colorIndex];
							lineRenderer.startColor = Color.white;
							lineRenderer.endColor = Color.white;
						}else{
							lineRenderer.material = specialLineRendererMultiple.material;
							lineRenderer.startColor = specialLineRendererMultiple.startColor;
							lineRenderer.endColor = specialLineRendererMultiple.endColor;
						}
						// Restores the two end points after an undo brought the draw count back
						// below the required value.
						if (lineRenderer.positionCount == 0 && specialRuleLineData.ruleValue > specialRuleLineData.currentDrawTimes)
						{
							lineRenderer.positionCount = 2;
							lineRenderer.SetPosition(0, sourceDotList[specialRuleLineData.headIndex].transform.position);
							lineRenderer.SetPosition(1, sourceDotList[specialRuleLineData.tailIndex].transform.position);
						}
					}
				} else
				{
					LineRenderer lineRenderer = Instantiate(specialLineRendererMultiple);
					lineRenderer.name = "SpecialRuleLine" + specialRuleLineData.ruleType + i;
					lineRenderer.positionCount = 2;
					lineRenderer.SetPosition(0, sourceDotList[specialRuleLineData.headIndex].transform.position);
					lineRenderer.SetPosition(1, sourceDotList[specialRuleLineData.tailIndex].transform.position);
					specialRuleLineRenderList.Add(lineRenderer);
				}
			} else if (specialRuleLineData.ruleType == SpecialRuleType.InOrder)
			{
				if (specialRuleLineRenderList.Count > i)
				{
					continue;
				}
				LineRenderer lineRenderer = Instantiate(specialLineRendererInOrder);
				lineRenderer.name = "SpecialRuleLine" + specialRuleLineData.ruleType + i;
				lineRenderer.positionCount = 2;
				lineRenderer.SetPosition(0, sourceDotList[specialRuleLineData.headIndex].transform.position);
				lineRenderer.SetPosition(1, sourceDotList[specialRuleLineData.tailIndex].transform.position);
				//ordered dots indicate line has number sprite rendered
				//single digit
				if (specialRuleLineData.ruleValue <= 9)
				{
					GameObject orderNumberObj = Instantiate(numberSprite);
					orderNumberObj.name = "NumberSprite" + specialRuleLineData.ruleValue;
					Sprite orderNumberSprite = Resources.Load<Sprite>("Sprites/number" + specialRuleLineData.ruleValue);
					orderNumberObj.GetComponent<SpriteRenderer>().sprite = orderNumberSprite;
					orderNumberObj.transform.position = (sourceDotList[specialRuleLineData.headIndex].transform.position +
						sourceDotList[specialRuleLineData.tailIndex].transform.position) /
						2;
					orderNumberObj.SetActive(true);
					inOrderNumberList.Add(orderNumberObj);
				}else
				{
					//Two digits double string: will not happened under 30 stages rule, since one line between points would be two times at max
					int firstDigit = specialRuleLineData.ruleValue/10;
					GameObject orderNumberObj1 = Instantiate(numberSprite);
					orderNumberObj1.name = "NumberSprite"+ specialRuleLineData.ruleValue;
					Sprite orderNumberSprite1 = Resources.Load<Sprite>("Sprites/number"+firstDigit);
					orderNumberObj1.GetComponent<SpriteRenderer>().sprite = orderNumberSprite1;
					orderNumberObj1.transform.position = (sourceDotList[specialRuleLineData.headIndex].transform.position +
						sourceDotList[specialRuleLineData.tailIndex].transform.position) /
						2;
					Vector3 adjustPosition = orderNumberObj1.transform.position;
					adjustPosition.x -= 0.08f;
					orderNumberObj1.transform.position = adjustPosition;
					orderNumberObj1.SetActive(true);
					inOrderNumberList.Add(orderNumberObj1);

					int secondDigit = specialRuleLineData.ruleValue%10;
					GameObject orderNumberObj2 = Instantiate(numberSprite);
					orderNumberObj2.name = "NumberSprite"+ specialRuleLineData.ruleValue;
					Sprite orderNumberSprite2 = Resources.Load<Sprite>("Sprites/number"+secondDigit);
					orderNumberObj2.GetComponent<SpriteRenderer>().sprite = orderNumberSprite2;
					orderNumberObj2.transform.position = (sourceDotList[specialRuleLineData.headIndex].transform.position +
						sourceDotList[specialRuleLineData.tailIndex].transform.position) /
						2;
					adjustPosition = orderNumberObj2.transform.position;
					adjustPosition.x += 0.08f;
					orderNumberObj2.transform.position = adjustPosition;
					orderNumberObj2.SetActive(true);
					inOrderNumberList.Add(orderNumberObj2);
				}
				specialRuleLineRenderList.Add(lineRenderer);
			}
		}
	}

	//a key press is seen once per frame, so it is polled here and not in the physics tick
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			EscapeClick();
		}
	}

	//game UI real-time monitoring user action and refresh the UI
	private void FixedUpdate()
	{
		// InitUI runs every physics tick, before the dialog check, so coin count, line count and
		// special-line visuals stay current even while a dialog is open.
		InitUI();
		if (isShowingDialog)
		{
			return;
		}
		if (Input.GetMouseButton(0))
		{
			if (isSuccessful != false)
			{
				return;
			}
			//while player drag finger out of the draw ground, return
			Vector3 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// Only the vertical range of the draw ground is checked; corner 0 is bottom-left and
			// corner 1 is top-left in GetWorldCorners order.
			if(mousePos.y >= drawGroundCorners [1].y || mousePos.y <= drawGroundCorners [0].y)
			{
				return;
			}
			BeginGetDot();
		}
		else // if clicked at other space outside of all dots, we either do the clean up and reset
		{
			mouseLineRenderer.positionCount = 0;
			mouseSprite.SetActive(false);
		}
	}

	//key board require of quiting the application
	private void EscapeClick(){
		SoundController.Sound.ClickReturn ();
		if (gameDialogUIPause.activeSelf) {
			gameDialogUIPause.SetActive (false);
			isShowingDialog = false;
			StatisticsManager.Instance.record (UsageKeys.GAME_PAUSE_DIALOG_CANCEL_CLICKED);

		} else if (gameDialogUIHint.activeSelf || gameDialogUIAnswer.activeSelf || gameDialogUIGuide.activeSelf) {
			if(gameDialogUIGuide.activeSelf){
				StatisticsManager.Instance.record (UsageKeys.GAME_GUIDE_DIALOG_CANCEL_CLICKED);
			}

			if (gameDialogUIHint.activeSelf) {
				StatisticsManager.Instance.record (UsageKeys.GAME_HINT_DIALOG_CANCEL_CLICKED);
			}
			if (gameDialogUIAnswer.activeSelf) {
				StatisticsManager.Instance.record (UsageKeys.GAME_ANSWER_DIALOG_CANCEL_CLICKED);
			}
			gameDialogUIHint.SetActive (false);
			gameDialogUIAnswer.SetActive (false);
			gameDialogUIGuide.SetActive (false);
			isShowingDialog = false;
		} else {
			gameDialogUIPause.SetActive (true);
			isShowingDialog = true;
			StatisticsManager.Instance.record (UsageKeys.GAME_PAUSE_DIALOG_SHOWN);
		}
	}

	/**
	 * begin to held selected the dot on the board
	 */ 
	private void BeginGetDot()
	{
		Vector3 screenPos = Input.mousePosition;
		Vector3 currentPos = Camera.main.ScreenToWorldPoint(screenPos);
		currentPos.z = 0;
		screenPos.z = 0;
		//while we clicked a click point, we detect it and put it into player's selected line object list
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hitInfo;
		if (Physics.Raycast(ray, out hitInfo))
		{
			currentDotObject = hitInfo.collider.gameObject;
			if (currentDotObject == null)
			{
				return;
			}
			//in answer mode, trigger answer dots automatically, add the dot to picked list 
			if (isAnswerMode)
			{
				// In answer mode only the next dot of the answer path is accepted; the index
				// equals the number of dots already picked, so it must stay below the answer
				// length, which the success check below ends before.
				if (currentDotObject == systemAnswerDotList[playerPickedDotList.Count])
				{
					//we need update record dots list for special rule line, if player add same special rule line picked
					for (int i = 0; i < specialRuleLineDataList.Count; i++)
					{
						SpecialRuleLineData rule = specialRuleLineDataList[i];
						if (playerPickedDotList.Count > 0) {
							GameObject lastPickedDot = playerPickedDotList[playerPickedDotList.Count - 1];
							if (sourceDotList [rule.headIndex] == lastPickedDot && sourceDotList [rule.tailIndex] == currentDotObject ||
								sourceDotList [rule.headIndex] == currentDotObject && sourceDotList [rule.tailIndex] == lastPickedDot) {
								// The draw count is raised here because answer mode skips
								// CheckNewLineIsWrong, which does the counting in normal play.
								rule.currentDrawTimes++;
							}
						}
					}
					currentDotObject.GetComponent<SpriteRenderer>().color = currentMissionColor;
					playerPickedDotList.Add(currentDotObject);
					currentDotSprite.SetActive(true);
					currentDotSprite.transform.position = currentDotObject.transform.position;
					PlayGetDotMusic();
					SetPointsLine(false, currentPos);
					DoCheckGameStatus();
					if (!isSuccessful)
					{
						// Moves the guide marker ahead to the dot the player has to touch next.
						answerDotSprite.transform.position = systemAnswerDotList[playerPickedDotList.Count].transform.position;
					}else{
						//wait to auto building off the game
						ResetShowingAnswerMode();
					}

				}else{
					//solve a special danger case while answer user don't show he know about delete picked dots
					SetPointsLine(true, currentPos);
				}
			}else{
				//while player go backwards, the current dot object is last one, keep and let it go
				if (Picked(currentDotObject) )
				{
					//while hint mode on, let player continue their dot seletion from where left
					if (answerDotSprite.activeSelf) {
						answerDotSprite.SetActive(false);
					}
					// Dragging back over the last picked dot only redraws the trailing mouse line
					// and must not add the dot again.
					GameObject lastPickedDot = playerPickedDotList[playerPickedDotList.Count - 1];
					if (currentDotObject == lastPickedDot) {
						currentDotSprite.SetActive (true);
						currentDotSprite.transform.position = lastPickedDot.transform.position;
						SetPointsLine (true, currentPos);
						return;
					}
				}

				if (CheckNewLineIsWrong())
				{
					SetPointsLine(true, currentPos);
					return;
				}
				currentDotObject.GetComponent<SpriteRenderer>().color = currentMissionColor;
				playerPickedDotList.Add(currentDotObject);
				currentDotSprite.SetActive(true);
				currentDotSprite.transform.position = currentDotObject.transform.position;
				if (answerDotSprite.activeSelf)
				{
					answerDotSprite.SetActive(false);
				}
				PlayGetDotMusic();
				SetPointsLine(false, currentPos);
				DoCheckGameStatus();
				// The first picked dot becomes the start dot and gets the start tag; undo of a
				// single dot relies on startDotObject being set here.
				if (playerPickedDotList.Count == 1)
				{
					currentDotObject.GetComponent<SpriteRenderer>().color = currentMissionColor;
					startDotObject = currentDotObject;
					startTagSprite.transform.position = startDotObject.transform.position;
					startTagSprite.SetActive(true);
					answerDotSprite.SetActive(false);
				}
			}
		}else{ // solve danger case while user ending line drawing with looking for route from dot to another dot
			SetPointsLine(true, currentPos);
		}
	}

	private void PlayGetDotMusic()
	{
		//cycle the piano notes up and down over every 14 picked dots
		int musicIndex = playerPickedDotList.Count % 14;
		if (musicIndex == 0)
		{
			musicIndex = 1;
		} else if (musicIndex > 7)
		{
			musicIndex = 15 - musicIndex;
		}
		SoundController.Sound.PianoMusic(musicIndex);
	}

	// check while new added dot in the selected list is wrong
	private bool CheckNewLineIsWrong()
	{
		if (playerPickedDotList.Count == 0)
		{
			return false;
		}
		GameObject lastDot = playerPickedDotList[playerPickedDotList.Count - 1];
		// A new segment must exist somewhere in the answer path in either direction, otherwise it
		// is rejected.
		if (!checkLineInList(lastDot, currentDotObject, systemAnswerDotList)) // newDotIndex - 1 should only exist once in system answer, else return true which is wrong one
		{
			return true;
		}
		if (specialRuleLineDataList.Count == 0)
		{
			// With no special rules, any segment already drawn in either direction may not be
			// drawn again.
			if (checkLineInList(currentDotObject, lastDot, playerPickedDotList))
			{
				return true;
			}
			return false;
		}
		for (int i = 0; i < specialRuleLineDataList.Count; i++)
		{
			SpecialRuleLineData rule = specialRuleLineDataList[i];
			if (sourceDotList[rule.headIndex] == lastDot && sourceDotList[rule.tailIndex] == currentDotObject ||
				sourceDotList[rule.headIndex] == currentDotObject && sourceDotList[rule.tailIndex] == lastDot)
			{
				switch (rule.ruleType)
				{
				case SpecialRuleType.SingleDirection:
					// A one-way line may only be drawn from head to tail, and only once; entering at
					// the head dot means it is being walked backwards.
					if (sourceDotList[rule.headIndex] == currentDotObject)
					{
						return true;
					}
					return checkLineInList(currentDotObject, lastDot, playerPickedDotList);
				case SpecialRuleType.Multiple:
					if (rule.currentDrawTimes < rule.ruleValue)
					{
						// This check has a side effect: it raises the draw count when it accepts,
						// so it must only be called once per dot actually added.
						rule.currentDrawTimes++;
						return false;
					}
					return true;
				case SpecialRuleType.InOrder:
					// An ordered line is accepted only when it is the Nth segment: with N-1
					// segments done the list holds N dots before this one is added.
					if (playerPickedDotList.Count == rule.ruleValue)
					{
						return false;
					}
					return true;
				}
			}
		}
		if (checkLineInList(currentDotObject, lastDot, playerPickedDotList))
		{
			return true;
		}
		return false;
	}

	private void SetPointsLine(bool isNotDotPos, Vector3 currentPos)
	{
		if (isNotDotPos && playerPickedDotList.Count > 0)
		{
			//add mouse moving line rendering while mouse not moved into dot position
			mouseLineRenderer.positionCount = 2;
			mouseLineRenderer.SetPosition(0, playerPickedDotList[playerPickedDotList.Count - 1].transform.position);
			mouseLineRenderer.SetPosition(1, currentPos);
			mouseSprite.transform.position = currentPos;
			mouseSprite.SetActive(true);
		}else
		{
			mouseSprite.SetActive(false);
			mouseLineRenderer.positionCount = 0;
		}
		//Picked enough dot to combin a line at least
		if (playerPickedDotList.Count > 1)
		{
			// The whole renderer is rebuilt only when the point count changes, which both adding
			// and undoing a dot do.
			if (playerLineRenderer.positionCount != playerPickedDotList.Count)
			{
				playerLineRenderer.positionCount = playerPickedDotList.Count;
				for (int i = 0; i < playerPickedDotList.Count; i++)
				{
					Vector3 pos = playerPickedDotList[i].transform.position;
					playerLineRenderer.SetPosition(i, pos);
				}
			}
		}
		else
		{
			ResetPointsToLine();
		}
	}

	//check does the headGameObject - tailGameObject bidirectional line exist in lineList
	private bool checkLineInList(GameObject head, GameObject tail, List<GameObject> lineList)
	{
		for (int i = 0; i < lineList.Count; i++)
		{
			GameObject gameObject = lineList[i];
			// Looks for head and tail as neighbours in the list in either order, so a segment
			// matches whichever way it was drawn.
			if (gameObject == tail &&
				i > 0 &&
				head == lineList[i - 1])
			{
				return true;
			}
			//before check the tail index - 1 we should do the boarder check , index should not equel to 0 or length - 1
			if (gameObject == tail &&
				i < lineList.Count - 2 &&
				head == lineList[i + 1])
			{
				return true;
			}
			//if gameobject the user picked the current dot, check does the dot is head of the line
			//think me, if the gameObject is head of line and the line is tail second -> return true
			if (gameObject == head &&
				i > 0 &&
				tail == lineList[i - 1])
			{
				return true;
			}
			//if gameobject the user picked the current dot, check does the dot is tail of the line
			if (gameObject == head &&
				i < lineList.Count - 2 &&
				tail == lineList[i + 1])
			{
				return true;
			}
		}
		return false;
	}

	private void DoCheckGameStatus()
	{
		if (CheckIsSuccessful())
		{
			SetSuccessStatus();
		}
	}

	private bool CheckIsSuccessful()
	{
		// In answer mode the path follows the answer exactly, so reaching its length is enough.
		if (isAnswerMode && playerPickedDotList.Count == systemAnswerDotList.Count)
		{
			return true;
		}
		// Every answer segment must appear in the player's path in either direction, and every
		// Multiple line must have been drawn exactly its required number of times.
		GameObject head = systemAnswerDotList[0];
		for (int i = 1; i < systemAnswerDotList.Count; i++)
		{
			GameObject tail = systemAnswerDotList[i];
			if (!checkLineInList(head, tail, playerPickedDotList))
			{
				return false;
			}
			head = tail;
		}
		//we need double confirm while all special rule line drawed with the right number of times
		for (int i = 0; i < specialRuleLineDataList.Count; i++)
		{
			SpecialRuleLineData rule = specialRuleLineDataList[i];
			if (rule.ruleType == SpecialRuleType.Multiple && rule.ruleValue != rule.currentDrawTimes)
			{
				return false;
			}
		}
		return true;
	}

	private void ReStartStageStopWatch()
	{
		stopWatch.Reset ();
		stopWatch.Start ();
	}

	private void StopStageStopWatch()
	{
		stopWatch.Stop ();
		// Elapsed time is recorded in whole seconds, rounded down.
		long passTime = stopWatch.ElapsedMilliseconds / 1000;
		StatisticsManager.Instance.record (UsageKeys.GAME_STAGE_PASSED_TIME + currentMissionId + "_" + currentStageId, passTime.ToString());
	}

	private void SetSuccessStatus()
	{
		SoundController.Sound.BonusWordFound ();
		isSuccessful = true;
		GameManager.Instance.NewStagePassed();
		StopStageStopWatch ();
		int stars = 1;//level star
		PlayerDataManager.playerData.StagePass (currentMissionId, currentStageId, stars);
		// Cancels a pending scene load so a second success, such as from the next-level button,
		// schedules only one.
		CancelInvoke ();
		Invoke ("LoadStagePassSence", 1);
	}

	private void ShowTips(string tip)
	{
		debugTips.text = tip;
	}

	public void ResetPointsToLine()
	{
		playerLineRenderer.positionCount = 0;
	}

	private bool Picked(GameObject gameObject)
	{
		return playerPickedDotList.Contains(gameObject);
	}

	private void ClearSystemLine()
	{
		systemLineRenderer.positionCount = 0;
	}

	//clear possible existed special rule line and number for new puzzle refresh
	private void ClearSpecialRuleLine()
	{
		foreach (LineRenderer lineRenderer in specialRuleLineRenderList)
		{
			lineRenderer.positionCount = 0;
			Destroy(lineRenderer.gameObject);
		}
		specialRuleLineRenderList.Clear();
		foreach (GameObject numberObj in inOrderNumberList)
		{
			Destroy(numberObj);
		}
		inOrderNumberList.Clear();
	}

	private void RenewSpecialRuleLine()
	{
		foreach (SpecialRuleLineData specialRuleLineData in specialRuleLineDataList)
		{
			specialRuleLineData.currentDrawTimes = 0;
		}
	}

	//on previous button clicked , act like user clicked previous point and need to remove current drawline
	private void OnPrevButtonClick()
	{
		//---------------statistics---------------
		StatisticsManager.Instance.record (UsageKeys.GAME_PRESTEP_CLICKED + currentMissionId + "_" + currentStageId);
		//---------------statistics---------------

		SoundController.Sound.Click ();
		// The repeated success check further down can never pass once this return has run.
		if (isAnswerMode || isSuccessful)
		{
			return;
		}
		if (playerPickedDotList.Count == 0)
		{
			return;
		}
		else if (playerPickedDotList.Count == 1)
		{
			// Undoing the only picked dot clears the start; in hint mode the start dot is put back
			// at once.
			startDotObject.GetComponent<SpriteRenderer>().color = GameManager.Instance.GetSystemGrayColor ();
			startTagSprite.SetActive(false);
			playerPickedDotList.Clear();
			mouseSprite.SetActive(false);
			mouseLineRenderer.positionCount = 0;
			currentDotSprite.SetActive (false);
			if (isHintMode)
			{
				ShowHint();
			}
			return;
		}
		if (isSuccessful)
		{
			isSuccessful = false;
		}
		//remove line from list, need to detect special line and minus lines, after removing, make sure to un-highlight the unpicked dot object
		if (playerPickedDotList.Count > 1)
		{
			for (int i = 0; i < specialRuleLineDataList.Count; i++)
			{
				SpecialRuleLineData rule = specialRuleLineDataList[i];
				GameObject secondLastObj = playerPickedDotList[playerPickedDotList.Count - 2];
				GameObject lastObj = playerPickedDotList[playerPickedDotList.Count - 1];
				if (sourceDotList[rule.headIndex] == secondLastObj && sourceDotList[rule.tailIndex] == lastObj ||
					sourceDotList[rule.headIndex] == lastObj && sourceDotList[rule.tailIndex] == secondLastObj)
				{
					//to reset multiple line render we need to reset the draw channel
					rule.currentDrawTimes--;
				}
			}
		}
		GameObject lastDot = playerPickedDotList[playerPickedDotList.Count-1];
		playerPickedDotList.RemoveAt(playerPickedDotList.Count - 1);
		currentDotSprite.SetActive (true);
		currentDotSprite.transform.position = playerPickedDotList[playerPickedDotList.Count - 1].transform.position;

		//has two pass same dot, we will not change the color of the dot object
		if (!playerPickedDotList.Contains(lastDot))
		{
			lastDot.GetComponent<SpriteRenderer>().color = GameManager.Instance.GetSystemGrayColor();
		}
		SetPointsLine(false, new Vector3 ());
	}

	//on replay button clicked , act like user clicked reset points to line and rendering it again
	private void OnReplayButtonClick()
	{
		//---------------statistics---------------
		StatisticsManager.Instance.record (UsageKeys.GAME_REPLAY_CLICKED + currentMissionId + "_" + currentStageId);
		//---------------statistics---------------

		SoundController.Sound.Click ();
		RePlayGame();
	}

	//on next level button clicked , act like user picked all right dot of the line, and go for next level
	private void OnNextLevelButtonClick()
	{
		SetSuccessStatus ();
	}

	//on LookAHintButton clicked , create hint mode, show correct first dot of the line, and ask user draw it
	private void OnLookAHintButtonClick()
	{
		//---------------statistics---------------
		StatisticsManager.Instance.record (UsageKeys.GAME_HINT_CLICKED + currentMissionId + "_" + currentStageId);
		//---------------statistics---------------
		SoundController.Sound.ClickComfirm ();
		SetIsShowingDialog (true);
		GameManager.Instance.NewHintDialogShowStageName(currentMissionId + "-" + currentStageId);
		gameDialogUIHint.SetActive (true);
	}

	// on lookAnswerButton clicked , create auto draw mode
	private void OnLookAnswerButtonClick()
	{
		//---------------statistics---------------
		StatisticsManager.Instance.record (UsageKeys.GAME_ASWER_CLICKED + currentMissionId + "_" + currentStageId);
		//---------------statistics---------------
		SoundController.Sound.ClickComfirm ();
		SetIsShowingDialog (true);
		gameDialogUIAnswer.SetActive (true);
	}

	private void OnSettingButtonClick()
	{
		//---------------statistics---------------
		StatisticsManager.Instance.record (UsageKeys.GAME_PAUSE_CLICKED);
		//---------------statistics---------------

		SoundController.Sound.ClickComfirm ();
		gameDialogUIPause.SetActive (true);
		SetIsShowingDialog (true);
	}

	//reset the answer automatic image drawing of the game system
	private void ResetShowingAnswerMode()
	{
		answerDotSprite.SetActive(false);
	}

	private IEnumerator LoadSceneAsync(string sceneName)
	{
		if (!string.IsNullOrEmpty(sceneName))
		{
			AsyncOperation async = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Single);
			while (!async.isDone)
			{
				yield return 0;
			}
		}
	}
	/**
	 * as we have dialog showed while run some interaction, we cannot let user keep clicking the pass screen forever
	 */ 
	public void SetIsShowingDialog(bool isShowing)
	{
		isShowingDialog = isShowing;
	}

	/**
	* show hint of the answer in hint mode
	*/
	public void ShowHint()
	{
		isSuccessful = false;
		isHintMode = true;
		ResetDotPlayerSelected();
		playerPickedDotList.Clear();
		RenewSpecialRuleLine();//from any mode to hint mode , we need to clear re-render special line counter
		if (startDotObject != null)
		{
			startDotObject.GetComponent<SpriteRenderer>().color = GameManager.Instance.GetSystemGrayColor();
			startTagSprite.SetActive(false);
		}
		//use the first dot as start dot and picked it automatically
		startDotObject = systemAnswerDotList[0];
		currentDotObject = systemAnswerDotList[0];
		currentDotObject.GetComponent<SpriteRenderer>().color = currentMissionColor;
		answerDotSprite.transform.position = systemAnswerDotList[0].transform.position;
		answerDotSprite.SetActive(true);
		startTagSprite.transform.position = systemAnswerDotList[0].transform.position;
		startTagSprite.SetActive(true);
		playerPickedDotList.Add(startDotObject);
		SetPointsLine(false, new Vector3 ());
	}

	//auto draw answer for whole game for spending ANSWER_NEED_COIN coins, nothing happens if coins are not enough
	public void ShowAnswer()
	{
		lookAHintButton.interactable = false;
		lookAnswerButton.interactable = false;
		prevButton.interactable = false;
		replayButton.interactable = false;
		int myCoin = PlayerDataManager.playerData.GetCoin();
		// Buttons are disabled before the coin check, so they stay disabled even when there are
		// too few coins.
		if (myCoin >= ANSWER_NEED_COIN)
		{
			PlayerDataManager.playerData.SetCoin(myCoin - ANSWER_NEED_COIN);
			ShowDotsAnswer();
		}
	}

	//UI reset and show answers automatically
	private void ShowDotsAnswer()
	{
		isAnswerMode = true;
		isHintMode = false;
		isSuccessful = false;
		ResetDotPlayerSelected();
		RenewSpecialRuleLine();//from any mode to auto mode , we need to clear re-render special line counter
		if (startDotObject != null)
		{
			startDotObject.GetComponent<SpriteRenderer>().color = GameManager.Instance.GetSystemGrayColor();
			startTagSprite.SetActive(false);
		}
		SetPointsLine(false, new Vector3 ());
		answerDotSprite.transform.position = systemAnswerDotList[0].transform.position;
		answerDotSprite.SetActive(true);
		startTagSprite.transform.position = systemAnswerDotList[0].transform.position;
		startTagSprite.SetActive(true);
	}

	//reset dots selected during playing
	private void ResetDotPlayerSelected(){
		foreach (GameObject dotObj in playerPickedDotList)
		{
			dotObj.GetComponent<SpriteRenderer>().color = GameManager.Instance.GetSystemGrayColor();
		}
		playerPickedDotList.Clear();
		currentDotSprite.SetActive (false);
	}

	//callback button on setting panel 
	public void RePlayGame()
	{
		ResetShowingAnswerMode();
		isSuccessful = false;
		ResetDotPlayerSelected();
		RenewSpecialRuleLine();//reset rendering
		if (startDotObject != null)
		{
			startDotObject.GetComponent<SpriteRenderer>().color = GameManager.Instance.GetSystemGrayColor();
			startTagSprite.SetActive(false);
		}
		SetPointsLine(false, new Vector3 ());
		// Replay keeps the current mode: hint mode picks the start dot again and answer mode
		// restarts the automatic path.
		if (isHintMode)
		{
			ShowHint();
		}
		if (isAnswerMode)
		{
			ShowDotsAnswer();
		}
	}

	public void LoadSettingSence()
	{
		StartCoroutine(LoadSceneAsync("SettingScene"));
	}

	public void LoadMissonsSence()
	{
		StartCoroutine(LoadSceneAsync("MissionsScene"));
	}

	public void LoadStagePassSence()
	{
		AdsManager.getInstance ().ShowInterstitial ("stage_pass_interstitial");
		StartCoroutine(LoadSceneAsync("StagePassScene"));
	}

	public void LoadStageSence()
	{
		StartCoroutine(LoadSceneAsync("StagesScene"));
	}

	public void ReturnFromStagePassScene(int newStage)
	{
		// Read and cleared in Start of the next game scene, so the value is used for one load
		// only; 0 means no override.
		fromStagePassSceneAndNewStage = newStage;
	}
}
