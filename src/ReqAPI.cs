/*
 * Wraps each server call as a coroutine. Every public method builds a form with Form and returns
 * Post's enumerator, passing Post an adapter that takes from the JSON reply just the fields its
 * callback needs. Post sends the form to URL + "api/" + name and calls back with a success flag
 * and the parsed reply. The object survives scene loads and is reached through Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Talks to the game's HTTP server: each call posts a form to URL + "api/…" and hands the parsed
/// reply to its callback, with false and the error text when the request fails.
/// </summary>
public class ReqAPI : MonoBehaviour
{
	public static ReqAPI instance;
	/// <summary>
	/// Null until this object's Awake has run; a ReqAPI whose Awake runs later replaces it.
	/// </summary>
	public static ReqAPI Instance { get { return instance; } }

	/// <summary>The server's root, ending with "/".</summary>
	public string URL;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// The form is already built when a public method returns, but nothing is sent until the caller
	/// starts the returned enumerator as a coroutine.
	/// </summary>
	IEnumerator Post(string api, WWWForm form, Action<bool, JObject> callback)
	{
		WWW www = new WWW(URL + "api/" + api, form);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log("ReqAPI " + api + " : " + www.error);
			// This reply holds only message, so the adapters below read every other field as null.
			callback(false, new JObject { { "message", www.error } });
			yield break;
		}
		// A body that is not a JSON object makes Parse throw, which ends the coroutine without
		// calling back.
		JObject reply = JObject.Parse(www.text);
		// The server's ok field decides success, and the full reply is passed either way, so
		// failures can show its message.
		callback((bool)reply["ok"], reply);
	}

	WWWForm Form(params string[] fields)
	{
		WWWForm form = new WWWForm();
		// Takes the fields as name, value pairs, and a trailing name without a value is dropped;
		// for example ("id", "7", "x") adds only id=7.
		for (int i = 0; i + 1 < fields.Length; i += 2)
		{
			form.AddField(fields[i], fields[i + 1]);
		}
		return form;
	}

	public IEnumerator Login(string userid, string username, Action<bool, JObject> callback)
	{
		return Post("login", Form("userid", userid, "username", username), callback);
	}

	public IEnumerator GetUserInfo(string id, Action<bool, string> callback)
	{
		return Post("userinfo", Form("id", id), (ok, r) => callback(ok, (string)r["coin"]));
	}

	public IEnumerator BuySpin(string id, string count, Action<bool, string, string, string> callback)
	{
		return Post("buyspin", Form("id", id, "count", count), (ok, r) => callback(ok, (string)r["message"], (string)r["coin"], (string)r["spin"]));
	}

	public IEnumerator Rename(string id, string name, Action<bool, string, string> callback)
	{
		return Post("rename", Form("id", id, "name", name), (ok, r) => callback(ok, (string)r["message"], (string)r["name"]));
	}

	public IEnumerator UpdateInfo(string id, string email, string phone, Action<bool, string> callback)
	{
		return Post("updateinfo", Form("id", id, "email", email, "phone", phone), (ok, r) => callback(ok, (string)r["message"]));
	}

	public IEnumerator OnlineReward(string id, string minutes, Action<bool, string> callback)
	{
		return Post("onlinereward", Form("id", id, "minutes", minutes), (ok, r) => callback(ok, (string)r["message"]));
	}

	public IEnumerator Exchange(string id, string type, string value, string telco, Action<bool, string, string, string> callback)
	{
		return Post("exchange", Form("id", id, "type", type, "value", value, "telco", telco), (ok, r) => callback(ok, (string)r["message"], (string)r["coin"], (string)r["cash"]));
	}

	public IEnumerator GetLeaderBoard(string kind, string period, string fish, Action<List<ListLeaderBoard>> callback)
	{
		// Failure gives an empty list and no flag, so the caller cannot tell an error from an
		// empty board.
		return Post("leaderboard", Form("kind", kind, "period", period, "fish", fish), (ok, r) =>
			callback(ok ? r["rows"].ToObject<List<ListLeaderBoard>>() : new List<ListLeaderBoard>()));
	}

	public IEnumerator GetMails(string id, Action<bool, List<MailList>> callback)
	{
		return Post("mails", Form("id", id), (ok, r) => callback(ok, ok ? r["mails"].ToObject<List<MailList>>() : new List<MailList>()));
	}

	/// <summary>Receives a mail's coins; the callback gets the message and the player's coins.</summary>
	public IEnumerator ReadMail(string id, int mailId, Action<bool, string, string> callback)
	{
		return Post("readmail", Form("id", id, "mail", mailId.ToString()), (ok, r) => callback(ok, (string)r["message"], (string)r["coin"]));
	}

	public IEnumerator DeleteMail(string id, int mailId, Action<bool, string> callback)
	{
		return Post("deletemail", Form("id", id, "mail", mailId.ToString()), (ok, r) => callback(ok, (string)r["message"]));
	}

	/// <summary>Saves the room score as the player's coins and adds the kills of each fish kind.</summary>
	public IEnumerator SaveScore(string id, int score, int[] kills, Action<bool, string> callback)
	{
		// The kill counts go as one comma-separated field; for example {3, 0, 5} is sent as
		// "3,0,5".
		return Post("save", Form("id", id, "score", score.ToString(), "kills", string.Join(",", kills)), (ok, r) => callback(ok, (string)r["message"]));
	}

	public IEnumerator GetBoss(int eventType, Action<string, string, string, string> callback)
	{
		return Post("getboss", Form("event", eventType.ToString()), (ok, r) =>
		{
			// The callback runs only on success; a failed request never calls it.
			if (ok)
			{
				callback((string)r["current"], (string)r["next"], (string)r["duration"], (string)r["max"]);
			}
		});
	}

	public IEnumerator KillTheBoss(string id, string userId, string fishId, string time, Action<bool, string, string> callback)
	{
		return Post("killboss", Form("id", id, "userid", userId, "fish", fishId, "time", time), (ok, r) => callback(ok, (string)r["name"], (string)r["security"]));
	}

	public IEnumerator SaveDataBoss(string id, string fishId, string value, Action<bool, string> callback)
	{
		return Post("saveboss", Form("id", id, "fish", fishId, "value", value), (ok, r) => callback(ok, (string)r["security"]));
	}
}
