/*
 * Shows the win or lost panel for a result and lights one star per point on a win.
 */
using UnityEngine;
using UnityEngine.UI;

public class EscapeGameScore : MonoBehaviour {

    public GameObject winPanel;
    public GameObject lostPanel;
    public Sprite lightStar;
    public Sprite grayStar;
    public int score;
    public Image[] stars=new Image[3];

    void OnEnable () {
	}
	
    // Update is called once per frame
	void Update () {
	}

    public void SetScore(int score)
    {
        // The parameter shadows the public score field, which stays unchanged.
        if(score==0)
        {
            lostPanel.SetActive(true);
            winPanel.SetActive(false);
        }
        else
        {
            lostPanel.SetActive(false);
            winPanel.SetActive(true);
            // score must not exceed stars.Length, or indexing throws; stars past score keep
            // whatever sprite they already had.
            for (int i = 0; i < score; i++)
            {
                stars[i].sprite = lightStar;
            }
        }
    }
}
