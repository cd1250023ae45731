/*
 * Stores one mail record: id, title, message, coin amount as text, read and received values as
 * integers, and creation day as text; SetMail copies all seven values from another instance onto
 * this one.
 */
using UnityEngine;

public class MailList : MonoBehaviour
{
    public int mail_id { get; set; }
    public string mail_title { get; set; }
    public string mail_message { get; set; }
    public string mail_coin { get; set; }
    public int mail_readed { get; set; }
    public int mail_recieved { get; set; }
    public string mail_createday { get; set; }

    public void SetMail(MailList maillist)
    {
        mail_id = maillist.mail_id;
        mail_title = maillist.mail_title;
        mail_message = maillist.mail_message;
        mail_coin = maillist.mail_coin;
        mail_readed = maillist.mail_readed;
        mail_recieved = maillist.mail_recieved;
        mail_createday = maillist.mail_createday;

    }
}
