/*
 * Abstract base for scored members: subclasses report a score and whether they still pass, as Team
 * reads them.
 */
using UnityEngine;

public abstract class Member : MonoBehaviour {

protected Member(){}
public abstract float GetScore();
public abstract bool GetPass();
}
