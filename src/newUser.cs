using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class newUser : MonoBehaviour
{
    public UITextField newUserName;
    public UITextField newUserEmail;
    public UITextField newUserEmailRepeat;
    public SpriteText userNameText;
    public SpriteText userNameDisplayedText;
    public SpriteText userEmailText;
    public SpriteText userEmailDisplayedText;
    public SpriteText userEmailRepeatText;
    public SpriteText userEmailRepeatDisplayedText;
    /// <summary>
    /// Holds one of userNameField, userEmailField or userEmailRepeatField; any other string leaves
    /// FixedUpdate doing nothing.
    /// </summary>
    public string activeField;
    public bool cursorOn;
    public UIManager EZGuiManager;
    public GameObject newUserMenuItems;
    public GameObject emailsDontMatch;
    public SpriteText newUserStatusText;
    public GameObject editMenu4;
    public SpriteText loginText;
    /// <summary>
    /// Parsed from the server reply; only 1 counts as success.
    /// </summary>
    int errorCode;
    string formText;

    public newUser()
    {
        formText = string.Empty;
    }

    public virtual void Start()
    {
        StartCoroutine(CursorOn());
        activeField = "userNameField";
    }

    public virtual void FixedUpdate()
    {
        switch (activeField)
        {
        case "userNameField":
            if (cursorOn) userNameDisplayedText.Text = userNameText.Text + "I";
            if (!cursorOn) userNameDisplayedText.Text = userNameText.Text;
            if (!RuntimeServices.EqualityOperator(UIManager.instance.FocusObject, newUserName)) UIManager.instance.FocusObject = newUserName;
            break;
        case "userEmailField":
            if (cursorOn) userEmailDisplayedText.Text = userEmailText.Text + "I";
            if (!cursorOn) userEmailDisplayedText.Text = userEmailText.Text;
            if (!RuntimeServices.EqualityOperator(UIManager.instance.FocusObject, newUserEmail)) UIManager.instance.FocusObject = newUserEmail;
            break;
        case "userEmailRepeatField":
            if (cursorOn) userEmailRepeatDisplayedText.Text = userEmailRepeatText.Text + "I";
            if (!cursorOn) userEmailRepeatDisplayedText.Text = userEmailRepeatText.Text;
            if (!RuntimeServices.EqualityOperator(UIManager.instance.FocusObject, newUserEmailRepeat)) UIManager.instance.FocusObject = newUserEmailRepeat;
            break;
        }
    }

    /// <summary>
    /// Clears the input fields and their mirror labels; the display labels are refreshed by
    /// FixedUpdate for the active field and by the Switch methods for the others.
    /// </summary>
    public virtual void StartNewUser()
    {
        newUserName.Text = string.Empty;
        newUserEmail.Text = string.Empty;
        newUserEmailRepeat.Text = string.Empty;
        userNameText.Text = string.Empty;
        userEmailText.Text = string.Empty;
        userEmailRepeatText.Text = string.Empty;
    }

    public virtual IEnumerator CursorOn()
    {
        cursorOn = true;
        // The tween runs for 0.3 seconds and its completion calls CursorOff, which starts the next
        // 0.3-second tween back to CursorOn.
        iTween.ValueTo(gameObject, iTween.Hash(new object[]{
            "from",
            0,
            "to",
            1,
            "time",
            0.3f,
            "onupdate",
            "CycleUpdate",
            "oncomplete",
            "CursorOff"
        }));
        yield return null;
    }

    public virtual void CursorOff()
    {
        cursorOn = false;
        iTween.ValueTo(gameObject, iTween.Hash(new object[]{
            "from",
            0,
            "to",
            1,
            "time",
            0.3f,
            "onupdate",
            "CycleUpdate",
            "oncomplete",
            "CursorOn"
        }));
    }

    public virtual void SwitchToUserName()
    {
        activeField = "userNameField";
        userEmailRepeatDisplayedText.Text = userEmailRepeatText.Text;
        userEmailDisplayedText.Text = userEmailText.Text;
    }

    public virtual void SwitchToEmail()
    {
        activeField = "userEmailField";
        userNameDisplayedText.Text = userNameText.Text;
        userEmailRepeatDisplayedText.Text = userEmailRepeatText.Text;
    }

    public virtual void SwitchToRepeatEmail()
    {
        activeField = "userEmailRepeatField";
        userNameDisplayedText.Text = userNameText.Text;
        userEmailDisplayedText.Text = userEmailText.Text;
    }

    public virtual void AcceptNewUserInput()
    {
        // An empty name sends focus back to the name field and strips the cursor from the e-mail
        // fields.
        if (userNameText.Text == string.Empty)
        {
            activeField = "userNameField";
            userEmailRepeatDisplayedText.Text = userEmailRepeatText.Text;
            userEmailDisplayedText.Text = userEmailText.Text;
        }
        else
        {
            // Submits only when both e-mails are non-empty and equal; an e-mail of x with a repeat
            // of y shows emailsDontMatch, which nothing here hides again.
            if (userEmailText.Text == string.Empty || userEmailRepeatText.Text == string.Empty || userEmailText.Text != userEmailRepeatText.Text)
            {
                emailsDontMatch.SetActiveRecursively(true);
                print("Emails don't match!");
            }
            else
            {
                // Validation reads the mirror labels, while SubmitNewUser sends the UITextField
                // texts.
                StartCoroutine(SubmitNewUser());
            }
        }
    }

    public virtual IEnumerator SubmitNewUser()
    {
        print("Submitting new user now");
        // The menu items stay hidden until a failure path restores them or success deactivates the
        // form.
        newUserMenuItems.SetActiveRecursively(false);
        newUserStatusText.Text = "Registering user...";
        WWWForm form = new WWWForm();
        form.AddField("check", "CHECK_KEY_PLACEHOLDER");
        form.AddField("user", newUserName.Text);
        form.AddField("email", newUserEmail.Text);
        WWW w = new WWW("https://www.game-server.example/bbb/php/newUser.php", form);
        // The deadline is five seconds of game time; a request started at Time.time 10 stops
        // polling on the first frame after 15, unless it finishes sooner.
        var timeOut = Time.time + 5;
        var loopNow = true;
        while (loopNow)
        {
            if (w.isDone || !(timeOut >= Time.time)) loopNow = false;
            yield return null;
        }
        print("PROCESSED!");
        // A finished request still counts as timed out if it completed after the deadline; a
        // request error is a failure to connect.
        if (timeOut <= Time.time || w.error != null)
        {
            if (timeOut <= Time.time) print("Timed out");
            else print("failed to connect");
            w.Dispose();
            // After the message has shown for two seconds, the menu items return so the user can
            // try again.
            newUserStatusText.Text = "Can't connect to database.";
            yield return new WaitForSeconds(2);
            newUserStatusText.Text = string.Empty;
            newUserMenuItems.SetActiveRecursively(true);
        }
        else
        {
            if (w.error == null)
            {
                formText = w.text;
                w.Dispose();
                Debug.Log("Error code from login verification: " + formText);
                errorCode = UnityBuiltins.parseInt(formText);
            }
            if (errorCode == 1)
            {
                print("YES!");
                newUserStatusText.Text = "Registered!";
                // Stores the logged-in state, name and e-mail before the two-second pause, then
                // shrinks editMenu4 to 0.005 scale, sets loginText to LOG OUT and deactivates this
                // form.
                PlayerPrefs.SetInt("loggedIn", 1);
                PlayerPrefs.SetString("userName", newUserName.Text);
                PlayerPrefs.SetString("userEmail", newUserEmail.Text);
                yield return new WaitForSeconds(2);
                editMenu4.transform.localScale = new Vector3(0.005f, 0.005f, 0.005f);
                loginText.Text = "LOG OUT";
                gameObject.SetActiveRecursively(false);
            }
            else
            {
                // Every code except 1 is reported as a user name that is already taken.
                newUserStatusText.Text = "That user name has already been taken.";
                yield return new WaitForSeconds(2);
                newUserStatusText.Text = string.Empty;
                newUserMenuItems.SetActiveRecursively(true);
                print("nope");
            }
        }
    }

    public virtual void Main()
    {
    }
}
