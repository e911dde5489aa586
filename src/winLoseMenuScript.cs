/*
 * End-of-level overlay. ShowWinMenu and ShowLoseMenu each place and size the panel, animate it in
 * with iTween, and finish by calling ShowTip. On a win, the star rating comes from gc's coin
 * counts unless its solutionUsed flag is set. The rating is stored in PlayerPrefs under the
 * current level name plus "stars", and only ever raised. ShowTip cycles through seven tips and
 * saves its position, so Start must load currentTip before the first menu is shown.
 */
using System;
using UnityEngine;
[Serializable]
public class winLoseMenuScript : MonoBehaviour
{
    public GameObject loseButtons;
    public GameObject menu;
    public GameObject greatText;
    public GameObject niceText;
    public GameObject perfectText;
    public GameObject failText;
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public GameObject starHolder1;
    public GameObject starHolder2;
    public GameObject starHolder3;
    public GameObject winButtons;
    public GameObject blackTransparent;
    public gc gc;
    public GameObject solutionUsed;
    public GameObject tipGroup;
    public SpriteText tipText;
    /// <summary>
    /// Index of the last tip shown, from 1 to 7. It is 0 when no tip has ever been saved.
    /// </summary>
    public int currentTip;
    public GameObject starHolderGroup;

    public virtual void Start()
    {
        // Defaults to 0, so the first tip shown is tip 1.
        currentTip = PlayerPrefs.GetInt("currentTip", 0);
    }

    public virtual void Update()
    {
    }

