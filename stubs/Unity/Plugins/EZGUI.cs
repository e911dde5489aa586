// Replacement for the EZGUI interface plug-in, written from the game's calls: SpriteText (the text
// on screen, printed on one line when it changes), UITextField (typed into by the host), UIManager's focus and
// UIPanel's transitions (printed).
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	string text = "";
	public string Text
	{
		get => text;
		set
		{
			value ??= "";
			if (text == value) return;
			text = value;
			Engine.Print($"[text] {name}: {value.Replace("\n", "\\n")}");
		}
	}
}

public interface IKeyFocusable { }

/// <summary>A text field; the host types into the focused one, which also shows in its label.</summary>
public class UITextField : MonoBehaviour, IKeyFocusable
{
	public delegate void CommitDelegate(IKeyFocusable field);
	CommitDelegate commit;
	string text = "";
	/// <summary>The SpriteText that shows the field's text (scene data).</summary>
	public SpriteText label;

	public string Text
	{
		get => text;
		set
		{
			text = value ?? "";
			if (label) label.Text = text;
		}
	}

	public void SetCommitDelegate(CommitDelegate del) => commit = del;
	/// <summary>For the host: Enter in the field.</summary>
	public void Commit() => commit?.Invoke(this);
}

public class UIManager : MonoBehaviour
{
	static UIManager manager;
	public static UIManager instance => manager ? manager : manager = new GameObject("UIManager").AddComponent<UIManager>();
	public IKeyFocusable FocusObject { get; set; }
	void Awake() => manager = this;
}

public class UIPanel : MonoBehaviour
{
	public void StartTransition(string transition) => Engine.Print($"[panel] {name}: {transition}");
}
