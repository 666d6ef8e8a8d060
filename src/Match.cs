/*
 * Enumerates two kinds of match, Ranking and Survival.
 */
using UnityEngine;

public enum Match
{
	Ranking,
	Survival
}
