/*
 * Four comparison choices: less, less-or-equal, greater and greater-or-equal.
 */
using UnityEngine;

public enum PassMode
{
	Less,
	LessEqual,
	Greater,
	GreaterEqual
}
