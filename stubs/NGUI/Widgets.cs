// Stand-in for NGUI, the UI kit the scenes are made with (not the kit): widgets hold their state,
// nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
}

public class UISprite : UIWidget
{
	public string spriteName;

	/// <summary>There is no atlas here: only the local position is rounded to whole pixels.</summary>
	public void MakePixelPerfect ()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3 (Mathf.Round (p.x), Mathf.Round (p.y), p.z);
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	Material mMaterial;
	public Material material { get { if (mMaterial == null) mMaterial = new Material (); return mMaterial; } }
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}

public class UIButton : MonoBehaviour
{
}

/// <summary>Lays its children out in cells on the Update after repositionNow is set.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine = 0;
	public bool repositionNow = false;

	void Update ()
	{
		if (!repositionNow) return;
		repositionNow = false;
		int i = 0;
		foreach (Transform t in GetComponentsInChildren<Transform> ()) {
			if (t.parent != transform) continue;
			int x = maxPerLine > 0 ? i % maxPerLine : i, y = maxPerLine > 0 ? i / maxPerLine : 0;
			t.localPosition = new Vector3 (cellWidth * x, -cellHeight * y, t.localPosition.z);
			i++;
		}
	}
}

/// <summary>Moves the local position from where it was to the target over the duration, in game time.</summary>
public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1f;
	float startTime;

	public static TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tw = go.GetComponent<TweenPosition> ();
		if (tw == null) tw = go.AddComponent<TweenPosition> ();
		tw.from = go.transform.localPosition;
		tw.to = pos;
		tw.duration = duration;
		tw.startTime = Time.time;
		tw.enabled = true;
		return tw;
	}

	void Update ()
	{
		float t = duration > 0f ? Mathf.Clamp01 ((Time.time - startTime) / duration) : 1f;
		transform.localPosition = Vector3.Lerp (from, to, t);
		if (t >= 1f) enabled = false;
	}
}

public static class NGUITools
{
	/// <summary>min and max included.</summary>
	public static int RandomRange (int min, int max)
	{
		return Random.Range (min, max + 1);
	}
}
