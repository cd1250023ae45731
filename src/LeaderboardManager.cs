/*
 * Runs the leaderboard screen. The M1–M3 buttons set the ranking kind, the popup sets the period,
 * and the fish panel's buttons set the static fishType. onClickSort sends all three to
 * ReqAPI.Instance.GetLeaderBoard. Its callback clears LoadPlace and calls AddrowLeaderBoard, which
 * builds one row per entry. LoadAsDefault makes one coins-today request the first time it is
 * called. The period labels added in onAddItem must match the strings that onChangeSelect tests,
 * or the period stays unchanged.
 */
using UnityEngine;
using System.Collections.Generic;
using Stores;
public class LeaderboardManager : MonoBehaviour {
	/// <summary>
	/// Holds a 1-based fish ID set by LeaderBoardArrowInfo.onClickThis. onChonLoaiCa reads
	/// FISHINFO[fishType-1], so it needs a value of at least 1. The first button built in
	/// OpenFishPanel sets it to 1.
	/// </summary>
	public static int fishType = 0;
	/// <summary>
	/// Cleared by LoadAsDefault, so its default request runs only once per component.
	/// </summary>
	private  bool isFirstLook = true;
	public int SortType;
	GameObject originalPosition;
	GameObject newPosition;
	public GameObject MovingPanel;
	public GameObject BtnFishSelect;
	public UILabel onChangeLabel;
	public TweenAlpha SelectPanel;
	public GameObject SelectGO;
	public GameObject prefabLeaderboard;
	public GameObject PanelSelectFish;
	public UIGrid LoadPlace;
	public UILabel LabelChangeToSort;
	public UILabel LabelChangeToSeledted;
	public UIGrid SelecPanelGrid;
	public GameObject FishNameGO;
	public UIPanel ResetSV;
	/// <summary>
	/// Tells onShowSelectPanel which way to slide next, so calls alternate between show and hide.
	/// </summary>
	bool isPanelshowed;
	/// <summary>
	/// Makes OpenFishPanel build the fish buttons only on its first call.
	/// </summary>
	bool created;
	string[] FishTrueName = new string[MainMenu.FISHINFO.Count];
	/// <summary>
	/// Ranking kinds stored in rankingKind and sent to the server. AddrowLeaderBoard compares
	/// against them to pick which field fills the Achieve column.
	/// </summary>
	public const string TopVQMM="TopQuaySo";
	public const string TopXu="TopXu";
	public const string TopBanCaNhieuNhat="TopBanCaNhieuNhat";
	/// <summary>
	/// The ranking periods.
	/// </summary>
	public const string HomNay="HomNay";
	public const string TuanNay="TuanNay";
	public const string ThangNay="ThangNay";
	/// <summary>
	/// The ranking kind and the period; onClickSort sends both.
	/// </summary>
	string rankingKind = TopXu;
	string rankingPeriod = HomNay;
	string Method3 ="1";

	// Use this for initialization
	void Start () {
		// Starts with the moving panel faded out and the select panel faded in. onShowSelectPanel
		// swaps these.
		MovingPanel.GetComponent<TweenAlpha>().PlayReverse();
		SelectPanel.PlayForward();
		onAddItem ();
	}


