/*
 * A long-lived UI helper that shows a timed alert banner and small or big popup dialogs, runs an
 * online-time reward schedule, hashes strings with MD5 and fills a two-language text table. Awake
 * publishes the component through the static instance, builds the text tables and hides every
 * popup, so other scripts can use NGUIMessage.instance and its static arrays from then on. Start
 * loads saved counters and the language from PlayerPrefs and keeps the object alive across scene
 * loads. StartToCountTime drives LocalCount once a minute to update a progress display while it
 * sends reward requests at cumulative online milestones. Popups stay open until their click
 * handlers hide them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq; //API LINQ truy vấn trực tiếp vào object (giống SQL) thao tá trên List
using System.Security.Cryptography;
using System.Text;
//DOTween (HOTween v2) v0.9.500
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;						//Chứa các Class cần thiết cho việc lập trình Cho GUI
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;


public class NGUIMessage : MonoBehaviour
{
	public UILabel Title;
	public UILabel Content;
	public UILabel BTitle;
	public UILabel BContent;

	public GameObject Alertz;
	public GameObject SmallPOPUP;
	public GameObject BigPopup;
	public GameObject MainSmall;
	public GameObject MainBig;
	/// <summary>
	/// The big popup's confirm button; CALLBIGMESSAGE rewires its target and function name on each
	/// call, so the button reaches whichever object and method the latest caller passed.
	/// </summary>
	public UIButtonMessage FunctionName;
	/// <summary>
	/// Assigned in Awake, so if several of these components wake, the last one to do so is the one
	/// other code reaches.
	/// </summary>
	public static NGUIMessage instance;
	public static string Language;
	public static string myAvatarbyte;
	public static byte[] Avatarbyte;
	public TweenAlpha AllAlertz;
	public UILabel messageAlert;
	/// <summary>
	/// Loaded in Start from the PlayerPrefs key "MailCount", defaulting to 0 when the key is
	/// absent.
	/// </summary>
	public int MailCount;
	/// <summary>
	/// Loaded in Start from the PlayerPrefs key "Thongbao", defaulting to 0.
	/// </summary>
	public int ThongbaoCount;
	public string Platform;

	public OnlineTimeCount TimeCounting;
	/// <summary>
	/// Set to 1 in Start on the first pass and raised by one on every LocalCount call; percentTime
	/// is derived from it.
	/// </summary>
	int MinutesCount;
	float percentTime;
	
	public static string VNL = "Vietnam";
	public static string ENL = "English";
	public bool Created;
	/// <summary>
	/// Index-aligned with english: the same index holds the same text in each language. Both have
	/// 1000 slots, but only 0 to 75 are filled and the rest stay null.
	/// </summary>
	public static string[] vietnam;
	public static string[] english;
	public string GameVersion ="1_8";
	// Use this for initialization
	void Awake()
	{
		Platform="android";
		instance = this;
		// Runs before anything else so the static text tables exist as soon as the instance is
		// published.
		CreateLanguage();
		
		
		// Every popup starts hidden; each is shown only by its own CALL method.
		SmallPOPUP.SetActive(false);
		BigPopup.SetActive(false);
		Alertz.SetActive(false);
		

		Debug.Log(DateTime.Now.ToString("HHHH:mmmm_dddd_MMMM"));
	}

	void Start()
	{
		MailCount = PlayerPrefs.GetInt("MailCount", 0);
		ThongbaoCount = PlayerPrefs.GetInt("Thongbao", 0);
		// Falls back to VNL when no language has been saved.
		Language = PlayerPrefs.GetString("Language", VNL);
		// Only the first Start on this instance marks it to survive scene loads and resets the
		// minute counter.
		if(Created==false)
		{
			DontDestroyOnLoad(this.gameObject);
			Created = true;
			Debug.Log("DDOL");
			MinutesCount = 1;
		}
	}

	/// <summary>
	/// Must be run with StartCoroutine. It waits for the GetUserInfo request to finish, then
	/// invokes callback exactly once with the returned string, or with an empty string if the
	/// request reported failure.
	/// </summary>
	public IEnumerator GetUserCoin(Action<string> callback)
	{
		string value = string.Empty;

		yield return StartCoroutine(ReqAPI.Instance.GetUserInfo( MainMenu.PlayerID, (aBool, aString)=> 
		{
			if (aBool==true)
			{
				value = aString;
			}
		} ) );


		callback(value);
	}
	/// <summary>
	/// Creates and disposes an MD5 instance on each call and returns the digest of the UTF-8 bytes
	/// as 32 lowercase hex characters.
	/// </summary>
	public string XuLiMd5Key(string _xulistring)
	{
		string output;
		using (MD5 md5Hash = MD5.Create())
		{
			output = GetMd5Hash(md5Hash, _xulistring);
			
		}

		return output;
	}

	static string GetMd5Hash(MD5 md5Hash, string input)
	{
		
		// Convert the input string to a byte array and compute the hash.
		byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));
		
		// Create a new Stringbuilder to collect the bytes
		// and create a string.
		StringBuilder sBuilder = new StringBuilder();
		
		// Loop through each byte of the hashed data 
		// and format each one as a hexadecimal string.
		for (int i = 0; i < data.Length; i++)
		{
			// "x2" gives two lowercase hex digits per byte, so a byte of 10 becomes "0a" and the
			// 16-byte digest becomes 32 characters.
			sBuilder.Append(data[i].ToString("x2"));
		}
		
		// Return the hexadecimal string.
		return sBuilder.ToString();
	}
	
	static bool VerifyMd5Hash(MD5 md5Hash, string input, string hash)
	{
		// Hash the input.
		string hashOfInput = GetMd5Hash(md5Hash, input);
		
		// Create a StringComparer an compare the hashes.
		StringComparer comparer = StringComparer.OrdinalIgnoreCase;
		
		// The comparison ignores case, so an uppercase hex hash matches the lowercase output of
		// GetMd5Hash.
		if (0 == comparer.Compare(hashOfInput, hash))
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Must be run with StartCoroutine. The banner fades in and slides from y -5 to its start over
	/// 1.5 s, holds until 2 s, fades out while moving to y 5, and is deactivated at 3.5 s.
	/// </summary>
	public IEnumerator CALLALERT(string _message)
	{
		Alertz.SetActive(true);
		messageAlert.text=_message;
		AllAlertz.PlayForward();
		// Resetting to the origin before MoveFrom makes each alert start from the same place
		// rather than from y 5, where the previous one ended.
		Alertz.transform.position = Vector3.zero;
		iTween.MoveFrom(Alertz, iTween.Hash("y", -5, "time", 1.5f));
		yield return new WaitForSeconds(2);
		AllAlertz.PlayReverse();
		iTween.MoveTo(Alertz, iTween.Hash("y", 5, "time", 1.5f));
		yield return new WaitForSeconds(1.5f);
		Alertz.SetActive(false);
	}
	
	public void CALLSMALLMESSAGE(string _title,string _content)
	{
		SmallPOPUP.SetActive(true);
		Title.text=_title;
		Content.text=_content;
		// Slides the panel in from 10 units above its current position over 1 s; it stays open
		// until onClickOKMessage hides it.
		iTween.MoveFrom(MainSmall, iTween.Hash("y", MainSmall.transform.position.y + 10.0f, "time", 1f));
	}
	public void CALLBIGMESSAGE(string _title,string _content,GameObject _target, string _functionName)
	{
		BigPopup.SetActive(true);
		BTitle.text=_title;
		BContent.text=_content;
		// Makes the popup's button send _functionName to _target when pressed;
		// onClickCancelBigMessage only hides the popup.
		FunctionName.target=_target;
		FunctionName.functionName =  _functionName;
		iTween.MoveFrom(MainBig, iTween.Hash("y", MainBig.transform.position.y + 10.0f, "time", 1f));
	}
	public void onClickOKMessage()
	{
		SmallPOPUP.SetActive(false);
	}
	public void onClickCancelBigMessage()
	{
		
		BigPopup.SetActive(false);
	}
	public void onCloseOnlineReward()
	{
		TimeCounting.gameObject.SetActive(false);
	}
	public IEnumerator StartToCountTime()
	{
		// Stops any earlier repeating LocalCount so a restart does not count minutes twice. This
		// also cancels any other Invoke pending on this component.
		CancelInvoke();
		// Calls LocalCount 1 s after the start and then every 60 s. Nothing here stops it after
		// the last milestone.
		InvokeRepeating("LocalCount",1, 60);
		// The waits add up: 5, then 25 more (30), 30 more (60) and 60 more (120 minutes). Each
		// request passes its milestone in minutes as a string.
		yield return new WaitForSeconds(5*60);
		// The request result is only logged. The coroutine does not wait for it before starting
		// the next delay.
		StartCoroutine( ReqAPI.Instance.OnlineReward( MainMenu.PlayerID, "5", (aBool, aString) => 
		{
			if (aBool==true)
			{
				Debug.Log("Qua 5p");
				
			}
		} ));
		yield return new WaitForSeconds(25*60);
		StartCoroutine( ReqAPI.Instance.OnlineReward( MainMenu.PlayerID, "30", (aBool, aString) => 
		{
			if (aBool==true)
			{
				Debug.Log("Qua 30p");
				
			}
		} ));
		yield return new WaitForSeconds(30*60);
		StartCoroutine( ReqAPI.Instance.OnlineReward( MainMenu.PlayerID, "60", (aBool, aString) => 
		{
			if (aBool==true)
			{
				Debug.Log("Qua 60p");
				
			}
		} ));
		yield return new WaitForSeconds(60*60);
		StartCoroutine( ReqAPI.Instance.OnlineReward( MainMenu.PlayerID, "120", (aBool, aString) => 
		{
			if (aBool==true)
			{
				Debug.Log("Qua 120p");
				
			}
		} ));


	}

	public void LocalCount()
	{
		MinutesCount++;
		// Progress toward 120 minutes. The first call raises MinutesCount from 1 to 2, giving
		// 2/120 ≈ 0.017. At 60 the value is 0.5, and nothing keeps it from going above 1 after
		// 120.
		percentTime = (float)MinutesCount/120;

		TimeCounting.Showpercent(percentTime);

	}

	void CreateLanguage()
	{
		// Fixed-size tables indexed by text id, with both languages filled side by side.
		vietnam = new string[1000];
		english = new string[1000];
		//-----------GameStart-scene-------------
		#region Text Language
		vietnam[0]="Đăng nhập !!!";
		english[0]="Login !!!";

		vietnam[1]="Đăng nhập chế độ khách";
		english[1]="Login as guess";

		vietnam[2]="Tên người chơi";
		english[2]="Player Name";

		vietnam[3]="Nhập tên";
		english[3]="Press your name";

		vietnam[4]="Vào chơi";
		english[4]="Start game";

		vietnam[5]="Chào bạn :";
		english[5]="Hello :";

		vietnam[6]="Vào chơi";
		english[6]="Start game";

		vietnam[7]="Đăng nhập";
		english[7]="Login";

		vietnam[8]="Đăng xuất";
		english[8]="Logout";

		vietnam[9]="Chia sẻ";
		english[9]="Share";

		vietnam[10]="Mời bạn";
		english[10]="Invite";

		vietnam[11]="Đồng ý";
		english[11]="OK";

		vietnam[12]="Đổng ý";
		english[12]="OK";

		vietnam[13]="Huỷ";
		english[13]="Cancel";

		vietnam[14]="Phần thưởng online !!";
		english[14]="Online reward !!";

		vietnam[15]="Đóng";
		english[15]="Close";

		vietnam[16]="Lưu ý : Online liên tục mới được tính";
		english[16]="Notice : Rewards only counted when you are online continuously";

		vietnam[17]="Tiếng Việt";
		english[17]="English";

		vietnam[18]="Vào chơi";
		english[18]="Start Game";

		vietnam[19]="Hộp thư";
		english[19]="Mailbox";

		vietnam[20]="Quà tặng đăng nhập hằng ngày";
		english[20]="Daily online rewards !";

		vietnam[21]="Đóng";
		english[21]="Close";

		vietnam[22]="Nhập Giftcode";
		english[22]="Input Giftcode";

		vietnam[23]="Xác nhận";
		english[23]="Accept";

		vietnam[24]="Huỷ";
		english[24]="Cancel";

		vietnam[25]="Nhập Giftcode";
		english[25]="Input Giftcode";

		vietnam[26]="Bấm vào để nhập";
		english[26]="Press to type";

		vietnam[27]="Khuyến mãi";
		english[27]="Promotion";

		vietnam[28]="Sự kiện";
		english[28]="Event";

		vietnam[29]="Nhiệm vụ";
		english[29]="Mission";

		vietnam[30]="Quay số may mắn";
		english[30]="Lucky wheel";

		vietnam[31]="Số lần quay còn lại :";
		english[31]="Number of turn left :";

		vietnam[32]="Số xu hiện tại : ";
		english[32]="The remaining coins : ";

		vietnam[33]="Huỷ";
		english[33]="Cancel";

		vietnam[34]="Mua lần quay";
		english[34]="Buy the turn";

		vietnam[35]="Bảng giá quy đổi";
		english[35]="Price list";

		vietnam[36]="1  Lượt quay = 2000 Xu";
		english[36]="1 Turn = 2000 Xu";

		vietnam[37]="5 Lượt quay = 9.500 Xu";
		english[37]="5 Turns = 9.500 Xu";
		
		vietnam[38]="10 Lượt quay = 18000 Xu";
		english[38]="10 Turns = 18000 Xu";

		vietnam[39]="Mua";
		english[39]="Buy";

		vietnam[40]="Cửa hàng";
		english[40]="Shop";

		vietnam[41]="Nhắn tin để nạp 5.000 Coin (phí tin nhắn 10K VND)";
		english[41]="Messaging for 5,000 coins (Message fee 10K VND)";

		vietnam[42]="Nhắn tin để nạp 10.000 Coin (phí tin nhắn 15K VND)";
		english[42]="Messaging for 10,000 coins (Message fee 15K VND)";

		vietnam[43]="Lưu ý: hãy chờ hệ thống xử lý thanh toán trong giây lát (chậm nhất 20s) trước khi thoát game.";
		english[43]="Note: Wait for the payment processing system in a moment (at least 20 seconds) before leaving the game.";

		vietnam[44]="Mã thẻ";
		english[44]="ID card";

		vietnam[45]="Số serial";
		english[45]="Serial";

		vietnam[46]="Nhập mã thẻ";
		english[46]="Input ID card";

		vietnam[47]="Nhập seri";
		english[47]="Input Serial number";

		vietnam[48]="Nạp";
		english[48]="Accept";

		vietnam[49]="Tạo tên mới";
		english[49]="Create new name";

		vietnam[50]="Nhập tên mới";
		english[50]="Input new name";

		vietnam[51]="Xác nhận";
		english[51]="Accept";

		vietnam[52]="Huỷ";
		english[52]="Cancel";

		vietnam[53]="Lưu ý : Mỗi 7 ngày mới đổi tên được 1 lần. Tên không quá 16 kí tự và không để trống.";
		english[53]="Note: Every 7 days to change name once. The name must not exceed 16 characters and must not be blank.";

		vietnam[54]="Bảng xếp hạng";
		english[54]="Leaderboard";

		vietnam[55]="XH";
		english[55]="Rank"; 
		
		vietnam[56]="Tên";
		english[56]="Name"; 
		
		vietnam[57]="Thành tựu";
		english[57]="Achievement";

		vietnam[58]="Sắp xếp theo :";
		english[58]="Sort by :";

		vietnam[59]="Đại gia xu";
		english[59]="Top coins";

		vietnam[60]="Quay số nhiều nhất";
		english[60]="Top Lucky wheel";

		vietnam[61]="Bắn nhiều cá nhất";
		english[61]="Top shoot fish most";

		vietnam[62]="Chọn loại cá";
		english[62]="Select fish";

		vietnam[63]="Xếp";
		english[63]="Sort";

		vietnam[64]="Chọn";
		english[64]="Accept";

		vietnam[65]="Góp ý ";
		english[65]="Feedback";

		vietnam[66]="Tiêu đề";
		english[66]="Title :";

		vietnam[67]="Nội dung";
		english[67]="Content :";

		vietnam[68]="Gửi";
		english[68]="Send";

		vietnam[69]="Hiện tại chỉ nạp được thẻ Viettel.\nCác thẻ mạng khác đang được bảo trì";
		english[69]="Currently only use Viettel card. \n The other cards are being maintained";

		vietnam[70]="Nhận Quà Thưởng";
		english[70]="Redeem reward !!!";

		// Index 71 holds an empty string in both languages, so it shows as empty text and not as
		// null.
		vietnam[71]=string.Empty;
		english[71]=string.Empty;

		vietnam[72]="Nhận thưởng";
		english[72]="Redeem reward";

		vietnam[73]="Kết nối tới trang paypal";
		english[73]="Connect to Paypal";

		vietnam[74]="Kết Nối";
		english[74]="Connect";

		vietnam[75]="Quà tặng sẽ được gửi về email";
		english[75]="Packet will be sent to your Mailbox";
		#endregion


	}

}
