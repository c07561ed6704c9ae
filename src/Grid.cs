/*
 * Snaps positions to a square grid on x and z and shows a grid visual while dragging.
 * Initialization must run first, since Update and the toggles use the renderer found there.
 */
using UnityEngine;

public class Grid : MonoBehaviour
{
	public float gridsize;
	public bool gridOn;
	Renderer gridVisualization;

	Vector3 oldGridPosition = Vector3.zero;

	public float rotationSnap = 15f;

	public void Initialization(Game game)
	{
		gridVisualization = GetComponentInChildren<Renderer>();
		SetGridToggle(gridOn);
		gridVisualization.enabled = false;
	}

	public void Update()
	{
		Vector3 newScale = gridVisualization.transform.localScale;
		// The visual is scaled to 20 times gridsize on its local x and y.
		newScale.x = gridsize * 20;
		newScale.y = gridsize * 20;
		gridVisualization.transform.localScale = newScale;
	}

	public void StartDrag()
	{
		gridVisualization.enabled = true;
	}

	public void StopDrag()
	{
		gridVisualization.enabled = false;
	}

	public Vector3 GridPosition(Vector3 pos)
	{
		if (!gridOn)
			return pos;

		// With gridsize 0.5, (1.3, 2, -0.7) becomes (2.6, 4, -1.4) here, rounds to x 3 and z -1,
		// and returns (1.5, 2, -0.5); y is left as given.
		Vector3 vec = pos / gridsize;
		Vector3 endpos = new Vector3(Mathf.Round(vec.x) * gridsize, pos.y, Mathf.Round(vec.z) * gridsize);

		// The visual moves only when the snapped cell changes.
		if (oldGridPosition != endpos)
		{
			MovedInGrid(endpos);
			oldGridPosition = endpos;
		}

		return endpos;
	}

	void MovedInGrid(Vector3 position)
	{
		gridVisualization.transform.position = new Vector3(position.x, gridVisualization.transform.position.y, position.z);
	}

	public void SetGridToggle(bool onOff)
	{
		gridOn = onOff;
		// The toggle sets the visual's GameObject active, so StartDrag's renderer is seen only
		// while the grid is on.
		gridVisualization.gameObject.SetActive(gridOn);
	}

	public void SwitchGridToggle()
	{
		gridOn = !gridOn;
		SetGridToggle(gridOn);
	}
}
