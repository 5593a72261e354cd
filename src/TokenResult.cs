/*
 * A plain holder of four token values as auto-properties, with no logic.
 */
using UnityEngine;

public class TokenResult  {

    public string access_token { get; set; }
    public   int expires_in { get; set; }
    public string session_key { get; set; }
    public string session_secret { get; set; }

   
}
