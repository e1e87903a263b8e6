/*
 * Holds one debug flag, ShowLeftMove, reached through the Instance set in Awake.
 */
using UnityEngine;

public class Cheat : MonoBehaviour
{
    public static Cheat Instance;
    public bool ShowLeftMove;

    private void Awake()
    {
        Instance = this;
    }
}