	public void onCloseLeaderboard(){
		this.gameObject.SetActive (false);
	}
	public void onAddItem(){
		// Clearing first keeps repeated calls from adding the items twice. If the language is
		// neither VNL nor ENL, the popup stays empty.
		SelectGO.transform.Find ("SelectMethod").GetComponent<UIPopupList> ().Clear ();
		if (NGUIMessage.Language == NGUIMessage.VNL) {
			SelectGO.transform.Find ("SelectMethod").GetComponent<UIPopupList> ().AddItem ("Hôm nay");
			SelectGO.transform.Find ("SelectMethod").GetComponent<UIPopupList> ().AddItem ("Tuần này");
			SelectGO.transform.Find ("SelectMethod").GetComponent<UIPopupList>().AddItem("Tháng này");
			SelectGO.transform.Find ("SelectMethod/Label").GetComponent<UILabel> ().text = "Hôm nay";

		}
		else if (NGUIMessage.Language == NGUIMessage.ENL) {
			SelectGO.transform.Find ("SelectMethod").GetComponent<UIPopupList> ().AddItem ("Today");
			SelectGO.transform.Find ("SelectMethod").GetComponent<UIPopupList> ().AddItem ("This week");
			SelectGO.transform.Find ("SelectMethod").GetComponent<UIPopupList>().AddItem("This month");
			SelectGO.transform.Find ("SelectMethod/Label").GetComponent<UILabel> ().text = "Today";
		}
	}
	public void onShowSelectPanel(){
		if (!isPanelshowed) {
			isPanelshowed = true;
			// The move is relative to the current x, so a show (+370) followed by a hide (−370)
			// returns the panel to where it started. For example, x=0 goes to 370 and back to 0.
			iTween.MoveTo (MovingPanel, iTween.Hash ("x", MovingPanel.transform.localPosition.x +370, "islocal", true, "time", 1.0f));
			MovingPanel.GetComponent<TweenAlpha> ().PlayForward ();
			SelectPanel.PlayReverse ();
			// The show branch hides both choice controls, and the hide branch does not turn them
			// back on.
			BtnFishSelect.SetActive (false);
			SelectGO.SetActive (false);
		} else {
			isPanelshowed = false;
			iTween.MoveTo (MovingPanel, iTween.Hash ("x", MovingPanel.transform.localPosition.x -370, "islocal", true, "time", 1.0f));
			MovingPanel.GetComponent<TweenAlpha> ().PlayReverse ();
			SelectPanel.PlayForward ();
		}
	}
	/// <summary>
	/// Coins hide both the period popup and the fish button. M2 shows only the popup, and M3 shows
	/// both.
	/// </summary>
	public void onClickM1(){
		rankingKind = TopXu;
		Debug.Log ("MT1" + rankingKind);
		SelectGO.SetActive (false);
		BtnFishSelect.SetActive (false);
	}
	public void onClickM2(){
		rankingKind = TopVQMM;
		Debug.Log ("MT1" + rankingKind);
		SelectGO.SetActive (true);
		BtnFishSelect.SetActive (false);

	}
	public void onClickM3(){
		rankingKind = TopBanCaNhieuNhat;
		Debug.Log ("MT1" + rankingKind);
		SelectGO.SetActive (true);
		BtnFishSelect.SetActive (true);

	}
	/// <summary>
	/// Matches the shown label in either language, so these strings must match those added in
	/// onAddItem. Any other text leaves rankingPeriod unchanged.
	/// </summary>
	public void onChangeSelect(){
		Debug.Log ("LB : " + onChangeLabel.text);
		if (onChangeLabel.text == "Hôm nay" || onChangeLabel.text == "Today") {
			rankingPeriod = HomNay;
		}
		if (onChangeLabel.text == "Tuần này"|| onChangeLabel.text == "This week") {
			rankingPeriod = TuanNay;
		}
		if (onChangeLabel.text == "Tháng này"|| onChangeLabel.text == "This month") {
			rankingPeriod = ThangNay;
		}
		Debug.Log("Select Ngay : " + rankingPeriod);
	}

	public void OpenFishPanel(){
		PanelSelectFish.SetActive (true);
		int numberOfBtn = MainMenu.FISHINFO.Count;
		// This is ceil(count/2), which gives two rows. For example, 7 fish give 4 per line and 6
		// fish give 3.
		if (numberOfBtn % 2 == 0) {
			SelecPanelGrid.maxPerLine = numberOfBtn / 2;
		} else {
			SelecPanelGrid.maxPerLine = (numberOfBtn + 1) / 2;
		}
		if (!created) {
			created = true;
			// Removes any children already under the grid before the buttons are built.
			foreach (Transform child in SelecPanelGrid.GetChildList()) {
				NGUITools.Destroy(child.gameObject);
			}
			for (int i = 0; i < numberOfBtn; i++) {
				GameObject item = NGUITools.AddChild (SelecPanelGrid.gameObject, FishNameGO);
				// Button IDs are 1-based, matching the fishN.jpg image names. Each image downloads
				// in a coroutine run on this manager.
				item.GetComponent<LeaderBoardArrowInfo>().fishID = i + 1;
				item.GetComponent<LeaderBoardArrowInfo>().url = ReqAPI.Instance.URL + "img/fishs/fish" + (i + 1).ToString () + ".jpg";
				StartCoroutine(item.GetComponent<LeaderBoardArrowInfo>().autoLoad());
				item.transform.Find ("NameLabel").GetComponent<UILabel> ().text =MainMenu.FISHINFO[i]._fishname;
				item.transform.localScale = new Vector3 (1.8f, 1.8f, 0);
				// Only the first button starts out toggled on, and its fish is the one chosen.
				if (i==0) {
					item.GetComponent<UIToggle>().startsActive = true;
					item.GetComponent<LeaderBoardArrowInfo>().onClickThis();
				}
				// Runs after each button is added, so the grid relays out once per fish.
				SelecPanelGrid.Reposition ();
			}
		}

	}

	public void  onClickSort(){
		onShowSelectPanel ();
		Debug.Log ( rankingKind + ":" + rankingPeriod);
		// Captured so the callback labels the rows with the kind used for the request, even if
		// rankingKind changes before the reply arrives.
		string kind = rankingKind;
		// The fish argument is sent with a prefix, for example "fish3".
		StartCoroutine (ReqAPI.Instance.GetLeaderBoard (rankingKind,rankingPeriod, "fish" + fishType.ToString (), (aListGeted)=>{
			// Old rows are cleared inside the callback, so they stay visible until the new list
			// arrives.
			foreach (Transform child in LoadPlace.GetChildList()) {
				NGUITools.Destroy (child.gameObject);
			}
			AddrowLeaderBoard(kind, aListGeted);

		}));
		}

