// The start's part of the editor: a button's persistent (Inspector) call as a scene or prefab saves it: the target
// component, the name of its public method and its one argument if it takes one (a bool, a number or a string). A copy
// of a prefab calls its own copy of the target, as Unity remaps the saved call; an exception in the call is printed.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class PersistentCall : MonoBehaviour
{
	public MonoBehaviour target;
	public string method;
	public string argument;

	void Awake()
	{
		GetComponent<Button>().onClick.AddListener(Call);
	}

	void Call()
	{
		foreach (MethodInfo m in target.GetType().GetMethods())
		{
			ParameterInfo[] ps = m.GetParameters();
			if (m.Name != method || ps.Length != (argument == null ? 0 : 1))
				continue;
			try
			{
				m.Invoke(target, argument == null ? null : new object[] { Convert.ChangeType(argument, ps[0].ParameterType, CultureInfo.InvariantCulture) });
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
			return;
		}
	}
}
