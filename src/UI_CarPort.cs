/*
 * Adds no fields or methods beyond MonoBehaviour.
 */
using UnityEngine;

public class UI_CarPort : MonoBehaviour
{
}
