/*
 * Builds a static lookup from a JSON array of word/model pairs loaded one second after Start, and
 * answers queries against it through Query.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class GetKeyWordGameObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(LoadAllKey());
	}

	IEnumerator LoadAllKey(){
		yield return new WaitForSeconds (1);
		TextAsset text = Resources.Load("Voice_word-model") as TextAsset;
		GetValue (text.text);
	}
	//解析错误数据相关联的物品名称
	private void GetValue(string json){
		// Expects a top-level array whose entries each have "word" and "model"; when a word
		// repeats, its first model is kept.
		JsonData jd = JsonMapper.ToObject (json);
		Debug.Log (jd.Count);
		for (int i = 0; i < jd.Count; i++) {
			string word = jd [i] ["word"].ToString ();
			string model = jd [i] ["model"].ToString ();
            Debug.Log(word + model);
            if(!errorKeyWords.ContainsKey(word))
			    errorKeyWords.Add (word, model);
		}
	}

	//错误数据记录 key值是误差值  value是物体名称
	public static Dictionary<string,string> errorKeyWords = new Dictionary<string, string> ();

	/// <summary>
	/// Returns the mapped model name, or the string "no" for an unknown key or before loading has
	/// finished.
	/// </summary>
	public static string Query(string key){
		if (errorKeyWords.ContainsKey (key)) {
			return errorKeyWords [key];
		} else {
			return "no";
		}

    }
}
