/*
 * Pauses play by setting the time scale to 0. togglePause flips between paused with audio muted
 * and running with audio restored. EnableQR freezes time and opens a QUIT? or Restart? dialog
 * whose YES and NO buttons act on the stored choice. On Android, Escape opens the quit prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseManager : MonoBehaviour {



    public GameObject QR;
    int stateButton;
    Text text;
    /// <summary>
    /// Static, so every instance and later scene shares this flag.
    /// </summary>
    public static bool paused = false;

	// Use this for initialization
	void Awake () {

        // The child text is found before the dialog is hidden.
        text = QR.transform.FindChild("QRT").GetComponent<Text>();
        QR.SetActive(false);

	}
   

    public void togglePause()
    {


        if (!paused) {

            Time.timeScale = 0;
            paused = true;
            GameManager.Instance.audioMute();
            return;
        }

        // Reached only when already paused, because the branch above returns.
        if (paused) {
            
            Time.timeScale = 1;
            paused = false;
            GameManager.Instance.audioEnMute();
            return;
        }

        

    }

    void FixedUpdate()
    {

        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {

            EnableQR(0);


        }


    }

    public void  EnableQR(int state)
    {
        // Unlike togglePause, this makes no audio call.
        Time.timeScale = 0;

        paused = true;
        QR.SetActive(true);

        if(state == 0)
        {
            stateButton = 0;
            text.text = "QUIT?";
        }
        if(state == 1)
        {
            text.text = "Restart?";
            stateButton = 1;
        }
    
    }
    public void YES_BUTTON( )
    {
        if(stateButton == 0)
            Application.Quit();
        if(stateButton == 1)
        {
            paused = false;
            // The time scale persists across scene loads, so it is restored before the restart.
            Time.timeScale = 1;
            GameManager.Instance.RestartScene();

        }
       
    
    }

    public void NO_BUTTON()
    {
        Time.timeScale = 1;
        paused = false;
        QR.SetActive(false);
    }

   

}
