/*
 * A lazily created singleton whose GetObjectChild searches descendants by name, depth first. It
 * checks each child and then that child's subtree before moving to the next sibling. It returns
 * the first match, or null if none match.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIManager {
    static UIManager _instance;
    public static UIManager GetInstance() {
        if (_instance==null) {
            _instance = new UIManager();
        }
        return _instance;
    }

    public GameObject GetObjectChild(GameObject obj, string childName) {
        GameObject _obj = null;

        for (int i = 0; i < obj.transform.childCount; i++) {
            _obj = obj.transform.GetChild(i).gameObject;
            if (_obj.name== childName) {
                return _obj;
            }
            _obj = GetObjectChild(_obj, childName);
            if (_obj!=null) {
                return _obj;
            }
        }
        return _obj;
    }
   
}
