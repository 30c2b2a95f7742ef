// Stand-in for the iTween animation library: ValueTo eases a value linearly from "from" to "to"
// over "duration" seconds, sending it to "onupdate" each frame, then "oncomplete".
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable args;
	float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		target.AddComponent<iTween>().args = args;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float to = System.Convert.ToSingle(args["to"]), t = elapsed / System.Convert.ToSingle(args["duration"]);
		gameObject.SendMessage((string)args["onupdate"], Mathf.Lerp(System.Convert.ToSingle(args["from"]), to, t));
		if (t >= 1f)
		{
			gameObject.SendMessage((string)args["oncomplete"], to);
			Destroy(this);
		}
	}
}
