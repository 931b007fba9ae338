/*
 * Tracks which stickman and box currently overlap this trigger by storing them on the shared
 * parents object and clearing them on exit. When the bomb is disabled, it checks the game
 * manager's counts and raises either game over or game complete.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
    private GameManager gameManager;

	public ParentBomb parents;

    private void OnEnable()
    {
        gameManager = FindObjectOfType<GameManager>();
    }

    private void OnDisable()
    {

        // Stickmen remaining with no shots left means game over. No stickmen left with shots not
        // negative means complete. If neither holds, no event is raised.
        if (gameManager.StickManCount > 0 && gameManager.currentShot <= 0)
        {

            GameEvents.OnGameOver(null, null);
        }

        else if (gameManager.StickManCount <= 0 && gameManager.currentShot >= 0)
        {

            GameEvents.OnGameComplete(null, null);
        }
    }

    void OnTriggerEnter2D(Collider2D incoming)
    {
        Debug.Log(incoming.name);
        // Matching is by substring of the object name.
        if (incoming.name.Contains("Stickman"))
        {
			parents.StickMan = incoming.gameObject;
        }

        if (incoming.name.Contains("Box"))
        {
			parents.Boxes = incoming.gameObject;
        }
    }


    void OnTriggerExit2D(Collider2D incoming)
    {
        if (incoming.name.Contains("Stickman"))
        {
            parents.StickMan = null;
        }

        if (incoming.name.Contains("Box"))
        {
            parents.Boxes = null;
        }
    }
}