    public virtual void ShowWinMenu()
    {
        Vector3 localPosition = transform.localPosition;
        // The win panel sits slightly higher than the lose panel, which uses y 0.
        localPosition.y = 0.011f;
        transform.localPosition = localPosition;
        // Scaling from zero makes the panel pop in with an overshoot.
        iTween.ScaleFrom(gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5F, "islocal", true, "easetype", "easeoutback"));
        menu.SetActive(true);
        Vector3 menuScale = menu.transform.localScale;
        // The win panel is taller than the lose panel's 0.029 to make room for the star row.
        menuScale.y = 0.0467f;
        menu.transform.localScale = menuScale;
        iTween.MoveTo(menu, iTween.Hash("position", new Vector3(0, -0.0067f, 0.009f), "time", 0.5F, "islocal", true));
        winButtons.SetActiveRecursively(true);
        starHolderGroup.SetActiveRecursively(true);
        blackTransparent.active = true;
        // Fades the dark backdrop in from fully transparent over 0.3 s.
        iTween.ColorFrom(blackTransparent, iTween.Hash("a", 0, "time", 0.3F));
        solutionUsed.active = false;
        // Using the solution overrides coin scoring: no stars are shown and no rating is saved.
        if (gc.solutionUsed)
        {
            solutionUsed.active = true;
            iTween.ScaleFrom(solutionUsed, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5F, "islocal", true, "easetype", "easeoutback", "delay", 0.2F));
        }
        else if (gc.coins == gc.coinsCollected)
        {
            // Every coin collected gives three stars. Three is the top rating, so writing it
            // unconditionally never lowers a saved value. With zero coins and zero collected, this
            // branch also applies.
            PlayerPrefs.SetInt(PlayerPrefs.GetString("currentLevel") + "stars", 3);
            perfectText.active = true;
            iTween.ScaleFrom(perfectText, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5F, "islocal", true, "easetype", "easeoutback", "delay", 1.2F));
            star1.active = true;
            // The stars scale in at 0.2, 0.5 and 0.8 s. The rating text appears at 1.2 s, after
            // them. All three stars call Star1InPlace on this object when they finish.
            iTween.ScaleTo(star1, iTween.Hash("scale", new Vector3(0.88f, 1.1f, 0.88f), "time", 0.6F, "islocal", true, "delay", 0.2F, "oncompletetarget", gameObject, "oncomplete", "Star1InPlace", "easetype", "easeoutback"));
            star2.active = true;
            iTween.ScaleTo(star2, iTween.Hash("scale", new Vector3(0.88f, 1.1f, 0.88f), "time", 0.6F, "islocal", true, "delay", 0.5F, "oncompletetarget", gameObject, "oncomplete", "Star1InPlace", "easetype", "easeoutback"));
            star3.active = true;
            iTween.ScaleTo(star3, iTween.Hash("scale", new Vector3(0.88f, 1.1f, 0.88f), "time", 0.6F, "islocal", true, "delay", 0.8F, "oncompletetarget", gameObject, "oncomplete", "Star1InPlace", "easetype", "easeoutback"));
        }
        else if (!((float)gc.coinsCollected / gc.coins < 0.5F))
        {
            // The float cast avoids integer division. For example, 3 of 5 coins is 0.6, which
            // gives two stars, while 2 of 5 is 0.4 and drops to one star. A missing key reads as
            // 0, and the stored value is only raised, never lowered.
            if (PlayerPrefs.GetInt(PlayerPrefs.GetString("currentLevel") + "stars") < 2)
            {
                PlayerPrefs.SetInt(PlayerPrefs.GetString("currentLevel") + "stars", 2);
            }

            greatText.active = true;
            iTween.ScaleFrom(greatText, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5F, "islocal", true, "easetype", "easeoutback", "delay", 1.2F));
            star1.active = true;
            iTween.ScaleTo(star1, iTween.Hash("scale", new Vector3(0.88f, 1.1f, 0.88f), "time", 0.6F, "islocal", true, "delay", 0.2F, "oncompletetarget", gameObject, "oncomplete", "Star1InPlace", "easetype", "easeoutback"));
            star2.active = true;
            iTween.ScaleTo(star2, iTween.Hash("scale", new Vector3(0.88f, 1.1f, 0.88f), "time", 0.6F, "islocal", true, "delay", 0.5F, "oncompletetarget", gameObject, "oncomplete", "Star1InPlace", "easetype", "easeoutback"));
        }
        else
        {
            // Below half the coins earns one star, again only raising the stored rating.
            if (PlayerPrefs.GetInt(PlayerPrefs.GetString("currentLevel") + "stars") < 1)
            {
                PlayerPrefs.SetInt(PlayerPrefs.GetString("currentLevel") + "stars", 1);
            }

            niceText.active = true;
            iTween.ScaleFrom(niceText, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5F, "islocal", true, "easetype", "easeoutback", "delay", 1.2F));
            star1.active = true;
            iTween.ScaleTo(star1, iTween.Hash("scale", new Vector3(0.88f, 1.1f, 0.88f), "time", 0.6F, "islocal", true, "delay", 0.2F, "oncompletetarget", gameObject, "oncomplete", "Star1InPlace", "easetype", "easeoutback"));
        }

        ShowTip();
    }

    public virtual void ShowLoseMenu()
    {
        Vector3 localPosition = transform.localPosition;
        localPosition.y = 0f;
        transform.localPosition = localPosition;
        iTween.ScaleFrom(gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5F, "islocal", true, "easetype", "easeoutback"));
        menu.active = true;
        // Hides the star holders that a previous win menu may have turned on.
        starHolderGroup.SetActiveRecursively(false);
        Vector3 menuScale = menu.transform.localScale;
        menuScale.y = 0.029f;
        menu.transform.localScale = menuScale;
        iTween.MoveTo(menu, iTween.Hash("position", new Vector3(0, 0.037f, 0.013f), "time", 0.5F, "islocal", true));
        loseButtons.SetActiveRecursively(true);
        blackTransparent.active = true;
        iTween.ColorFrom(blackTransparent, iTween.Hash("a", 0, "time", 0.3F));
        failText.active = true;
        iTween.ScaleFrom(failText, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5F, "islocal", true, "easetype", "easeoutback", "delay", 0.2F));
        ShowTip();
    }

    public virtual void ShowTip()
    {
        tipGroup.SetActiveRecursively(true);
        // Advances and then wraps, so 7 becomes 8 and resets to 1. Any larger stored value also
        // restarts at 1.
        currentTip++;
        if (currentTip > 7)
        {
            currentTip = 1;
        }

        if (currentTip == 1)
        {
            tipText.Text = "USE THE SLIDER TO ZOOM IN AND OUT.";
        }
        else if (currentTip == 2)
        {
            tipText.Text = "ROBOTS WILL FOLLOW YOU UP AND DOWN FROM FLOOR TO FLOOR.";
        }
        else if (currentTip == 3)
        {
            tipText.Text = "STUCK ON A LEVEL? SELECT \"SHOW SOLUTION\" IN THE OPTIONS MENU.";
        }
        else if (currentTip == 4)
        {
            tipText.Text = "COLLECT ALL OF THE COINS IN THE LEVEL TO GET A PERFECT SCORE.";
        }
        else if (currentTip == 5)
        {
            tipText.Text = "DURING GAMEPLAY, TAP THE MENU BUTTON TO SHOW THE IN GAME MENU.";
        }
        else if (currentTip == 6)
        {
            tipText.Text = "DURING GAMEPLAY, TAP THE ARROW BUTTON TO RESTART THE LEVEL.";
        }
        else if (currentTip == 7)
        {
            tipText.Text = "YOU CAN REPLAY THE INTRO VIDEO ON THE LEVEL SELECT MENU.";
        }

        // Saved every time, so the cycle continues across later menus and sessions.
        PlayerPrefs.SetInt("currentTip", currentTip);
    }

    public virtual void Main()
    {
    }
}
