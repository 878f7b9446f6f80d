/*
 * Snaps a horizontal scrolling grid so one cell rests at a whole cell step and is shown enlarged.
 * Start widens the content to fit every child plus two extra cell widths. touchUp, which also runs
 * when horizontal scroll speed passes 800 units per second, picks a target position. Update eases
 * toward it once the speed drops below 800. touchDown halts snapping.
 */
using UnityEngine;
using UnityEngine.UI;

public class gridsnap : MonoBehaviour
{
	private GridLayoutGroup grid;
	private RectTransform rect;
	private ScrollRect scrollRect;
	private Vector2 targetPos;
	private bool done;
	private float t;

	void Start ()
	{
		grid = GetComponent<GridLayoutGroup> ();
		rect = GetComponent<RectTransform> ();
		scrollRect = GetComponentInParent<ScrollRect> ();
		rect.sizeDelta = new Vector2 ((transform.childCount + 2) * grid.cellSize.x + (transform.childCount - 1) * grid.spacing.x, rect.sizeDelta.y);
	}

	public void Update ()
	{
		// At 60 frames per second t is about 0.25, so each frame closes a quarter of the gap; it
		// is capped at 1 on long frames.
		t = Time.deltaTime * 15;
		if (t > 1) {
			t = 1;
		}
		if (Mathf.Abs (scrollRect.velocity.x) > 800 && !done) {
			touchUp ();
		}
		if (!done) {
			if (Mathf.Abs (scrollRect.velocity.x) < 800) {
				rect.localPosition = Vector2.Lerp (rect.localPosition, targetPos, t);
				if (Vector3.Distance (rect.localPosition, targetPos) < 0.001f) {
					rect.localPosition = targetPos;
					done = true;
				}
			}
		}

		// Finds the child at the rounded cell step; it scales toward 1.4 and every other child
		// back to 1.
		Vector2 buf = new Vector2 (Mathf.Round (rect.localPosition.x / (grid.cellSize.x + grid.spacing.x)) * (grid.cellSize.x + grid.spacing.x) * -1, 0);
		for (int i = 0; i < transform.childCount; ++i) {
			Transform child = transform.GetChild (i);
			if (child.localPosition.x == buf.x) {
				child.localScale = Vector3.Lerp (child.localScale, new Vector3 (1.4f, 1.4f, 1f), t);
			}else {
				child.localScale = Vector3.Lerp (child.localScale, new Vector3 (1, 1, 1), t);
			}
		}
	}
	public void touchDown ()
	{
		done = true;
	}

	public void touchUp ()
	{
		// With cell width 100 and spacing 20, position -250 rounds to -2 steps, giving -240. That
		// value is then clamped within half of the content's extra width over the viewport.
		float buf = Mathf.Round (rect.localPosition.x / (grid.cellSize.x + grid.spacing.x)) * (grid.cellSize.x + grid.spacing.x);
		buf = Mathf.Sign (buf) * Mathf.Min (Mathf.Abs (buf), (rect.rect.width - scrollRect.GetComponent<RectTransform> ().rect.width) / 2);
		targetPos = new Vector2 (buf, 0);
		done = false;
	}
}
