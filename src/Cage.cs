/*
 * Links the cage to the prisoner tagged Friend. While the cage is enabled it keeps InGameUI.baars
 * set. Disabling it frees the prisoner, may complete the game and clears the flag, which stops the
 * per-frame game-over check.
 */
using UnityEngine;

public class cage : MonoBehaviour {

	public GameManager gameManager;

    public Animator CagedPrisoner;

    SoundController soundcontrol;
    // Use this for initialization
    void Start () {
        soundcontrol = FindObjectOfType<SoundController>();
        gameManager = FindObjectOfType<GameManager>();
        InGameUI.baars = true;

        Transform temp = GameObject.FindWithTag("Friend").transform;
        CagedPrisoner = temp.GetComponent<PrisonerScript>().anim;
        // Keeps x and y but puts the cage 3 units below the prisoner's z.
        transform.position = new Vector3(transform.position.x, transform.position.y, temp.position.z -3) ;
    }

    void OnEnable()
    {
        InGameUI.baars = true;
    }
	void OnDisable()
    {
        InGameUI.baars = false;
        // The integer Random.Range excludes its maximum, so Condition is 0 to 3.
        CagedPrisoner.SetInteger("Condition", Random.Range(0, 4));
        CagedPrisoner.SetTrigger("Freedom");

        // A missing "sound" key reads as 0, so the sound plays only when it was stored as 1.
        if(PlayerPrefs.GetInt("sound") == 1)
        {
            soundcontrol.prisonbreak.Play();
        }

		if (gameManager.StickManCount <= 0 && gameManager.currentShot >= 0)
		 {
		 
		     GameEvents.OnGameComplete(null, null);
		 }
	}

    // Update is called once per frame
    void Update() {
		
		if(gameManager.StickManCount >=0 && gameManager.currentShot <= 0 && InGameUI.baars)
		{
			GameEvents.OnGameOver(null, null);
		}
	}
}
