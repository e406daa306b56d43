/*
 * Asks for privacy-policy acceptance until the "PP" preference is set. Start launches ShowPP,
 * which waits 2.5 s, downloads the policy text in the current language and opens a two-button
 * dialog; OnDialogClose handles the result. Once "PP" holds a value, the component destroys itself
 * at Start.
 */
using UnityEngine;
using System.Collections;

public class privacyDialog : MonoBehaviour 
{

    
    string title;
    string yes;
    string no;
    string address;
    string text;

	// Use this for initialization
	void Start () 
	{
        if (PlayerPrefs.GetString("PP", string.Empty) == string.Empty)
            StartCoroutine(ShowPP());
        else
            Destroy(this);
    }
	
    IEnumerator ShowPP()
    {
       yield return new WaitForSeconds(2.5f);

        
        if (PlayerPrefs.GetString("Language") == "ru")
        {
            title = "Политика Конфиденциальности";
            yes = "Принимаю";
            no = "Не принимаю";
            address = "http://lorlevia.com/rpc/pp_ru.html";
        }
        else
        {
            title = "Privacy Policy";
            yes = "Accept";
            no = "Decline";
            address = "http://lorlevia.com/rpc/pp_en.html";
        }

        WWW www = new WWW(address);
        yield return www;

        // A failed download destroys the component without storing "PP", so the dialog is tried
        // again on the next start.
        if (www.error != null && www.error != string.Empty)
        {
            Debug.Log(www.error);
            Destroy(this);
            yield break;
        }
        else
            text = www.text;
        


        // The labels are passed decline first, accept second; OnDialogClose quits on YES, and on
        // NO records acceptance and starts analytics tracking.
        AndroidDialog dialog = AndroidDialog.Create(title, text, no, yes);
       
        dialog.addEventListener("complete", OnDialogClose);

        
    }

    private void OnDialogClose(CEvent e)
    {
        AndroidDialog dialog = e.dispatcher as AndroidDialog;

        dialog.removeEventListener("complete", OnDialogClose);

        switch ((AndroidDialogResult)(int)e.data)
        {
            case AndroidDialogResult.YES:
                Application.Quit();
                break;
            case AndroidDialogResult.NO:
                PlayerPrefs.SetString("PP","accepted");
                Singleton<AndroidGoogleAnalytics>.instance.StartTracking();
                break;
        }
    }
}
