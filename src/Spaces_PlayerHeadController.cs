/*
 * When a trigger named yunshi enters, vibrates the handheld device, hides that object and spawns
 * the explosion prefab at its position.
 */
using UnityEngine;

public class Spaces_PlayerHeadController : MonoBehaviour {
    public GameObject explision;
    public LayerMask layer;

    void OnTriggerEnter(Collider collider)
    {
        print(collider.name);
        if (collider.name == "yunshi")
        {
            Handheld.Vibrate();
            collider.gameObject.SetActive(false);
            Instantiate(explision, collider.transform.position, Quaternion.identity);
        }
    }

}
