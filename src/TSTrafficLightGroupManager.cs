/*
 * Holds two light durations that can be edited in the inspector: green defaults to 25 and yellow
 * to 5.
 */
using UnityEngine;

public class TSTrafficLightGroupManager : MonoBehaviour {

	public float greenLightTime = 25;

	public float yellowLightTime = 5;
}
