/*
 * Base for screens that are started and ended through StartUI and EndUI; each subclass supplies
 * both.
 */
using UnityEngine;

public abstract class UI_Base : MonoBehaviour
{
    public abstract void StartUI();

    public abstract void EndUI();
}
