/*
 * Runs the heads-up display of a match-three stage: it shows the stage number, the mission goals,
 * the move count and a score gauge with three star markers. It also handles the three paid items
 * (hammer, bomb, lightning), the ad-based free-coin button, and the food-truck ability cutscenes.
 * StartUI fills GameMgr and MatchMgr, which UI_Init, CashItemSelect and most other methods read,
 * so StartUI has to run before them. A paid item follows this path: a button press reaches
 * ButtonClick, then CashItemSelect; a later board tap calls CashItemUse, which starts the item's
 * animation coroutine, lowers the stored count and clears the selection. Short-lived labels,
 * sprites and effects are taken from ObjectPool and animated with DOTween sequences, whose
 * completion callbacks usually return them to the pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class UI_ThreeMatch : UI_Base
{
	/// <summary>
	/// Hammer, Bomb and Lightning are 0, 1 and 2, and they are cast to int to index MyItemCnt,
	/// CashUseCnt, CashItemCovers, CashItemEffect and the icon, label and plus lists; None is -1
	/// and marks that no item is selected.
	/// </summary>
	public enum CashItem
	{
		None = -1,
		Hammer,
		Bomb,
		Lightning
	}

	/// <summary>
	/// Assigned in Awake, so the most recently awakened instance is the one reached through it;
	/// UnityAdsRewardResult checks it for null before use.
	/// </summary>
	public static UI_ThreeMatch Instance;

	public GameObject ThreeMatch_Obj;

	/// <summary>
	/// Set only by StartUI among the shown members; methods that read it before StartUI runs would
	/// see null.
	/// </summary>
	[HideInInspector]
	public GameManager GameMgr;

	public MatchManager MatchMgr;

	public Transform BOTTOM_UI;

	public Transform AnimTextPoint;

	public Transform TruckPoint;

	public Transform Top_Point;

	public Transform Bottom_Point;

	public UISprite m_TopBG;

	public UISprite m_TruckSprite;

	/// <summary>
	/// Slot j shows mission j from MissionInit, and MissionUpdate and GetMissionItemAnim address
	/// slots with the same index.
	/// </summary>
	public List<GoalItem> m_ListGoalItem;

	public UILabel MoveLabel;

	public Transform Score1_trm;

	public Transform Score2_trm;

	public Transform Score3_trm;

	public GameObject Star1;

	public GameObject Star2;

	public GameObject Star3;

	public UISprite ScoreGauge;

	public UILabel ScoreLabel;

	public UILabel FreeTruckLabel;

	public UILabel Stage;

	public List<UISprite> List_CashItemIcon;

	public List<UILabel> List_CashItemLabel;

	public List<GameObject> List_CashItemPlus;

	public GameObject UI_Block;

	/// <summary>
	/// The button whose widget depths were raised on selection; the deselect branch of
	/// CashItemSelect lowers the same widgets, so it must still point at that button when the item
	/// is cleared.
	/// </summary>
	private GameObject SelectCashItemObject;

	public GameObject UI_JellyMonText;

	public UIButton m_StartButton;

	public UIButton m_EndButton;

	[System.NonSerialized]
	public CashItem SelectCashItem = CashItem.None;

	/// <summary>
	/// Per-stage use counts for hammer, bomb and lightning; UI_Init zeroes them and Co_CashItemUse
	/// adds one after an item's animation coroutine ends.
	/// </summary>
	public int[] CashUseCnt = new int[3];

	public List<GameObject> CashItemCovers = new List<GameObject>();

	public List<GameObject> CashItemEffect = new List<GameObject>();

	/// <summary>
	/// Each colour has a darker partner used as the label effect colour in ScoreText; for most,
	/// each channel is about halved, for example orange 255,125,0 pairs with 125,60,0.
	/// </summary>
	private Color32 _orange = new Color32(byte.MaxValue, 125, 0, byte.MaxValue);

	private Color32 _orange_effect = new Color32(125, 60, 0, byte.MaxValue);

	private Color32 _red = new Color32(byte.MaxValue, 40, 40, byte.MaxValue);

	private Color32 _red_effect = new Color32(125, 20, 20, byte.MaxValue);

	private Color32 _yellow = new Color32(byte.MaxValue, byte.MaxValue, 0, byte.MaxValue);

	private Color32 _yellow_effect = new Color32(125, 125, 0, byte.MaxValue);

	private Color32 _purple = new Color32(byte.MaxValue, 0, byte.MaxValue, byte.MaxValue);

	private Color32 _purple_effect = new Color32(125, 0, 125, byte.MaxValue);

	private Color32 _blue = new Color32(0, 160, byte.MaxValue, byte.MaxValue);

	private Color32 _blue_effect = new Color32(0, 80, 125, byte.MaxValue);

	private Color32 _green = new Color32(16, 228, 16, byte.MaxValue);

	private Color32 _green_effect = new Color32(8, 114, 8, byte.MaxValue);

	private Color32 _white = Color.white;

	private Color32 _white_effect = new Color32(56, 58, 58, byte.MaxValue);

	public GameObject PF_GetMissionItem;

	public GameObject PF_ScoreText;

	public GameObject PF_ComboText;

	public GameObject PF_BonusTime;

	public GameObject PF_BonusStar;

	public GameObject PF_BonusCircle;

	public GameObject PF_MoveWarning;

	public GameObject PF_Cash_Hammer;

	public GameObject PF_Cash_Bomb;

	public GameObject PF_Cash_Thunder;

	public GameObject PF_Anim_Text;

	public GameObject PF_TruckText;

	/// <summary>
	/// Sprites currently flying in GetMissionItemAnim; ClearMissionItemAnim uses this list to
	/// recover them when the HUD is disabled mid-flight.
	/// </summary>
	public List<UISprite> LoadedMissionItemTemps = new List<UISprite>();

	/// <summary>
	/// Bonus-star travel speed in world units per second in Co_BonusTimeEffect; GetMissionItemAnim
	/// declares a local of the same name that hides this field.
	/// </summary>
	private float speed = 4f;

	public UISprite freecoin;

	public UILabel freecointime;

	public UISprite freecoineffect;

	/// <summary>
	/// Row of the food-truck table used by the cutscene and score-plus coroutines; UI_Init sets it
	/// to the free-trial grade or the owned grade.
	/// </summary>
	public int CurrentTruckGrade;

	/// <summary>
	/// The three percentages are written by ScoreUIInit and read by ScoreUpdate, so ScoreUIInit
	/// must run first for the stars and gauge to be placed correctly.
	/// </summary>
	private float Star1_Score_Percent;

	private float Star2_Score_Percent;

	private float Star3_Gauge_Percent;

	public bool InGameAdsClick = true;

	/// <summary>
	/// Set while FoodTruck_CutScene is playing; that coroutine and FoodTruck_ScorePlus wait until
	/// it is false, so truck scenes play one after another.
	/// </summary>
	private bool isCutScene;

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Creates pools of 50 for mission sprites and score labels, then draws 90 score labels at
	/// once, hidden by zero scale, and returns all of them through a DOTween callback after a
	/// 2-second interval.
	/// </summary>
	private void Start()
	{
		ObjectPool.Instance.CreatePool(PF_GetMissionItem, 50);
		ObjectPool.Instance.CreatePool(PF_ScoreText, 50);
		List<UILabel> li_Label = new List<UILabel>();
		for (int i = 0; i < 90; i++)
		{
			UILabel label = ObjectPool.Instance.GetObject<UILabel>(PF_ScoreText, transform);
			label.transform.localScale = Vector3.zero;
			li_Label.Add(label);
		}
		Sequence sequence = DOTween.Sequence();
		sequence.AppendInterval(2f);
		sequence.OnComplete(delegate
		{
			foreach (UILabel item in li_Label)
			{
				ObjectPool.Instance.Restore(item.gameObject);
			}
		});
	}

	private void OnEnable()
	{
		// The banner appears only when ad removal has not been bought and TotalnowStage is
		// nonzero.
		if (!GameManager.Instance.m_GameData.AdsFreeChk && StageItemManager.Instance.TotalnowStage != 0)
		{
			AdMob_Manager.Instance.AdMob_Banner_Show();
		}
	}

	private void OnDisable()
	{
		// Returns any mission sprites still in flight before the banner is hidden.
		ClearMissionItemAnim();
		AdMob_Manager.Instance.AdMob_Banner_Hide();
	}

	public override void StartUI()
	{
		ThreeMatch_Obj.SetActive(true);
		GameMgr = GameManager.Instance;
		MatchMgr = MatchManager.Instance;
	}

	public override void EndUI()
	{
		if (ThreeMatch_Obj != null)
		{
			ThreeMatch_Obj.SetActive(false);
		}
	}

	/// <summary>
	/// Routing is by the pressed GameObject's name, so renaming a button in the scene silently
	/// disconnects it.
	/// </summary>
	public void ButtonClick(GameObject obj)
	{
		switch (obj.name)
		{
		case "Pause":
			// Pause opens popup 17 during the Normal step when no swap is in progress; otherwise
			// it opens only after GameClear, and only when the popup stack is empty.
			if (MatchMgr.m_StepType == StepType.Normal && !MatchManager.Instance.isSwitching)
			{
				Popup_Manager.INSTANCE.popup_index = 17;
				Popup_Manager.INSTANCE.Popup_Push();
				break;
			}
			if (MatchMgr.m_MatchState == MatchState.GameClear && Popup_Manager.INSTANCE.popup_stack.Count <= 0)
			{
				Popup_Manager.INSTANCE.popup_index = 17;
				Popup_Manager.INSTANCE.Popup_Push();
			}
			break;
		// Pressing the selected item's button again deselects it. The button goes to CashItemSelect,
		// which changes the depth of its children.
		case "C_Item1":
			if (SelectCashItem == CashItem.Hammer)
			{
				CashItemSelect(CashItem.None);
			}
			else
			{
				CashItemSelect(CashItem.Hammer, obj);
			}
			break;
		case "C_Item2":
			if (SelectCashItem == CashItem.Bomb)
			{
				CashItemSelect(CashItem.None);
			}
			else
			{
				CashItemSelect(CashItem.Bomb, obj);
			}
			break;
		case "C_Item3":
			if (SelectCashItem == CashItem.Lightning)
			{
				CashItemSelect(CashItem.None);
			}
			else
			{
				CashItemSelect(CashItem.Lightning, obj);
			}
			break;
		case "Button_Start":
			if (MatchMgr.m_StepType == StepType.Normal)
			{
				MatchMgr.StartGame();
				SoundManager.Instance.PlayEffect("play_click");
			}
			break;
		// Ending early records Limit_Move as the fail reason before the match state switches to
		// GameFail.
		case "Button_End":
			if (MatchMgr.m_StepType == StepType.Normal)
			{
				MissionManager.Instance.m_FailType = FailType.Limit_Move;
				MatchMgr.SetMatchState(MatchState.GameFail);
			}
			break;
		case "Button_Editor":
			break;
		}
	}

	public void UI_Init()
	{
		// A free trial truck is used only when uses remain and its grade is above the owned grade;
		// each stage start spends one use and saves it. For example, with FreeUsecnt 2, trial
		// grade 5 and owned grade 3, the first stage shows "X2" and leaves 1; the next shows "X1"
		// and clears the trial grade; the third uses grade 3.
		if (GameMgr.FreeUsecnt > 0 && GameMgr.FreeUseTruckGrade > GameMgr.m_GameData.MyFoodTruckData.m_MyFoodTruckGrade)
		{
			CurrentTruckGrade = GameMgr.FreeUseTruckGrade;
			m_TruckSprite.spriteName = GameMgr.FreeUseTruckGrade.ToString();
			FreeTruckLabel.gameObject.SetActive(true);
			FreeTruckLabel.text = "X" + GameMgr.FreeUsecnt;
			// The count label starts at double size and springs back to 1 over a second after a
			// 0.2-second delay.
			FreeTruckLabel.transform.localScale = new Vector3(2f, 2f, 2f);
			Tweener tweener = FreeTruckLabel.transform.DOScale(1f, 1f);
			tweener.SetDelay(0.2f);
			tweener.SetEase(Ease.OutBack);
			GameMgr.FreeUsecnt--;
			SecurityPlayerPrefs.SetInt("FreeUsecnt", GameMgr.FreeUsecnt);
			if (GameMgr.FreeUsecnt <= 0)
			{
				GameMgr.FreeUseTruckGrade = 0;
				SecurityPlayerPrefs.SetInt("FreeUseTruckGrade", GameMgr.FreeUseTruckGrade);
			}
		}
		else
		{
			CurrentTruckGrade = GameMgr.m_GameData.MyFoodTruckData.m_MyFoodTruckGrade;
			m_TruckSprite.spriteName = GameMgr.m_GameData.MyFoodTruckData.m_MyFoodTruckGrade.ToString();
			FreeTruckLabel.gameObject.SetActive(false);
		}
		m_TruckSprite.MakePixelPerfect();
		CashItemInit();
		// The cash-item UI lists must have at least as many entries as MyItemCnt, because each
		// index is refreshed here.
		for (int i = 0; i < GameMgr.m_GameData.MyItemCnt.Count; i++)
		{
			CashItemUpdate(i);
		}
		CashUseCnt[0] = 0;
		CashUseCnt[1] = 0;
		CashUseCnt[2] = 0;
		UI_Block.SetActive(false);
		UI_JellyMonText.SetActive(false);
		ClearMissionItemAnim();
		// Clears a selection left from the previous stage; this returns at once when nothing is
		// selected or when the step is not Normal.
		CashItemSelect(CashItem.None);
		FreeCoinSetting();
	}

	public void CashItemInit()
	{
		for (int i = 0; i < CashItemCovers.Count; i++)
		{
			// Each cover's visibility comes from the saved flag "ItemCovers" plus the index, and
			// it defaults to covered when nothing is saved.
			CashItemCovers[i].SetActive(SecurityPlayerPrefs.GetBool("ItemCovers" + i, defaultValue: true));
		}
		// The bound is CashItemCovers.Count, so CashItemEffect needs at least that many entries.
		for (int j = 0; j < CashItemCovers.Count; j++)
		{
			CashItemEffect[j].SetActive(false);
		}
	}

	/// <summary>
	/// Unlocks one slot for the tutorial: the highlight shows, the cover hides and the count or
	/// plus sign is refreshed; the cover state is not saved here.
	/// </summary>
	public void TutorialCashItemInit(int index)
	{
		CashItemEffect[index].SetActive(true);
		CashItemCovers[index].SetActive(false);
		CashItemUpdate(index);
	}

	public void MissionInit(List<MissionInfo> listInfo)
	{
		GoogleAnalytics_Manager.Instance.LogScreen("ThreeMatch Screen ", MatchMgr.m_StageIndex);
		Stage.text = MatchMgr.m_StageIndex.ToString();
		// Stage indexes above 10000 display as "S" plus their last digit, for example 10003
		// becomes "S 3".
		if (MatchMgr.m_StageIndex > 10000)
		{
			Stage.text = "S " + MatchMgr.m_StageIndex % 10;
		}
		for (int i = 0; i < m_ListGoalItem.Count; i++)
		{
			m_ListGoalItem[i].gameObject.SetActive(false);
		}
		// listInfo may not have more entries than m_ListGoalItem, because slot j is accessed
		// directly.
		for (int j = 0; j < listInfo.Count; j++)
		{
			m_ListGoalItem[j].gameObject.SetActive(true);
			m_ListGoalItem[j].SetInfo(listInfo[j], j, listInfo.Count);
		}
	}

	public void MissionUpdate(int index, MissionInfo info)
	{
		// Jam goals show the percent cleared, computed in integer math: with Jam_RemainCnt 40 and
		// 10 left, (40 - 10) * 100 / 40 = 75. Jam_RemainCnt must be nonzero here; other goal kinds
		// show the raw count.
		if (info.kind == MissionKind.Jam)
		{
			m_ListGoalItem[index].SetLabel((MissionManager.Instance.Jam_RemainCnt - info.count) * 100 / MissionManager.Instance.Jam_RemainCnt, true);
		}
		else
		{
			m_ListGoalItem[index].SetLabel(info.count, false);
		}
		Sequence sequence = DOTween.Sequence();
		sequence.Append(m_ListGoalItem[index].transform.DOScale(1.4f, 0.1f));
		sequence.Append(m_ListGoalItem[index].transform.DOScale(1f, 0.05f));
	}

	/// <summary>
	/// The new number is written only when the 0.1-second pulse completes, not at call time.
	/// </summary>
	public void MoveLimitSetting(int cnt)
	{
		Sequence sequence = DOTween.Sequence();
		sequence.Append(MoveLabel.transform.DOScale(1.2f, 0.07f));
		sequence.Append(MoveLabel.transform.DOScale(1f, 0.03f));
		sequence.OnComplete(delegate
		{
			MoveLabel.text = cnt.ToString();
		});
	}

	/// <summary>
	/// Flies a pooled goal sprite from a board cell to goal slot index along a quadratic Bezier
	/// curve. The cell position goes through MatchCamera to screen space, then through UICamera
	/// back to world space, with z flattened. Progress Delta grows by a per-frame step, so flight
	/// time depends on frame rate. The action runs only after the sprite is returned; if the
	/// coroutine is stopped early, the action never runs and the sprite stays listed until
	/// ClearMissionItemAnim.
	/// </summary>
	public IEnumerator GetMissionItemAnim(GameObject target, int index, MissionKind kind, int sequence, bool scale, Action action)
	{
		UISprite sr = ObjectPool.Instance.GetObject<UISprite>(PF_GetMissionItem, transform);
		sr.transform.localScale = Vector3.one;
		sr.spriteName = GoalItem.GetMissionSpriteName(kind);
		LoadedMissionItemTemps.Add(sr);
		Vector3 FirstPos = GameManager.Instance.MatchCamera.WorldToScreenPoint(target.transform.position);
		FirstPos = GameManager.Instance.UICamera.ScreenToWorldPoint(FirstPos);
		FirstPos.z = 0f;
		Vector3 EndPos = m_ListGoalItem[index].transform.position;
		// The control point has a fixed x of 0.9 and sits halfway in y, so every path bends toward
		// the same side.
		Vector3 MiddlePos = new Vector3(0.9f, (FirstPos.y + EndPos.y) * 0.5f);
		float speed = 0.02f;
		float Delta = 0f;
		float accel = 0f;
		// Later items in a batch start slower: sequence 3 gives 0.02 - 0.009 = 0.011 per frame,
		// and sequence 7 would give -0.001, which is clamped to 0, so that sprite starts from rest
		// and moves only through acceleration.
		speed -= 0.003f * sequence;
		if (speed < 0f)
		{
			speed = 0f;
		}
		sr.transform.localEulerAngles = Vector3.zero;
		sr.transform.position = FirstPos;
		if (scale)
		{
			// Two yoyo loops of 0.2 seconds give a 0.4-second grow-and-shrink, but the wait is
			// only 0.2 seconds, so the flight starts at peak size while the sprite shrinks back.
			sr.transform.DOScale(1.5f, 0.2f).SetLoops(2, LoopType.Yoyo);
			yield return new WaitForSeconds(0.2f);
		}
		while (true)
		{
			accel = Time.deltaTime * 0.01f;
			speed += accel;
			Delta += speed;
			// Rotation is tied to progress, so the sprite turns about one full circle over the
			// path.
			sr.transform.localEulerAngles = new Vector3(0f, 0f, 360f * Delta);
			sr.transform.position = Bezier.Bezier2(FirstPos, MiddlePos, EndPos, Delta);
			if (Delta > 1f)
			{
				break;
			}
			yield return null;
		}
		ObjectPool.Instance.Restore(sr.gameObject);
		action();
		LoadedMissionItemTemps.Remove(sr);
	}

	private void ClearMissionItemAnim()
	{
		if (ObjectPool.Instance == null || LoadedMissionItemTemps == null || LoadedMissionItemTemps.Count <= 0)
		{
			return;
		}
		// When the pool's object is active, sprites go back to the pool and the list is emptied;
		// otherwise they are only deactivated and stay listed.
		if (ObjectPool.Instance.gameObject.activeInHierarchy)
		{
			foreach (UISprite sprite in LoadedMissionItemTemps)
			{
				ObjectPool.Instance.Restore(sprite.gameObject);
			}
			LoadedMissionItemTemps.Clear();
			return;
		}
		foreach (UISprite sprite in LoadedMissionItemTemps)
		{
			sprite.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Pops up a coloured score number at a board position. Its timeline: it scales from 0 to 1.2
	/// by 0.5 seconds, settles to 1 by 0.8, rises 0.1 units from 0.5 to 0.9, fades out from 0.7 to
	/// 1.0, and the 2-second interval keeps it until about 2.8 seconds, when it returns to the
	/// pool. Every colour assigned here has full alpha, so a reused, faded label becomes visible
	/// again.
	/// </summary>
	public void ScoreText(int Score, Vector3 pos, ColorType type)
	{
		UILabel label = ObjectPool.Instance.GetObject<UILabel>(PF_ScoreText, transform);
		label.text = Score.ToString();
		switch (type)
		{
		case ColorType.ORANGE:
			label.color = _orange;
			label.effectColor = _orange_effect;
			break;
		case ColorType.RED:
			label.color = _red;
			label.effectColor = _red_effect;
			break;
		case ColorType.YELLOW:
			label.color = _yellow;
			label.effectColor = _yellow_effect;
			break;
		case ColorType.PURPLE:
			label.color = _purple;
			label.effectColor = _purple_effect;
			break;
		case ColorType.BLUE:
			label.color = _blue;
			label.effectColor = _blue_effect;
			break;
		case ColorType.GREEN:
			label.color = _green;
			label.effectColor = _green_effect;
			break;
		default:
			label.color = _white;
			label.effectColor = _white_effect;
			break;
		}
		Vector3 screenPoint = GameManager.Instance.MatchCamera.WorldToScreenPoint(pos);
		Vector3 vector = GameManager.Instance.UICamera.ScreenToWorldPoint(screenPoint);
		label.transform.position = new Vector3(vector.x, vector.y);
		label.transform.localScale = Vector3.zero;
		Sequence sequence = DOTween.Sequence();
		sequence.Append(label.transform.DOScale(1.2f, 0.5f).SetEase(Ease.OutCubic));
		sequence.Append(label.transform.DOScale(1f, 0.3f).SetEase(Ease.Linear));
		sequence.AppendInterval(2f);
		sequence.Insert(0.5f, label.transform.DOMoveY(vector.y + 0.1f, 0.4f).SetEase(Ease.OutQuad));
		sequence.Insert(0.7f, DOTween.ToAlpha(() => label.color, delegate(Color _color)
		{
			label.color = _color;
		}, 0f, 0.3f));
		sequence.OnComplete(delegate
		{
			ObjectPool.Instance.Restore(label.gameObject);
		});
	}

	public void ComboText(int combo)
	{
		// Combos of three or fewer show nothing; 4 through 8 map to animations 0 through 4 with
		// their own sounds, and 9 or more use animation 5.
		if (combo > 3)
		{
			Text_Ani text_Ani = ObjectPool.Instance.GetObject<Text_Ani>(PF_ComboText, transform);
			switch (combo)
			{
			case 4:
				text_Ani.SetTextAni(0);
				SoundManager.Instance.PlayEffect("compose_well_done");
				break;
			case 5:
				text_Ani.SetTextAni(1);
				SoundManager.Instance.PlayEffect("compose_perfect");
				break;
			case 6:
				text_Ani.SetTextAni(2);
				SoundManager.Instance.PlayEffect("compose_victory");
				break;
			case 7:
				text_Ani.SetTextAni(3);
				SoundManager.Instance.PlayEffect("compose_fantastic");
				break;
			case 8:
				text_Ani.SetTextAni(4);
				SoundManager.Instance.PlayEffect("compose_amazing");
				break;
			default:
				text_Ani.SetTextAni(5);
				SoundManager.Instance.PlayEffect("compose_follow me");
				break;
			}
		}
	}

	public void ShufflingText()
	{
		// Reuses the combo text prefab with animation 6.
		Text_Ani text_Ani = ObjectPool.Instance.GetObject<Text_Ani>(PF_ComboText, transform);
		text_Ani.SetTextAni(6);
	}

	public void BonusTime()
	{
		// The debug option appends the remaining moves to the stage label, and each call appends
		// again.
		if (Cheat.Instance.ShowLeftMove)
		{
			Stage.text = Stage.text + " LeftMove : " + MatchMgr.m_CSD.limit_Move;
		}
		EffectRestore effect = ObjectPool.Instance.GetObject<EffectRestore>(PF_BonusTime, transform);
		effect.transform.localScale = Vector3.one;
		effect.SetRestoreTime(1.1f);
	}

	/// <summary>
	/// Launches a bonus star from the truck point or the move label toward a board cell at speed
	/// units per second, turning it 10 degrees each frame. The loop ends after 0.5 seconds or as
	/// soon as the star's y is at or below the target's y, and in that case it snaps to the target.
	/// Only y is tested, so the arrival check assumes the cell lies below the start point.
	/// </summary>
	public IEnumerator Co_BonusTimeEffect(Board board, bool truckbonus)
	{
		Vector3 screenpos = GameManager.Instance.MatchCamera.WorldToScreenPoint(board.transform.position);
		Vector3 uiboardpos = GameManager.Instance.UICamera.ScreenToWorldPoint(screenpos);
		Vector3 from;
		if (truckbonus)
		{
			from = TruckPoint.position;
		}
		else
		{
			from = MoveLabel.transform.position;
		}
		Vector3 to = new Vector3(uiboardpos.x, uiboardpos.y, 0f);
		ParticleManager obj = ObjectPool.Instance.GetObject<ParticleManager>(PF_BonusCircle, transform);
		obj.Play(from);
		GameObject bonusStar = ObjectPool.Instance.GetObject(PF_BonusStar, transform);
		bonusStar.SetActive(true);
		bonusStar.transform.localScale = Vector3.one;
		bonusStar.transform.position = from;
		Vector3 dir = (to - from).normalized;
		float time = 0f;
		while (time < 0.5f)
		{
			yield return new WaitForEndOfFrame();
			time += Time.deltaTime;
			if (bonusStar.transform.position.y <= to.y)
			{
				bonusStar.transform.position = to;
				break;
			}
			bonusStar.transform.localEulerAngles += new Vector3(0f, 0f, 10f);
			bonusStar.transform.position += dir * speed * Time.deltaTime;
		}
		yield return new WaitForEndOfFrame();
	}

	public void MoveWarning()
	{
		GameObject warning = ObjectPool.Instance.GetObject(PF_MoveWarning, transform);
		warning.transform.localScale = new Vector3(1f, 1f, 1f);
		// Invoke finds the sound method by its name string, so renaming MoveWarning_Sound stops
		// the sound without any compile error.
		Invoke("MoveWarning_Sound", 0.5f);
	}

	public void MoveWarning_Sound()
	{
		SoundManager.Instance.PlayEffect("5move_reminder");
	}

	public void MoveWaringRestore()
	{
	}

	/// <summary>
	/// The gauge is 136 units wide and centred, so its left edge is -68. The star-3 marker, minus a
	/// 3-unit offset, marks full score, and the star-1 and star-2 markers are placed in proportion.
	/// For example, with Score3 at x 60, star3X is 57 and the range is 125; a star-1 score of 1000
	/// out of 4000 gives 0.25 and an x of -68 + 31.25 + 3 = -33.75. Star3_Gauge_Percent is (68 +
	/// 57) / 136, about 0.919. When scoreStar3 is 0, the percentages keep their earlier values.
	/// </summary>
	public void ScoreUIInit()
	{
		Star1.SetActive(false);
		Star2.SetActive(false);
		Star3.SetActive(false);
		ScoreGauge.fillAmount = 0f;
		ScoreLabel.text = "0";
		float gaugeWidth = 136f;
		float markerOffset = 3f;
		float gaugeLeft = -gaugeWidth / 2f;
		float star3X = Score3_trm.localPosition.x - markerOffset;
		float gaugeRange = star3X - gaugeLeft;
		if (MatchMgr.m_CSD.scoreStar3 != 0L)
		{
			Star1_Score_Percent = (float)MatchMgr.m_CSD.scoreStar1 / (float)MatchMgr.m_CSD.scoreStar3;
			Score1_trm.localPosition = new Vector3(gaugeLeft + gaugeRange * Star1_Score_Percent + markerOffset, Score1_trm.localPosition.y);
			Star2_Score_Percent = (float)MatchMgr.m_CSD.scoreStar2 / (float)MatchMgr.m_CSD.scoreStar3;
			Score2_trm.localPosition = new Vector3(gaugeLeft + gaugeRange * Star2_Score_Percent + markerOffset, Score2_trm.localPosition.y);
			Star3_Gauge_Percent = (gaugeWidth / 2f + star3X) / gaugeWidth;
		}
	}

	/// <summary>
	/// Stars are only switched on here; ScoreUIInit switches them off. The fill is the score ratio
	/// scaled so that star-3 score lands under the star-3 marker, for example 2000 of 4000 gives
	/// 0.5 * 0.919, about 0.46. The label text changes only after its pulse ends.
	/// </summary>
	public void ScoreUpdate(int score)
	{
		Sequence sequence = DOTween.Sequence();
		sequence.Append(ScoreLabel.transform.DOScale(1.2f, 0.07f));
		sequence.Append(ScoreLabel.transform.DOScale(1f, 0.03f));
		sequence.OnComplete(delegate
		{
			ScoreLabel.text = score.ToString();
		});
		float ratio = (float)score / (float)MatchMgr.m_CSD.scoreStar3;
		if (ratio >= Star1_Score_Percent)
		{
			Star1.SetActive(true);
		}
		if (ratio >= Star2_Score_Percent)
		{
			Star2.SetActive(true);
		}
		if (ratio >= 1f)
		{
			Star3.SetActive(true);
		}
		ScoreGauge.fillAmount = ratio * Star3_Gauge_Percent;
	}

	/// <summary>
	/// Selects or clears a paid item. It is ignored unless the step type is Normal or
	/// when the choice is unchanged. Choosing an item with none left opens the buy popup (index 15)
	/// and keeps the current selection. Switching straight to another item first clears the old one.
	/// </summary>
	public void CashItemSelect(CashItem c_item, GameObject obj = null)
	{
		if (MatchMgr.m_StepType != StepType.Normal || SelectCashItem == c_item)
		{
			return;
		}
		if (c_item != CashItem.None && GameMgr.m_GameData.MyItemCnt[(int)c_item] <= 0)
		{
			Popup_Manager.INSTANCE.popup_index = 15;
			Popup_Manager.INSTANCE.popup_list[15].GetComponent<ItemBuyPop>().itemkind = (int)c_item;
			Popup_Manager.INSTANCE.Popup_Push();
			return;
		}
		if (c_item != CashItem.None)
		{
			// The recursive clear runs before SelectCashItemObject is overwritten, so the old
			// button's depths are lowered and not the new one's.
			if (SelectCashItem != CashItem.None)
			{
				CashItemSelect(CashItem.None);
			}
			SelectCashItemObject = obj;
		}
		SelectCashItem = c_item;
		int i;
		switch (SelectCashItem)
		{
		case CashItem.None:
			UI_Block.SetActive(false);
			// Clearing lets the board accept normal swaps again and lowers the widgets raised on
			// selection, for example depth 5 raised to 1006 returns to 5.
			MatchMgr.SetTouchState(TouchState.Switching);
			{
				UISprite[] sprites = SelectCashItemObject.GetComponentsInChildren<UISprite>();
				for (i = 0; i < sprites.Length; i++)
				{
					if (sprites[i].depth >= 1001)
					{
						sprites[i].depth -= 1001;
					}
				}
				UILabel[] labels = SelectCashItemObject.GetComponentsInChildren<UILabel>();
				for (i = 0; i < labels.Length; i++)
				{
					if (labels[i].depth >= 1001)
					{
						labels[i].depth -= 1001;
					}
				}
				break;
			}
		// Selecting an item shows UI_Block and raises every widget of the pressed button by 1001.
		// The checks stop a widget from being raised twice.
		case CashItem.Hammer:
		case CashItem.Bomb:
		case CashItem.Lightning:
			UI_Block.SetActive(true);
			MatchMgr.SetTouchState(TouchState.CashItemUse);
			{
				UISprite[] sprites = SelectCashItemObject.GetComponentsInChildren<UISprite>();
				for (i = 0; i < sprites.Length; i++)
				{
					if (sprites[i].depth < 1001)
					{
						sprites[i].depth += 1001;
					}
				}
				UILabel[] labels = SelectCashItemObject.GetComponentsInChildren<UILabel>();
				for (i = 0; i < labels.Length; i++)
				{
					if (labels[i].depth < 1001)
					{
						labels[i].depth += 1001;
					}
				}
				break;
			}
		}
	}

	public void CashItemUse(Board board)
	{
		// Lightning is ignored on a cell without a coloured item, and the item stays selected.
		if (SelectCashItem == CashItem.Lightning && (!board.IsItemExist || board.m_Item.m_Color == Color_Type.NONE))
		{
			return;
		}
		// The coroutine takes the current item as an argument, so clearing the selection in
		// CashItemUseApply right after does not affect the animation.
		StartCoroutine(Co_CashItemUse(board, SelectCashItem));
		CashItemUseApply();
	}

	/// <summary>
	/// Must run while SelectCashItem is still the used item, because it indexes by it. It saves the
	/// new count as "MyItem" plus the index, hides the tutorial highlight, and clears the selection
	/// last.
	/// </summary>
	public void CashItemUseApply()
	{
		GameMgr.m_GameData.MyItemCnt[(int)SelectCashItem]--;
		SecurityPlayerPrefs.SetInt("MyItem" + (int)SelectCashItem, GameMgr.m_GameData.MyItemCnt[(int)SelectCashItem]);
		CashItemUpdate((int)SelectCashItem);
		if (CashItemEffect[(int)SelectCashItem].activeInHierarchy)
		{
			CashItemEffect[(int)SelectCashItem].SetActive(false);
		}
		CashItemSelect(CashItem.None);
	}

	/// <summary>
	/// While a slot's cover is showing, both its count and plus sign stay hidden; when uncovered,
	/// it shows the count if above zero and otherwise the plus sign.
	/// </summary>
	public void CashItemUpdate(int index)
	{
		List_CashItemLabel[index].gameObject.SetActive(false);
		List_CashItemPlus[index].SetActive(false);
		if (!CashItemCovers[index].activeSelf)
		{
			if (GameMgr.m_GameData.MyItemCnt[index] > 0)
			{
				List_CashItemLabel[index].gameObject.SetActive(true);
				List_CashItemLabel[index].text = GameMgr.m_GameData.MyItemCnt[index].ToString();
			}
			else
			{
				List_CashItemPlus[index].SetActive(true);
			}
		}
	}

	private IEnumerator Co_CashItemUse(Board board, CashItem c_item)
	{
		// Each scene coroutine calls its ability at the moment of impact, and the ability's own
		// coroutine runs on its own with an empty callback; the use counter goes up when the scene
		// ends, not when the ability ends.
		switch (c_item)
		{
		case CashItem.None:
			break;
		case CashItem.Hammer:
			yield return StartCoroutine(Co_Hammer_Scene(board, delegate
			{
				StartCoroutine(AbilityManager.Instance.Hammer(board, delegate
				{
				}));
			}));
			CashUseCnt[0]++;
			break;
		case CashItem.Bomb:
			yield return StartCoroutine(Co_Bomb_Scene(board, delegate
			{
				StartCoroutine(AbilityManager.Instance.CrossBomb(board, delegate
				{
				}));
			}));
			CashUseCnt[1]++;
			break;
		case CashItem.Lightning:
			yield return StartCoroutine(Co_Thunder_Scene(board, delegate
			{
				StartCoroutine(AbilityManager.Instance.ColorThunder(board, delegate
				{
				}));
			}));
			CashUseCnt[2]++;
			break;
		}
	}

	/// <summary>
	/// The hammer is placed at the cell and offset 200 right and 100 down in local units. It
	/// strikes at 0.55 seconds and returns to the pool only after its animation ends.
	/// </summary>
	public IEnumerator Co_Hammer_Scene(Board board, Action ability)
	{
		Animation anim = ObjectPool.Instance.GetObject<Animation>(PF_Cash_Hammer, transform);
		anim.transform.localScale = new Vector3(1f, 1f, 1f);
		Vector3 screenpos = GameManager.Instance.MatchCamera.WorldToScreenPoint(board.transform.position);
		Vector3 uipos = GameManager.Instance.UICamera.ScreenToWorldPoint(screenpos);
		anim.transform.position = new Vector3(uipos.x, uipos.y, 0f);
		anim.transform.localPosition += new Vector3(200f, -100f, 0f);
		anim.Play();
		yield return new WaitForSeconds(0.55f);
		ability();
		while (anim.isPlaying)
		{
			yield return null;
		}
		ObjectPool.Instance.Restore(anim.gameObject);
	}

	/// <summary>
	/// The bomb sits 15 units above the cell. It triggers at 0.35 seconds and returns to the pool
	/// right after the ability call, without waiting for its animation to finish.
	/// </summary>
	public IEnumerator Co_Bomb_Scene(Board board, Action ability)
	{
		Animation anim = ObjectPool.Instance.GetObject<Animation>(PF_Cash_Bomb, transform);
		anim.transform.localScale = new Vector3(1f, 1f, 1f);
		Vector3 screenpos = GameManager.Instance.MatchCamera.WorldToScreenPoint(board.transform.position);
		Vector3 uipos = GameManager.Instance.UICamera.ScreenToWorldPoint(screenpos);
		anim.transform.position = new Vector3(uipos.x, uipos.y, 0f);
		anim.transform.localPosition += new Vector3(0f, 15f, 0f);
		anim.Play();
		yield return new WaitForSeconds(0.35f);
		ability();
		ObjectPool.Instance.Restore(anim.gameObject);
	}

	/// <summary>
	/// Same timing and offset as the bomb scene, with the thunder prefab.
	/// </summary>
	public IEnumerator Co_Thunder_Scene(Board board, Action ability)
	{
		Animation anim = ObjectPool.Instance.GetObject<Animation>(PF_Cash_Thunder, transform);
		anim.transform.localScale = new Vector3(1f, 1f, 1f);
		Vector3 screenpos = GameManager.Instance.MatchCamera.WorldToScreenPoint(board.transform.position);
		Vector3 uipos = GameManager.Instance.UICamera.ScreenToWorldPoint(screenpos);
		anim.transform.position = new Vector3(uipos.x, uipos.y, 0f);
		anim.transform.localPosition += new Vector3(0f, 15f, 0f);
		anim.Play();
		yield return new WaitForSeconds(0.35f);
		ability();
		ObjectPool.Instance.Restore(anim.gameObject);
	}

	/// <summary>
	/// Three states: with no ad ready, the coin animation stops and its glow hides; with an ad
	/// ready and freecoinchk set, the coin stops and the cooldown timer shows; otherwise
	/// freecoindisplay shows the animated, glowing coin.
	/// </summary>
	public void FreeCoinSetting()
	{
		if (AdManager.Instance.IsAdReady)
		{
			if (Singleton<TimeManager>.Instance.freecoinchk)
			{
				freecoin.GetComponent<Animator>().SetBool("IDLE_STOP", true);
				freecoin.GetComponent<Animator>().SetBool("IDLE_ANI", false);
				freecoineffect.gameObject.SetActive(false);
				freecointime.gameObject.SetActive(true);
			}
			else
			{
				freecoindisplay();
			}
		}
		else
		{
			freecoin.GetComponent<Animator>().SetBool("IDLE_STOP", true);
			freecoin.GetComponent<Animator>().SetBool("IDLE_ANI", false);
			freecoineffect.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Marks the free coin as claimed and switches the button to its stopped, timer-showing state.
	/// </summary>
	public void VideoRewardResultSetting()
	{
		Singleton<TimeManager>.Instance.freecoinchk = true;
		freecoin.GetComponent<Animator>().SetBool("IDLE_STOP", true);
		freecoin.GetComponent<Animator>().SetBool("IDLE_ANI", false);
		freecoineffect.gameObject.SetActive(false);
		freecointime.gameObject.SetActive(true);
	}

	/// <summary>
	/// Reads the free-reward entry at FreeRewardnowindex. The cooldown ends cooltime seconds after
	/// the local clock's now and is stored as ticks. The timer text is pushed to the world map if
	/// present, the shop popup in slot 2, and this HUD. Type 0 also adds gold; types 0 and 1 set
	/// m_adsRewardchk back to true and open popup 0; other types leave it false. The cooldown is
	/// saved last.
	/// </summary>
	public void UnityAdsRewardResult()
	{
		GameManager.Instance.m_adsRewardchk = false;
		long second = Singleton<TableDataManager>.Instance.m_FreeRewardlist[GameManager.Instance.m_GameData.FreeRewardnowindex].cooltime;
		Singleton<TimeManager>.Instance.m_freecointime = DateTime.Now.AddSeconds(second).Ticks;
		string text = Singleton<TimeManager>.Instance.RefreshTimer(Singleton<TimeManager>.Instance.m_freecointime, 3);
		if (WorldMapUI.instance != null)
		{
			WorldMapUI.instance.freecointimedisplay(text);
		}
		Popup_Manager.INSTANCE.popup_list[2].GetComponent<ShopPop>().freecointimedisplay(text);
		if (Instance != null)
		{
			Instance.freecointimedisplay(text);
		}
		switch (Singleton<TableDataManager>.Instance.m_FreeRewardlist[GameManager.Instance.m_GameData.FreeRewardnowindex].type)
		{
		case 0:
			GoldSetting(Singleton<TableDataManager>.Instance.m_FreeRewardlist[GameManager.Instance.m_GameData.FreeRewardnowindex].reward);
			GameManager.Instance.m_adsRewardchk = true;
			Popup_Manager.INSTANCE.popup_index = 0;
			Popup_Manager.INSTANCE.Popup_Push();
			break;
		case 1:
			GameManager.Instance.m_adsRewardchk = true;
			Popup_Manager.INSTANCE.popup_index = 0;
			Popup_Manager.INSTANCE.Popup_Push();
			break;
		}
		SecurityPlayerPrefs.SetLong("FreeCoinTime", Singleton<TimeManager>.Instance.m_freecointime);
	}

	public void freecoindisplay()
	{
		freecoin.GetComponent<Animator>().SetBool("IDLE_ANI", true);
		freecoin.GetComponent<Animator>().SetBool("IDLE_STOP", false);
		freecoineffect.gameObject.SetActive(true);
		freecointime.gameObject.SetActive(false);
	}

	/// <summary>
	/// With an ad ready, the ad is shown only if the coin is unclaimed, after InGameAdsClick is set
	/// and AdsRewardResult is cleared; with no ad ready, notice popup 33 shows localized text 199.
	/// </summary>
	public void freecoinclick()
	{
		if (AdManager.Instance.IsAdReady)
		{
			if (!Singleton<TimeManager>.Instance.freecoinchk)
			{
				InGameAdsClick = true;
				AdManager.AdsRewardResult = null;
				AdManager.Instance.Ad_Show("InGame");
			}
			return;
		}
		Popup_Manager.INSTANCE.popup_index = 33;
		Popup_Manager.INSTANCE.popup_list[33].GetComponent<NoticePop>().notice_setting(Singleton<TableDataManager>.Instance.GetLocalizeText(199));
		Popup_Manager.INSTANCE.Popup_Push();
	}

	public void freecointimedisplay(string time)
	{
		freecointime.text = time;
	}

	public void GoldSetting(int rewardmoney)
	{
		// The new total is saved right away under "MyGold"; a negative reward lowers it.
		GameManager.Instance.m_GameData.MyGold += rewardmoney;
		SecurityPlayerPrefs.SetInt("MyGold", GameManager.Instance.m_GameData.MyGold);
	}

	/// <summary>
	/// Waits for any running cutscene, then exits unless the current truck grade has a positive
	/// value for this ability. While it plays, touch is blocked; the truck drives off left,
	/// reappears on the right at 1.5 scale, drives in, and shows the ability text. After 0.5
	/// seconds it applies move-plus or bonus-plus; score-plus is applied by FoodTruck_ScorePlus. It
	/// then drives off, resets to scale 1 and re-enters. Touch returns to Switching when the truck
	/// leaves, and isCutScene clears only in the last callback.
	/// </summary>
	public IEnumerator FoodTruck_CutScene(TruckAbilityType type)
	{
		while (isCutScene)
		{
			yield return null;
		}
		FoodTruckinfo truckinfo = Singleton<TableDataManager>.Instance.m_Foodtruck[CurrentTruckGrade];
		bool isAbility = false;
		switch (type)
		{
		case TruckAbilityType.MovePlus:
			if (truckinfo.moveplus > 0)
			{
				isAbility = true;
			}
			break;
		case TruckAbilityType.ScorePlus:
			if (truckinfo.scoreplus > 0)
			{
				isAbility = true;
			}
			break;
		case TruckAbilityType.BonusPlus:
			if (truckinfo.bonusplus > 0)
			{
				isAbility = true;
			}
			break;
		}
		if (!isAbility)
		{
			yield break;
		}
		isCutScene = true;
		MatchMgr.SetTouchState(TouchState.NotTouch);
		m_TruckSprite.GetComponent<Animation>().Stop();
		Sequence seq = DOTween.Sequence();
		float _movetime1 = 0.7f;
		seq.Append(m_TruckSprite.transform.DOLocalMoveX(-400f, _movetime1).SetEase(Ease.InQuart));
		seq.AppendCallback(delegate
		{
			m_TruckSprite.transform.localPosition = new Vector3(400f, -380f);
			m_TruckSprite.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		});
		seq.AppendInterval(0.01f);
		float _movetime2 = 0.5f;
		seq.Append(m_TruckSprite.transform.DOLocalMoveX(0f, _movetime2).SetEase(Ease.OutQuart));
		seq.AppendCallback(delegate
		{
			TruckAbilityText(type);
		});
		seq.AppendInterval(0.5f);
		seq.AppendCallback(delegate
		{
			switch (type)
			{
			case TruckAbilityType.MovePlus:
				StartCoroutine(FoodTruck_MovePlus(truckinfo.moveplus));
				break;
			case TruckAbilityType.ScorePlus:
				break;
			case TruckAbilityType.BonusPlus:
				StartCoroutine(FoodTruck_BonusPlus(truckinfo.bonusplus));
				break;
			}
		});
		seq.AppendInterval(0.5f);
		float _movetime3 = 0.5f;
		seq.Append(m_TruckSprite.transform.DOLocalMoveX(-450f, _movetime3).SetEase(Ease.InQuart));
		seq.AppendCallback(delegate
		{
			m_TruckSprite.transform.localPosition = new Vector3(350f, 0f);
			m_TruckSprite.transform.localScale = new Vector3(1f, 1f, 1f);
			MatchMgr.SetTouchState(TouchState.Switching);
		});
		seq.AppendInterval(0.01f);
		float _movetime4 = 0.5f;
		seq.Append(m_TruckSprite.transform.DOLocalMoveX(0f, _movetime4).SetEase(Ease.OutQuart));
		seq.AppendCallback(delegate
		{
			m_TruckSprite.GetComponent<Animation>().Play();
			isCutScene = false;
		});
		// The wait sums only the four moves, 2.2 seconds, while the sequence lasts about 3.22 with
		// its intervals, so this coroutine returns about a second before isCutScene is cleared.
		yield return new WaitForSeconds(_movetime1 + _movetime2 + _movetime3 + _movetime4);
	}

	public IEnumerator FoodTruck_MovePlus(int starcnt)
	{
		Vector3 startpos = TruckPoint.position;
		Vector3 Despos = MoveLabel.transform.position;
		// The stars are spread over half a second, for example 4 stars leave one every 0.125
		// seconds; starcnt must be positive.
		float delta = 0.5f / starcnt;
		for (int i = 0; i < starcnt; i++)
		{
			ParticleManager obj = ObjectPool.Instance.GetObject<ParticleManager>(PF_BonusCircle, transform);
			obj.Play(startpos);
			GameObject bonusStar = ObjectPool.Instance.GetObject(PF_BonusStar, transform);
			bonusStar.SetActive(true);
			bonusStar.transform.localScale = Vector3.one;
			bonusStar.transform.position = startpos;
			Vector3 _dir = (Despos - startpos).normalized;
			Vector3 OrthoVector = Vector3.zero;
			Vector3.OrthoNormalize(ref _dir, ref OrthoVector);
			// The sideways offset is 1/8, 1/16 or 1/24 of a unit, and even-numbered stars take the
			// negative side, so neighbouring stars bow in opposite directions. The out and back
			// moves cancel, so each star still ends at the move label.
			int ran = UnityEngine.Random.Range(1, 4) * 8;
			if (i % 2 == 0)
			{
				ran *= -1;
			}
			Sequence seq = DOTween.Sequence();
			seq.Append(bonusStar.transform.DOBlendableMoveBy(Despos - startpos, 0.5f)).SetEase(Ease.Linear);
			seq.Insert(0f, bonusStar.transform.DOBlendableMoveBy(OrthoVector / ran, 0.1f));
			seq.Insert(0.1f, bonusStar.transform.DOBlendableMoveBy(-OrthoVector / ran, 0.4f));
			seq.OnComplete(delegate
			{
				// Each star adds one move when it lands, so the total added equals starcnt.
				MissionManager.Instance.MoveAddCnt(MissionManager.MoveAddType.TruckStat);
				SoundManager.Instance.PlayEffect("tm");
			});
			yield return new WaitForSeconds(delta);
		}
	}

	public IEnumerator FoodTruck_ScorePlus(int score = 0)
	{
		while (isCutScene)
		{
			yield return null;
		}
		// ing holds the coroutine until the label's sequence completes, so callers that yield on
		// this wait for the score to be added.
		bool ing = false;
		FoodTruckinfo truckinfo = Singleton<TableDataManager>.Instance.m_Foodtruck[CurrentTruckGrade];
		if (truckinfo.scoreplus > 0)
		{
			ing = true;
			m_TruckSprite.GetComponent<Animation>().Play();
			TruckAbilityText(TruckAbilityType.ScorePlus);
			yield return new WaitForSeconds(0.5f);
			Vector3 startpos = TruckPoint.position;
			Vector3 Despos = ScoreLabel.transform.position;
			ParticleManager obj = ObjectPool.Instance.GetObject<ParticleManager>(PF_BonusCircle, transform);
			obj.Play(startpos);
			UILabel label = ObjectPool.Instance.GetObject<UILabel>(PF_TruckText, TruckPoint);
			label.transform.position = startpos;
			label.transform.localPosition += new Vector3(0f, -50f);
			label.transform.localScale = Vector3.zero;
			label.text = truckinfo.scoreplus.ToString();
			Sequence seq = DOTween.Sequence();
			seq.Append(label.transform.DOScale(1.5f, 0.3f).SetEase(Ease.OutCubic));
			seq.Append(label.transform.DOScale(0.5f, 0.2f).SetEase(Ease.Linear));
			// The label grows from 0 to 0.3 seconds, shrinks until 0.5, and moves to the score
			// label from 0.3 to 0.7; only then are the points added through ScoreTextShow.
			seq.Insert(0.3f, label.transform.DOMove(Despos, 0.4f).SetEase(Ease.InCubic));
			seq.OnComplete(delegate
			{
				ObjectPool.Instance.Restore(label.gameObject);
				MatchMgr.ScoreTextShow(truckinfo.scoreplus);
				ing = false;
			});
		}
		while (ing)
		{
			yield return null;
		}
		yield return null;
	}

	public IEnumerator FoodTruck_BonusPlus(int bonusplus)
	{
		// Picks one normal-item cell per bonus and skips the attempt when none is found, so fewer
		// bonus items may be created; each creation runs as its own coroutine, in parallel.
		for (int i = 0; i < bonusplus; i++)
		{
			Board normalItemBoard = MatchMgr.GetNormalItemBoard();
			if (normalItemBoard != null)
			{
				StartCoroutine(MatchMgr.CreateBonusItem(normalItemBoard, truck: true));
			}
		}
		yield return null;
	}

	public void TruckAbilityText(TruckAbilityType type)
	{
		SoundManager.Instance.PlayEffect("plus");
		Anim_Text animText = ObjectPool.Instance.GetObject<Anim_Text>(PF_Anim_Text, transform);
		animText.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
		animText.transform.position = m_TruckSprite.transform.position;
		// The text starts at the truck at 1.3 scale and is lifted 300 units for move and bonus
		// plus, and 80 units for score plus.
		switch (type)
		{
		case TruckAbilityType.MovePlus:
			animText.transform.localPosition += new Vector3(0f, 300f);
			animText.SetSprite("move plus");
			break;
		case TruckAbilityType.ScorePlus:
			animText.transform.localPosition += new Vector3(0f, 80f);
			animText.SetSprite("score plus");
			break;
		case TruckAbilityType.BonusPlus:
			animText.transform.localPosition += new Vector3(0f, 300f);
			animText.SetSprite("bonus plus");
			break;
		}
	}

	public void JellyMon_Select(bool var)
	{
		// The input blocker and the Jelly Mon prompt are shown or hidden together.
		UI_Block.SetActive(var);
		UI_JellyMonText.SetActive(var);
	}
}
