/*
 * Requests an access token with the client-credentials grant when the component starts, and stores
 * the parsed reply in the static res for other code to read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class GetToken : MonoBehaviour {

	private const string apiKey ="YOUR_API_KEY";
	private const string secretKey ="YOUR_SECRET_KEY";

    // Use this for initialization
    void Start () {
		StartCoroutine (GetBaiDuToken ());

	}

	IEnumerator GetBaiDuToken(){
		string getTokenURL = string.Format("https://openapi.baidu.com/oauth/2.0/token?grant_type=client_credentials&client_id={0}&client_secret={1}",apiKey,secretKey);
		WWW www = new WWW(getTokenURL);
		// Until the reply arrives and is parsed, res still holds the TokenResult created at field
		// initialisation.
		yield return www;
		res = GetTokenResult(www.text);
	}

	private TokenResult GetTokenResult(string str){
		TokenResult result = new TokenResult ();
		JsonData jd= JsonMapper.ToObject (str);
		result.access_token = jd ["access_token"].ToString ();
		// expires_in arrives as a JSON number; it is turned into a string and parsed to int.
		result.expires_in = int.Parse(jd ["expires_in"].ToString ());
		result.session_key = jd ["session_key"].ToString ();
		result.session_secret = jd ["session_secret"].ToString ();

		return result;
	}
		
	public static TokenResult res = new TokenResult();
}
