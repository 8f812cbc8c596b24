// Stand-in for UFPS's vp_Timer (not UFPS itself): runs a callback once after some scaled game time,
// driven by the engine stand-in's frames through a hidden timer object.
using System.Collections.Generic;
using UnityEngine;

public class vp_Timer : MonoBehaviour
{
	public delegate void Callback();

	public class Handle
	{
		internal Callback callback;
		internal float dueTime;

		public bool Active { get { return callback != null; } }

		/// <summary>Drops what is pending on this handle.</summary>
		public void Cancel() { callback = null; }
	}

	static vp_Timer instance;
	static readonly List<Handle> pending = new List<Handle>();

	/// <summary>A handle that holds a pending call has it replaced.</summary>
	public static void In(float delay, Callback callback, Handle handle)
	{
		if (instance == null)
		{
			pending.Clear();
			GameObject go = new GameObject("vp_Timers");
			instance = go.AddComponent<vp_Timer>();
			DontDestroyOnLoad(go);
		}
		handle.callback = callback;
		handle.dueTime = Time.time + delay;
		if (!pending.Contains(handle))
			pending.Add(handle);
	}

	void Update()
	{
		foreach (Handle handle in pending.ToArray())
		{
			if (handle.callback != null && Time.time < handle.dueTime)
				continue;
			pending.Remove(handle);
			Callback due = handle.callback;
			handle.callback = null;
			if (due != null)
				due();
		}
	}
}
