// Stand-in for the Google Analytics service: logs each screen.
using UnityEngine;

public class GoogleAnalytics_Manager : MonoBehaviour
{
    public static GoogleAnalytics_Manager Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void LogScreen(string name, int index)
    {
        Debug.Log("LogScreen " + name + " " + index);
    }
}
