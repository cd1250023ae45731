/*
 * Holds references to the mail popup, its title and content labels, and its OK and Cancel buttons.
 */
using UnityEngine;
using GameData;

public class MailPopupControl : MonoBehaviour
{

    public GameObject _popup_seemail;
    public UILabel _title;
    public UILabel _content;
    public GameObject _btnOK;
    public GameObject _btnCancel;
    public UILabel _textOK;
}
