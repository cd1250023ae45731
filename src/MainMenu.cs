/*
 * Logs the player in when the scene starts, using the statics userid and PlayerUsername, which
 * must be set before Start runs. A successful reply is copied into the player statics that other
 * scripts can read. It is also handed on to the exchange, wheel, timer, notice and player panels,
 * and its mail list fills the grid. ShowMails rebuilds that grid from any mail list, and
 * RefreshMails fetches the list again from the server. onClickOpenMail stores the chosen mail's id
 * and its _open flag in selectedMail and selectedOpen, and onClickMailOK reads them to receive the
 * mail's coins or delete the mail, then refreshes the list.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// MainMenu_new scene: logs the player in with the id and name that the login screen set, keeps
/// the player's data in statics and hands the game data on to the panels.
/// </summary>
public class MainMenu : MonoBehaviour
{
	public static string PlayerID;
	public static string PlayerUsername;
	public static int PlayerCoin;
	public static string PlayerCash;
	public static string PlayerEXP;
	public static string PlayerEmail;
	public static string PlayerPhone;
	public static string PlayerSpin;
	/// <summary>
	/// Copy of PlayerCoin taken once after login; receiving mail coins later changes PlayerCoin but
	/// not this.
	/// </summary>
	public static int tempCoin;
	public static string userid;
	public static string SECURITYSTRING;
	public static List<fishInfo> FISHINFO = new List<fishInfo>();
	public static string[] Guninfo;
	/// <summary>
	/// Set in Awake, so it is ready before any Start in the scene runs.
	/// </summary>
	public static MainMenu instance;

	public PlayerInfo _playerInfo;
	public PanelDoithe _panelDoithe;
	public QuaysoContent _quayso;
	public AdminInfoMNG _adminInfo;
	public UIGrid MailGrid;
	public GameObject prefabMail;
	public MailPopupControl _mailPopup;

	/// <summary>
	/// These carry the mail chosen in onClickOpenMail to onClickMailOK, and they keep the last
	/// opened mail until another is opened.
	/// </summary>
	int selectedMail;
	bool selectedOpen;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		StartCoroutine(ReqAPI.Instance.Login(userid, PlayerUsername, (aBool, aReply) =>
		{
			// A failed login shows the reply's message and leaves every static and panel as it
			// was.
			if (!aBool)
			{
				NGUIMessage.instance.CALLSMALLMESSAGE("Login", (string)aReply["message"]);
				return;
			}
			JObject player = (JObject)aReply["player"];
			PlayerID = (string)player["id"];
			PlayerUsername = (string)player["name"];
			PlayerCoin = (int)player["coin"];
			PlayerCash = (string)player["cash"];
			PlayerEXP = (string)player["exp"];
			PlayerEmail = (string)player["email"];
			PlayerPhone = (string)player["phone"];
			PlayerSpin = (string)player["spin"];

			FISHINFO = aReply["fish"].ToObject<List<fishInfo>>();
			Guninfo = aReply["guns"].ToObject<string[]>();
			_panelDoithe.ListinfoDoithe = aReply["exchange"].ToObject<List<infoDoiThe>>();
			_quayso.SetContent(aReply["wheel"].ToObject<QuaysoContent>());
			_quayso.ShowContent();
			QuaysoContent.SHOWRESULT = true;
			NGUIMessage.instance.TimeCounting.SetTimeValue(aReply["reward"].ToObject<OnlineTimeCount>());
			_adminInfo.infoLabel.text = (string)aReply["notice"];
			_adminInfo.onLOOPSP();

			StartCoroutine(_playerInfo.ShowALL(PlayerID, PlayerUsername, PlayerCoin.ToString(), PlayerCash, PlayerEmail, PlayerPhone, PlayerEXP, true));
			tempCoin = PlayerCoin;
			ShowMails(aReply["mails"].ToObject<List<MailList>>());
			NGUIMessage.instance.StartCoroutine(NGUIMessage.instance.StartToCountTime());
		}));
	}

	void ShowMails(List<MailList> mails)
	{
		foreach (Transform child in MailGrid.GetChildList())
		{
			NGUITools.Destroy(child.gameObject);
		}
		foreach (MailList mail in mails)
		{
			MailInfo row = NGUITools.AddChild(MailGrid.gameObject, prefabMail).GetComponent<MailInfo>();
			row.MailID = mail.mail_id;
			row.MailTitle = mail.mail_title;
			row.MailMessage = mail.mail_message;
			row.Coins = mail.mail_coin;
			row.Decription.text = mail.mail_title;
			// A mail_recieved of 0 shows the not-opened mark and any other value shows the opened
			// one, so exactly one of the two is active.
			row.NotOpenMail.SetActive(mail.mail_recieved == 0);
			row.OpenedMail.SetActive(mail.mail_recieved != 0);
		}
		MailGrid.Reposition();
	}

	void RefreshMails()
	{
		StartCoroutine(ReqAPI.Instance.GetMails(PlayerID, (aBool, aMails) =>
		{
			// A failed fetch leaves the grid as it is; GetMails passes an empty list in that case,
			// which would otherwise clear every row.
			if (aBool)
			{
				ShowMails(aMails);
			}
		}));
	}

	/// <summary>
	/// Shows the mail in the popup; its OK receives the mail's coins (open) or deletes the mail.
	/// </summary>
	public void onClickOpenMail(int _id, string _coins, string _title, string _message, bool _open)
	{
		selectedMail = _id;
		selectedOpen = _open;
		_mailPopup._popup_seemail.SetActive(true);
		_mailPopup._title.text = _title;
		// For example, message "Gift" and coins "500" show "Gift", a new line, then "+500".
		_mailPopup._content.text = _message + "\n+" + _coins;
		if (NGUIMessage.Language == NGUIMessage.ENL)
		{
			_mailPopup._textOK.text = _open ? "Receive" : "Delete";
		}
		else
		{
			_mailPopup._textOK.text = _open ? "Nhận" : "Xoá";
		}
	}

	public void onClickMailOK()
	{
		_mailPopup._popup_seemail.SetActive(false);
		if (selectedOpen)
		{
			StartCoroutine(ReqAPI.Instance.ReadMail(PlayerID, selectedMail, (aBool, aMessage, aCoin) =>
			{
				if (aBool)
				{
					// aCoin is the player's coin total after receiving, so it replaces PlayerCoin
					// rather than being added to it.
					PlayerCoin = int.Parse(aCoin);
					_playerInfo.Coin_Label.text = _playerInfo.ShortenNumber(aCoin);
				}
				StartCoroutine(NGUIMessage.instance.CALLALERT(aMessage));
				// The list is refreshed whether or not the call succeeded, so the rows follow the
				// server's state.
				RefreshMails();
			}));
		}
		else
		{
			StartCoroutine(ReqAPI.Instance.DeleteMail(PlayerID, selectedMail, (aBool, aMessage) =>
			{
				StartCoroutine(NGUIMessage.instance.CALLALERT(aMessage));
				RefreshMails();
			}));
		}
	}

	public void onClickMailCancel()
	{
		_mailPopup._popup_seemail.SetActive(false);
	}
}
