using UnityEngine;

public class testrefsh : MonoBehaviour
{
    public UI_Control_ScrollFlow _ScrollFlow;

    // Use this for initialization
    private void Start()
    {
        // Refreshes the carousel once at start; _ScrollFlow must be assigned in the Inspector.
        _ScrollFlow.Refresh();
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
