/*
 * Stores _type, _coinplus and _cashplus as unparsed strings.
 */
using UnityEngine;

public class infoNap : MonoBehaviour {
	public string _type { get; set; }
	public string _coinplus{ get; set; }
	public string _cashplus{ get; set; }
}
