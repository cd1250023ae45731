/*
 * Stores five string properties for one entry; none are parsed here.
 */
using UnityEngine;

public class infoDoiThe : MonoBehaviour {
	public string _type { get; set; }
	public string _value{ get; set; }
	public string _minuscoins{ get; set; }
	public string _minuscash{ get; set; }
	public string _show { get; set; }
}
