/*
 * Logs the network reachability every frame: one label for a local-area (Wi-Fi) connection,
 * another for carrier data, and "else" when there is no connection.
 */
using UnityEngine;

public class InternetReachability : MonoBehaviour {
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            Debug.Log("wifi");
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            Debug.Log("移动");
        }
        else
        {
            Debug.Log("else");
        }
    }
}
