using UnityEngine;

public class BallColour : MonoBehaviour
{
    public enum Colour {  None, White, Black, Red, Yellow }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Potting is detected by this ball being destroyed; without a GameState the pot is not scored.
    /// </summary>
    private void OnDestroy()
    {
        GameState game = FindObjectOfType<GameState>();
        if (!game)
            return;

        game.Potted(colour);
    }

    public Colour colour;
}
