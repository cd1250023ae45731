/*
 * Holds daily-bonus data: seven day strings, a received-day number and a flag for whether the
 * bonus was shown, with no behaviour.
 */
using System.Security.Cryptography;
using UnityEngine;

using SimpleTimer;
using Disconnect;
using GameData;

public class DailyBonus : MonoBehaviour
{
    public string d1 { get; set; }
    public string d2 { get; set; }
    public string d3 { get; set; }
    public string d4 { get; set; }
    public string d5 { get; set; }
    public string d6 { get; set; }
    public string d7 { get; set; }
    public int recieved_day { get; set; }
    public bool showed { get; set; }
}
