/*
 * Posts level results as form data to a remote script from inside coroutines. UpdateDatabase sends
 * the last two characters of the current level with gc.levelTime. UpdateDatabase2 also sends a
 * star rating of one to three from the coins collected, plus the elapsed time. Each coroutine
 * waits for the reply and stops silently on a network error. Otherwise it parses the reply as an
 * integer and, on 1, sends LevelLoadReady to levelSelect when that is set.
 */
using UnityScript;
using UnityScript.Lang;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using Object = UnityEngine.Object;
using Math = System.Math;
using Array = System.Array;
using String = System.String;
using Random = System.Random;

[System.Serializable]
public class updateDatabase : MonoBehaviour
{
    private string formText;

    /// <summary>
    /// Last reply parsed as an integer; 1 is the only value acted on.
    /// </summary>
    private int errorCode;

    public GameObject levelSelect;

    public gc gc;

    public updateDatabase()
    {
        formText = "";
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual IEnumerator UpdateDatabase()
    {
        // An empty or missing currentLevel sends nothing; any other value needs at least two
        // characters for Substring.
        if (PlayerPrefs.GetString("currentLevel") != "")
        {
            // Uses the last two characters, e.g. b01l13 gives 13, which is sent as level 13a and
            // timeLevel 13t.
            string levelInfo = PlayerPrefs.GetString("currentLevel").Substring(PlayerPrefs.GetString("currentLevel").Length - 2, 2);
            string theLevel = levelInfo + "a";
            string theTimeLevel = levelInfo + "t";
            WWWForm form = new WWWForm();
            form.AddField("passw", PlayerPrefs.GetString("databasePassword"));
            form.AddField("level", theLevel);
            form.AddField("timeLevel", theTimeLevel);
            form.AddField("time", gc.levelTime);
            WWW w = new WWW("https://levels.example/php/levelUpdate.php", form);
            // Yielding the request suspends the coroutine until the reply or an error arrives.
            yield return w;
            if (w.error != null)
            {
                w.Dispose();
                yield break;
            }
            formText = w.text;
            w.Dispose();
            Debug.Log("Error code from login verification: " + formText);
            errorCode = UnityBuiltins.parseInt(formText);
            if (errorCode == 1)
            {
                print("YES!");
                if (levelSelect) levelSelect.SendMessage("LevelLoadReady");
            }
            else print("nope");
            print("DONE");
        }
    }

    public virtual IEnumerator UpdateDatabase2()
    {
        // Nothing is sent while the editorInUse preference is true.
        if (PlayerPrefs.GetString("editorInUse", "false") == "true") yield break;
        print("Updating win");
        string levelInfo = PlayerPrefs.GetString("currentLevel").Substring(PlayerPrefs.GetString("currentLevel").Length - 2, 2);
        string theLevel = levelInfo + "c";
        string theStarsLevel = levelInfo + "s";
        string theTimeLevel = levelInfo + "t";
        WWWForm form = new WWWForm();
        string stars = null;
        // 3 stars for all coins, 2 for at least half, otherwise 1; e.g. 6 of 10 gives 0.6, so 2
        // stars. With 0 coins and 0 collected, the equality test gives 3 before any division
        // happens.
        if (gc.coinsCollected == gc.coins) stars = "" + 3;
        else if (gc.coinsCollected * 1f / (gc.coins * 1f) >= 0.5f) stars = "" + 2;
        else stars = "" + 1;
        form.AddField("passw", PlayerPrefs.GetString("databasePassword"));
        form.AddField("level", theLevel);
        form.AddField("starsLevel", theStarsLevel);
        form.AddField("stars", stars);
        form.AddField("timeLevel", theTimeLevel);
        // Elapsed seconds from gc.levelTime to now, with Time.time truncated to whole seconds.
        form.AddField("time", "" + ((int)Time.time - gc.levelTime));
        WWW w = new WWW("https://levels.example/php/levelUpdate2.php", form);
        yield return w;
        if (w.error != null)
        {
            w.Dispose();
            yield break;
        }
        formText = w.text;
        w.Dispose();
        Debug.Log("Error code from login verification: " + formText);
        errorCode = UnityBuiltins.parseInt(formText);
        if (errorCode == 1)
        {
            print("YES!");
            if (levelSelect) levelSelect.SendMessage("LevelLoadReady");
        }
        else print("nope");
    }
}