	public void AddrowLeaderBoard(string _kind,List <ListLeaderBoard> prefLeader){
		Bounds gridBounds = new Bounds();
		int btnHeightOffset = 75;
		for (int index=0; index < prefLeader.Count; index++) {
			GameObject rowItem = NGUITools.AddChild (LoadPlace.gameObject, prefabLeaderboard);
			// The name column shows "ID.name".
			rowItem.transform.Find ("Ten").GetComponent<UILabel> ().text = prefLeader [index].LB_userID+"."+prefLeader [index].LB_userName;
			// Each kind fills Achieve from a different field and sets the header text. The header
			// is rewritten on every row with the same value. A kind matching none of the three
			// leaves the prefab's text.
			if(_kind == TopXu){
				rowItem.transform.Find ("Achieve").GetComponent<UILabel> ().text = prefLeader [index].LB_coin;
				if (NGUIMessage.Language == NGUIMessage.VNL) {
					LabelChangeToSort.text = "Top Xu";
				}
				if (NGUIMessage.Language == NGUIMessage.ENL) {
					LabelChangeToSort.text ="Top Coin";
				}
			}
			if(_kind == TopVQMM){
				rowItem.transform.Find ("Achieve").GetComponent<UILabel> ().text = prefLeader [index].LB_usingwheel;
				if (NGUIMessage.Language == NGUIMessage.VNL) {
					LabelChangeToSort.text = "Top Quay Số";
				}
				if (NGUIMessage.Language == NGUIMessage.ENL) {
					LabelChangeToSort.text = "Top Lucky wheel";
				}
			}
			if(_kind == TopBanCaNhieuNhat){
				rowItem.transform.Find ("Achieve").GetComponent<UILabel> ().text = prefLeader [index].LB_totalFishtype;
				if (NGUIMessage.Language == NGUIMessage.VNL) {
					LabelChangeToSort.text = "Top Bắn Nhiều Cá Nhất";
				}
				if (NGUIMessage.Language == NGUIMessage.ENL) {
					LabelChangeToSort.text = "Top Shoot Fish Most";
				}
			}
			// Ranks are 1-based. The top three are colored red, green and yellow.
			rowItem.transform.Find ("XepHang").GetComponent<UILabel> ().text= (index + 1).ToString();
			if (index == 0) {
				rowItem.transform.Find ("XepHang").GetComponent<UILabel> ().color = Color.red;
				
			}
			if (index == 1) {
				rowItem.transform.Find ("XepHang").GetComponent<UILabel> ().color = Color.green;
				
			}
			if (index == 2) {
				rowItem.transform.Find ("XepHang").GetComponent<UILabel> ().color = Color.yellow;
				
			}
			// Rows stack downward 75 units apart. For example, index 2 sits at y=−150, and three
			// rows make the bounds reach y=225.
			rowItem.transform.localPosition = new Vector3 (0, -( index * btnHeightOffset), 0);
			gridBounds.Encapsulate(new Vector3(0, (index + 1) * btnHeightOffset, 0)); 
			// With five or fewer entries, each row's collider is disabled, so the rows take no
			// input.
			if (prefLeader.Count <= 5) {
				rowItem.GetComponent<Collider> ().enabled = false;				
			}
		}
		// After each rebuild, the clip offset is set to (0,−50) and the panel's world y and z are
		// set to 0.
		ResetSV.clipOffset = new Vector2(0, -50);
		ResetSV.transform.position = new Vector3 (ResetSV.transform.position.x,0, 0);
	}
public void LoadAsDefault(){
		if (isFirstLook) {
			foreach (Transform child in LoadPlace.GetChildList()) {
				NGUITools.Destroy (child.gameObject);
			}
			// Always requests coins for today. Unlike onClickSort, it sends the fish number
			// without the "fish" prefix.
			StartCoroutine (ReqAPI.Instance.GetLeaderBoard (TopXu, HomNay, fishType.ToString (), (aListGeted)=>{
				foreach (Transform child in LoadPlace.GetChildList()) {
					NGUITools.Destroy (child.gameObject);
				}
				AddrowLeaderBoard(TopXu, aListGeted);

			}));
			isFirstLook = false;
		}
	}
	public void onChonLoaiCa(){
		PanelSelectFish.SetActive (false);
		// Maps the 1-based ID to a list index. For example, ID 1 reads FISHINFO[0].
		LabelChangeToSeledted.text = MainMenu.FISHINFO[fishType-1]._fishname;
	}
}


/// <summary>
/// The entry type GetLeaderBoard passes to the callbacks. All fields are strings shown as-is, and
/// LB_exp is not read here.
/// </summary>
public class ListLeaderBoard:MonoBehaviour
{
	public string LB_userID { get; set; }
	public string LB_userName { get; set; }
	public string LB_coin { get; set; }
	public string LB_totalFishtype { get; set; }
	public string LB_usingwheel { get; set; }
	public string LB_exp { get; set; }
}
