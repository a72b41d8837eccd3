// The typed commands a user plays by (one a line): wait, frames, key, call, touch, click, focus, show, quit.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
	public const string Help = "commands: wait SECONDS | frames N | key NAME | call Component.Method [args] | touch NAME | click LABEL-OR-CONTROL [ROW-TEXT] | focus BOOL | show | quit";

	// Runs one command line; false when the program is to end.
	public static bool Run(string line, TextWriter output)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#"))
			return true;
		int space = line.IndexOf(' ');
		string name = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
		switch (name)
		{
			case "wait":
				Frames((int)Math.Ceiling(float.Parse(rest, CultureInfo.InvariantCulture) / Engine.FrameTime - 1e-3));
				break;
			case "frames":
				Frames(int.Parse(rest));
				break;
			case "key":
				Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
				Frames(2);
				break;
			case "call":
				Call(rest, output);
				break;
			case "touch":
				Touch(rest, output);
				break;
			case "click":
				int split = rest.IndexOf(' ');
				if (!ClickButton(rest, null) && (split < 0 || !ClickButton(rest.Substring(0, split), rest.Substring(split + 1))))
					GUI.Click(rest);
				Frames(1);
				break;
			case "focus":
				Engine.Focus(bool.Parse(rest));
				Frames(1);
				break;
			case "show":
				Show(output);
				break;
			case "quit":
				Application.Quit();
				Engine.Quit();
				return false;
			default:
				output.WriteLine(Help);
				break;
		}
		return !Application.QuitRequested;
	}

	// When set (the program sets it), the player loop runs no faster than the wall clock, as on a device, so that the
	// game's timeouts on web requests (counted in frame time) leave the server time to answer.
	public static bool RealTime;

	public static void Frames(int n)
	{
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		for (int i = 1; i <= n; i++)
		{
			Engine.Frame();
			int ahead = (int)(i * Engine.FrameTime * 1000 - clock.ElapsedMilliseconds);
			if (RealTime && ahead > 0)
				System.Threading.Thread.Sleep(ahead);
		}
	}

	// Calls a public method on the active object carrying the component, as a button's persistent listener does.
	static void Call(string rest, TextWriter output)
	{
		string[] parts = rest.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		int dot = parts[0].LastIndexOf('.');
		string typeName = parts[0].Substring(0, dot);
		string methodName = parts[0].Substring(dot + 1);
		Component target = null;
		foreach (Component c in UnityEngine.Object.FindObjectsOfType(typeof(Component)))
		{
			if (c.GetType().Name == typeName || c.GetType().FullName == typeName)
			{
				target = c;
				break;
			}
		}
		if (target == null)
		{
			output.WriteLine("no active " + typeName);
			return;
		}
		foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
		{
			ParameterInfo[] ps = m.GetParameters();
			if (m.Name != methodName || ps.Length != parts.Length - 1)
				continue;
			object[] args = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				Type pt = ps[i].ParameterType;
				args[i] = pt.IsEnum ? Enum.Parse(pt, parts[i + 1], true) : Convert.ChangeType(parts[i + 1], pt, CultureInfo.InvariantCulture);
			}
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
			return;
		}
		output.WriteLine("no method " + methodName + " with " + (parts.Length - 1) + " arguments on " + typeName);
	}

	// Taps the active UI button or toggle on the object of that name, in the row (its parent) showing the text row when
	// given, as the rows of a list are copies of one prefab; false when there is none.
	static bool ClickButton(string name, string row)
	{
		foreach (Selectable control in UnityEngine.Object.FindObjectsOfType(typeof(Selectable)))
		{
			if (control.name == name && control is IPointerClickHandler && (row == null || Shows(control.transform.parent, row)))
			{
				((IPointerClickHandler)control).OnPointerClick(null);
				return true;
			}
		}
		return false;
	}

	static bool Shows(Transform row, string text)
	{
		foreach (Text shown in row.GetComponentsInChildren<Text>())
		{
			if (shown.text == text)
				return true;
		}
		return false;
	}

	// Sends the trigger message from the player's collider to the named active object nearest the player, in place of
	// the physics engine.
	static void Touch(string name, TextWriter output)
	{
		GameObject player = CharHelper.GetPlayer();
		GameObject found = null;
		float best = float.MaxValue;
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
		{
			// the name, or a copy of it: "Coin(Clone)", "KillingSurface-2"
			if (!t.name.StartsWith(name) || (t.name.Length > name.Length && char.IsLetterOrDigit(t.name[name.Length])))
				continue;
			float d = Vector3.Distance(t.position, player.transform.position);
			if (d < best)
			{
				best = d;
				found = t.gameObject;
			}
		}
		if (found == null)
		{
			output.WriteLine("no active " + name);
			return;
		}
		Engine.SendMessage(found, "OnTriggerEnter", player.GetComponent<CharacterController>());
	}

	// The screen: the game state, then every active UI object under a root Canvas with its text, button or toggle.
	public static void Show(TextWriter output)
	{
		GameManager gm = GameManager.Instance;
		StringBuilder sb = new StringBuilder();
		if (gm != null)
		{
			sb.Append("state " + gm.CurrentGameState + " " + gm.CurrentGameSubState);
			sb.Append(" coins " + PlayerAccount.Instance.SoftCurrency);
			if (ScoreManager.IsAvailable())
				sb.Append(" run-coins " + ScoreManager.Instance.SoftCashWonSession + " score " + ScoreManager.Instance.Score);
			if (DistanceManager.Instance != null)
				sb.Append(" distance " + DistanceManager.Instance.Distance);
			GameObject player = CharHelper.GetPlayer();
			if (player != null)
			{
				Vector3 p = player.transform.position;
				sb.Append(string.Format(CultureInfo.InvariantCulture, " player ({0:0.0}, {1:0.0}, {2:0.0})", p.x, p.y, p.z));
			}
			sb.Append(" timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
		}
		else
		{
			sb.Append("state (no GameManager)");
		}
		output.WriteLine(sb.ToString());
		foreach (Canvas canvas in UnityEngine.Object.FindObjectsOfType(typeof(Canvas)))
		{
			Transform parent = canvas.transform.parent;
			if (parent == null || parent.GetComponentInParent<Canvas>() == null)
				ShowTree(canvas.transform, 0, output);
		}
		foreach (string drawn in GUI.Drawn)
			output.WriteLine("gui " + drawn);
	}

	static void ShowTree(Transform t, int depth, TextWriter output)
	{
		if (!t.gameObject.activeSelf)
			return;
		StringBuilder sb = new StringBuilder(new string(' ', depth * 2));
		sb.Append(t.name);
		Text text = t.GetComponent<Text>();
		if (text != null && !string.IsNullOrEmpty(text.text))
			sb.Append(" \"" + text.text.Replace("\n", " ") + "\"");
		Button button = t.GetComponent<Button>();
		if (button != null)
			sb.Append(button.interactable && button.enabled ? " [button]" : " [button, disabled]");
		Toggle toggle = t.GetComponent<Toggle>();
		if (toggle != null)
			sb.Append(toggle.isOn ? " [toggle on]" : " [toggle off]");
		output.WriteLine(sb.ToString());
		for (int i = 0; i < t.childCount; i++)
			ShowTree(t.GetChild(i), depth + 1, output);
	}
}
