using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The back key: runs the override if set, else pops the newest command. A command calls back
/// when done, and the key is ignored until then.
/// </summary>
public class AndroidBackButtonHandler : MonoBehaviour
{
	private static Stack<Action<Action>> commands = new Stack<Action<Action>>();
	private static Action back_override;
	private static bool busy = false;

	public static void PushCommand(Action<Action> command)
	{
		commands.Push(command);
	}

	public static void SetOverride(Action on_back)
	{
		back_override = on_back;
	}

	void Update()
	{
		if (busy || !Input.GetKeyDown(KeyCode.Escape)) return;

		if (back_override != null)
		{
			back_override();
			return;
		}

		if (commands.Count == 0) return;

		busy = true;
		commands.Pop()(delegate { busy = false; });
	}
}
