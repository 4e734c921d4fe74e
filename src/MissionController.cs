/*
 * Holds mission state in static fields: tables, a current mission index starting at 0, and
 * finished-mission strings.
 */
using UnityEngine;
using System.Collections;

public class MissionController : MonoBehaviour {
	public static Hashtable m_MissionList;
	public static Hashtable m_MissionSubList;
	public static int m_CurrentMission = 0;
	public static Hashtable m_CurrentMissionSubList;
	public static string m_FinishMission;
	public static string m_FinishMissionSub;
}
