/*
 * Holds one fish entry's id, name, value, scale, speeds, probability, frequency and depth, all as
 * strings; nothing here parses them.
 */
using UnityEngine;

public class fishInfo : MonoBehaviour {
	public string _fishid { get; set; }
	public string _fishname { get; set; }
	public string _fishvalue { get; set; }
	public string _fishscale { get; set; }
	public string _fishmovespeed { get; set; }
	public string _fishrotatespeed { get; set; }
	public string _fishprobability { get; set; }
	public string _fishfrequency { get; set; }
	public string _fishdepth { get; set; }

}
