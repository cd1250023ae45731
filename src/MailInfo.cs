/*
 * Backs one mail entry whose buttons pass its id, coins, title and message to
 * MainMenu.instance.onClickOpenMail, with true to open and false to delete.
 */
using UnityEngine;

public class MailInfo : MonoBehaviour
{
    public int MailID;
    public string MailTitle;
    public string Coins;
    public string MailMessage;
    public GameObject NotOpenMail;
    public GameObject OpenedMail;

    public UILabel Decription;
    public UIButtonMessage ButtonOpenMail;
    public UIButtonMessage ButtonDeleteMail;
    public static MailInfo instance;

    void Awake()
    {
        // Each Awake overwrites the static instance, so it points to whichever entry woke last.
        instance = this;
    }
    public void SendIdtoOpenMail()
    {
        MainMenu.instance.onClickOpenMail(MailID, Coins, MailTitle, MailMessage, true);
    }

    public void SendIdtoDeleteMail()
    {
        MainMenu.instance.onClickOpenMail(MailID, Coins, MailTitle, MailMessage, false);
    }


}
