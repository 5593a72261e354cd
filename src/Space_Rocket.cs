/*
 * Shows the assigned fire button when ShowFireBtn is called.
 */
using UnityEngine;

public class Space_Rocket : MonoBehaviour
{
    public GameObject fireBtn;

    public void ShowFireBtn()
    {
        fireBtn.SetActive(true);
    }
}
