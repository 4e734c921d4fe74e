/*
 * Plain data holder pairing a world position with a direction string.
 */
using UnityEngine;

public class CommandInfo {
	public Vector3 Position { get; set; }	
	public string Direction { get; set; }
}
