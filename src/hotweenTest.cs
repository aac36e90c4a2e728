/*
 * Moves this object along a closed, curved path through six points over eight seconds with
 * HOTween, orienting it along the path. Start also launches the HotTweenMovePlayer coroutine.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public partial class hotweenTest : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		Vector3[] path = new Vector3[6];
		
		path[0] = new Vector3( 0f, 0f, 0f);
		path[1] = new Vector3( 5f, 0f, 0f);
		path[2] = new Vector3( 5f, 5f, 0f);
		path[3] = new Vector3(-2f, 8f, 0f);
		path[4] = new Vector3(-5f, 5f, 0f);
		path[5] = new Vector3(-5f, 0f, 0f);

		hotweenpath(path);
		StartCoroutine(HotTweenMovePlayer());
	}

	public void hotweenpath(Vector3[] path)
	{
		// The tween drives the transform's position property, and ClosePath joins the last point
		// back to the first.
		HOTween.To(transform, 8.0f, new TweenParms().Prop("position", new PlugVector3Path(path,PathType.Curved).ClosePath().OrientToPath(0.1f)));
	}
}
