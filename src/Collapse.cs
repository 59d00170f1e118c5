/*
 * Moves a platform between its starting height and that height plus positionDelta on a timed
 * cycle. It stays shown for showedTime and hidden for hiddenTime, and its collider is off while
 * hidden.
 */
using UnityEngine;

public class Collapse : MonoBehaviour {

	/// <summary>
	/// startOffset (sec)
	/// </summary>
    [SerializeField]
    private float startOffset;
	/// <summary>
	/// showedTime (sec)
	/// </summary>
	[SerializeField]
    private float showedTime = 5;
	/// <summary>
	/// hiddenTime (sec)
	/// </summary>
	[SerializeField]
    private float hiddenTime = 5;
	/// <summary>
	/// lerpTime (sec)
	/// </summary>
	[SerializeField]
    private float lerpTime = 0.5f;
	/// <summary>
	/// positionDelta
	/// </summary>
	[SerializeField]
    private float positionDelta = -1;

    private bool collapsed = false;
	private float changeTime;
	private float showedY, hiddenY;

	private Collider collider;

	protected void Awake() {
		collider = GetComponentInChildren<Collider>();
	}

	protected void Start() {
		showedY = transform.position.y;
		hiddenY = showedY + positionDelta;
		// The first switch comes startOffset plus showedTime after Start.
		changeTime = Time.time + startOffset + showedTime;
    }
	
	// Update is called once per frame
	protected void Update () {
		float a = collapsed ? showedY : hiddenY;
		float b = collapsed ? hiddenY : showedY;
		Vector3 pos = transform.position;
		// Mathf.Lerp clamps t to 0..1, so the move happens only in the last lerpTime seconds
		// before each switch. With lerpTime 0.5, a point 0.25 s before the switch gives t = 0.5,
		// which is halfway.
		pos.y = Mathf.Lerp(a, b, (changeTime - Time.time) / lerpTime);
		transform.position = pos;
        if (Time.time >= changeTime) {
			collapsed = !collapsed;
			collider.enabled = !collapsed;
			// Adding to changeTime, not to Time.time, keeps later switches from drifting by frame
			// lateness.
			changeTime += collapsed ? hiddenTime : showedTime;
        }
    }
}
