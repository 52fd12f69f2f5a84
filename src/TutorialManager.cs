/*
 * Shows tutorial hints only on level 1 and holds back the game start until tutorialObjects is
 * empty. Awake turns the listed objects and the first hint on or off by level number. Each frame
 * Update keeps gameStarted false while the list still has entries. Once the list is empty, it sets
 * gameStarted, lets Monster_Spawner spawn and hides the first hint, a single time. The tutorial
 * ends only when other code removes the entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{

    public static TutorialManager instance;

    public bool gameStarted;

    public List<GameObject> tutorialObjects = new List<GameObject>();
    public GameObject first_Tutorial, second_Tutorial, third_Tutorial;


    private bool endTutorial;

    private void Awake()
    {
        instance = this;

        if (TheLevel.LevelNumber == 1)
        {
            foreach (GameObject tutorialObject in tutorialObjects)
            {
                tutorialObject.SetActive(true);
            }

            first_Tutorial.SetActive(true);

        }
        else {

            foreach (GameObject tutorialObject in tutorialObjects)
            {
                tutorialObject.SetActive(false);

            }

            first_Tutorial.SetActive(false);

        }
    }

    // Use this for initialization
    void Start()
    {
        // Level 1 with an empty list skips the tutorial and enables spawning at once.
        if (TheLevel.LevelNumber == 1 && tutorialObjects.Count > 0)
        {
            gameStarted = false;
        }else if (TheLevel.LevelNumber == 1)
        {
            gameStarted = true;

            Monster_Spawner.instance.readyToSpawn = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (!endTutorial && TheLevel.LevelNumber == 1 && tutorialObjects.Count > 0)
        {
            gameStarted = false;
        }
        else if (!endTutorial && TheLevel.LevelNumber == 1)
        {
            gameStarted = true;

            Monster_Spawner.instance.readyToSpawn = true;

            endTutorial = true;

            first_Tutorial.SetActive(false);
        }

        // Once fewer than three entries remain, the first hint's first child is hidden, and this
        // is applied again every frame until the tutorial ends.
        if (!endTutorial && tutorialObjects.Count < 3)
        {
            first_Tutorial.transform.GetChild(0).gameObject.SetActive(false);
        }

    }

	public void StartDynamiteTutorial(){
		second_Tutorial.SetActive (true);
	}


    /// <summary>
    /// Shows the second hint after 1 s and hides it 10 s later; it runs only when started with
    /// StartCoroutine.
    /// </summary>
    IEnumerator DynamiteTutorial()
	{
		yield return new WaitForSeconds(1);

		second_Tutorial.SetActive (true);

		yield return new WaitForSeconds(10);

		second_Tutorial.SetActive (false);

	}

	/// <summary>
	/// Must be run with StartCoroutine; CloseBoostTutorial can hide the hint before the 10 s pass.
	/// </summary>
	public IEnumerator BoostTutorial()
    {

        third_Tutorial.SetActive(true);


        yield return new WaitForSeconds(10);

		third_Tutorial.SetActive(false);
    }

    public void CloseBoostTutorial()
    {
        third_Tutorial.SetActive(false);
    }

}
