/*
 * Runs a loading screen that persists across scenes, with a single kept instance. LoadNewScene
 * either reloads the active scene at once, or shows the overlay, waits one second and then loads
 * the target scene asynchronously while filling a progress bar. The game title appears on the
 * first load, and later loads show a random tip instead. A loading sound plays when the "Sound"
 * setting is on (default true) and stops once the load completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PreviewLabs;
using UnityEngine.SceneManagement;

public class LoadingManager : MonoBehaviour
{
    AsyncOperation asyncOperation;
    public UnityEngine.UI.Image loadingBar;
    public GameObject tiper;
    public GameObject gameName;
    public UnityEngine.UI.Text tipText;
    public string[] tips;

    private AudioSource audioSource;


    public static LoadingManager Instance;

    void Awake()
    { //this will be called even before Start() is called
        
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            //Another LoadingManager already exists from an earlier scene, so this one is destroyed.
            Destroy(gameObject);
        }

        //Keep the loading screen across the different scenes.
        DontDestroyOnLoad(gameObject);

        audioSource = GetComponent<AudioSource>();

        gameName.SetActive(true);

        tiper.SetActive(false);


    }

    private bool hasLoadedScene;
    public bool isForSpinner = false;

    public void LoadNewScene(string sceneName)
    {
        // WaitForSeconds in LoadingScreen uses scaled time, so a paused game would stall the load
        // without this line.
        Time.timeScale = 1;

        if (sceneName == "Reload")
        {
            // "Reload" reloads the scene synchronously, with no overlay and no progress bar.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);

            if (PreviewLabs.PlayerPrefs.GetBool("Sound", true))
            {
                audioSource.Play();
            }
        }
        else
        {
            // The first call keeps the game title, and every later call swaps it for the tip
            // panel.
            if (hasLoadedScene)
            {
                gameName.SetActive(false);
                tiper.SetActive(true);
            }

            hasLoadedScene = true;

            StartCoroutine(LoadingScreen(sceneName));

            // Child 0 is the overlay, which LoadingScreen hides again once the scene has loaded.
            gameObject.transform.GetChild(0).gameObject.SetActive(true);

            tipText.text = tips[Random.Range(0, tips.Length)];

            if (PreviewLabs.PlayerPrefs.GetBool("Sound", true))
            {
                audioSource.Play();
            }

            loadingBar.fillAmount = 0;
        }

        
        
    }

    IEnumerator LoadingScreen(string _scene)
    {
        yield return new WaitForSeconds(1);
        asyncOperation = SceneManager.LoadSceneAsync(_scene);

        while(!asyncOperation.isDone)
        {
            // Unity reports progress only up to 0.9 before activation, so the extra 0.1 lets the
            // bar fill completely; fillAmount is clamped to 0..1.
            loadingBar.fillAmount = asyncOperation.progress + 0.1f;
            yield return null;
        }

        if(asyncOperation.isDone)
        {
            audioSource.Stop();
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    
}
