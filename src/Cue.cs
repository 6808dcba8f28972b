/*
 * Drives the white ball. While the ball is nearly still, a mouse drag from the first click aims a
 * shot, which the arrow and line renderer show, and releasing the button adds velocity. The
 * rolling state records whether the current shot has touched a coloured ball yet, and GameState
 * gets penalties for stopping without contact and for some first contacts. Leaving the table
 * counts as potting white: the ball is hidden, reset to (0, 2.5) and shown again after 0.75 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cue : MonoBehaviour
{
    public enum RollingState { Rolling, HitSomething }

    public GameObject arrow;

    public Vector3 firstClick;

    public float force;

    /// <summary>
    /// Rolling lasts from a shot until its first ball contact or until the ball stops, and starts
    /// as HitSomething so that nothing is judged before the first shot.
    /// </summary>
    RollingState rollingState;

    Rigidbody2D rb;
    LineRenderer lr;
    GameState game;
    static float TAU = Mathf.PI * 2;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        lr = GetComponent<LineRenderer>();
        game = FindObjectOfType<GameState>();
        rollingState = RollingState.HitSomething;
    }

    // Update is called once per frame
    void Update()
    {
        if (game.gameOver)
            return;

        // Compares squared distances, so this fires once the ball is 5 units or more from the
        // origin.
        if (transform.position.sqrMagnitude >= 5 * 5)
            Removed();

        if (rollingState == RollingState.Rolling)
        {
            // A squared speed of 0.01 is a speed of 0.1; stopping while still Rolling means no
            // ball was touched.
            if (rb.velocity.sqrMagnitude <= 0.01f)
            {
                game.AddPenalty(1);
                rollingState = RollingState.HitSomething;
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            firstClick = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        }

        if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
        {
            // Aiming only works at rest, which also keeps a release from firing a second shot
            // while the ball moves.
            if (rb.velocity.sqrMagnitude > 0.01f)
                return;

            Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            p.z = 0;


            // Points from the mouse back to the click and is halved, so a click at (1,0) dragged
            // to (-1,0) gives (1,0).
            Vector3 direction = firstClick - p;
            direction = direction * 0.5f;
            float radAngle = Mathf.Atan2(direction.y, direction.x);
            float angle = radAngle  * Mathf.Rad2Deg;


            // Direction of the ball's own position seen from the origin.
            float cueRadAngle = Mathf.Atan2(transform.position.y, transform.position.x);
            float cueAngle = cueRadAngle * Mathf.Rad2Deg;


            float deltaAngle = angle- cueAngle;


            // Brings the difference into 0 to 360 degrees.
            while (deltaAngle < 0.0f)
            {
                deltaAngle += 360.0f;
            }

            while (deltaAngle > 360.0f)
            {
                deltaAngle -= 360.0f;
            }


            // Rejects aims 0 to 180 degrees counterclockwise of the outward direction; with the
            // ball at (2,0), aiming up gives 90 and is hidden, and aiming down gives 270 and is
            // allowed.
            if (deltaAngle > 0.0f && deltaAngle < 180)
            {
                arrow.GetComponent<Renderer>().enabled = false;
                lr.enabled= false;
                return;
            }

            arrow.transform.position = transform.position + direction;
            arrow.transform.eulerAngles = new Vector3(0, 0, angle - 90);

            arrow.GetComponent<Renderer>().enabled = true;
            lr.enabled = true;
            lr.SetPosition(0, transform.position);
            lr.SetPosition(1, arrow.transform.position);

            if (Input.GetMouseButtonUp(0))
            {
                Vector2 d = new Vector2(direction.x, direction.y);
                d *= force;
                // One physics step of that force, given at once so that the next frame sees the ball move.
                rb.velocity += d * (Time.fixedDeltaTime / rb.mass);
                // Sets up judging of this shot and counts it in GameState.
                rollingState = RollingState.Rolling;
                game.ShotShotted();
            }
        }
        else
        {
            arrow.GetComponent<Renderer>().enabled = false;
            lr.enabled = false;
        }
    }


    // This will be the cue ball.
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Only the first ball contact of a shot is judged.
        if (rollingState != RollingState.Rolling)
            return;

        GameObject other = collision.collider.gameObject;
        BallColour c = other.GetComponent<BallColour>();

        if (!c)
            return;

        rollingState = RollingState.HitSomething;

        if(c.colour == BallColour.Colour.Yellow)
        {
            game.AddPenalty(1);
        }else if(c.colour == BallColour.Colour.Black)
        {
            // Touching black first is a foul only while any red ball remains.
            bool reds = false;
            BallColour[] allBalls = FindObjectsOfType<BallColour>();
            foreach (BallColour b in allBalls)
            {
                if(b.colour == BallColour.Colour.Red) {
                    reds = true;
                    break;
                }
            }



            if (!reds)
                return;

            game.AddPenalty(1);
        }

    }


    void DrawLine(Vector3 start, Vector3 end)
    {
        GameObject lineHolder = new GameObject();
        lineHolder.transform.position = start;

        LineRenderer lr = lineHolder.AddComponent<LineRenderer>();
    }

    public void Removed()
    {
        // Potting white costs two penalties in GameState.
        game.Potted(BallColour.Colour.White);

        GetComponent<MeshRenderer>().enabled = false;

        transform.position = new Vector3(0, 2.5f, 0);
        // Stopping the ball right away moves it inside the 5-unit limit, so Update does not call
        // this again on the next frame.
        rb.velocity = Vector3.zero;

        // Started by name, so the string must match the coroutine method.
        StartCoroutine("PutBack");

    }


    /// <summary>
    /// Resets position and velocity again after the wait, undoing anything that moved the ball
    /// meanwhile.
    /// </summary>
    IEnumerator PutBack()
    {
        yield return new WaitForSeconds(0.75f);
        GetComponent<MeshRenderer>().enabled = true;
        transform.position = new Vector3(0, 2.5f, 0);
        rb.velocity = Vector3.zero;
    }
}
