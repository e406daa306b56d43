/*
 * Runs a swipeable sequence of tutorial windows, once per scene, or every time in the menu.
 * OnEnable hides all windows and slides in the first. Update polls CameraMover.swiper, moving
 * forward on swipeUp and back on swipeDown. Passing either end calls hideTutor, which marks the
 * scene's tutorial as shown; through hideTutorAndStart it releases play and deactivates the tutor
 * object after the one-second slide.
 */
using UnityEngine;
using System.Collections;

public class tutorController : MonoBehaviour {

    public GameObject[] windows;
    public GameObject background;
    public bool inMenu;
    private string tutorID;

    /// <summary>
    /// Index of the window currently on screen.
    /// </summary>
    public int windex;
	
    void Update()
    {
        if (CameraMover.swiper.swipeUp == true)
        {
            switchWindow();
        }

        if (CameraMover.swiper.swipeDown == true)
        {
            switchWindowback();
        }
    }

    void OnEnable()
    {
        if (inMenu)
        {
             transform.position = new Vector3(20,0,14);

        }
        tutorID = Application.loadedLevelName;
        // The flag key is "showedTutor_" plus the scene name; the menu copy ignores it and always
        // restarts at the first window.
        if (PlayerPrefs.GetInt("showedTutor_" + tutorID,0) == 0 || inMenu)
        {
            foreach (GameObject o in windows)
            {
                o.SetActive(false);
            }
            showWindow(windows[0]);
            windex = 0;
        }
        
    }

    public void showWindow(GameObject o)
    {
        o.SetActive(true);
        o.transform.localPosition = new Vector3(0,-15,0);
        // Each window slides from local y -15 to 0 over one second, and hideWindow switches the
        // background off once that second has passed.
        iTween.MoveTo(o, iTween.Hash("position", new Vector3(0f, 0, 0f), "isLocal", true, "time", 1, "easeType", iTween.EaseType.easeOutCubic));
        StartCoroutine(hideWindow(background));
    }

    public void switchWindow()
    {
        // Example with three windows: at windex 2, the test 3 > 3 fails, so the tutorial leaves
        // upward instead of advancing.
        if (windows.Length > windex + 1)
        {
            iTween.MoveTo(windows[windex], iTween.Hash("position", new Vector3(0f, 15, 0f), "isLocal", true, "time", 1, "easeType", iTween.EaseType.easeOutCubic));
            StartCoroutine(hideWindow(windows[windex]));
            windows[windex + 1].SetActive(true);
            windows[windex + 1].transform.localPosition = new Vector3(0,-15,0);
            iTween.MoveTo(windows[windex + 1], iTween.Hash("position", new Vector3(0f, 0, 0f), "isLocal", true, "time", 1, "easeType", iTween.EaseType.easeOutCubic));
            windex++;
        }
        else 
        {
            hideTutor(15);
        }
    }

    public void switchWindowback()
    {
        // Mirrors switchWindow: the current window leaves downward and the previous one enters
        // from above; at the first window the whole tutorial leaves downward.
        if (windex > 0)
        {
            iTween.MoveTo(windows[windex], iTween.Hash("position", new Vector3(0f, -15, 0f), "isLocal", true, "time", 1, "easeType", iTween.EaseType.easeOutCubic));
            StartCoroutine(hideWindow(windows[windex]));
            windows[windex-1].SetActive(true);
            windows[windex - 1].transform.localPosition = new Vector3(0, 15, 0);
            iTween.MoveTo(windows[windex-1], iTween.Hash("position", new Vector3(0f, 0, 0f), "isLocal", true, "time", 1, "easeType", iTween.EaseType.easeOutCubic));
            windex--;
        }
        else
        {
            hideTutor(-15);
        }
    }

    public void hideTutor(float yPos)
    {
        if (inMenu)
        {
            MenuController.menu.updateScreen();
        }
        background.SetActive(true);
        iTween.MoveTo(windows[windex], iTween.Hash("position", new Vector3(0f, yPos, 0f), "isLocal", true, "time", 1, "easeType", iTween.EaseType.easeOutCubic));
        
        StartCoroutine(hideTutorAndStart()); 

        // The shown flag is saved immediately, so the tutorial stays skipped even if the app
        // closes during the closing slide.
        PlayerPrefs.SetInt("showedTutor_" + tutorID, 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Deactivates a window one second after its slide starts, matching the tween time.
    /// </summary>
    IEnumerator hideWindow(GameObject o)
    {
        yield return new WaitForSeconds(1);
        // A page swiped back to within the second stays shown.
        if (o != windows[windex]) o.SetActive(false);
    }
    //дожидается выполнения анимации
    IEnumerator hideTutorAndStart()
    {
        // In a level, targets is reset first. Play is released 0.1 s in, through canPlay or
        // canThrow, and the tutor object is switched off at one second, when the slide-out tween
        // ends.
        if (!inMenu)
        {
            GameController.gc.targets = 0;
        }
        yield return new WaitForSeconds(0.1f);
        if (!inMenu)
        {
            GameController.gc.canPlay = true;
        }
        else
        {
            MenuController.menu.canThrow = true;
        }
        yield return new WaitForSeconds(0.9f);
        if (!inMenu)
        {
            GameController.gc.tutor.SetActive(false);
        }
        else
        {
            MenuController.menu.tutor.SetActive(false);
            
        }
    }
}
