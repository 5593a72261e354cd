using UnityEngine;

/// <summary>
/// Holds one message method, which shows a text message when called.
/// </summary>
public class CaiHuiKa_SpaceEvent : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
		
	}
    public void Msg()
    {
        Messages.ShowMessage("发射完毕！");
    }
}
