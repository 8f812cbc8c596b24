// Stand-in for the Daikon Forge GUI library (not the library itself): the control types the game's
// UI handlers, the district label and the fade screen use. A click reaches a script as a call of
// its handler with the clicked control and its event args; the host makes that call.
using UnityEngine;

public class dfControl : MonoBehaviour { }

public class dfMouseEventArgs
{
	public dfControl Source;
	public dfMouseEventArgs(dfControl source) { Source = source; }
}

public class dfLabel : dfControl
{
	public string Text = string.Empty;
}

public class dfSlicedSprite : dfControl
{
	public float Opacity = 1f;
}
