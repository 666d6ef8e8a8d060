/*
 * Declares an empty YieldInstruction subclass with no members of its own.
 */
using UnityEngine;

public class WaitForAnimation : YieldInstruction {

}
