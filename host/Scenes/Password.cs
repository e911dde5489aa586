// The access check's gate scene (password.cs), in front of the game (`password`) and of the editor
// (`editorPassword`): the password field with the focus, the loading text with its percentage and
// the invalid-password text. The game-server stand-in refuses every password.
using UnityEngine;

public static partial class Scenes
{
	static void Password(bool forGame)
	{
		MainCamera(0, 0, -10);
		GameObject gate = Obj("password");
		GameObject loadingText = Obj("loadingText", gate, active: false);
		Add<password>(gate, p =>
		{
			p.passwordForGame = forGame;
			p.txtField = Add<UITextField>(Obj("passwordField", gate));
			p.loadingText = loadingText;
			p.loadingPercentText = Text("loadingPercentText", loadingText);
			p.invalidText = Obj("invalidText", gate, active: false);
		});
	}
}
