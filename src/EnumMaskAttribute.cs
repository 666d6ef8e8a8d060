/*
 * Declares an empty PropertyAttribute that can mark serialized fields; it holds no data.
 */
using UnityEngine;

public class EnumMaskAttribute : PropertyAttribute {

}
