// Stand-in for the dialogue system (not the system itself): DialogUI.ended tells whether a dialogue
// plays, and the Dialogue component on a dialogue prefab plays one: no text or voice is shown, it
// sends its messages at their times and ends after its length.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DialogUI : MonoBehaviour
{
	/// <summary>True while no dialogue plays.</summary>
	public static bool ended = true;
}

public class Dialogue : MonoBehaviour
{
	public class Message
	{
		public string target;
		public string method;
		public object argument;
		/// <summary>Seconds into the dialogue; below zero means at the end.</summary>
		public float time = -1f;

		public Message(string target, string method, object argument, float time)
		{
			this.target = target;
			this.method = method;
			this.argument = argument;
			this.time = time;
		}
	}

	public float length = 5f;
	public List<Message> messages = new List<Message>();

	IEnumerator Start()
	{
		DialogUI.ended = false;
		Debug.Log("dialogue " + name + " starts");
		float elapsed = 0f;
		foreach (Message m in messages)
		{
			if (m.time < 0f)
				continue;
			if (m.time > elapsed)
			{
				yield return new WaitForSeconds(m.time - elapsed);
				elapsed = m.time;
			}
			Deliver(m);
		}
		if (length > elapsed)
			yield return new WaitForSeconds(length - elapsed);
		DialogUI.ended = true;
		Debug.Log("dialogue " + name + " ends");
		foreach (Message m in messages)
			if (m.time < 0f)
				Deliver(m);
		Destroy(gameObject);
	}

	static void Deliver(Message m)
	{
		GameObject target = GameObject.Find(m.target);
		if (target == null)
			Debug.LogError("dialogue message " + m.method + ": no active " + m.target);
		else if (m.argument == null)
			target.SendMessage(m.method);
		else
			target.SendMessage(m.method, m.argument);
	}
}
