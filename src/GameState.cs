/*
 * Keeps the shot and penalty counts and shows them, with their sum as the score, in UI Text
 * objects set in the inspector. Cue reports shots and penalties, and BallColour and Cue report
 * potted balls through Potted, which applies the rules for each colour and redraws. Potting black
 * sets gameOver, which Cue checks to stop all input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameState : MonoBehaviour
{
    public int shots;
    public int penalties;
    public bool win;
    public bool gameOver;
    public GameObject scoreCount;
    public GameObject shotsCount;
    public GameObject penaltiesCount;
    public GameObject gameOverLabel;

    Text shotsText;
    Text penaltiesText;
    Text scoreText;
    Text gameOverText;

    // Start is called before the first frame update
    void Start()
    {
        shots = 0;
        penalties = 0;

        scoreText = scoreCount.GetComponent<Text>();
        shotsText = shotsCount.GetComponent<Text>();
        penaltiesText = penaltiesCount.GetComponent<Text>();
        gameOverText = gameOverLabel.GetComponent<Text>();

        gameOverText.text = string.Empty;

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// A potted red changes nothing beyond a redraw.
    /// </summary>
    public void Potted(BallColour.Colour colour)
    {

        if(colour == BallColour.Colour.Yellow)
        {
            int reds = 0;
            // The penalty is the number of reds still in the scene, so potting yellow with 3 reds
            // left adds 3.
            BallColour[] allBalls = FindObjectsOfType<BallColour>();
            foreach (BallColour b in allBalls)
            {
                if (b.colour == BallColour.Colour.Red)
                {
                    reds ++;
                }
            }

            penalties += reds;
            StartCoroutine("NewYellowBall");
        }


        if(colour == BallColour.Colour.White)
        {
            penalties += 2;
        }else if(colour == BallColour.Colour.Black)
        {
            bool reds = false;
            BallColour[] allBalls = FindObjectsOfType<BallColour>();
            foreach (BallColour b in allBalls)
            {
                if (b.colour == BallColour.Colour.Red)
                {
                    reds = true;
                    break;
                }
            }

            // Potting black wins only when no red remains and ends the game either way.
            win = !reds;
            GameOver();
        }

        Redraw();
    }


    IEnumerator NewYellowBall()
    {
        yield return new WaitForSeconds(0.75f);

        // Random polar position: any angle and a distance of 1.5 to 3.5 from the origin.
        float theta = Random.Range(0f, 360f);
        float r = Random.Range(1.5f, 3.5f);
        Quaternion rotation = Quaternion.Euler(0, 0, theta);
        Vector3 offset = Vector3.right * r;
        offset = rotation * offset;

        // Loads a prefab named YellowBall from a Resources folder.
        Instantiate(Resources.Load("YellowBall"), offset, Quaternion.identity);
    }

    void GameOver()
    {
        gameOver = true;
        gameOverText.text = win ? "YOU\nWIN" : "GAME\nOVER";
    }

    void Redraw()
    {
        shotsText.text = shots.ToString();
        penaltiesText.text = penalties.ToString();
        // The score adds shots and penalties together.
        scoreText.text = (shots + penalties).ToString();
    }

    public void ShotShotted()
    {
        shots++;
        Redraw();
    }

    public void AddPenalty(int p)
    {
        penalties += p;
        Redraw();
    }
}
