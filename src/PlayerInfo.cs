/*
 * Drives the player profile UI. It fills the header labels and the detail-panel labels from the
 * values passed in, which are usually static MainMenu fields, and shows either a Facebook avatar
 * texture or a default avatar. It also animates coin gains. Renaming is checked locally by
 * CheckKitu and then sent through ReqAPI. The email and phone editors share one input panel by
 * changing the accept button's message name before it opens, and those edits stay in the labels
 * until onUpdateinfo sends the label text.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;

public class PlayerInfo : MonoBehaviour {

	public UILabel ID_Label;
	public UILabel Name_Label ;
	public UILabel Coin_Label ;
	public UILabel EXP_Label;

	public GameObject ChangeNamePanel ;
	public UILabel NewName ; 

	public bool CheckPass =false ;

	/// <summary>
	/// Static, so every PlayerInfo shares it; ShowALL uses it to choose between the avatar
	/// branches.
	/// </summary>
	public static bool LoginasFacebook ;
	public GameObject _defaultAvatar ;
  	//user avatarFB or avatarDefault

	public UITexture ShowAvatar ;

	public AudioClip Coinreward ;
	public GameObject  effAddMoney ;


	byte[] receivedByte;
	/// <summary>
	/// Built from the avatar bytes; the previous one is destroyed before each rebuild so repeated
	/// ShowALL calls do not accumulate textures.
	/// </summary>
	Texture2D receivedTexture ;
	public string UserID{ get; set; }
	public string UserName { get; set; }
	public string UserCoin { get; set; }
	public string UserEXP { get; set; }
	public string UserSpinLeft { get; set; }
	public string UserLanguage { get; set; }
	public string UserKey { get; set; }
	public string UserCash { get; set; }
	public string UserEmail { get; set; }
	public string UserPhone { get; set; }
	public int UserPerFish {get;set;}
	public int UserPerBoss {get;set;}


	public GameObject PlayerinfoPanel ;
	public UITexture AvatarFBinPanel;

	public UILabel LbName;
	public UILabel LbId;
	public UILabel LbExp;
	public UILabel LbCoin;
	public UILabel LbCash;
	public UILabel LbEmail;
	public UILabel LbPhone;
	public GameObject PanelInput;
	public GameObject AvatarDFinPanel;

	public UIInput Inputfield ;
	public UIButtonMessage onAcceptInput ;
	public UILabel Title ;
	public UILabel Content;

	/// <summary>
	/// Coroutine: header labels get shortened numbers, detail labels the raw strings. With
	/// _biendongcoin set and coins above MainMenu.tempCoin, the coin label counts up from 0 over
	/// 2.5 s while an effect flies to it, then punches after 3 s; _coin must then parse as an int.
	/// </summary>
	public IEnumerator ShowALL(string _id, string _name, string _coin , string _cash, string _email, string _phone, string _exp , bool _biendongcoin){

		Name_Label.text = _name;
		Coin_Label.text = ShortenNumber(_coin);
		ID_Label.text = _id;
		EXP_Label.text = ShortenNumber(_exp);
	
		LbId.text = _id;
		LbName.text = _name;
		LbCoin.text = _coin;
		LbCash.text = _cash;
		LbExp.text = _exp;
		LbEmail.text = _email;
		LbPhone.text = _phone;
		if(LoginasFacebook == false)
		{
			ShowAvatar.gameObject.SetActive(false);
			AvatarFBinPanel.gameObject.SetActive(false);
			AvatarDFinPanel.gameObject.SetActive(true);
			_defaultAvatar.SetActive(true);
		}else{
			ShowAvatar.gameObject.SetActive(true);
			AvatarFBinPanel.gameObject.SetActive(true);
			AvatarDFinPanel.gameObject.SetActive(false);
			_defaultAvatar.SetActive(false);
			if(NGUIMessage.Avatarbyte != null)
			{
				Debug.Log("HHHHH : " + NGUIMessage.myAvatarbyte);
				Destroy(receivedTexture);
				// The 128x128 size is only initial; LoadImage resizes the texture to the decoded
				// image.
				receivedTexture = new Texture2D(128,128);
				receivedTexture.LoadImage(NGUIMessage.Avatarbyte);
				Debug.Log("REcieved format :" + receivedTexture.format);
				ShowAvatar.mainTexture = receivedTexture;
				AvatarFBinPanel.mainTexture = receivedTexture;
			}
		}

		if(_biendongcoin && int.Parse(_coin) > MainMenu.tempCoin)
		{
			// iTween calls UpdateScoreDisplay on this object with each interpolated value.
			iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",int.Parse(_coin),"time" ,2.5f,"onUpdate" ,"UpdateScoreDisplay"));
			AudioSource.PlayClipAtPoint(Coinreward, transform.position);
			GameObject eff3 =   Instantiate(effAddMoney, Vector3.zero, effAddMoney.transform.rotation);
			iTween.MoveTo(eff3 , iTween.Hash("x" , Coin_Label.transform.position.x ,"y" , Coin_Label.transform.position.y , "time" ,3));
			// Matches the 3-second move so the effect disappears when it reaches the label.
			Destroy (eff3 , 3f);
			yield return new WaitForSeconds(3);
			iTween.PunchScale(Coin_Label.gameObject , iTween.Hash("x" , 1.3f ,"y",  1.3f, "time" ,  1.5f));
		}
	}
	/// <summary>
	/// Parses the text as a float and abbreviates it: above 1,000,000 into millions with two
	/// decimals, above 1000 into thousands with one, otherwise the input is returned unchanged.
	/// Example: "2500" gives "2.5 K", while "1000" stays "1000". float.Parse throws on non-numeric
	/// text.
	/// </summary>
	public string ShortenNumber(string _Text){
		string _format ="";
		float thenumtotal = float.Parse( _Text);
		if(thenumtotal > 1000000)
		{
			_format = (thenumtotal/1000000).ToString("0.00") + " M";
		}
		else if(thenumtotal > 1000)
		{
			_format = (thenumtotal/1000).ToString ("0.0") +" K";
		}
		else
		{
			_format = _Text;
		}

		return _format;

	}
	void UpdateScoreDisplay(float newValue)
	{
		// The tween value is truncated to an int first, so the label never shows fractional coins.
		Coin_Label.text = ShortenNumber(((int)newValue).ToString());
	}
	public void GetAvatarCallBack (IGraphResult result) {

		// Only the header avatar is set here; the panel avatar is left unchanged.
		ShowAvatar.mainTexture = result.Texture;
	}




	public void onClickChangeName(){
		ChangeNamePanel.SetActive (true);
	}
	public void onClickChangeNameOkay(){
	}
	public void onClickCancelChangeName(){
		ChangeNamePanel.SetActive (false);
	}

	/// <summary>
	/// Spaces are removed before the name is sent; CheckKitu rejects a name that is only spaces.
	/// </summary>
	public void onClickXacNhanNewName(){
		CheckPass = CheckKitu ();
		if(CheckPass == true)
		{
			// Spaces are stripped after validation, so the 16-character limit in CheckKitu counted
			// them.
			string _XulyChuoi = NewName.text.Replace(" ", string.Empty);
			Debug.Log("Name Encode : " + _XulyChuoi);

			// The callback gets a success flag, the alert text and the accepted name; the rename
			// panel closes whether or not the rename succeeded.
			StartCoroutine(ReqAPI.Instance.Rename(MainMenu.PlayerID,_XulyChuoi , (aBool,aString1,aString2) =>{
				if(aBool){
					MainMenu.PlayerUsername = aString2;
					Name_Label.text = aString2;
					LbName.text = aString2;
				}
				StartCoroutine(NGUIMessage.instance.CALLALERT(aString1));
				onClickCancelChangeName();

			}));
		}else{
			NGUIMessage.instance.CALLSMALLMESSAGE("Sửa tên !! ","Tên bạn vừa đặt không hợp lệ !!!");
		}
	}
	/// <summary>
	/// Rejects names longer than 16 characters, empty or all-space names and the text "Name".
	/// </summary>
	public bool CheckKitu()
	{
		Debug.Log("NN : " + NewName.text+ " :LENGH : " + NewName.text.Length);
		bool oke = true;
		if(NewName.text.Length > 16 ||NewName.text.Replace(" ", string.Empty) == ""|| NewName.text == "Name"){
			oke = false;
		}
		return oke;
	}


	public void onOpeninfoPanel(){
		PlayerinfoPanel.SetActive(true);
		// Passes false for _biendongcoin, so opening the panel never plays the coin animation.
		StartCoroutine(ShowALL (MainMenu.PlayerID ,MainMenu.PlayerUsername , MainMenu.PlayerCoin.ToString () , MainMenu.PlayerCash , MainMenu.PlayerEmail , MainMenu.PlayerPhone , MainMenu.PlayerEXP,false));
	}

	public void onCloseinfoPanel()
	{
		PlayerinfoPanel.SetActive(false);
	}
	public void onChangeEmail(){
		PanelInput.SetActive(true);
		Inputfield.value = "";

		// If the language matches neither constant, the title and content keep their previous
		// text.
		if(NGUIMessage.Language == NGUIMessage.VNL){
			Title.text = "Thay Email";
			Content.text = "Nhập Email của bạn";
		}else if(NGUIMessage.Language == NGUIMessage.ENL){
			Title.text = "Change Email";
			Content.text = "Input your Email";
		}
		// UIButtonMessage invokes the method named here when accept is pressed; onChangePhone sets
		// it to OKPhone, so one panel serves both edits.
		onAcceptInput.functionName = "OKmail";
	}
	public void onChangePhone(){
		PanelInput.SetActive(true);
		Inputfield.value = "";
		Debug.Log("MOA : " + NGUIMessage.Language);
		if(NGUIMessage.Language == NGUIMessage.VNL){
			Title.text = "Thay Số Điện Thoại";
			Content.text = "Nhập số điện thoại của bạn";
		}
		if(NGUIMessage.Language == NGUIMessage.ENL){
			Title.text = "Change Phone Number";
			Content.text = "Input your phone numbers ";
		}
		onAcceptInput.functionName = "OKPhone";
	}
	public void OKmail(){
		// Only the label changes here; nothing reaches the server until onUpdateinfo.
		LbEmail.text = Inputfield.value;
		CancelInput();
	}
	public void OKPhone(){
		LbPhone.text = Inputfield.value ;
		CancelInput ();
	}
	public void CancelInput(){
		PanelInput.SetActive (false);
	}
	public void onUpdateinfo(){

		// Sends the current label text, so cancelled edits are never included; the alert shows the
		// returned message regardless of the success flag.
		StartCoroutine(ReqAPI.Instance.UpdateInfo(MainMenu.PlayerID, LbEmail.text, LbPhone.text,(aBool,aString) =>{

			StartCoroutine(NGUIMessage.instance.CALLALERT(aString));
		}));

	}

}
