using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test builds its scene from nothing, with no saved settings, on the engine stand-in.
public abstract class SceneTest
{
	protected SceneTest()
	{
		Host.Reset();
		PlayerPrefs.DeleteAll();
	}

	protected static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	protected static BoxCollider Box(GameObject go, float size = 1, bool trigger = false)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = Vector3.one * size;
		box.isTrigger = trigger;
		return box;
	}

	/// A button as the GUI holds it: a TouchReceiver that passes taps to the target.
	protected static TouchReceiver Button(string name, GameObject target, GameObject parent = null)
	{
		TouchReceiver r = Obj(name, parent).AddComponent<TouchReceiver>();
		r.allowTap = true;
		r.touchEventTarget = target;
		return r;
	}

	/// A finger pressed and lifted on the object, as TouchInput reports it.
	protected static void Tap(Component button)
	{
		Host.Frame();
		button.BroadcastMessage("touchDown", button.transform.position);
		button.BroadcastMessage("touchUp", button.transform.position);
	}

	protected static string[] Labels() { return GUI.drawn.Where(d => d.text != null).Select(d => d.text).ToArray(); }
}
