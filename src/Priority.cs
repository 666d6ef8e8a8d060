/*
 * Two outcomes, Win and Lose, as enum values.
 */
using UnityEngine;

public enum Priority
{
	Win,
	Lose
}
